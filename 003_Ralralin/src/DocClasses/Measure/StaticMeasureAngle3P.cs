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
		}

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

		public override void OnMouseUp(Point endPt)
		{
		}

		/// <summary>
		/// Virtual hook for the release that fixes the second point, so the compensated subclass
		/// can change only that step.
		/// </summary>
		protected virtual void OnMouseUpScndPt(Point endPt)
		{
		}

		protected override void DoDrawMeasure(UGraphics g)
		{
		}

		/// <summary>
		/// Radius of the arc drawn for three points; static so it can be used without an instance.
		/// </summary>
		public static int GetRadius(Point Pt0,Point Pt1,Point Pt2)
		{
			return 0;
		}

		protected float ComputeSweepAngle(float newAngle,float startAngle)
		{
			return 0;
		}

		/// <summary>
		/// Static form with the sense passed in, so callers without an instance can compute a
		/// sweep; the protected overload takes the same two angles without it.
		/// </summary>
		public static float ComputeSweepAngle(float newAngle,float startAngle,AngleSense theAngleSense)
		{
			return 0;
		}

		protected override void AdaptPointsToNativeVideo()
		{
		}

		public override float Measure
		{
			get
			{return default(float);}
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

		public override void PutTo(BinaryWriter bWriter)
		{
		}

		public override void GetFrom(BinaryReader bReader,int version)
		{
		}

		static StaticMeasureAngle3P()
		{
			// Type label identifying this measure.
			MeasureType="Ang 3 Pts";
		}
	}
}
