using System;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using Ralralin.Document_Forms.MarkersForm;
using Ralralin.Document_Forms.ViewForms;
using static Ralralin.DocClasses.Measure.StaticMeasure;

namespace Ralralin.DocClasses.Markers_Classes
{
	public enum VisualMarkerType
	{
		None,
		Marker
	}

	/// <summary>
	/// The interactive layer of a measure placed with the mouse: the point being measured, the point grabbed, and the
	/// mapping between the view's (screen) points and the video's.
	/// </summary>
	public partial class DynMeasure
	{
		public const string XmlElem_Pt0 = "Pt0";
		public const string XmlElem_Pt1 = "Pt1";
		public const string XmlElem_Pt2 = "Pt2";
		public const string XmlElem_Pt0Video = "Pt0Video";
		public const string XmlElem_Pt2Video = "Pt2Video";
		public const string XmlElem_StartAngle = "StartAngle";
		public const string XmlElem_SweepAngle = "SweepAngle";
		public const string XmlElem_TheAngleSense = "TheAngleSense";

		/// <summary>Colour of a measure under the mouse.</summary>
		public static Color HoverColor = Color.Orange;

		/// <summary>Length in pixels of a drawn reference axis.</summary>
		public const int AxisLength = 50;

		Point? measPoint;
		VideoMapping igv;

		/// <summary>Number of the measure's point being moved (1 the vertex, 2 and 3 the moving end); 0 when none.</summary>
		protected int markerNum;
		protected ICineContainer cineContainer;
		protected Point PtCenter;
		protected Point CurrentManipPoint;
		protected Point MouseAxisOffset;
		protected Point TestMouseAxisOffset;
		protected bool MouseAxisOffsetComputed;
		protected Point positionOrigin;
		protected VisualMarkerType TypeVisualMarker;
		protected Color CouleurMesure;
		/// <summary>Smallest and largest value the measure took while drawn.</summary>
		protected float minMeasure = float.MaxValue, maxMeasure = float.MinValue;

		protected Control control => container;
		protected Point startPoint => startPt;
		protected int valNum => NuVideo;

		/// <summary>The point being measured; the start point until one is set.</summary>
		protected Point MeasPoint { get { return measPoint ?? startPt; } set { measPoint = value; } }

		protected bool MakeVisible => visible;
		public bool MakeSelected { get; set; }
		public bool Drawn { get; private set; }
		public float MinMeasure => minMeasure;
		public float MaxMeasure => maxMeasure;

		/// <summary>The screen/video mapping of the view the measure is drawn in.</summary>
		protected VideoMapping IgV => igv ?? (igv = new VideoMapping(this));

		/// <summary>
		/// Grabs point num of the measure at the given view point: the next mouse moves move it.
		/// </summary>
		public void StartManip(int num, Point manipPoint)
		{
			markerNum = num;
			CurrentManipPoint = manipPoint;
			MouseAxisOffsetComputed = false;
			changed = true;
		}

		/// <summary>The moving end of point num is at measPoint, the vertex at pt0 (view points).</summary>
		protected void fixPt1(int num, Point pt0, Point measPt)
		{
			startPt = IgV.videoToShowControl.ToVideoPoint(valNum, pt0.X, pt0.Y);
			endPt = IgV.videoToShowControl.ToVideoPoint(valNum, measPt.X, measPt.Y);
			changed = true;
		}

		/// <summary>Asks the view to draw the measure again.</summary>
		protected void RedoCommand()
		{
			changed = true;
			container?.Invalidate();
		}

		/// <summary>Point num is placed: the measure is no longer being built.</summary>
		protected void EndBuild(int num)
		{
			markerNum = 0;
			measureStarted = false;
			changed = true;
			container?.Invalidate();
		}

		protected void IsDrawn(int num, string typeName)
		{
			Drawn = true;
		}

		protected void maxminUpdate(ref ICineContainer cine, float value)
		{
			minMeasure = Math.Min(minMeasure, value);
			maxMeasure = Math.Max(maxMeasure, value);
		}

		/// <summary>The start angle of the same arc counted the other way.</summary>
		public static float InverseAngle(float angle)
		{
			return (360f - angle) % 360f;
		}

