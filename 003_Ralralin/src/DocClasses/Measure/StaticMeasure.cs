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
	public class StaticMeasure : IDisposable
	{
		/// <summary>
		/// Kinds of measure a user can place; the same enum drives which measure object is created
		/// and how the mouse acts on the picture.
		/// </summary>
		public enum MeasureModes
		{
			None,
			ZoomIn,
			ZoomOut,
			HorizRef,
			Distance,
			Angle3P,
			Angle2V,
			AngleH,
			AngleV,
			VertiRef,
			AngleComp3P
		}

		/// <summary>
		/// Direction in which an angle is swept; the explicit values let the sense be stored and
		/// compared as a signed integer.
		/// </summary>
		public enum AngleSense
		{
			antiClockwise = -1,
			stdClockwise = 0,
			clockwise = 1
		}

		/// <summary>
		/// Element name under which this class is written to and read from project files;
		/// subclasses declare their own, so renaming it breaks loading of saved projects.
		/// </summary>
		public const string XmlElem_ClassName = "StaticMeasure";

		/// <summary>
		/// Rectangle of the video in the framing reference, as opposed to the native video
		/// rectangle stored next to it.
		/// </summary>
		private Rectangle videoRect;
		private Rectangle nativeRect;
		protected Point startPt;
		protected Point endPt;
		protected Point prevPt;
		protected Pen movPen;
		protected Pen endPen;
		protected SolidBrush textBrush;
		protected SolidBrush movPenBrush;
		protected SolidBrush endPenBrush;
		protected Control container;
		protected Bitmap videoBitmap;
		protected Bitmap videoBitmapScaled;
		protected Rectangle videoRectToRestore;
		protected Point videoLocation;
		protected bool measureStarted;
		protected bool measureEnded;
		protected bool permanent;
		protected Font font;
		protected Font endFont;
		protected System.Globalization.NumberFormatInfo numFormat;
		protected string unit;
		protected string name;
		protected string typeMeasure;
		protected int ptCnt;
		protected float measure;
		protected Size measureSize;
		protected Size videoSize;
		private int camera;
		private float time;

		/// <summary>
		/// As written this getter always reports true, whatever the state of measureEnded.
		/// </summary>
		public bool MeasureEnded
		{
			get
			{return true;}
		}

		public string Name{get{return null;}set{}}

		public string TypeMeasure
		{
			get
			{return default(string);}
		}

		public int Camera{get{return 0;}set{}}
		public int NuVideo{get{return 0;}set{}}

		public Control Container{get{return null;}set{}}

		public float Time{get{return 0;}set{}}

		public string TimeStr
		{
			get
			{return default(string);}
		}

		public virtual float Measure
		{
			get
			{return default(float);}
		}

		public virtual string MeasureText
		{
			get
			{return default(string);}
		}

		public string Unit{get{return null;}set{}}

		public bool Permanent{get{return true;}set{}}

		public StaticMeasure()
		{
		}

		/// <summary>
		/// Shared set-up for every constructor; subclasses override it to add their own fields and
		/// graphic objects.
		/// </summary>
		protected virtual void CommonInit()
		{
		}

		public virtual void Dispose()
		{
		}

		protected virtual void CreateGraphicObjects()
		{
		}

		/// <summary>
		/// Releases the pens, brushes and fonts; public so the owner can free them without
		/// disposing the whole measure.
		/// </summary>
		public virtual void DisposeGraphicObjects()
		{
		}

		/// <summary>
		/// Call-back procedure called when a left mouse down event occurs
		/// </summary>
		public virtual void OnMouseDown(Point startPt)
		{
		}

		/// <summary>
		/// Call-back procedure called when a mouse moves
		/// </summary>
		public virtual void OnMouseMove(Point currPt)
		{
		}

		/// <summary>
		/// Call-back procedure called when a left mouse up event occurs
		/// </summary>
		public virtual void OnMouseUp(Point endPt)
		{
		}

		protected void RestoreViewOnEdit(Graphics g)
		{
		}

		public virtual void OnEscape()
		{
		}

		/// <summary>
		/// Public drawing entry point; the shape-specific work goes in DoDrawMeasure, which
		/// subclasses override.
		/// </summary>
		public virtual void DrawMeasure(UGraphics g)
		{
		}

		protected virtual void DoDrawMeasure(UGraphics g)
		{
		}

		/// <summary>
		/// Maps the measure from the displayed source rectangle onto the native video rectangle;
		/// the point mapping itself is done by AdaptPointsToNativeVideo in each subclass.
		/// </summary>
		public virtual void AdaptToNativeVideo(Rectangle srcRect, Rectangle nativeRect)
		{
		}

		protected virtual void AdaptPointsToNativeVideo()
		{
		}

		/// <summary>
		/// Each subclass has its own static CompleteDictionary, and static methods are not virtual,
		/// so each one must be called explicitly.
		/// </summary>
		public static void CompleteDictionary(XmlDictionary dictionary)
		{
		}

		public virtual void PutTo(XmlWriter writer)
		{
		}

		public virtual void LoadFrom(XmlReader reader)
		{
		}

		public virtual void PutTo(BinaryWriter bWriter)
		{
		}

		/// <summary>
		/// The version argument lets a reader handle older binary layouts, so fields must be read
		/// in the same order PutTo writes them.
		/// </summary>
		public virtual void GetFrom(BinaryReader bReader,int version)
		{
		}

		/// <summary>
		/// Factory from a stored type string such as a subclass's MeasureType; as written it always
		/// returns null.
		/// </summary>
		public static StaticMeasure CreateMeasure(string measureType)
		{
			return null;
		}

		public static float GetAngleToHoriz(Point Pt1,Point Pt0)
		{
			return 0;
		}

		/// <summary>
		/// Squared distance, which avoids a square root when only comparing lengths.
		/// </summary>
		public static int SqDistance(Point p1,Point p2)
		{
			return 0;
		}

	}
}
