using System;
using System.Linq;
using System.Drawing;
using Ralralin.Document_Forms.ViewForms;
using System.Xml;
using System.Windows.Forms;
using System.IO;

namespace Ralralin.DocClasses.Measure
{
	/// <summary>
	/// A static measure is a measure left frozen (kind of bookmark) on the video.
	/// A static measure works on the "native" video, i.e. on a pVideo, nuVideo, but NOT on a substream.
	/// It may be restricted to a camera.
	/// We can store a sequence representing the video, up to the last image of the video, with the measure region framed.
	///
	/// The "frozen measure" is contained into the videoBitmap measurePt.
	///
	/// It may "live" (i.e. be editted).
	///
	/// It follows the video being played (bilinear). If the measure is scaled, it results from the area of its frame.
	/// (notion of reference to the video).
	///
	/// Three different levels in the filtering of an image (for a measure e.g.):
	/// * plain filter
	///     i.e. on an unscaled and framed image, default values
	/// * scale + filter
	///     applying the scaling to the image
	/// * scale + filter + frame
	///
	///
	/// Hence it has the following (maybe redundant) properties:
	/// * videoBitmap defining the bookmarked image
	/// * measure
	/// * unit (?)
	/// * videoRect: the rectangle of the video in framing reference
	///
	/// The ability to move a measure is left to the creator or subclasses
	/// </summary>
	public class StaticMeasureAngle3P : StaticMeasure
	{
		/// <summary>
		/// Pt0, Pt1 and Pt2 are the three clicked points; the Video copies keep the points in video
		/// coordinates.
		/// </summary>
		protected Point Pt0;
		protected Point Pt1;
		protected Point Pt2;
		protected Point Pt0Video;
		protected Point Pt1Video;
		/// <summary>
		/// Arc parameters in degrees, in the form GDI+ DrawArc and DrawPie take, with the sweep
		/// measured from startAngle.
		/// </summary>
		protected float startAngle;
		protected float sweepAngle;
		/// <summary>
		/// Angle from the previous mouse move, kept so the sweep can follow the pointer between
		/// updates.
		/// </summary>
		protected float previousAngle;
		protected float measureStartAngle;
		protected float measureEndAngle;
		/// <summary>
		/// Sense in which the sweep is taken.
		/// </summary>
		protected AngleSense theAngleSense;
		protected Pen endArcPen;
		protected SolidBrush pieBrush;

		public const string XmlElem_ClassName = "StaticMeasureAngle3P";

		public static string MeasureType;

		public StaticMeasureAngle3P()
		{
			typeMeasure = MeasureType;
			unit = "°";
		}

		protected override void CommonInit()
		{
			theAngleSense = AngleSense.stdClockwise;
		}

		protected override void CreateGraphicObjects()
		{
			base.CreateGraphicObjects();
			endArcPen = new Pen(EndColor, 2);
			pieBrush = new SolidBrush(Color.FromArgb(60, MovColor));
		}

		public override void DisposeGraphicObjects()
		{
			base.DisposeGraphicObjects();
			endArcPen?.Dispose();
			pieBrush?.Dispose();
			endArcPen = null;
			pieBrush = null;
		}

		/// <summary>
		/// The vertex Pt0 is where the measure starts; the first arm goes to Pt1, the second to Pt2.
		/// </summary>
		public override void OnMouseDown(Point startPt)
		{
			base.OnMouseDown(startPt);
			Pt0 = Pt1 = Pt2 = startPt;
			CurrentPhase = 1;
		}

		public override void OnMouseMove(Point currPt)
		{
			base.OnMouseMove(currPt);
			if (CurrentPhase == 1)
				Pt1 = currPt;
			else if (CurrentPhase == 2)
			{
				Pt2 = currPt;
				sweepAngle = ComputeSweepAngle(GetAngleToHoriz(Pt2, Pt0), startAngle);
			}
		}

		public override void OnMouseUp(Point endPt)
		{
			base.OnMouseUp(endPt);
			if (CurrentPhase == 1)
			{
				Pt1 = endPt;
				startAngle = GetAngleToHoriz(Pt1, Pt0);
				measureStartAngle = startAngle;
				CurrentPhase = 2;
			}
			else if (CurrentPhase == 2)
				OnMouseUpScndPt(endPt);
		}

		/// <summary>
		/// Virtual hook for the release that fixes the second point, so the compensated subclass
		/// can change only that step.
		/// </summary>
		protected virtual void OnMouseUpScndPt(Point endPt)
		{
			Pt2 = endPt;
			measureEndAngle = GetAngleToHoriz(Pt2, Pt0);
			sweepAngle = ComputeSweepAngle(measureEndAngle, startAngle);
			measure = Math.Abs(sweepAngle);
			CurrentPhase = 3;
			MeasureFinished(this);
		}