		/// <summary>Reads an AngleSense element's text (its name), the reader on the element; leaves it on its end.</summary>
		public static AngleSense AngleSenseFrom(XmlReader reader)
		{
			reader.Read();
			string text = reader.ReadContentAsString();
			return (AngleSense)Enum.Parse(typeof(AngleSense), text);
		}

		/// <summary>Offsets between the markers and the panel while a measure moves.</summary>
		public static class MoveSignals
		{
			public struct PanelOffset
			{
				public int Distance;
			}

			public static readonly PanelOffset MarkersToPanelDynC = new PanelOffset { Distance = 10 };
			public static PanelOffset MarkersToPanelDyn;
		}

		/// <summary>
		/// Maps the view's points to the video's: the view shows the video unscaled, moved by the measure's video location.
		/// </summary>
		public class VideoMapping
		{
			readonly DynMeasure measure;

			public VideoMapping(DynMeasure measure)
			{
				this.measure = measure;
			}

			public VideoMapping videoToShowControl => this;
			public VideoMapping videoView => this;

			public Point ToVideoPoint(int nuVideo, int x, int y)
			{
				return new Point(x - measure.videoLocation.X, y - measure.videoLocation.Y);
			}

			public int InverseScaleX(int nuVideo, int xv) => xv + measure.videoLocation.X;
			public int InverseScaleY(int nuVideo, int yv) => yv + measure.videoLocation.Y;
			public int GetAxisLength(int nuVideo) => AxisLength;
			public Size GetVideoSize(int nuVideo) => measure.videoSize;
		}
	}

	public static class CPointM
	{
		public static Point ToPoint(int x, int y) => new Point(x, y);
	}

	/// <summary>Angle limits and conversions of the horizontal/vertical angle measures.</summary>
	public class AngleH
	{
		public static float MinAngle = -180f;
		public static float MaxAngle = 180f;

		/// <summary>A sweep in degrees as a signed angle, from -180 to 180 (270 is -90).</summary>
		public float ConvertToFloatDegree(float lastAngle, float sweep)
		{
			float a = sweep % 360f;
			if (a > 180f) a -= 360f;
			else if (a < -180f) a += 360f;
			return a;
		}

		public float getMinMaxAngle(bool max) => max ? MaxAngle : MinAngle;
	}

	public static class XmlPerfData
	{
		public static void CompleteDictionary(XmlDictionary dictionary)
		{
			foreach (string name in new[] { DynMeasure.XmlElem_Pt0, DynMeasure.XmlElem_Pt1, DynMeasure.XmlElem_Pt2, DynMeasure.XmlElem_Pt0Video,
				DynMeasure.XmlElem_Pt2Video, DynMeasure.XmlElem_StartAngle, DynMeasure.XmlElem_SweepAngle, DynMeasure.XmlElem_TheAngleSense, "X", "Y" })
				dictionary.Add(name);
		}
	}

	public static class PieUtil
	{
		/// <summary>
		/// Fills the arc (startAngle, sweep) of a circle of the given size centred on the vertex, from color1 at its
		/// start to color2 at its end.
		/// </summary>
		public static void FillPie(UGraphics g, Point from, Point to, int size, int vertexY, int startAngle, float sweep, Color color1, Color color2)
		{
			var rect = new Rectangle(from.X - size / 2, vertexY - size / 2, size, size);
			using (var brush = new System.Drawing.Drawing2D.LinearGradientBrush(rect, color1, color2, startAngle))
				g.Graphics.FillPie(brush, rect, startAngle, sweep);
		}
	}

	public static class MeasureXmlExtensions
	{
		public static void PutTo(this Point pt, XmlWriter writer)
		{
			writer.WriteElementString("X", XmlConvert.ToString(pt.X));
			writer.WriteElementString("Y", XmlConvert.ToString(pt.Y));
		}

		/// <summary>Reads the X and Y elements PutTo writes, the reader on the point's element; leaves it after its end.</summary>
		public static void LoadFrom(ref this Point pt, XmlReader reader)
		{
			reader.ReadStartElement();
			pt.X = XmlConvert.ToInt32(reader.ReadElementContentAsString("X", ""));
			pt.Y = XmlConvert.ToInt32(reader.ReadElementContentAsString("Y", ""));
			reader.ReadEndElement();
		}

		public static void PutTo(this AngleSense sense, XmlWriter writer)
		{
			writer.WriteString(sense.ToString());
		}
	}
}
