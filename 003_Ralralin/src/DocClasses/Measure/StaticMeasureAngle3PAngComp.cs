/*
 * Angle measure over three points that keeps its parent's mouse-down and first-arm steps, while
 * its own overrides take over moving, ending, drawing and storage; its type string is set once,
 * statically.
 */
using System.Drawing;
using Ralralin.Document_Forms.ViewForms;
using System.Xml;
using System.Windows.Forms;

namespace Ralralin.DocClasses.Measure
{
	public class StaticMeasureAngle3PAngComp : StaticMeasureAngle3P
	{
		private Point compPt0;
		private Point compPt1;
		private Pen compPen;

		public const string XmlElem_ClassName = "StaticMeasureAngle3PAngComp";

		public static string MeasureType;

		public StaticMeasureAngle3PAngComp()
		{
		}

		/// <summary>
		/// The base constructor calls this instead of the parent's version, so theAngleSense keeps
		/// its default 0, stdClockwise: sweeps still take the shorter way.
		/// </summary>
		protected override void CommonInit()
		{
		}

		protected override void CreateGraphicObjects()
		{
		}

		public override void DisposeGraphicObjects()
		{
		}

		public override void OnMouseMove(Point currPt)
		{
		}

		protected override void OnMouseUpScndPt(Point endPt)
		{
		}

		protected override void DoDrawMeasure(UGraphics g)
		{
		}

		protected override void AdaptPointsToNativeVideo()
		{
		}

		public static void CompleteDictionary(XmlDictionary dictionary)
		{
		}

		public override void PutTo(XmlWriter writer)
		{
		}

		public override void LoadFrom(XmlReader reader)
		{
		}

		static StaticMeasureAngle3PAngComp()
		{
			// Set before any instance exists, so every reader of MeasureType sees this string.
			MeasureType="Ang comp 3 Pts";
		}
	}
}
