using System.Drawing;
using System.IO;
using System.Xml;
using Ralralin.Document_Forms.ViewForms;

namespace Ralralin.DocClasses.Measure
{
	/// <summary>
	/// The angle from the horizontal at the vertex Pt0 to the arm towards Pt2, drawn as a pie.
	/// </summary>
	public partial class StaticMeasureAngleH
	{
		Point pointDynText;
		float measureValue;

		protected static void FillDictionary(XmlDictionary dictionary)
		{
			StaticMeasure.CompleteDictionary(dictionary);
			Ralralin.Utility_classes.XmlDictionaryExtensions.AddKeys(dictionary, new string[] { XmlElem_ClassName, "Point0", "Point1", "Point2", "X", "Y" });
		}

		/// <summary>
		/// The two arms from the vertex and the pie between them; the angles are counter-clockwise
		/// on screen, GDI+ turns clockwise.
		/// </summary>
		void DrawAnglePie(UGraphics g, Point vertex, Point pt1, Point pt2, Brush brush, Pen pen, float startAngle, float sweepAngle)
		{
			g.Graphics.FillPie(brush, vertex.X - AxisOffset * 3, vertex.Y - AxisOffset * 3, AxisOffset * 6, AxisOffset * 6, -startAngle, -sweepAngle);
			g.DrawLine(pen, vertex, pt1);
			g.DrawLine(pen, vertex, pt2);
		}
	}

	/// <summary>Points of the measures in their binary records.</summary>
	static class MeasureBinaryIO
	{
		public static void WritePoint(BinaryWriter bWriter, Point pt)
		{
			bWriter.Write(pt.X);
			bWriter.Write(pt.Y);
		}

		public static Point ReadPoint(BinaryReader bReader)
		{
			return new Point(bReader.ReadInt32(), bReader.ReadInt32());
		}
	}
}
