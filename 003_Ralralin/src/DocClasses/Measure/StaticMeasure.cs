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
			clockwise = 1,
			// Degrees counted up or down from the reference axis (dynamic H/V angles).
			ASC = 2,
			DESC = -2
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

		public bool MeasureEnded
		{
			get
			{return measureEnded;}
		}

		public string Name{get{return name;}set{name = value;}}

		public string TypeMeasure
		{
			get
			{return typeMeasure;}
		}

		public int Camera{get{return camera;}set{camera = value;}}
		public int NuVideo{get{return camera;}set{camera = value;}}

		public Control Container{get{return container;}set{container = value;}}

		public float Time{get{return time;}set{time = value;}}

		public string TimeStr
		{
			get
			{return time.ToString("F3", System.Globalization.CultureInfo.CurrentCulture) + " s";}
		}

		public virtual float Measure
		{
			get
			{return measure;}
		}

		public virtual string MeasureText
		{
			get
			{return Measure.ToString("F2", System.Globalization.CultureInfo.CurrentCulture) + " " + unit;}
		}

		public string Unit{get{return unit;}set{unit = value;}}

		public bool Permanent{get{return permanent;}set{permanent = value;}}

		public StaticMeasure()
		{
			CommonInit();
			CreateGraphicObjects();
		}

		/// <summary>
		/// A measure started on the control at startPoint, on a video of videoSize.
		/// </summary>
		public StaticMeasure(Control control, Size videoSize, Point startPoint)
		{
			container = control;
			this.videoSize = videoSize;
			CommonInit();
			CreateGraphicObjects();
			OnMouseDown(startPoint);
		}

		#region Measure construction
		/// <summary>
		/// 1 while the first point is placed, then one more for each point fixed.
		/// </summary>
		public int CurrentPhase { get; set; } = 1;
		public Point EnPt { get { return startPt; } set { startPt = value; } }
		public Point PreviousPt { get { return prevPt; } set { prevPt = value; } }
		public Point ScreenPoint { get { return endPt; } set { endPt = value; } }
		public bool Valid { get; set; }
		public bool LockSetRedraw { get; set; }
		public bool PutAngleIn { get; set; }
		public string MeasureTypeName { get { return typeMeasure; } set { typeMeasure = value; } }
		public string PixelUnit { get { return "px"; } }

		protected virtual Color MovColor => Color.Yellow;
		protected virtual Color EndColor => Color.Red;
		protected virtual Color TextColor => Color.White;

		public event EventHandler SurfaceChanged;
		public event EventHandler Finished;

		/// <summary>
		/// Tells the view that the measure's drawing changed.
		/// </summary>
		protected void MeasureSurfaceChanged(StaticMeasure measure)
		{
			SurfaceChanged?.Invoke(measure, EventArgs.Empty);
		}

		protected void MeasureFinished(StaticMeasure measure)
		{
			measureEnded = true;
			Finished?.Invoke(measure, EventArgs.Empty);
		}

		/// <summary>
		/// Where the measure's text goes: offset from pt by dx, dy, kept inside the view.
		/// </summary>
		protected Point PlaceText(Point pt, int dx, int dy)
		{
			Point p = new Point(pt.X + dx, pt.Y + dy);
			if (container != null)
			{
				p.X = Math.Max(0, Math.Min(p.X, container.ClientSize.Width - 60));
				p.Y = Math.Max(0, Math.Min(p.Y, container.ClientSize.Height - 20));
			}
			return p;
		}

		/// <summary>
		/// The points follow the view when it was resized: they are kept relative to the video
		/// rectangle.
		/// </summary>
		protected void UpDateVideoRectTowardsNewScreenRect()
		{
			if (container == null || videoRect.Width <= 0 || videoRect.Height <= 0)
			{
				if (container != null)
					videoRect = container.ClientRectangle;
				return;
			}
			Rectangle newRect = container.ClientRectangle;
			if (newRect == videoRect || newRect.Width <= 0 || newRect.Height <= 0)
				return;
			startPt = Rescale(startPt, videoRect, newRect);
			prevPt = Rescale(prevPt, videoRect, newRect);
			endPt = Rescale(endPt, videoRect, newRect);
			videoRect = newRect;
		}

		static Point Rescale(Point p, Rectangle from, Rectangle to)
		{
			return new Point(to.X + (p.X - from.X) * to.Width / from.Width, to.Y + (p.Y - from.Y) * to.Height / from.Height);
		}

		/// <summary>
		/// Where the text goes at distance from pt in the direction angle (degrees, counter-clockwise
		/// on screen), kept inside the view.
		/// </summary>
		protected Point PlaceText(Point pt, float angle, int distance)
		{
			double a = angle * Math.PI / 180.0;
			return PlaceText(pt, (int)Math.Round(distance * Math.Cos(a)), -(int)Math.Round(distance * Math.Sin(a)));
		}

		/// <summary>True while the measure is built by the code (loading), false while the user draws it.</summary>
		public bool ByTheCode { get; set; }

		/// <summary>The vertex and the end of the horizontal axis drawn from it.</summary>
		protected Point[] dynAxisPoint = new Point[2];
		protected Point Pt1Video;

		protected void MakeDynAxisPoint(Point center, int radius)
		{
			dynAxisPoint[0] = center;
			dynAxisPoint[1] = new Point(center.X + radius, center.Y);
		}

		/// <summary>
		/// The dragged point pt, kept inside the video: a drag from the point from that leaves the
		/// picture stops at its edge.
		/// </summary>
		protected Point fixPoint(Point from, Point pt)
		{
			if (videoSize.Width <= 0 || videoSize.Height <= 0)
				return pt;
			return new Point(Math.Max(0, Math.Min(pt.X, videoSize.Width - 1)), Math.Max(0, Math.Min(pt.Y, videoSize.Height - 1)));
		}

		/// <summary>Degrees of the direction from p0 to p1, counter-clockwise on screen.</summary>
		protected float AngleBetweenTwoPoints(Point p0, Point p1)
		{
			return GetAngleToHoriz(p1, p0);
		}

		protected float FixAngleTo0_360(float angle)
		{
			angle %= 360f;
			return angle < 0f ? angle + 360f : angle;
		}

		/// <summary>The angle folded onto 0 to 90 degrees from the nearest horizontal: 100 gives 80, 190 gives 10.</summary>
		protected float FixAngleTo0_90(float angle)
		{
			angle = FixAngleTo0_360(angle) % 180f;
			return angle > 90f ? 180f - angle : angle;
		}

		/// <summary>A point of the view in the native video.</summary>
		protected Point NativeVideoPoint(Point pt)
		{
			if (videoRect.Width <= 0 || videoRect.Height <= 0 || nativeRect.Width <= 0 || nativeRect.Height <= 0)
				return pt;
			return Rescale(pt, videoRect, nativeRect);
		}

		/// <summary>Hook for the measures that follow the vertical shift of an animated view; none here.</summary>
		protected virtual void ApplyYAnimationShift()
		{
		}

		public static Color GetRandomColor()
		{
			return Color.FromArgb(Ralralin.Utility_classes.UTGeneral.fGenerator.Next(256), Ralralin.Utility_classes.UTGeneral.fGenerator.Next(256), Ralralin.Utility_classes.UTGeneral.fGenerator.Next(256));
		}

		protected void DrawText(UGraphics g, Point where, string text, float angle, float size)
		{
			using (Font f = new Font(FontFamily.GenericSansSerif, size))
			using (SolidBrush b = new SolidBrush(TextColor))
				g.Graphics.DrawString(text, f, b, where);
		}

		protected void DrawPoint(UGraphics g, Point where, Color color, int radius)
		{
			using (SolidBrush b = new SolidBrush(color))
				g.Graphics.FillEllipse(b, where.X - radius, where.Y - radius, 2 * radius, 2 * radius);
		}
		#endregion

		/// <summary>
		/// Shared set-up for every constructor; subclasses override it to add their own fields and
		/// graphic objects.
		/// </summary>
		protected virtual void CommonInit()
		{
		}

		public virtual void Dispose()
		{
			DisposeGraphicObjects();
		}

		protected virtual void CreateGraphicObjects()
		{
			movPen = new Pen(MovColor);
			endPen = new Pen(EndColor, 2);
			textBrush = new SolidBrush(TextColor);
			movPenBrush = new SolidBrush(MovColor);
			endPenBrush = new SolidBrush(EndColor);
			font = new Font(FontFamily.GenericSansSerif, 9f);
			endFont = new Font(FontFamily.GenericSansSerif, 10f, FontStyle.Bold);
		}

		/// <summary>
		/// Releases the pens, brushes and fonts; public so the owner can free them without
		/// disposing the whole measure.
		/// </summary>
		public virtual void DisposeGraphicObjects()
		{
			movPen?.Dispose();
			endPen?.Dispose();
			textBrush?.Dispose();
			movPenBrush?.Dispose();
			endPenBrush?.Dispose();
			font?.Dispose();
			endFont?.Dispose();
			movPen = endPen = null;
			textBrush = movPenBrush = endPenBrush = null;
			font = endFont = null;
		}

		/// <summary>
		/// Call-back procedure called when a left mouse down event occurs
		/// </summary>
		public virtual void OnMouseDown(Point startPt)
		{
			this.startPt = startPt;
			prevPt = startPt;
			endPt = startPt;
			measureStarted = true;
			ptCnt = 1;
		}

		/// <summary>
		/// Call-back procedure called when a mouse moves
		/// </summary>
		public virtual void OnMouseMove(Point currPt)
		{
			prevPt = currPt;
		}

		/// <summary>
		/// Call-back procedure called when a left mouse up event occurs
		/// </summary>
		public virtual void OnMouseUp(Point endPt)
		{
			this.endPt = endPt;
			prevPt = endPt;
			ptCnt++;
		}

		protected void RestoreViewOnEdit(Graphics g)
		{
		}

		public virtual void OnEscape()
		{
			measureStarted = false;
			measureEnded = false;
			CurrentPhase = 1;
			ptCnt = 0;
		}

		/// <summary>
		/// Public drawing entry point; the shape-specific work goes in DoDrawMeasure, which
		/// subclasses override.
		/// </summary>
		public virtual void DrawMeasure(UGraphics g)
		{
			if (measureStarted || measureEnded)
				DoDrawMeasure(g);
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
			videoRect = srcRect;
			this.nativeRect = nativeRect;
			AdaptPointsToNativeVideo();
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
			Ralralin.Utility_classes.XmlDictionaryExtensions.AddKeys(dictionary, new string[] { XmlElem_ClassName, "Name", "Camera", "Time", "Unit", "Measure" });
		}

		/// <summary>A point written as an element with its coordinates as attributes.</summary>
		public static void PutPointIn(XmlWriter writer, Point pt, string elementName, int nbCoords)
		{
			writer.WriteStartElement(elementName);
			writer.WriteAttributeString("X", XmlConvert.ToString(pt.X));
			if (nbCoords > 1)
				writer.WriteAttributeString("Y", XmlConvert.ToString(pt.Y));
			writer.WriteEndElement();
		}

		public static Point GetPtFrom(XmlReader reader)
		{
			string y = reader.GetAttribute("Y");
			return new Point(XmlConvert.ToInt32(reader.GetAttribute("X")), y == null ? 0 : XmlConvert.ToInt32(y));
		}

		public virtual void PutTo(XmlWriter writer)
		{
			writer.WriteElementString("Name", name ?? "");
			writer.WriteElementString("Camera", XmlConvert.ToString(camera));
			writer.WriteElementString("Time", XmlConvert.ToString(time));
			writer.WriteElementString("Unit", unit ?? "");
			writer.WriteElementString("Measure", XmlConvert.ToString(Measure));
		}

		public virtual void LoadFrom(XmlReader reader)
		{
			// The reader stands on one of the measure's elements.
			switch (reader.LocalName)
			{
				case "Name": name = reader.ReadElementContentAsString(); break;
				case "Camera": camera = reader.ReadElementContentAsInt(); break;
				case "Time": time = reader.ReadElementContentAsFloat(); break;
				case "Unit": unit = reader.ReadElementContentAsString(); break;
				case "Measure": measure = reader.ReadElementContentAsFloat(); break;
			}
		}

		public virtual void PutTo(BinaryWriter bWriter)
		{
			bWriter.Write(name ?? "");
			bWriter.Write(camera);
			bWriter.Write(time);
			bWriter.Write(unit ?? "");
			bWriter.Write(startPt.X);
			bWriter.Write(startPt.Y);
			bWriter.Write(prevPt.X);
			bWriter.Write(prevPt.Y);
			bWriter.Write(endPt.X);
			bWriter.Write(endPt.Y);
		}

		/// <summary>
		/// The version argument lets a reader handle older binary layouts, so fields must be read
		/// in the same order PutTo writes them.
		/// </summary>
		public virtual void GetFrom(BinaryReader bReader,int version)
		{
			name = bReader.ReadString();
			camera = bReader.ReadInt32();
			time = bReader.ReadSingle();
			unit = bReader.ReadString();
			startPt = new Point(bReader.ReadInt32(), bReader.ReadInt32());
			prevPt = new Point(bReader.ReadInt32(), bReader.ReadInt32());
			endPt = new Point(bReader.ReadInt32(), bReader.ReadInt32());
			measureEnded = true;
		}

		/// <summary>
		/// Factory from a stored type string such as a subclass's MeasureType; null for a type it
		/// does not know.
		/// </summary>
		public static StaticMeasure CreateMeasure(string measureType)
		{
			if (measureType == StaticMeasureAngle3P.MeasureType)
				return new StaticMeasureAngle3P();
			if (measureType == StaticMeasureAngle2V.MeasureType)
				return new StaticMeasureAngle2V();
			if (measureType == StaticMeasureAngleH.MeasureType)
				return new StaticMeasureAngleH();
			if (measureType == StaticMeasureAngleV.MeasureType)
				return new StaticMeasureAngleV();
			return null;
		}

		public static float GetAngleToHoriz(Point Pt1,Point Pt0)
		{
			// Degrees from the horizontal, counter-clockwise on screen (y grows downwards).
			return (float)(Math.Atan2(Pt0.Y - Pt1.Y, Pt1.X - Pt0.X) * 180.0 / Math.PI);
		}

		/// <summary>
		/// Squared distance, which avoids a square root when only comparing lengths.
		/// </summary>
		public static int SqDistance(Point p1,Point p2)
		{
			int dx = p2.X - p1.X, dy = p2.Y - p1.Y;
			return dx * dx + dy * dy;
		}

	}
}
