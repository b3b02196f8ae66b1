using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml;

using Ralralin.DocClasses;
using Ralralin.DocClasses.Variable_Classes;
using Ralralin.DocClasses.Measure.StaticMeasure;
using Ralralin.Document_Forms.MarkersForm;
using Ralralin.Document_Forms.ViewForms;
using Ralralin.Utility_classes;

using DraleTix;

namespace Ralralin.DocClasses.Markers_Classes
{
	/// <summary>
	/// Angle measure defined by three clicked markers: the vertex, then a point on each arm.
	/// </summary>
	public class DynAngle3Pts : DynMeasure
	{
		Point firstPt, secondPt, thirdPt, textPt, arcPt;
		float arcStartAngle, arcSweepAngle, arcRadius, textAngle, textRadius;
		public const string XmlElem_ClassName = "DynAngle3Pts";
		const string startPt_X = "StartPtX", startPt_Y = "StartPtY";
		const string endPt_X = "EndPtX", endPt_Y = "EndPtY";
		const string prevPt_X = "PrevPtX", prevPt_Y = "PrevPtY";
		AngleSense angleSense;
		Angle2DRangeFinder angleRange = new Angle2DRangeFinder(0, 360);

		public DynAngle3Pts()
		{
			CommonInit();
		}

		public DynAngle3Pts(Control control, Size videoSize, Point startPoint)
		{
			container = control;
			this.videoSize = videoSize;
			this.startPt = startPoint;
			this.measureStarted = true;
			CommonInit();
		}

		protected override void CommonInit()
		{
			base.CommonInit();
			typeOfMeasure = DynMeasureTypes.Angle3Pts;
			// Three marker slots, all -1 until markers are picked.
			markerNumbers = new int[3] { -1, -1, -1 };
			unit = "°";
		}

		public override DynMeasure Copy()
		{
			var newMeasure = new DynAngle3Pts();
			newMeasure.Copy(this);
			return newMeasure;
		}

		public override void Copy(DynMeasure srcDynMeasure)
		{
			Debug.Assert(DynMeasureType == DynMeasureTypes.Angle3Pts);

			base.Copy(srcDynMeasure);

			var srcDynAngle3Pts = srcDynMeasure as DynAngle3Pts;

			// Sizes are copied again after the base copy; marker names are left to be rebuilt from
			// numbers.
			measureSize = srcDynAngle3Pts.measureSize;
			videoSize = srcDynAngle3Pts.videoSize;

			needInnerBuild = true;
		}

		/// <summary>
		/// The measure is finished once the third point is placed; drawing here stops from then on.
		/// </summary>
		public override bool MeasureEnded { get { return ptCnt == 3; } }
		public override string DynMeasureTypeName { get { return Strings.StrDynAngle3Pts; } }
		protected override Color EndColor { get { return Color.FromArgb(204, 204, 102, 204); } }

		protected override Color TextColor { get { return Color.FromArgb(204, 204, 102, 204); } }

		protected override Color PieColor { get { return Color.FromArgb(204, 31, 31, 87); } }

		public override void OnMouseMove(Point currPt)
		{
			prevPt = currPt;
			changed = true;
		}

		/// <summary>
		/// Each call fills the next marker slot; extra calls after the third point are ignored. The
		/// second point ends the first arm and the third ends the second arm and finishes the
		/// build.
		/// </summary>
		public override void OnMouseUp(int markerNum, Point position)
		{
			if (ptCnt >= 3)
				return;
			ptCnt++;
			markerNumbers[ptCnt - 1] = markerNum;
			if (ptCnt == 2)
				endPt = position;
			if (ptCnt == 3)
			{
				prevPt = position;
				measureStarted = false;
				FinishBuild(container.FormProject().Document.Markers);
			}
			changed = true;
		}

		// Direction, in degrees, of the vector (x, y)
		private float GetAngle(float x, float y)
		{
			return (float)(Math.Atan2(y, x) * 180.0 / Math.PI);
		}

		public override void DrawMeasure(ICineContainer cineContainer, UGraphics g, float timeValue)
		{
			if (MeasureEnded) return;

			if (Visible)
			{
				if (!changed && videoBitmapScaled != null)
					return;

				base.DrawMeasure(cineContainer, g, timeValue);

				Graphics gr = g.Graphics;
				Point vertex = VideoToPanel(startPt);
				Point firstArm = VideoToPanel(ptCnt >= 2 ? endPt : prevPt);
				gr.DrawLine(movPen, vertex, firstArm);
				if (ptCnt >= 2)
				{
					Point secondArm = VideoToPanel(prevPt);
					gr.DrawLine(endPen, vertex, secondArm);

					// Angle from the first arm to the second, brought into 0 to 360; for example
					// arms at 30° and 100° give 70, and at 100° and 30° give -70 + 360 = 290.
					measure = GetAngle(prevPt.X - startPt.X, prevPt.Y - startPt.Y) - GetAngle(endPt.X - startPt.X, endPt.Y - startPt.Y);
					if (measure < 0) measure += 360;
					string text = measure.ToString("F", numFormat) + " " + unit;
					gr.DrawString(text, font, textBrush, vertex.X + 5, vertex.Y + 5);
				}
			}
		}

		protected override void InitBeforeDrawing(ICineContainer cineContainer)
		{
			CineContainer = cineContainer;
		}

