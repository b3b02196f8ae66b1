/*
 * Three-point angle measure that reuses the parent's mouse handling, drawing and binary storage.
 * It folds the start angle with FixAngleTo0_90 and takes the sweep from the wrapping static rule,
 * so its reported value is never negative. Its XML form wraps the parent's element inside its own.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Xml;

namespace Ralralin.DocClasses.Measure
{
	public partial class StaticMeasureAngleV : StaticMeasureAngleH
	{
		[NotOnlyColorDependent]
		public StaticMeasureAngleV()
		{
        }

		[NotOnlyColorDependent]
		public StaticMeasureAngleV(Control control, Size videoSize, Point startPoint)
			: base(control, videoSize, startPoint)
		{
			// Runs after the parent constructor and replaces the type name it set.
			this.MeasureTypeName = StaticMeasureAngleV.MeasureType;
		}

		protected override void CommonInit()
		{
			base.CommonInit();
			base.PutAngleIn = true;
		}

		protected override float FixStartAngle(float newAngle)
		{
            return base.FixAngleTo0_90(newAngle);
		}

		protected override float ComputeSweepAngle(float newAngle)
		{
            // Calls the parent's static rule explicitly: a start of 20 and a target of 350 under
            // antiClockwise give -330, returned as 30.
            return StaticMeasureAngleH.ComputeSweepAngle(newAngle, this.startAngle, this.theAngleSense);
		}

		public new static float ComputeSweepAngle(float newAngle, float startAngle, StaticMeasure.AngleSense theAngleSense)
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

		protected override void MakeDynAxisPoint(int radius = 30)
		{
            base.MakeDynAxisPoint(this.Pt0, radius);
		}

		public new static void CompleteDictionary(XmlDictionary dictionary)
		{
            StaticMeasureAngleV.FillDictionary(dictionary);
		}

		public override void PutTo(XmlWriter writer)
		{
			writer.WriteStartElement("StaticMeasureAngleV");
			base.PutTo(writer);
			writer.WriteEndElement();
		}

		public override void LoadFrom(XmlReader reader)
		{
			// The parent's nested element is handed to base.LoadFrom, which reads through its own
			// end element before this loop goes on. Valid is set after the loop.
			while (reader.Read())
			{
				if (reader.IsStartElement())
				{
					if (!(reader.LocalName == "StaticMeasureAngleV"))
					{
						base.LoadFrom(reader);
					}
				}
				else if (reader.NodeType == XmlNodeType.EndElement && reader.LocalName == "StaticMeasureAngleV")
				{
					break;
				}
			}
			base.Valid = true;
		}

		[NotOnlyColorDependent]
		public static new string MeasureType = "Ang/Vert";

		public new const string XmlElem_ClassName = "StaticMeasureAngleV";
	}
}
