using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;
using Ralralin.DocClasses.Graph_Classes;

namespace Ralralin.UserControls
{
	/// <summary>Which tool box a time selection is meant for; Unknown goes to the curve views.</summary>
	public enum eToolBox { Unknown, Reaction, Strength, MVC, Rehearsal }

	public enum eGraphColorSchemes { White, Black }

	public static class CGlobals
	{
		public enum EDataCategory { arbitrary, Egm, twoTimeEvent, VAS }
		public enum ESignalType { Raw, Rectified, Envelope }
	}

	public static class CGraphTimeUnit
	{
		public enum TimeType { GraphTimePoint, GraphTimeAbsoluteDateTime }

		/// <summary>
		/// A time in seconds as minutes:seconds, or as the date and time it falls on when the
		/// axis's curve shows absolute times.
		/// </summary>
		public static string TimeToHumanString(double seconds, CCurve.CurveXAxis axis)
		{
			if (double.IsNaN(seconds))
				return "";
			if (axis.Owner.XAchsisType == TimeType.GraphTimeAbsoluteDateTime)
				return axis.Origin.AddSeconds(seconds).ToString("G");
			TimeSpan span = TimeSpan.FromSeconds(Math.Abs(seconds));
			return (seconds < 0 ? "-" : "") + string.Format("{0:00}:{1:00}.{2:000}", (int)span.TotalMinutes, span.Seconds, span.Milliseconds);
		}
	}

	public class CGlobalGraphSettingsManager
	{
		static readonly CGlobalGraphSettingsManager instance = new CGlobalGraphSettingsManager();

		public class GraphSettings
		{
			public eGraphColorSchemes ColorSchemeForGraphControls = eGraphColorSchemes.White;
		}

		public static CGlobalGraphSettingsManager getInstance() => instance;

		public bool UseGlobaleGraphSettings { get; set; }
		public GraphSettings DefaultGraphSettings { get; } = new GraphSettings();
	}

	/// <summary>A panel whose child controls (a camera view among them) are shown beside the curves.</summary>
	public class HumanMonitor : Panel
	{
		public IEnumerable<object> Children => Controls.Cast<object>();
	}

	/// <summary>Temporary document: a copy of the curve shown in its own views.</summary>
	public class TempDocument
	{
		public CCurve Curve;
		public List<Document_Forms.CDataView> Views;
	}

	public static class kSAScharfDalcroze
	{
		public static bool isActive;
		public static TempDocument kTempDokument;
	}

	/// <summary>The main split button, which shows the print layout in use.</summary>
	public class ToolStripSplitButton_Main : ToolStripSplitButton
	{
		static readonly ToolStripSplitButton_Main instance = new ToolStripSplitButton_Main();

		public static ToolStripSplitButton_Main getInstance() => instance;

		public DocClasses.esPrintLayoutType CurrentLayoutType { get; private set; }

		public void SetCurrentContextMenuStrip(DocClasses.esPrintLayoutType layoutType)
		{
			CurrentLayoutType = layoutType;
			Text = layoutType.ToString();
		}
	}

	public static class MainToolStrip
	{
		/// <summary>Puts the buttons on the tool strip of item, after it.</summary>
		public static void AddButtonListToolStrip(List<ToolStripItem> buttons, ToolStripItem item)
		{
			ToolStrip strip = item.Owner;
			int at = strip.Items.IndexOf(item);
			foreach (ToolStripItem button in buttons)
				strip.Items.Insert(++at, button);
		}

		public static void AddButtonListToolStrip(List<ToolStripItem> buttons, ToolStrip strip)
		{
			foreach (ToolStripItem button in buttons)
				strip.Items.Add(button);
		}
	}

	/// <summary>
	/// The tool strip buttons built for a curve: one per variable (primary), the stop value
	/// (secondary), and none yet in the third list.
	/// </summary>
	public class PredefinedButtonLists
	{
		public List<ToolStripItem> primaryButtonList = new List<ToolStripItem>();
		public List<ToolStripItem> secondaryButtonList = new List<ToolStripItem>();
		public List<ToolStripItem> tertiaryButtonList = new List<ToolStripItem>();
		readonly ToolStripLabel stopValueLabel = new ToolStripLabel { Name = "stopValueLabel" };

		public void MakeButtonListsFor(CCurve curve)
		{
			primaryButtonList = curve.List.Select(v => (ToolStripItem)new ToolStripButton(v.VarName)).ToList();
			secondaryButtonList = new List<ToolStripItem> { stopValueLabel };
			tertiaryButtonList = new List<ToolStripItem>();
			SetTimeeventStoppValues();
		}

		public void SetTimeeventStoppValues()
		{
			double stop = Application_classes.UserPref.Instance.EEMG_STOPPVALUE;
			stopValueLabel.Text = stop >= 0 ? stop.ToString("0.000") + " s" : "";
		}
	}

	public static class NodeNamesForCurvesUserControl
	{
		public const string XMLNodeEMGView = "EMGView";
		public const string XMLNodeCurve = "Curve";
		public const string XMLNodeViewType = "ViewType";
		public const string XMLNodeLabelDataWidth = "CurveView.LabelDataWidth";
		/// <summary>Names written up to version 183.</summary>
		public const string XMLNodeEMGViewV183 = "EmgView";
		public const string XMLNodeCurveV183 = "CurveId";
	}

	public static class XmlGraphViewHelper
	{
		/// <summary>
		/// Reads the children of the view element at the reader into name/text pairs and builds the
		/// view from them.
		/// </summary>
		public static T loadGraphViewHelper<T>(XmlReader reader, List<(string, object)> additionalParameters,
			Func<Dictionary<string, string>, List<(string, object)>, T> assemble)
		{
			var values = new Dictionary<string, string>();
			if (!reader.IsStartElement())
				reader.MoveToContent();
			if (reader.IsEmptyElement)
				reader.Read();
			else
			{
				reader.ReadStartElement();
				while (reader.IsStartElement())
					values[reader.Name] = reader.ReadElementContentAsString();
				reader.ReadEndElement();
			}
			return assemble(values, additionalParameters);
		}
	}

	public static class OverModelHelperMethods
	{
		/// <summary>The member of enumType whose XmlEnum name, or else whose own name, is xmlName.</summary>
		public static object getXMLEnumFrom(Type enumType, string xmlName)
		{
			foreach (FieldInfo field in enumType.GetFields(BindingFlags.Public | BindingFlags.Static))
			{
				var xmlEnum = field.GetCustomAttribute<XmlEnumAttribute>();
				if ((xmlEnum?.Name ?? field.Name) == xmlName)
					return field.GetValue(null);
			}
			throw new ArgumentException(xmlName + " is not a " + enumType.Name);
		}
	}

	/// <summary>The hosted view types whose XML names are registered once.</summary>
	public static class initRegisteredViewTypes
	{
		static readonly XmlDictionary dictionary = new XmlDictionary();
		static bool registered;

		public static XmlDictionary Dictionary => dictionary;

		public static void InitUpdatState()
		{
			if (registered)
				return;
			CurvesUserControl.CompleteDictionary(dictionary);
			registered = true;
		}
	}

	public static class CCommonUtilities
	{
		public static int NotLessThan0(int value) => Math.Max(value, 0);
	}
}

namespace Ralralin.UserControls.RhythmischeLeseubung
{
	/// <summary>How far through the recording the shown window ends, in percent.</summary>
	public class TimeProgress : ProgressBar
	{
	}
}