		/// <summary>
		/// Weights the vertex four times against one for each arm end, so the centre lies close to
		/// the vertex; for example vertex (0,0) and ends (60,0), (0,60) give (10, 10).
		/// </summary>
		public override void FinishBuild(CMarkers markers)
		{
			// Compute center of gravity
			PointF ptCenter = new PointF(
				(4 * startPt.X + endPt.X + prevPt.X) / 6.0f,
				(4 * startPt.Y + endPt.Y + prevPt.Y) / 6.0f);

			var alt1 = new PointF[] { startPt, endPt, prevPt, ptCenter };
			alt1 = GraphicTransforms.SensibilityCorrect(alt1);
			startPt = Point.Round(alt1[0]);
			endPt = Point.Round(alt1[1]);
			prevPt = Point.Round(alt1[2]);

			if (AngleSense == 0)
			{
				firstPt = startPt;
				secondPt = endPt;
			}
			else // invert direction
			{
				firstPt = endPt;
				secondPt = startPt;
			}
			thirdPt = prevPt;
			measure = GetAngle(prevPt.X - startPt.X, prevPt.Y - startPt.Y) - GetAngle(endPt.X - startPt.X, endPt.Y - startPt.Y);
			if (measure < 0) measure += 360;
			if (markerNames == null)
				markerNames = new string[3] { "", "", "" };
			// Only slots with a picked marker get a name; others keep an empty string.
			for (int i = 0; i < 3; i++)
				if (markerNumbers[i] >= 0)
					markerNames[i] = markers[markerNumbers[i]].MarkerName;
			needInnerBuild = false;
		}

		/// <summary>
		/// Runs only when loading or a copy left the measure needing its derived values; repeats
		/// FinishBuild and also rebuilds the reference bitmap.
		/// </summary>
		public override void FinishBuildOnLoad(CMarkers markers)
		{
			if (needInnerBuild)
			{
				PointF ptCenter = new PointF(
					(4 * startPt.X + endPt.X + prevPt.X) / 6.0f,
					(4 * startPt.Y + endPt.Y + prevPt.Y) / 6.0f);

				var alt1 = new PointF[] { startPt, endPt, prevPt, ptCenter };
				alt1 = GraphicTransforms.SensibilityCorrect(alt1);

				startPt = Point.Round(alt1[0]);
				endPt = Point.Round(alt1[1]);
				prevPt = Point.Round(alt1[2]);

				if (AngleSense == 0)
				{
					firstPt = startPt;
					secondPt = endPt;
				}
				else // invert direction
				{
					firstPt = endPt;
					secondPt = startPt;
				}
				thirdPt = prevPt;
				measure = GetAngle(prevPt.X - startPt.X, prevPt.Y - startPt.Y) - GetAngle(endPt.X - startPt.X, endPt.Y - startPt.Y);
				if (measure < 0) measure += 360;
				if (markerNames == null)
					markerNames = new string[3] { "", "", "" };
				for (int i = 0; i < 3; i++)
					if (markerNumbers[i] >= 0)
						markerNames[i] = markers[markerNumbers[i]].MarkerName;
				needInnerBuild = false;
				UpdateVideoBitmap();
			}
		}

		/// <summary>
		/// Must list every element name written by PutTo so binary XML can store them as dictionary
		/// entries.
		/// </summary>
		public static void CompleteDictionary(XmlDictionary dictionary)
		{
			var priors = new[] { XmlElem_ClassName, DynMeasure.XmlElem_ClassName, startPt_X, startPt_Y, endPt_X, endPt_Y, prevPt_X, prevPt_Y };
			foreach (var prior in priors)
				dictionary.Add(prior);
		}

		// Pack it to xml
		public override void PutTo(XmlWriter writer)
		{
			writer.WriteElementString(startPt_X, XmlConvert.ToString(startPt.X));
			writer.WriteElementString(startPt_Y, XmlConvert.ToString(startPt.Y));
			writer.WriteElementString(endPt_X, XmlConvert.ToString(endPt.X));
			writer.WriteElementString(endPt_Y, XmlConvert.ToString(endPt.Y));
			writer.WriteElementString(prevPt_X, XmlConvert.ToString(prevPt.X));
			writer.WriteElementString(prevPt_Y, XmlConvert.ToString(prevPt.Y));
		}

		// Load it from xml
		public override void LoadFrom(XmlReader reader)
		{
			// Reads child elements in any order, skips unknown ones, and leaves missing
			// coordinates unchanged.
			while (reader.MoveToContent() == XmlNodeType.Element)
			{
				switch (reader.LocalName)
				{
					case startPt_X: startPt.X = reader.ReadElementContentAsInt(); break;
					case startPt_Y: startPt.Y = reader.ReadElementContentAsInt(); break;
					case endPt_X: endPt.X = reader.ReadElementContentAsInt(); break;
					case endPt_Y: endPt.Y = reader.ReadElementContentAsInt(); break;
					case prevPt_X: prevPt.X = reader.ReadElementContentAsInt(); break;
					case prevPt_Y: prevPt.Y = reader.ReadElementContentAsInt(); break;
					default: reader.Skip(); break;
				}
			}
			reader.ReadEndElement();
			needInnerBuild = true;
		}

		// Pack it to binary
		public override void PutTo(BinaryWriter bWriter)
		{
			bWriter.Write(startPt.X);
			bWriter.Write(startPt.Y);
			bWriter.Write(endPt.X);
			bWriter.Write(endPt.Y);
			bWriter.Write(prevPt.X);
			bWriter.Write(prevPt.Y);
		}

		// Load it from binary
		public override void GetFrom(BinaryReader bReader, int version)
		{
			startPt.X = bReader.ReadInt32();
			startPt.Y = bReader.ReadInt32();
			endPt.X = bReader.ReadInt32();
			endPt.Y = bReader.ReadInt32();
			prevPt.X = bReader.ReadInt32();
			prevPt.Y = bReader.ReadInt32();
			typeOfMeasure = DynMeasureTypes.Angle3Pts;
			needInnerBuild = true;
		}
	}
}