		protected override void DoDrawMeasure(UGraphics g)
		{
			using (Pen pen = new Pen(measureEnded ? EndColor : MovColor, 2))
			{
				g.DrawLine(pen, Pt0, Pt1);
				if (CurrentPhase >= 2)
					g.DrawLine(pen, Pt0, Pt2);
			}
			int r = GetRadius(Pt0, Pt1, Pt2);
			if (CurrentPhase >= 2 && r > 0)
				using (SolidBrush brush = new SolidBrush(Color.FromArgb(60, MovColor)))
					g.Graphics.FillPie(brush, Pt0.X - r, Pt0.Y - r, 2 * r, 2 * r, -startAngle, -sweepAngle);
			if (measureEnded)
				DrawText(g, PlaceText(Pt0, 10, 10), MeasureText, 0f, 10f);
		}

		/// <summary>
		/// Radius of the arc drawn for three points; static so it can be used without an instance.
		/// </summary>
		public static int GetRadius(Point Pt0,Point Pt1,Point Pt2)
		{
			// A third of the shorter arm.
			double a1 = Math.Sqrt(SqDistance(Pt0, Pt1)), a2 = Math.Sqrt(SqDistance(Pt0, Pt2));
			return (int)(Math.Min(a1, a2) / 3);
		}

		protected float ComputeSweepAngle(float newAngle,float startAngle)
		{
			return ComputeSweepAngle(newAngle, startAngle, theAngleSense);
		}

		/// <summary>
		/// Static form with the sense passed in, so callers without an instance can compute a
		/// sweep; the protected overload takes the same two angles without it.
		/// </summary>
		public static float ComputeSweepAngle(float newAngle,float startAngle,AngleSense theAngleSense)
		{
			// The turn from startAngle to newAngle, in degrees: the shorter way by default, always
			// counter-clockwise (0..360) or always clockwise (-360..0) when a sense is forced.
			float d = (newAngle - startAngle) % 360f;
			switch (theAngleSense)
			{
				case AngleSense.antiClockwise: return d < 0 ? d + 360f : d;
				case AngleSense.clockwise: return d > 0 ? d - 360f : d;
				default:
					if (d > 180f) d -= 360f;
					if (d <= -180f) d += 360f;
					return d;
			}
		}

		protected override void AdaptPointsToNativeVideo()
		{
		}

		public override float Measure
		{
			get
			{return measure;}
		}

		public static void CompleteDictionary(XmlDictionary dictionary)
		{
			Ralralin.Utility_classes.XmlDictionaryExtensions.AddKeys(dictionary, new string[] { XmlElem_ClassName, "Pt0", "Pt1", "Pt2" });
		}

		public override void PutTo(XmlWriter writer)
		{
			writer.WriteStartElement(XmlElem_ClassName);
			base.PutTo(writer);
			writer.WriteElementString("Pt0", Pt0.X + " " + Pt0.Y);
			writer.WriteElementString("Pt1", Pt1.X + " " + Pt1.Y);
			writer.WriteElementString("Pt2", Pt2.X + " " + Pt2.Y);
			writer.WriteEndElement();
		}

		public override void LoadFrom(XmlReader reader)
		{
			using (XmlReader sub = reader.ReadSubtree())
			{
				sub.Read();
				while (sub.Read())
				{
					if (sub.NodeType != XmlNodeType.Element)
						continue;
					switch (sub.LocalName)
					{
						case "Pt0": Pt0 = ParsePoint(sub.ReadElementContentAsString()); break;
						case "Pt1": Pt1 = ParsePoint(sub.ReadElementContentAsString()); break;
						case "Pt2": Pt2 = ParsePoint(sub.ReadElementContentAsString()); break;
						default: base.LoadFrom(sub); break;
					}
				}
			}
			startAngle = GetAngleToHoriz(Pt1, Pt0);
			sweepAngle = ComputeSweepAngle(GetAngleToHoriz(Pt2, Pt0), startAngle);
			measure = Math.Abs(sweepAngle);
			measureEnded = true;
			CurrentPhase = 3;
		}

		static Point ParsePoint(string text)
		{
			string[] xy = text.Split(' ');
			return new Point(int.Parse(xy[0]), int.Parse(xy[1]));
		}

		public override void PutTo(BinaryWriter bWriter)
		{
			base.PutTo(bWriter);
			bWriter.Write(Pt0.X); bWriter.Write(Pt0.Y);
			bWriter.Write(Pt1.X); bWriter.Write(Pt1.Y);
			bWriter.Write(Pt2.X); bWriter.Write(Pt2.Y);
			bWriter.Write((int)theAngleSense);
		}

		public override void GetFrom(BinaryReader bReader,int version)
		{
			base.GetFrom(bReader, version);
			Pt0 = new Point(bReader.ReadInt32(), bReader.ReadInt32());
			Pt1 = new Point(bReader.ReadInt32(), bReader.ReadInt32());
			Pt2 = new Point(bReader.ReadInt32(), bReader.ReadInt32());
			theAngleSense = (AngleSense)bReader.ReadInt32();
			startAngle = GetAngleToHoriz(Pt1, Pt0);
			sweepAngle = ComputeSweepAngle(GetAngleToHoriz(Pt2, Pt0), startAngle);
			measure = Math.Abs(sweepAngle);
			CurrentPhase = 3;
		}

		static StaticMeasureAngle3P()
		{
			// Type label identifying this measure.
			MeasureType="Ang 3 Pts";
		}
	}
}
