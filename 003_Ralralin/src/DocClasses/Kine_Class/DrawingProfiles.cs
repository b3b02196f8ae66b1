using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Ralralin.DocClasses.Markers_Classes;

namespace Ralralin.DocClasses.Kine_Class
{
	/// <summary>
	/// How the elements of a drawing profile are drawn in the kinegram; None hides them.
	/// </summary>
	public enum DrawStyle
	{
		None,
		Line,
		Points
	}

	/// <summary>
	/// One named part (or step) the kinegram can animate; Count tells how many of its elements are shown.
	/// </summary>
	public class DrawingProfile
	{
		public DrawingProfile(string name, DrawStyle drawStyle = DrawStyle.Line)
		{
			Name = name;
			DrawStyle = drawStyle;
		}
		public string Name { get; set; }
		public DrawStyle DrawStyle { get; set; }
		public EnumDrawingProfiles.CountElements Count { get; set; } = EnumDrawingProfiles.CountElements.All;
	}
	public class DrawingProfileBaton : DrawingProfile { public DrawingProfileBaton(string name) : base(name) { } }
	public class DrawingProfileBonePoseVector : DrawingProfile { public DrawingProfileBonePoseVector(string name) : base(name) { } }
	public class DrawingProfileBoneEuler : DrawingProfile { public DrawingProfileBoneEuler(string name) : base(name) { } }
	public class DrawingProfileRigidBodyPose : DrawingProfile { public DrawingProfileRigidBodyPose(string name) : base(name) { } }

	/// <summary>
	/// The drawing profiles every kinegram offers, in display order.
	/// </summary>
	public static class EnumDrawingProfiles
	{
		public enum CountElements
		{
			All,
			Partial,
			None
		}

		public class ProfileGroup
		{
			public List<DrawingProfile> ProfileArray { get; } = new List<DrawingProfile>();
		}

		public static List<DrawingProfile> Profiles { get; } = new List<DrawingProfile>();
		public static ProfileGroup ForcePlateVectors { get; } = new ProfileGroup();
		public static int Count => Profiles.Count;
	}

	public static class IMarker
	{
		/// <summary>View box name of the markers shown in the trajectory (straight) view.</summary>
		public const string StraightName = "Straight";

		public enum Axis
		{
			None,
			X,
			Y,
			Z
		}
	}

	public static class IBone
	{
		/// <summary>Marks a vector component in a profile or signal name ("Thigh>X").</summary>
		public const string VectorToken = ">";
	}

	public static class NumberedMarker
	{
		/// <summary>True for a name that is a negative number, as given to markers not yet identified ("-12").</summary>
		public static bool IsNegativeNumberMarker(string name)
		{
			return name != null && Regex.IsMatch(name, @"^\s*-\d+\s*$");
		}
	}

	public enum PreferencesEnum
	{
		MainPreferences,
		VariousPreferences,
		MiscPreferences
	}

	public enum ApplicationType
	{
		AppKinegram,
		AppTrajectoryGraph
	}

	public static class DialogHelper
	{
		/// <summary>
		/// Fills a menu item with colour choices; the checked one is the current colour, a click calls onChanged(color, info).
		/// </summary>
		public static void SetColorMenu(ToolStripMenuItem menuItem, Color current, Action<Color, object> onChanged, object info)
		{
			foreach (Color color in new[] { Color.Red, Color.Green, Color.Blue, Color.Yellow, Color.Magenta, Color.Cyan, Color.Orange, Color.Black, Color.White })
			{
				var item = new ToolStripMenuItem(color.Name) { Checked = color.ToArgb() == current.ToArgb(), Image = Swatch(color) };
				Color c = color;
				item.Click += (s, e) => onChanged(c, info);
				menuItem.DropDownItems.Add(item);
			}
		}

		static Bitmap Swatch(Color color)
		{
			var bmp = new Bitmap(12, 12);
			using (var g = Graphics.FromImage(bmp))
				g.Clear(color);
			return bmp;
		}

		/// <summary>
		/// Sets whether a marker rename applies to the whole sequence of the document's frames rather than to the current one.
		/// </summary>
		public static void ApplyRenumToSequence(IDocument doc, bool apply)
		{
			ApplyRenumToSequenceOn = apply;
			doc?.Repaint();
		}

		public static bool ApplyRenumToSequenceOn { get; private set; }
	}
}

namespace Ralralin.Variables.Graph
{
	using Ralralin.DocClasses.Kine_Class;

	public static class BoneSignalToken
	{
		/// <summary>
		/// The axis a signal name ends with ("Knee-X", "Knee X"; with vectorToken also "Knee>X"), or None.
		/// </summary>
		public static IMarker.Axis GetSignalAxis(string name, bool vectorToken)
		{
			if (string.IsNullOrEmpty(name) || name.Length < 2)
				return IMarker.Axis.None;
			char sep = name[name.Length - 2];
			if (sep != '-' && sep != ' ' && !(vectorToken && sep.ToString() == IBone.VectorToken))
				return IMarker.Axis.None;
			switch (char.ToUpperInvariant(name[name.Length - 1]))
			{
				case 'X': return IMarker.Axis.X;
				case 'Y': return IMarker.Axis.Y;
				case 'Z': return IMarker.Axis.Z;
				default: return IMarker.Axis.None;
			}
		}
	}
}
