/*
 * Builds an angle measure from three screen points as the mouse moves through the phases held in
 * the base class. The first release stores Pt1. The second fixes Pt2 and the start direction, and
 * any later release finishes the measure. On each move the arm that is being placed goes through
 * fixPoint, the sweep is recomputed from the start angle, and the label is re-placed at mid-arc.
 * The sweep is the reported measure. Subclasses change the start angle, the sweep rule and the
 * axis point through virtual hooks, and the points are saved through XML or a binary stream.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using Ralralin.DocClasses.Kine_Class;
using Ralralin.Document_Forms.ViewForms;
using Ralralin.DocClasses.Markers_Classes;

namespace Ralralin.DocClasses.Measure
{
	public partial class StaticMeasureAngleH : StaticMeasure
	{
		/// <summary>
		/// The reported value is the current sweep in degrees, read live rather than from
		/// measureValue.
		/// </summary>
		public override float Measure => this.sweepAngle;

		protected override Color MovColor => Color.Plum;

		protected override Color EndColor => Color.DarkViolet;

		protected override Color TextColor => Color.LightCyan;

		[NotOnlyColorDependent]
		public StaticMeasureAngleH()
		{
		}

		[NotOnlyColorDependent]
		public StaticMeasureAngleH(Control control, Size videoSize, Point startPoint)
			: base(control, videoSize, startPoint)
		{
			this.MeasureTypeName = StaticMeasureAngleH.MeasureType;
		}

		protected override void CommonInit()
		{
			base.PutAngleIn = true;
		}

		protected override void CreateGraphicObjects()
		{
			base.CreateGraphicObjects();
			// White at alpha 100 of 255, so the filled arc lets the video show through.
			this.pieBrush = new SolidBrush(Color.FromArgb(100, Color.White));
		}

		public override void DisposeGraphicObjects()
		{
			// Releases the brush made in CreateGraphicObjects and the pen made by the field
			// initializer before the base releases its own objects.
			this.pieBrush.Dispose();
			this.anglePen.Dispose();
			base.DisposeGraphicObjects();
		}

		public override void OnMouseMove(Point currPt)
		{
			switch (base.CurrentPhase)
			{
			// Phase 2: Pt1 follows the mouse through fixPoint against PreviousPt, and the sweep
			// runs from previousAngle to the Pt0-to-Pt1 direction. The label is placed from Pt2 at
			// mid-arc, so a start of 30 and a sweep of 60 put it at 60 degrees.
			case 2:
			{
				this.Pt1 = base.fixPoint(base.PreviousPt, currPt);
				this.MakeDynAxisPoint(30);
				this.startAngle = this.previousAngle;
				float angle = base.FixAngleTo0_360(base.AngleBetweenTwoPoints(this.Pt0, this.Pt1));
				this.sweepAngle = this.ComputeSweepAngle(angle);
				// Pt0 is replaced only after the angle is taken, so this move's sweep still used
				// the earlier Pt0.
				this.Pt0 = this.PreviousPt;
				float angle2 = base.FixAngleTo0_360(this.startAngle + this.sweepAngle / 2f);
				this.pointDynText = base.PlaceText(this.Pt2, angle2, 70);
				base.MeasureSurfaceChanged(this);
				return;
			}
			// Phase 3 mirrors phase 2, with Pt2 following the mouse and the label placed from Pt1.
			case 3:
				this.Pt2 = base.fixPoint(base.PreviousPt, currPt);
				this.MakeDynAxisPoint(30);
				this.startAngle = this.previousAngle;
				this.sweepAngle = this.ComputeSweepAngle(base.FixAngleTo0_360(base.AngleBetweenTwoPoints(this.Pt0, this.Pt2)));
				this.Pt0 = this.PreviousPt;
				this.pointDynText = base.PlaceText(this.Pt1, base.FixAngleTo0_360(this.startAngle + this.sweepAngle / 2f), 70);
				base.MeasureSurfaceChanged(this);
				return;
			default:
				return;
			}
		}

		public override void OnMouseUp(Point endPt)
		{
			base.UpDateVideoRectTowardsNewScreenRect();
            switch (base.CurrentPhase) {
                case 1:
                    // First release: Pt1 is stored, the start angle is zeroed and PreviousPt is
                    // set 100 units right of ScreenPoint as the fixPoint anchor for phase 2.
                    this.Pt1 = endPt;
                    this.previousAngle = 0f;
                    base.CurrentPhase++;
                    base.PreviousPt = new Point(base.ScreenPoint.X + 100, base.ScreenPoint.Y);
				    this.pointDynText = base.PlaceText(this.Pt2, 0, 70);
				    break;
                case 2:
                    this.Pt2 = base.fixPoint(base.PreviousPt, endPt);
                    this.MakeDynAxisPoint(30);
                    // The start direction is taken from Pt1 toward Pt0 and then passed through
                    // FixStartAngle, which keeps it unchanged here and folds it with
                    // FixAngleTo0_90 in the vertical subclass.
                    this.previousAngle = base.FixAngleTo0_360(base.AngleBetweenTwoPoints(this.Pt1, this.Pt0));
                    this.startAngle = this.FixStartAngle(this.previousAngle);
                    // The sweep toward the Pt0-to-Pt2 direction goes through the overridable
                    // instance rule, so a subclass can supply its own rule here.
                    this.sweepAngle = this.ComputeSweepAngle(base.FixAngleTo0_360(base.AngleBetweenTwoPoints(this.Pt0, this.Pt2)));
                    // For interactive input a counter-clockwise sense flips the sweep sign once,
                    // then the sense is set to stdClockwise so later recomputes take the plain newAngle
                    // minus start path.
                    if (!base.ByTheCode) {
                        if (this.theAngleSense == StaticMeasure.AngleSense.antiClockwise) {
                            this.sweepAngle = -this.sweepAngle;
                        }
                        this.theAngleSense = StaticMeasure.AngleSense.stdClockwise;
                    }
                    // PreviousPt moves toward Pt0 through fixPoint and becomes the anchor for
                    // phase 3 moves.
                    this.PreviousPt = base.fixPoint(base.PreviousPt, this.Pt0);
                    this.pointDynText = base.PlaceText(this.Pt1, base.FixAngleTo0_360(this.startAngle + this.sweepAngle / 2f), 70);
                    base.CurrentPhase++;
                    break;
                default:
                    this.MeasureFinished(this);
                    break;
            }

            // Every release, including the first, marks the measure valid, unlocks redraw,
            // notifies the surface and applies the Y animation shift.
            base.Valid = true;
            base.LockSetRedraw = false;
            base.MeasureSurfaceChanged(this);
            base.ApplyYAnimationShift();
		}

		/// <summary>
		/// Nothing is drawn while LockSetRedraw is set, and any exception thrown while drawing is
		/// swallowed, so a paint never fails out of this method.
		/// </summary>
		protected override void DoDrawMeasure(UGraphics g)
		{
			try
			{
				if (!base.LockSetRedraw)
				{
					using (Matrix freeMatrix = g.GetNewMatrix())
					{
						freeMatrix.Translate(this.ScreenPoint.X, this.ScreenPoint.Y);
						this.DrawAnglePie(g, this.Pt0, this.Pt1, this.Pt2, this.pieBrush, this.anglePen, this.startAngle, this.sweepAngle);
						float textAngle = base.FixAngleTo0_360(this.startAngle + this.sweepAngle / 2f);
						string s2 = base.MeasureText;
						// The label point gets its own dot only when it differs from the axis
						// point, which avoids drawing two dots in the same place.
						if (this.pointDynText != this.dynAxisPoint[1])
						{
							base.DrawPoint(g, this.pointDynText, this.MovColor, 5);
						}
						base.DrawText(g, this.pointDynText, s2, textAngle, 10f);
						base.DrawPoint(g, this.dynAxisPoint[1], this.MovColor, 5);
					}
				}
			}
			catch
			{
			}
		}

		protected virtual void MakeDynAxisPoint(int radius = 30)
		{
            base.MakeDynAxisPoint(this.Pt0, radius);
		}

		protected virtual float FixStartAngle(float newAngle)
		{
            return newAngle;
		}

		/// <summary>
		/// The sign follows theAngleSense and the result is not wrapped: a start of 90 and a target
		/// of 30 give -60 under stdClockwise and 60 under antiClockwise.
		/// </summary>
		protected virtual float ComputeSweepAngle(float newAngle)
		{
            float result;
			if (this.theAngleSense == StaticMeasure.AngleSense.antiClockwise)
			{
				result = this.startAngle - newAngle;
			}
			else
			{
				result = newAngle - this.startAngle;
			}
			return result;
		}

		/// <summary>
		/// Uses the same sign rule, then adds 360 until the sweep is not negative. A start of 350
		/// and a target of 10 under stdClockwise give -340, returned as 20; positive values come
		/// back unchanged.
		/// </summary>
		public static float ComputeSweepAngle(float newAngle, float startAngle, StaticMeasure.AngleSense theAngleSense)
		{
            float sweep;
			if (theAngleSense == StaticMeasure.AngleSense.antiClockwise)
			{
				sweep = startAngle - newAngle;
			}
			else
			{
				sweep = newAngle - startAngle;
			}
			while (sweep < 0f)
			{
				sweep += 360f;
			}
			return sweep;
		}

		/// <summary>
		/// Pt1's native position goes to the base's Pt1Video, and the other two points go to fields
		/// of this class.
		/// </summary>
		protected override void AdaptPointsToNativeVideo()
		{
            this.Pt0Video = base.NativeVideoPoint(this.Pt0);
            base.Pt1Video = base.NativeVideoPoint(this.Pt1);
            this.Pt2Video = base.NativeVideoPoint(this.Pt2);
		}

		public static void CompleteDictionary(XmlDictionary dictionary)
		{
            StaticMeasureAngleH.FillDictionary(dictionary);
		}

		public override void PutTo(XmlWriter writer)
		{
			writer.WriteStartElement("StaticMeasureAngleH");
			base.PutTo(writer);
			StaticMeasure.PutPointIn(writer, this.Pt0, "Point0", 2);
			StaticMeasure.PutPointIn(writer, this.Pt1, "Point1", 2);
			StaticMeasure.PutPointIn(writer, this.Pt2, "Point2", 2);
			writer.WriteEndElement();
		}

		public override void LoadFrom(XmlReader reader)
		{
			// Point0 to Point2 are parsed here, and any other start element except the class
			// element is handed to base.LoadFrom. Valid is set even if the reader runs out before
			// the end element.
			while (reader.Read())
			{
				if (reader.IsStartElement())
				{
					string localName = reader.LocalName;
					string elementName = localName;
					if (!(elementName == "StaticMeasureAngleH"))
					{
						if (!(elementName == "Point0"))
						{
							if (!(elementName == "Point1"))
							{
								if (!(elementName == "Point2"))
								{
									base.LoadFrom(reader);
								}
								else
								{
									this.Pt2 = StaticMeasure.GetPtFrom(reader);
								}
							}
							else
							{
								this.Pt1 = StaticMeasure.GetPtFrom(reader);
							}
						}
						else
						{
							this.Pt0 = StaticMeasure.GetPtFrom(reader);
						}
					}
				}
				else if (reader.NodeType == XmlNodeType.EndElement && reader.LocalName == "StaticMeasureAngleH")
				{
					break;
				}
			}
			base.Valid = true;
		}

		public override void PutTo(BinaryWriter bWriter)
		{
			// The tag is written first, then measureValue, the base data and the three points,
			// which is the order GetFrom reads them in.
			bWriter.Write(30005);
			bWriter.Write(this.measureValue);
			base.PutTo(bWriter);
			MeasureBinaryIO.WritePoint(bWriter, this.Pt0);
			MeasureBinaryIO.WritePoint(bWriter, this.Pt1);
			MeasureBinaryIO.WritePoint(bWriter, this.Pt2);
		}

		public override void GetFrom(BinaryReader bReader, int version)
		{
			// Streams older than 30000 hold the same fields, but the start angle, sweep and sense
			// are reset to zero and stdClockwise. The base part is read as version 9 in both
			// paths.
			if (version < 30000)
			{
				this.measureValue = bReader.ReadSingle();
				base.GetFrom(bReader, 9);
				this.Pt0 = MeasureBinaryIO.ReadPoint(bReader);
				this.Pt1 = MeasureBinaryIO.ReadPoint(bReader);
				this.Pt2 = MeasureBinaryIO.ReadPoint(bReader);
				this.startAngle = (this.sweepAngle = 0f);
				this.theAngleSense = StaticMeasure.AngleSense.stdClockwise;
				return;
			}
			this.measureValue = bReader.ReadSingle();
			base.GetFrom(bReader, 9);
			this.Pt0 = MeasureBinaryIO.ReadPoint(bReader);
			this.Pt1 = MeasureBinaryIO.ReadPoint(bReader);
			this.Pt2 = MeasureBinaryIO.ReadPoint(bReader);
		}

		/// <summary>
		/// Pt0 is the point both arm directions are measured from and the point the axis point is
		/// built around.
		/// </summary>
		protected Point Pt0;

		protected Point Pt1;

		protected Point Pt2;

		protected Point Pt0Video;

		protected Point Pt2Video;

		protected float startAngle;

		protected float sweepAngle;

		/// <summary>
		/// Direction saved when a phase ends and copied into startAngle on each move.
		/// </summary>
		protected float previousAngle;

		/// <summary>
		/// Starts counter-clockwise; after the first interactive arm it becomes stdClockwise.
		/// </summary>
		protected StaticMeasure.AngleSense theAngleSense = StaticMeasure.AngleSense.antiClockwise;

		[NotOnlyColorDependent]
		public static string MeasureType = "Ang/Hor";

		protected const int AxisOffset = 10;

		private Pen anglePen = new Pen(Color.FromArgb(255, StaticMeasure.GetRandomColor()));

		protected SolidBrush pieBrush;

		public new const string XmlElem_ClassName = "StaticMeasureAngleH";
	}
}
