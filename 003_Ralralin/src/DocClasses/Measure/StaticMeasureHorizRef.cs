using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Xml;
using Ralralin.DocClasses.Kine_Class;
using Ralralin.Document_Forms.ViewForms;

namespace Ralralin.DocClasses.Measure
{
	public class StaticMeasureHorizRef : StaticMeasure
	{
		protected override Color MovColor => Color.Brown;

		protected override Color EndColor => Color.Maroon;

		[NotOnlyColorDependent]
		public StaticMeasureHorizRef()
		{
        }

		[NotOnlyColorDependent]
		public StaticMeasureHorizRef(Control control, Size videoSize, Point startPoint)
			: base(control, videoSize, startPoint)
		{
			this.MeasureTypeName = StaticMeasureHorizRef.MeasureType;
		}

		protected override void CommonInit()
		{
			base.PutAngleIn = false;
		}

		public override void OnMouseMove(Point currPt)
		{
			base.OnMouseMove(currPt);
			if (base.CurrentPhase == 2)
			{
				this.pointDynText = base.PlaceText(currPt, 0, 120);
			}
		}

		/// <summary>
		/// Phase 1 sets a provisional end and returns; any other phase finishes the reference,
		/// phase 2 after a dialog whose result is not used.
		/// </summary>
		public override void OnMouseUp(Point endPt)
		{
			base.UpDateVideoRectTowardsNewScreenRect();
            switch (base.CurrentPhase) {
                case 1:
                    base.CurrentPhase++;
                    base.PreviousPt = new Point(base.ScreenPoint.X + 100, base.ScreenPoint.Y);
                    return;
			    case 2: {
				    using (FrmQuestion frmQuestion = new FrmQuestion()) {
					    frmQuestion.SetTree(null, null, null, null, false, false);
					    frmQuestion.ShowDialog();
				    }
                    break;
			    }
            }

            this.MeasureFinished(this);
            base.Valid = true;
            base.LockSetRedraw = false;
            base.MeasureSurfaceChanged(this);
		}

		protected override void DoDrawMeasure(UGraphics g)
		{
			try
			{
				if (!base.LockSetRedraw)
				{
					if (g.DrawLineMode2 == DrawLine2Mode.Vectorial)
					{
						vectorialDrawLine item = new vectorialDrawLine(Color.White, this.EnPt, this.PreviousPt, 10);
						g.DrawLine2(item);
						// The label is always "1", the unit length this reference defines.
						new vectorialDrawText(this.TextColor, this.pointDynText, 10f, null, "1", null, base.PixelUnit);
					}
					else
					{
						base.DrawText(g, this.pointDynText, "1", 0f, 10f);
						g.DrawDragLine(StaticMeasureHorizRef.Pen1, StaticMeasureHorizRef.Pen2, this.EnPt, this.PreviousPt, 0f);
						base.DrawPoint(g, this.EnPt, this.EndColor, 5);
					}
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Only camera angles 10, 30, 60 and 70 are corrected; any other angle returns the raw
		/// horizontal offset. At 60 the result is dx times tan 60, about 1.732 times dx.
		/// </summary>
		private float ComputeHorizontalLength(Point point)
		{
			float dx = (float)Math.Abs(point.X - base.PreviousPt.X);
			float dy = (float)Math.Abs(point.Y - base.PreviousPt.Y);
			float angle = this.cameraAngle;
			float result;
			// Exact float comparison, so an angle like 30.0001 falls through to the uncorrected
			// case.
			if (angle != 10f)
			{
				if (angle != 30f)
				{
					if (angle != 60f)
					{
						if (angle != 70f)
						{
							result = dx;
						}
						else
						{
							result = (float)((double)dy - (double)dx * Math.Tan((double)(this.cameraAngle * 3.1415926f / 180f)));
						}
					}
					else
					{
						result = (float)((double)dx * Math.Tan((double)(this.cameraAngle * 3.1415926f / 180f)));
					}
				}
				else
				{
					result = (float)((double)dy - (double)dx * Math.Tan((double)(this.cameraAngle * 3.1415926f / 180f)));
				}
			}
			else
			{
				result = (float)((double)dx * Math.Tan((double)(this.cameraAngle * 3.1415926f / 180f)));
			}
			return result;
		}

		public override void PutTo(XmlWriter writer)
		{
			writer.WriteStartElement("StaticMeasureHorizRef");
			base.PutTo(writer);
			writer.WriteEndElement();
		}

		[NotOnlyColorDependent]
		public static string MeasureType = "Horizontal Reference";
	}
}
