/*
 * Two-point distance measure whose value is the pixel length between EnPt and the second end,
 * multiplied by Scale. A first release away from EnPt fixes the second end at once. A release on
 * EnPt waits for another click, and the label trails the mouse in the meantime. In calibration
 * mode no release finishes or validates the measure. The three scales are saved with the measure
 * in both XML and binary form.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using Ralralin.DocClasses.Kine_Class;
using Ralralin.Document_Forms.ViewForms;
using Ralralin.DocClasses.Markers_Classes;
using NLog;

namespace Ralralin.DocClasses.Measure
{
	public partial class StaticMeasureDistance : StaticMeasure
	{
		public float ScaleH
		{
			get
			{
                return this.scaleH;
			}
			set
			{
                this.scaleH = value;
			}
		}

		public float ScaleV
		{
			get
			{
                return this.scaleV;
			}
			set
			{
                this.scaleV = value;
			}
		}

		public float Scale
		{
			get
			{
                return this.scale;
			}
			set
			{
                this.scale = value;
			}
		}

		public bool CalirationMode
		{
			get
			{
                return this.calibrationMode;
			}
			set
			{
                this.calibrationMode = value;
			}
		}

		protected override Color MovColor => Color.Bisque;

		protected override Color EndColor => Color.Chocolate;

		protected override Color TextColor => Color.LightYellow;

		[NotOnlyColorDependent]
		public StaticMeasureDistance()
		{
        }

		[NotOnlyColorDependent]
		public StaticMeasureDistance(Control control, Size videoSize, Point startPoint)
			: base(control, videoSize, startPoint)
		{
			this.MeasureTypeName = StaticMeasureDistance.MeasureType;
		}

		protected override void CommonInit()
		{
			this.calibrationMode = false;
			base.PutAngleIn = false;
		}

		public override void OnMouseMove(Point currPt)
		{
			base.OnMouseMove(currPt);
			// The label is re-placed from the mouse point only while the second end is pending.
			if (base.CurrentPhase == 2)
			{
				this.pointDynText = base.PlaceText(currPt, 0, 70);
				base.MeasureSurfaceChanged(this);
				return;
			}
		}

		public override void OnMouseUp(Point endPt)
		{
			base.UpDateVideoRectTowardsNewScreenRect();
            switch (base.CurrentPhase) {
                case 1:
                    // A release away from EnPt counts as a drag.
                    if (endPt != base.EnPt) {
                        // Dragged: the second end is where the button went up.
                        base.CurrentPhase++;
                        goto case 2;
                    }
                    // Plain click: the measure waits for a second click with PreviousPt set 100
                    // units right of ScreenPoint, and the return skips the finishing block.
                    base.CurrentPhase++;
                    base.PreviousPt = new Point(base.ScreenPoint.X + 100, base.ScreenPoint.Y);
				    return;
			    case 2:
				    // The second end is fixed: the length in pixels, times the scale, is the
				    // measure. A calibration keeps the scales it was given.
				    base.PreviousPt = endPt;
				    // PreviousPt must be set first because DistanceFromPrevious measures from it.
				    // EnPt (0,0) to (30,40) is 50, and with a scale of 1.5 the measure is 75.
				    this.measureValue = this.DistanceFromPrevious(base.EnPt) * this.scale;
				    base.CurrentPhase++;
				    break;
            }

            // A measure is finished once its second end is fixed; a calibration is not.
            if (!this.CalirationMode) {
                // Phases past 2 skip the switch and reach this block as well.
                this.MeasureFinished(this);
                base.Valid = true;
                base.LockSetRedraw = false;
                base.MeasureSurfaceChanged(this);
            }
		}

		protected override void DoDrawMeasure(UGraphics g)
		{
			try
			{
				if (!base.LockSetRedraw)
				{
                    // Two decimals in the current culture, so 75.5 shows as 75.50 or 75,50.
                    string s = string.Format(CultureInfo.CurrentCulture.NumberFormat, "{0:F2}", this.Measure);
					base.DrawText(g, this.pointDynText, s, 0f, 10f);
					g.DrawDragLine(StaticMeasureDistance.Pen1, StaticMeasureDistance.Pen2, this.EnPt, this.PreviousPt, 0f);
					base.DrawPoint(g, this.EnPt, this.EndColor, 5);
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Pythagorean length from PreviousPt, with the squares summed in int before the root:
		/// offsets of 30 and 40 give 50.
		/// </summary>
		private float DistanceFromPrevious(Point point)
		{
			int dx = Math.Abs(point.X - base.PreviousPt.X);
			int dy = Math.Abs(point.Y - base.PreviousPt.Y);
			return (float)Math.Sqrt((double)(dx * dx + dy * dy));
		}

		public static void CompleteDictionary(XmlDictionary dictionary)
		{
            StaticMeasureDistance.FillDictionary(dictionary);
		}

		public override void PutTo(XmlWriter writer)
		{
			writer.WriteStartElement("StaticMeasureDistance");
			base.PutTo(writer);
			// The round-trip format keeps each float exact when it is written as text.
			writer.WriteElementString("ScaleH", this.scaleH.ToString("R"));
			writer.WriteElementString("ScaleV", this.scaleV.ToString("R"));
			writer.WriteElementString("Scale", this.scale.ToString("R"));
			writer.WriteEndElement();
		}

		public override void LoadFrom(XmlReader reader)
		{
			// Reads until the class's end element, passing every inner start element except the
			// class element to base.LoadFrom.
			while (reader.Read())
			{
				if (reader.IsStartElement())
				{
					string localName = reader.LocalName;
					string text = localName;
					if (!(text == "StaticMeasureDistance"))
					{
						base.LoadFrom(reader);
					}
				}
				else if (reader.NodeType == XmlNodeType.EndElement && reader.LocalName == "StaticMeasureDistance")
				{
					break;
				}
			}
			base.Valid = true;
		}

		public override void PutTo(BinaryWriter bWriter)
		{
            // Writes the tag, measureValue and base data, then ScaleH, ScaleV and Scale, in the
            // order GetFrom reads them.
            bWriter.Write(30001);
			bWriter.Write(this.measureValue);
			base.PutTo(bWriter);
			bWriter.Write(this.scaleH);
			bWriter.Write(this.scaleV);
			bWriter.Write(this.scale);
		}

		public override void GetFrom(BinaryReader bReader, int version)
		{
            // Both version paths read the same fields, with the base part as version 9, and the
            // three scales follow in every case.
            if (version < 30000)
			{
				this.measureValue = bReader.ReadSingle();
				base.GetFrom(bReader, 9);
			}
			else
			{
				this.measureValue = bReader.ReadSingle();
				base.GetFrom(bReader, 9);
			}
			this.scaleH = bReader.ReadSingle();
			this.scaleV = bReader.ReadSingle();
			this.scale = bReader.ReadSingle();
		}

		/// <summary>
		/// Scales default to 1, so an unset scale reports raw pixels.
		/// </summary>
		private float scaleH = 1f;

		private float scaleV = 1f;

		private float scale = 1f;

		/// <summary>
		/// Set through CalirationMode and cleared by CommonInit.
		/// </summary>
		private bool calibrationMode;

		[NotOnlyColorDependent]
		public static string MeasureType = "Distance";

		public new const string XmlElem_ClassName = "StaticMeasureDistance";
	}
}
