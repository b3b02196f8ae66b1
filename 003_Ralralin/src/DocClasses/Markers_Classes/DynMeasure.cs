/*
 * Base class for interactive measures drawn over a video view. It holds the state its subclasses
 * share: the points entered so far, the click counter, marker indexes and names, the video and
 * measure sizes, and the pens, fonts and overlay bitmaps. The virtual hooks that a subclass does
 * not override assert in debug builds, so each concrete type must supply its own mouse handling,
 * building, colors and serialization. The base DrawMeasure prepares drawing: it clamps endPt,
 * recreates the graphic objects, restores the area under the previous markup and clears changed.
 * AdaptToNativeVideo and the conversion helpers map points between the measure's own size, the
 * video size and the panel. CreateMeasure is the factory that loaders use to build an instance
 * from a stored type code.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;

using Ralralin.DocClasses;
using static Ralralin.DocClasses.Measure.StaticMeasure;
using Ralralin.Document_Forms.MarkersForm;
using Ralralin.Document_Forms.ViewForms;
using Ralralin.Utility_classes;

namespace Ralralin.DocClasses.Markers_Classes
{
	public partial class DynMeasure : IDisposable
	{
		protected DynMeasureTypes typeOfMeasure;
		protected string name;
		protected bool visible, changed;
		protected string unit;
		protected int[] markerNumbers;
		protected string[] markerNames = null;

		/// <summary>
		/// Neither rectangle is read or written in the code shown here.
		/// </summary>
		Rectangle lastSourceRect = default;

		Rectangle lastDestRect = default;

		protected Point videoLocation; // the one present in the src rect

		/// <summary>
		/// Subclasses decide what each point means. DynAngle3Pts uses them as the vertex, the first
		/// arm end and the second arm end, and prevPt also tracks the cursor.
		/// </summary>
		protected Point startPt, endPt, prevPt;
		protected Pen movPen, endPen, endArcPen;
		protected SolidBrush textBrush;
		protected SolidBrush pieBrush;
		protected Control container;
		/// <summary>
		/// videoBitmap is an unscaled transparent overlay used to repaint videoRectToRestore. When
		/// videoBitmapScaled exists and changed is false, DrawMeasure skips the redraw.
		/// </summary>
		protected Bitmap videoBitmap, videoBitmapScaled;
		protected Rectangle videoRectToRestore;
		protected bool measureStarted;
		protected Font font, endFont;
		protected NumberFormatInfo numFormat;

		/// <summary>
		/// Number of points fixed by clicks. Subclasses compare it with their own required count in
		/// MeasureEnded.
		/// </summary>
		protected int ptCnt = 0;

		/// <summary>
		/// measureSize is the frame size the measure was taken in and is rescaled by
		/// AdaptToNativeVideo. videoSize is the size of the video currently shown.
		/// </summary>
		protected Size measureSize;
		protected Size videoSize;
		int camera;
		protected float measure;
		/// <summary>
		/// Set whenever derived data (angle, marker names, bitmap) must be rebuilt by
		/// FinishBuildOnLoad.
		/// </summary>
		protected bool needInnerBuild;

		public const string XmlElem_ClassName = "DynamicMeasure";

		public DynMeasure()
		{
			CommonInit();
		}

		public DynMeasure(Control control, Size videoSize, Point startPoint)
		{
			container = control;
			this.videoSize = videoSize;
			this.startPt = startPoint;
			this.measureStarted = true;
			CommonInit();
		}

		/// <summary>
		/// Subclasses must override this to create their own type. The base version asserts and
		/// returns null.
		/// </summary>
		public virtual DynMeasure Copy()
		{
			Debug.Assert(false);
			return null;
		}

		/// <summary>
		/// markerNumbers is cloned, so the copy and the source never share one array. markerNames,
		/// pens, bitmaps and the container are not copied.
		/// </summary>
		public virtual void Copy(DynMeasure srcDynMeasure)
		{
			typeOfMeasure = srcDynMeasure.typeOfMeasure;
			name = srcDynMeasure.name;
			visible = srcDynMeasure.visible;
			changed = srcDynMeasure.changed;
			unit = srcDynMeasure.unit;
			markerNumbers = (int[])srcDynMeasure.markerNumbers?.Clone();
			videoLocation = srcDynMeasure.videoLocation;

			startPt = srcDynMeasure.startPt;
			endPt = srcDynMeasure.endPt;
			prevPt = srcDynMeasure.prevPt;

			measureStarted = srcDynMeasure.measureStarted;

			ptCnt = srcDynMeasure.ptCnt;

			measureSize = srcDynMeasure.measureSize;
			videoSize = srcDynMeasure.videoSize;
			camera = srcDynMeasure.camera;
			measure = srcDynMeasure.measure;
		}

		/// <summary>
		/// Measures match on type, name and camera, and when every marker name of dm also appears
		/// in this measure, in any order. Both markerNames arrays must exist, which FinishBuild
		/// ensures. The test is one-way, so this ["A","B","C"] accepts dm ["A","B"].
		/// </summary>
		public virtual bool Equivalent(DynMeasure dm)
		{
			if (this.DynMeasureType != dm.DynMeasureType) return false;
			if (this.Name != dm.Name) return false;
			if (this.Camera != dm.Camera) return false;
			foreach(var markerName in dm.MarkerNames)
			{
				bool markerNamePresent = false;
				foreach (var mn in this.markerNames)
				{
					if (markerName == mn) { markerNamePresent = true; break; }
				}
				if (!markerNamePresent)
					return false;
			}
			return true;
		}

		/// <summary>
		/// Goes through the property setters, and the Name setter also sets changed and visible.
		/// </summary>
		protected virtual void CommonInit()
		{
			Visible = true;
			Changed = true;
			ptCnt = 0;
			measure = 0.0f;
			Name = "";
		}

		/// <summary>
		/// Always discards the old overlay. No new one is made when measureSize has a zero or
		/// negative side. Otherwise it becomes a fully transparent 32-bit ARGB bitmap of
		/// measureSize.
		/// </summary>
		protected void UpdateVideoBitmap()
		{
			if (videoBitmap != null)
				videoBitmap.Dispose();
			videoBitmap = null;
			if (measureSize.Width <= 0 || measureSize.Height <= 0)
				return;
			// Reference image, no zoom
			videoBitmap = new Bitmap(measureSize.Width, measureSize.Height, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
			using (Graphics gg = Graphics.FromImage(videoBitmap))
			{
				gg.Clear(Color.Transparent);
				gg.Flush();
			}
		}

		public virtual void Dispose()
		{
			DisposeGraphicObjects();
		}

		/// <summary>
		/// Called on every drawing pass, so it disposes the previous objects before creating new
		/// ones. The colors come from subclass overrides.
		/// </summary>
		protected virtual void CreateGraphicObjects()
		{
			movPen?.Dispose();
			endPen?.Dispose();
			endArcPen?.Dispose();
			textBrush?.Dispose();
			pieBrush?.Dispose();
			font?.Dispose();
			endFont?.Dispose();

			movPen = new Pen(EndColor, 1);
			endPen = new Pen(EndColor, 2) { EndCap = LineCap.ArrowAnchor };
			endArcPen = new Pen(EndColor, 1);
			textBrush = new SolidBrush(TextColor);
			pieBrush = new SolidBrush(PieColor);
			font = new Font("Calibri", 12);
			endFont = new Font("Calibri", 10);
			// A clone of the current culture with one decimal digit, so "F" gives "12.3" or "12,3"
			// depending on the culture.
			numFormat = (NumberFormatInfo)CultureInfo.CurrentCulture.NumberFormat.Clone();
			numFormat.NumberDecimalDigits = 1;
		}

		/// <summary>
		/// The fields keep pointing at disposed objects. CreateGraphicObjects replaces the pens,
		/// brushes and fonts, and UpdateVideoBitmap replaces videoBitmap.
		/// </summary>
		public virtual void DisposeGraphicObjects()
		{
			// all graphics disposing... must be followed by a re creating to restore our class !!!
			if (movPen != null) movPen.Dispose();
			if (endPen is Pen) endPen.Dispose();
			if (endArcPen != null) endArcPen.Dispose();
			if (textBrush != null) textBrush.Dispose();
			if (pieBrush != null) pieBrush.Dispose();
			if (videoBitmap != null) videoBitmap.Dispose();
			if (videoBitmapScaled != null) videoBitmapScaled.Dispose();
			if (font != null) font.Dispose();
			if (endFont != null) endFont.Dispose();
		}

		public virtual bool MeasureEnded { get { Debug.Assert(false); return true; } }

		// Properties
		public string Name
		{
			get { return name; }

			set
			{
				name = value;
				changed = visible = true;
			}
		}

		public int Camera
		{
			get { return camera; }

			set
			{
				camera = value;
				changed = visible = true;
			}
		}

		/// <summary>
		/// Reads the camera number. Assignments are ignored.
		/// </summary>
		public int NuVideo
		{
			get { return camera; }
			set { }
		}

		public ICineContainer CineContainer { get; set; }

		/// <summary>
		/// The markers of the document the measure is taken on (for the names of its points).
		/// </summary>
		public CMarkers DocMarkers { get; set; }

		public DynMeasureTypes DynMeasureType { get { return typeOfMeasure; } }
		public virtual string DynMeasureTypeName { get { return null; } }
		public bool Visible { get { return visible; } set { visible = value; } }
		public bool Changed { get { return changed; } set { changed = value; } }
		public virtual float Measure { get { return measure; } }
		public virtual string MeasureText { get { return null; } }
		public virtual string Unit { get { return unit; } }
		public virtual string[] MarkerNames { get { return markerNames; } }
		public virtual AngleSense AngleSense { get { return default(AngleSense); } }
		public virtual float StartAngle { get { return 0; } }

		/// <summary>
		/// These colors are read by CreateGraphicObjects, so a drawable subclass has to override
		/// all three.
		/// </summary>
		protected virtual Color EndColor { get { Debug.Assert(false); return Color.Empty; } }
		protected virtual Color TextColor { get { Debug.Assert(false); return Color.Empty; } }
		protected virtual Color PieColor { get { Debug.Assert(false); return Color.Empty; } }

		/// <summary>
		/// Maps each marker index to its current name, and -1 to "". It handles name arrays of one
		/// to three entries and needs markerNumbers to be at least as long.
		/// </summary>
		public virtual void UpdateNamesFrom(CMarkers markers)
		{
			if (markerNumbers == null || markerNames == null)
				return;
			markerNames[0] = (markerNumbers[0] >= 0) ? markers[markerNumbers[0]].Name : "";
			if (markerNames.Length > 1)
				markerNames[1] = (markerNumbers[1] >= 0) ? markers[markerNumbers[1]].Name : "";
			if (markerNames.Length > 2)
				markerNames[2] = (markerNumbers[2] >= 0) ? markers[markerNumbers[2]].Name : "";
			needInnerBuild = true;
		}

		/// <summary>
		/// Inverse of UpdateNamesFrom: an empty name becomes -1, and any other name is looked up by
		/// name in markers.
		/// </summary>
		public virtual void UpdateNumbersFrom(CMarkers markers)
		{
			if (markerNames == null || markerNumbers == null)
				return;
			markerNumbers[0] = (markerNames[0] != "") ? markers.GetIndexByName(markerNames[0]) : -1;
			if (markerNames.Length > 1)
				markerNumbers[1] = (markerNames[1] != "") ? markers.GetIndexByName(markerNames[1]) : -1;
			if (markerNames.Length > 2)
				markerNumbers[2] = (markerNames[2] != "") ? markers.GetIndexByName(markerNames[2]) : -1;
			needInnerBuild = true;
		}

		/// <summary>
		/// Scales only when the measure area is larger than the video in width or height, using one
		/// ratio so proportions are kept. Example: video 640x480 and measure 1280x720 give ratio
		/// min(0.5, 0.667) = 0.5 and a fitted size of 640x360, so (200,100) maps to (100,50).
		/// Integer division truncates.
		/// </summary>
		protected Point ScalePtToVideo(Point Pt)
		{
			Point ptOut = Pt;
			double ws = (double)videoSize.Width, w = (double)measureSize.Width;
			double hs = (double)videoSize.Height, h = (double)measureSize.Height;
			if (w > ws || h > hs)
			{
				// The measure area is fitted into the video, keeping its proportions.
				double ratio = Math.Min(ws / w, hs / h);
				Size sizeOut = new Size((int)(w * ratio), (int)(h * ratio));
				ptOut = new Point(Pt.X * sizeOut.Width / measureSize.Width, Pt.Y * sizeOut.Height / measureSize.Height);
				return ptOut;
			}
			return ptOut;
		}

		/// <summary>
		/// Example: srcRect 640 wide and nativeRect 1280 wide give xRatio 2, so measureSize.Width
		/// doubles while videoLocation.X is halved. Subclass points are then adapted and the
		/// overlay is rebuilt at the new size.
		/// </summary>
		public virtual void AdaptToNativeVideo(Rectangle srcRect, Rectangle nativeRect)
		{
			videoSize = nativeRect.Size;

			double xRatio = 1.0, yRatio = 1.0;
			if (nativeRect.Width != srcRect.Width)
			{
				xRatio = nativeRect.Width / (double)srcRect.Width;
			}
			if (nativeRect.Height != srcRect.Height)
			{
				yRatio = nativeRect.Height / (double)srcRect.Height;
			}

			// The srcRect is the same for all cams; However, because measureSize is not the same for all cams, we apply the scale here :
			measureSize = new Size((int)(Math.Round(measureSize.Width * xRatio)), (int)(Math.Round(measureSize.Height * yRatio)));

			// When measures are scaled, videoLocation is not, because it is kind of a magnification offset (videoLocation = <0, 0> in the centre)
			videoLocation = new Point((int)(Math.Round(videoLocation.X / xRatio)), (int)(Math.Round(videoLocation.Y / yRatio)));

			AdaptPointsToNativeVideo();
			UpdateVideoBitmap();
		}

		/// <summary>
		/// Hook for subclasses whose stored points must follow the new sizes. The base version
		/// changes nothing.
		/// </summary>
		protected virtual void AdaptPointsToNativeVideo()
		{
		}

		/// <summary>
		/// Removes the videoLocation offset, then scales by measureSize/videoSize. Example: offset
		/// (10,0), widths 1280 and 640, and X 110 give 100, then 200.
		/// </summary>
		protected Point PointToNativeVideoPoint(Point Pt)
		{
			var translatedPoint = new Point(
				Pt.X - videoLocation.X,
				Pt.Y - videoLocation.Y);
			return new Point(
				(int)Math.Round(translatedPoint.X * measureSize.Width / (float)videoSize.Width),
				(int)Math.Round(translatedPoint.Y * measureSize.Height / (float)videoSize.Height));
		}

		/// <summary>
		/// Same per-axis ratio as PointToNativeVideoPoint, with no offset.
		/// </summary>
		protected Size SizeToNativeVideoSize(Size size)
		{
			return new Size((int)(Math.Round(size.Width * (float)measureSize.Width / videoSize.Width)), (int)(Math.Round(size.Height * (float)measureSize.Height / videoSize.Height)));
		}

		/// <summary>
		/// Only shifts by videoLocation, with no scaling.
		/// </summary>
		protected Point VideoToPanel(Point pv)
		{
			return new Point(videoLocation.X + pv.X, videoLocation.Y + pv.Y);
		}

		protected Point VideoUnscaledToPanel(int xv, int yv)
		{
			// The panel shows the video unscaled and unrotated.
			return new Point(xv, yv);
		}

		/// <summary>
		/// Copies the saved rectangle from the overlay to the same place on screen. It does nothing
		/// when the rectangle is empty or no overlay exists.
		/// </summary>
		protected void RestoreViewOnEdit(Graphics g)
		{
			if (!videoRectToRestore.IsEmpty && videoBitmap != null)
				g.DrawImage(videoBitmap,
				videoRectToRestore,
				videoRectToRestore,
				GraphicsUnit.Pixel);
		}

		/// <summary>
		/// Subclasses override only the handlers they use. DynAngle3Pts uses OnMouseMove and
		/// OnMouseUp(int, Point).
		/// </summary>
		public virtual void OnMouseDown(Point startPt)
		{
			Debug.Assert(false);
		}

		/// <summary>
		/// Linear search of the recorded indexes. Passing -1 returns true while any slot is still
		/// unset.
		/// </summary>
		public virtual bool MarkerAlreadyPointed(int markerNum)
		{
			for (int i = 0; i < markerNumbers.Length; i++)
				if (markerNumbers[i] == markerNum)
					return true;
			return false;
		}

		public virtual void OnMouseMove(Point currPt)
		{
			Debug.Assert(false);
		}

		public virtual void OnMouseUp(Point endPt)
		{
			Debug.Assert(false);
		}

		public virtual void OnMouseUp(int markerIdx, Point position)
		{
			Debug.Assert(false);
		}

		public virtual void OnEscape()
		{
			Debug.Assert(false);
		}

		/// <summary>
		/// Skips the work when the measure is finished, hidden, or unchanged with a scaled bitmap
		/// present. Clearing changed at the end makes the next call skip until something marks the
		/// measure changed again.
		/// </summary>
		public virtual void DrawMeasure(ICineContainer cineContainer, UGraphics g, float timeValue)
		{
			if (MeasureEnded) return;

			if (Visible)
			{
				if (!changed && videoBitmapScaled != null)
					return;

				InitBeforeDrawing(cineContainer);

				Graphics ug = g.Graphics;
				SmoothingMode smoothingMode = ug.SmoothingMode;
				ug.SmoothingMode = SmoothingMode.AntiAlias;

				// Clamps endPt into the video. Example: with a width of 640, an X of 700 becomes
				// 639 and an X of -5 becomes 0. Nothing is clamped while endPt equals startPt or
				// before videoSize is known.
				if (startPt != endPt && !videoSize.IsEmpty)
				{
					endPt.X = (endPt.X < 0) ? 0 : endPt.X;
					endPt.Y = (endPt.Y < 0) ? 0 : endPt.Y;
					endPt.X = (endPt.X >= videoSize.Width) ? videoSize.Width - 1 : endPt.X;
					endPt.Y = (endPt.Y >= videoSize.Height) ? videoSize.Height - 1 : endPt.Y;
				}

				CreateGraphicObjects();
				RestoreViewOnEdit(ug);    // restore the images under the previous markup
				// The caller's smoothing mode is restored here, so anti-aliasing covers only the
				// steps above.
				ug.SmoothingMode = smoothingMode;
				changed = false;
			}
		}

		protected virtual void InitBeforeDrawing(ICineContainer cineContainer)
		{
			Debug.Assert(false);
		}

		public virtual void FinishBuild(CMarkers markers)
		{
			Debug.Assert(false);
		}

		public virtual void FinishBuildOnLoad(CMarkers markers)
		{
			Debug.Assert(false);
		}

		static public void CompleteDictionary(XmlDictionary dictionary)
		{
			dictionary.Add(XmlElem_ClassName);
		}

		// Pack it to xml
		public virtual void PutTo(XmlWriter writer)
		{
			Debug.Assert(false);
		}

		// Load it from xml
		public virtual void LoadFrom(XmlReader reader)
		{
			Debug.Assert(false);
		}

		// Pack it to binary
		public virtual void PutTo(BinaryWriter bWriter)
		{
			Debug.Assert(false);
		}

		// Load it from binary
		public virtual void GetFrom(BinaryReader bReader, int version)
		{
			Debug.Assert(false);
		}

		/// <summary>
		/// An unknown type returns null, which callers must handle.
		/// </summary>
		public static DynMeasure CreateMeasure(DynMeasureTypes measureType)
		{
			// The type code comes from the MeasureType attribute in XML or from the binary stream.
			switch (measureType)
			{
				case DynMeasureTypes.Angle3Pts:
					return new DynAngle3Pts();
				case DynMeasureTypes.AngleHori:
					return new DynAngleH();
				case DynMeasureTypes.AngleVerti:
					return new DynAngleV();
				default:
					return null;
			}
		}
	}
}
