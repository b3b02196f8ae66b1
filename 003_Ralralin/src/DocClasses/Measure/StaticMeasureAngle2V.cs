using System.Linq;
using System.Drawing;
using Ralralin.Document_Forms.ViewForms;
using System.Xml;
using System.Windows.Forms;
using System.IO;

namespace Ralralin.DocClasses.Measure
{
	/// <summary>
	/// A static measure is a measure left frozen (kind of bookmark) on a video.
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
	/// Hence it has the following (maybe redundant) properties:
	/// * videoBitmap defining the bookmarked image
	/// * measure
	/// * unit (?)
	/// * videoRect: the rectangle of the video in framing reference
	///
	/// The ability to move a measure is left to the creator or subclasses
	/// </summary>
	public class StaticMeasureAngle2V : StaticMeasure
	{
		/// <summary>
		/// Points that define the two vectors and the drawing of the angle between them.
		/// </summary>
		private Point pt0;
		private Point pt1;
		private Point pt2;
		private Point pt3;
		private Point pt4;
		private Point pt5;
		private Point pt6;
		/// <summary>
		/// Intermediate angles kept between mouse events for drawing the arc and computing the
		/// measure.
		/// </summary>
		private float angle0;
		private float angle1;
		private float angle2;
		private float angle3;
		private float angle4;
		/// <summary>
		/// Sense in which the angle between the two vectors is swept.
		/// </summary>
		private AngleSense angleSense;
		protected Pen lineTextPen;

		/// <summary>
		/// Hides the base XmlElem_ClassName so this subclass is stored under its own element name.
		/// </summary>
		public const string XmlElem_ClassName = "StaticMeasureAngle2V";

		/// <summary>
		/// Type label set in the static constructor; it identifies this kind of measure by string.
		/// </summary>
		public static string MeasureType;

		public StaticMeasureAngle2V()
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
		/// Two overloads draw the same angle, one on a plain Graphics and one on the UGraphics used
		/// by DoDrawMeasure.
		/// </summary>
		private void DrawAngle(Graphics g,Rectangle rect,Point firstPt,Point secondPt)
		{
		}

		private void DrawAngle(UGraphics g,Rectangle rect,Point firstPt,Point secondPt)
		{
		}

		protected override void DoDrawMeasure(UGraphics g)
		{
		}

		private int ComputeDistance(Point firstPt,Point secondPt)
		{
			return 0;
		}

		/// <summary>
		/// Combines an angle with an offset to be added to it.
		/// </summary>
		private float AdjustAngle(float angleToAdd,float angle)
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

		/// <summary>
		/// Changing this string changes the type label under which this measure is identified.
		/// </summary>
		static StaticMeasureAngle2V()
		{
			MeasureType="Ang 2 Vect";
		}
	}
}
