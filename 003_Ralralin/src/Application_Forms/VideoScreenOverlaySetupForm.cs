/*
 * Edits the video overlay settings kept in the preferences, and draws that overlay onto bitmaps
 * through the static OverlayOn, the dialog's preview included. The dialog fills its controls from
 * the preferences. It writes them back before each preview paint and on closing, and repaints the
 * preview when a control changes. OverlayOn stacks what it draws in the bitmap's four corners
 * through shared static state: the time and frame rate text, then, for overlay type 2, two
 * pictures, the test information and a comment band. Brushes and picture caches persist in static
 * fields across calls until CleanOverlay discards them, so a new transparency or frame rate only
 * takes effect after it.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.ComponentModel;
using IxlaLix;
using System.Collections.Generic;
using Ralralin.Application_classes;

namespace Ralralin.Application_Forms
{
	public class VideoScreenOverlaySetupForm : Form
	{
		/// <summary>
		/// Draws one picture overlay, keeping the picture's frames scaled to the overlay size so
		/// they are rebuilt only when the picture or that size changes, and stepping through them
		/// one frame per call.
		/// </summary>
		private class AnimatedOverlay : IDisposable
		{
			#region Attributes
			/// <summary>
			/// The overlay settings this picture follows; source, size ratio and corner are read on
			/// each call, so edits show on the next frame.
			/// </summary>
			private PictureOverlay mOwner;
			/// <summary>
			/// The picture the frames were built from; Picture also returns it for the default and
			/// chosen-file sources, so a file is read only once.
			/// </summary>
			private Image mImg;
			private Image[] mOverlayFrames;
			private int mOverlayFrameW;
			private int mOverlayFrameH;
			/// <summary>
			/// Time of the next frame drawn, advanced by one frame period per call; with a frame
			/// rate of 0 it stays 0.
			/// </summary>
			private double mTm;
			private double mFrmRate;
			#endregion

			#region Constructors
			public AnimatedOverlay(double frmRate, PictureOverlay owner)
			{
				mOwner = owner;
				mImg = null;
				mOverlayFrames = null;
				mOverlayFrameW = 0;
				mOverlayFrameH = 0;
				mTm = 0;
				mFrmRate = frmRate;
			}
			#endregion

			#region Methods
			/// <summary>
			/// Only clears references and counters; CleanOverlay sets the fields holding these
			/// objects to null right after.
			/// </summary>
			public void Dispose()
			{
				mImg = null;
				mOverlayFrames = null;
				mOverlayFrameW = 0;
				mOverlayFrameH = 0;
				mTm = 0;
				mFrmRate = 0;
				mOwner = null;
			}

			/// <summary>
			/// The picture: the test's (handed in the overlay info), or the default one or the file
			/// chosen, read once.
			/// </summary>
			public Image Picture(Image testPicture)
			{
				// With no owner the switch matches no case and null is returned; DrawOverlay
				// treats a null picture as nothing to draw.
				switch (mOwner?.PictureSrc)
				{
					case PictureSource.testPicture: return testPicture;
					case PictureSource.defaultPicture: return mImg ?? Preferences.Generalities.GetDefaultPhoto();
					// The file is read only while mImg is null; a missing file gives null.
					case PictureSource.selectedPicture: return mImg ?? (System.IO.File.Exists(mOwner.PictureFile) ? Image.FromFile(mOwner.PictureFile) : null);
					default: return null;
				}
			}

			// return the overlay rectangle drawn on the image
			public Rectangle DrawOverlay(Bitmap ovrImg, Graphics ovGr, Image img)
			{
				// Returns an empty rectangle, drawing nothing and taking no corner height, when
				// there is no picture or the source is none.
				if (img == null || mOwner == null || mOwner.PictureSrc == PictureSource.none)
					return new Rectangle();
				// The picture fits in the image's size divided by 2 to the size ratio, its frames
				// scaled once for that size.
				int div = 1 << (int)mOwner.PictureSizeRatio;
				// Example: a 320x180 bitmap, size ratio 1 (div 2) and a 400x200 picture give scale
				// min(160/400, 90/200) = 0.4, so a 160x80 overlay; the aspect ratio is kept and a
				// small picture may be enlarged.
				float scale = Math.Min((float)ovrImg.Width / div / img.Width, (float)ovrImg.Height / div / img.Height);
				// At least 1 pixel each way, since Bitmap throws on a zero size.
				int w = Math.Max(1, (int)(img.Width * scale)), h = Math.Max(1, (int)(img.Height * scale));
				// Rebuilds the scaled frames only when the picture object or the target size
				// changes, such as another picture or preview size.
				if (img != mImg || w != mOverlayFrameW || h != mOverlayFrameH)
				{
					mImg = img;
					mOverlayFrameW = w;
					mOverlayFrameH = h;
					// A still image has one frame; SelectActiveFrame changes which frame the
					// picture itself shows, so the loop leaves it on its last frame.
					FrameDimension frames = new FrameDimension(img.FrameDimensionsList[0]);
					mOverlayFrames = new Image[img.GetFrameCount(frames)];
					for (int i = 0; i < mOverlayFrames.Length; i++)
					{
						img.SelectActiveFrame(frames, i);
						mOverlayFrames[i] = new Bitmap(img, w, h);
					}
				}
				// An animated picture shows its next frame at each frame of the video.
				Image frame = mOverlayFrames[(int)Math.Round(mTm * mFrmRate) % mOverlayFrames.Length];
				mTm += mFrmRate > 0 ? 1 / mFrmRate : 0;
				// Takes the next free place in the chosen corner, so a picture sharing the time
				// text's top-left corner goes below it.
				RectangleF r = InCorner(ovrImg, mOwner.PicturePosition, w, h);
				ovGr.DrawImage(frame, r);
				return Rectangle.Round(r);
			}
			#endregion
		}
		#region Attributes
		/// <summary>
		/// Picture caches shared by every OverlayOn call, created at the first type 2 overlay with
		/// that call's frame rate and kept until CleanOverlay.
		/// </summary>
		private static VideoScreenOverlaySetupForm.AnimatedOverlay mImage1;
		private static VideoScreenOverlaySetupForm.AnimatedOverlay mImage2;
		/// <summary>
		/// Time text brush and its translucent black background brush, made once from the
		/// transparency read at that moment.
		/// </summary>
		private static SolidBrush mFontBrush;
		private static SolidBrush mBackgroundFontBrush;
		/// <summary>
		/// The rectangles the two pictures were last drawn in; emptied by CleanOverlay.
		/// </summary>
		private static Rectangle mOverlayR1;
		private static Rectangle mOverlayR2;
		/// <summary>
		/// The height taken in each corner (Position order) by what is drawn of the overlay so far.
		/// </summary>
		private static float[] mCornerHeights = new float[4];
		private System.ComponentModel.IContainer components;
		private Label label7;
		private ComboBox cbFrameRateIntervals;
		private Label label8;
		private Label label9;
		private ComboBox cbResolutions;
		private Label label10;
		private Label label4;
		private RadioButton rbNoOverlay;
		private RadioButton rbOverlayType2;
		private Panel PanelOverlayType2;
		private ToolTip toolTip;
		private GroupBox gpTimeOverlayConfiguration;
		private GroupBox groupBox2;
		private GroupBox groupBox3;
		private GroupBox groupBox4;
		private ImageOverlayUserControl imageOverlayUserControl2;
		private ImageOverlayUserControl imageOverlayUserControl1;
		private FontSetupUserControl fontSetupUserControl2;
		private FontSetupUserControl fontSetupUserControl1;
		private PositionLRTB_UserControl positionLRTB_UserControl;
		private RadioButton rbViewTextOverlay;
		private ComboBox cbTestInfo;
		private ComboBox cbComment;
		private CheckBox chkCommentBottom;
		private PictureBox pb_Position;
		#endregion

		#region Constructors
		// default constructor
		public VideoScreenOverlaySetupForm()
		{
			//
			// The InitializeComponent() call is required for Windows Forms designer support.
			//
			InitializeComponent();
			// InitControls must come first: it fills the combo boxes and creates any missing
			// picture overlays that UpdateControls then selects in and reads.
			InitControls();
			UpdateControls();
		}
		#endregion

		#region Methods
		/// <summary>
		/// The settings shown are kept in the video preferences, and the preferences file, when the
		/// form closes.
		/// </summary>
		protected override void OnClosing(CancelEventArgs e)
		{
			// Writes the controls into the preferences before saving them; CleanOverlay then drops
			// the static state built by the preview, so later overlays start again from the saved
			// settings.
			ReadControls();
			Preferences.PutPreferences();
			CleanOverlay();
			base.OnClosing(e);
		}

		private void InitControls()
		{
			// The divisors offered; UpdateControls falls back to the first, 1, for any other
			// stored divider.
			cbFrameRateIntervals.Items.AddRange(new object[] { 1, 2, 4, 5, 10 });
			cbResolutions.Items.AddRange(Utilities.GetTimeFormatsStrings());
			// Enum names come in value order, so an item index equals the enum value only while
			// the values run 0, 1, 2 and so on.
			cbTestInfo.Items.AddRange(Enum.GetNames(typeof(TestInfoMode)));
			cbComment.Items.AddRange(Enum.GetNames(typeof(CommentMode)));
			Preferences.VideoPref video = Preferences.Video;
			// Both picture overlays must exist, since UpdateControls, ReadControls and
			// OverlayType2 use them without null checks.
			if (video.PictureOverlay1 == null)
				video.PictureOverlay1 = new PictureOverlay(1);
			if (video.PictureOverlay2 == null)
				video.PictureOverlay2 = new PictureOverlay(2);
			// The preview follows each change.
			foreach (Control control in new Control[] { imageOverlayUserControl1, imageOverlayUserControl2, fontSetupUserControl1, fontSetupUserControl2, positionLRTB_UserControl, chkCommentBottom })
				control.Leave += (s, e) => pb_Position.Invalidate();
			foreach (ComboBox comboBox in new[] { cbFrameRateIntervals, cbResolutions, cbTestInfo, cbComment })
				comboBox.SelectedIndexChanged += (s, e) => pb_Position.Invalidate();
			// Discards cached pictures and brushes from earlier overlays, so the preview rebuilds
			// them from the current settings.
			CleanOverlay();
		}

		/// <summary>
		/// Shows the video preferences' overlay settings.
		/// </summary>
		private void UpdateControls()
		{
			Preferences.VideoPref video = Preferences.Video;
			rbNoOverlay.Checked = video.OverlayType == 0;
			rbViewTextOverlay.Checked = video.OverlayType == 1;
			rbOverlayType2.Checked = video.OverlayType == 2;
			// Boxed as int to match the int items; without division 1 is shown. Example: a stored
			// divider of 3 matches no item, leaves the index at -1, and the next line selects 1.
			cbFrameRateIntervals.SelectedItem = video.DivideVideoFramerate ? (int)video.FramerateDivider : 1;
			if (cbFrameRateIntervals.SelectedIndex < 0)
				cbFrameRateIntervals.SelectedIndex = 0;
			// Clamped to the last listed format so an out-of-range stored format can't throw.
			cbResolutions.SelectedIndex = Math.Min((int)video.TimeFormat, cbResolutions.Items.Count - 1);
			foreach (var (control, overlay) in new[] { (imageOverlayUserControl1, video.PictureOverlay1), (imageOverlayUserControl2, video.PictureOverlay2) })
			{
				control.Source = overlay.PictureSrc;
				control.Position = overlay.PicturePosition;
				control.SizeRatio = overlay.PictureSizeRatio;
				control.FileName = overlay.PictureFile;
			}
			cbTestInfo.SelectedIndex = (int)video.OverlayTestInfo;
			fontSetupUserControl1.FontFont = video.OverlayTestInfoFont;
			fontSetupUserControl1.FontHorizontalAlignment = video.OverlayTestInfoHAlignment;
			// An empty stored colour shows as white, the same colour DrawText uses for it.
			fontSetupUserControl1.FontForeColor = video.OverlayTestInfoColor.IsEmpty ? Color.White : video.OverlayTestInfoColor;
			positionLRTB_UserControl.Position = video.OverlayTestInfoPosition;
			cbComment.SelectedIndex = (int)video.OverlayCommentMode;
			fontSetupUserControl2.FontFont = video.OverlayCommentFont;
			fontSetupUserControl2.FontHorizontalAlignment = video.OverlayCommentHAlignment;
			fontSetupUserControl2.FontForeColor = video.OverlayCommentColor.IsEmpty ? Color.White : video.OverlayCommentColor;
			chkCommentBottom.Checked = video.OverlayCommentBottom;
			// Same enabling rules as the radio button click handlers.
			PanelOverlayType2.Enabled = rbOverlayType2.Checked;
			gpTimeOverlayConfiguration.Enabled = !rbNoOverlay.Checked;
		}

		/// <summary>
		/// Puts the settings shown into the video preferences.
		/// </summary>
		private void ReadControls()
		{
			Preferences.VideoPref video = Preferences.Video;
			// Type 2 is checked first, then type 1, else 0 for none.
			video.OverlayType = rbOverlayType2.Checked ? 2 : rbViewTextOverlay.Checked ? 1 : 0;
			// Unboxes the selected item; UpdateControls always leaves one selected.
			video.FramerateDivider = (int)cbFrameRateIntervals.SelectedItem;
			// A divider of 1 shows the frame rate as captured, so division is turned off.
			video.DivideVideoFramerate = video.FramerateDivider != 1;
			video.TimeFormat = (Utilities.TimeFormat)cbResolutions.SelectedIndex;
			foreach (var (control, overlay) in new[] { (imageOverlayUserControl1, video.PictureOverlay1), (imageOverlayUserControl2, video.PictureOverlay2) })
			{
				overlay.PictureSrc = control.Source;
				overlay.PicturePosition = control.Position;
				overlay.PictureSizeRatio = control.SizeRatio;
				overlay.PictureFile = control.FileName;
			}
			video.OverlayTestInfo = (TestInfoMode)cbTestInfo.SelectedIndex;
			video.OverlayTestInfoFont = fontSetupUserControl1.FontFont;
			video.OverlayTestInfoHAlignment = fontSetupUserControl1.FontHorizontalAlignment;
			video.OverlayTestInfoColor = fontSetupUserControl1.FontForeColor;
			video.OverlayTestInfoPosition = positionLRTB_UserControl.Position;
			video.OverlayCommentMode = (CommentMode)cbComment.SelectedIndex;
			video.OverlayCommentFont = fontSetupUserControl2.FontFont;
			video.OverlayCommentHAlignment = fontSetupUserControl2.FontHorizontalAlignment;
			video.OverlayCommentColor = fontSetupUserControl2.FontForeColor;
			video.OverlayCommentBottom = chkCommentBottom.Checked;
		}

		void rbOverlayType2_Click(object sender, EventArgs e)
		{
			// Picture and text settings apply only to type 2, which also shows the time group.
			PanelOverlayType2.Enabled = gpTimeOverlayConfiguration.Enabled = true;
			pb_Position.Invalidate();
		}

		void rbViewTextOverlay_Click(object sender, EventArgs e)
		{
			PanelOverlayType2.Enabled = false;
			gpTimeOverlayConfiguration.Enabled = true;
			pb_Position.Invalidate();
		}

		void rbViewNoOverlay_Click(object sender, EventArgs e)
		{
			// With no overlay both groups are disabled; OverlayOn draws nothing for type 0.
			PanelOverlayType2.Enabled = gpTimeOverlayConfiguration.Enabled = false;
			pb_Position.Invalidate();
		}

		/// <summary>
		/// Previews the overlay of the settings shown, on a frame of the front document's video
		/// (of a sample without one).
		/// </summary>
		void pb_Position_Paint(object sender, EventArgs e)
		{
			// Writes the controls into the preferences first, since OverlayOn reads only the
			// preferences; each repaint therefore also updates the preferences held in memory.
			ReadControls();
			// Without a front document or its info, a sample at 25 fps with three text lines (a
			// name, today's date and time) and a comment is used.
			OverlayInfo overlayInfo = Program.MainApplication?.FrontDoc?.GetScreenVideoOverlayInfo(0)
				?? new OverlayInfo(25, new List<string> { "Name", DateTime.Now.ToShortDateString(), DateTime.Now.ToShortTimeString() }) { Comment = "Comment" };
			// Drawn off-screen at the box's size, then copied in one step to the paint surface.
			using (Bitmap bm = new Bitmap(pb_Position.Width, pb_Position.Height))
			{
				using (Graphics gr = Graphics.FromImage(bm))
					gr.Clear(Color.DimGray);
				OverlayOn(bm, overlayInfo);
				((PaintEventArgs)e).Graphics.DrawImage(bm, 0, 0);
			}
		}

		public static void OverlayOn(Bitmap bm, OverlayInfo overlayInfo)
		{
			Preferences.VideoPref video = Preferences.Video;
			// Nothing is drawn for overlay type 0 or without info.
			if (video.OverlayType == 0 || overlayInfo == null)
				return;
			if (mFontBrush == null)
			{
				// Example for the background brush: transparency 0.25 gives alpha (int)(255 ×
				// 0.75) = 191; values outside 0 to 1 are clamped first.
				mFontBrush = new SolidBrush(Color.White);
				// The text's background lets the video through as much as the overlay transparency says.
				mBackgroundFontBrush = new SolidBrush(Color.FromArgb((int)(255 * (1 - Math.Max(0, Math.Min(1, video.OverlayTransparency)))), Color.Black));
			}
			// Fresh corner heights for each bitmap, so stacking starts again from the edges every
			// frame.
			mCornerHeights = new float[4];
			using (Graphics gr = Graphics.FromImage(bm))
			{
				// The time text is drawn first, so it takes the top of the top-left corner and
				// anything placed there later goes below it.
				OverlayType1(bm, gr, overlayInfo);
				if (video.OverlayType == 2)
					OverlayType2(bm, gr, overlayInfo);
			}
		}

		/// <summary>
		/// Cleans the last overlay info.
		/// </summary>
		/// <remarks> Must call to discard the curent overlay info. </remarks>
		public static void CleanOverlay()
		{
			// Drops the picture caches, brushes and rectangles so the next OverlayOn rebuilds them
			// from the preferences at that time.
			mImage1?.Dispose();
			mImage2?.Dispose();
			mImage1 = mImage2 = null;
			mFontBrush?.Dispose();
			mBackgroundFontBrush?.Dispose();
			mFontBrush = mBackgroundFontBrush = null;
			mOverlayR1 = mOverlayR2 = Rectangle.Empty;
		}

		private static void OverlayType2(Bitmap bm, Graphics gr, OverlayInfo overlayInfo)
		{
			Preferences.VideoPref video = Preferences.Video;
			// Both caches are created together, with the frame rate of this call.
			if (mImage1 == null)
			{
				mImage1 = new AnimatedOverlay(overlayInfo.FrameRate, video.PictureOverlay1);
				mImage2 = new AnimatedOverlay(overlayInfo.FrameRate, video.PictureOverlay2);
			}
			// Picture 1 is placed before picture 2, so in a shared corner picture 2 ends up
			// farther from the edge.
			mOverlayR1 = mImage1.DrawOverlay(bm, gr, mImage1.Picture(overlayInfo.Image1));
			mOverlayR2 = mImage2.DrawOverlay(bm, gr, mImage2.Picture(overlayInfo.Image2));

			// The test's information, its first lines as the mode says, in its corner.
			int lines = Math.Min((int)video.OverlayTestInfo, overlayInfo.TextInfo?.Count ?? 0);
			// The mode's value is the line count. Example: a value of 2 with three lines shows the
			// first two, one per line; no TextInfo gives 0 and nothing is drawn.
			if (lines > 0)
			{
				string text = string.Join(Environment.NewLine, overlayInfo.TextInfo.GetRange(0, lines));
				Font font = video.OverlayTestInfoFont ?? SystemFonts.DefaultFont;
				// Measured without wrapping, so the block takes its natural size in the corner.
				SizeF size = gr.MeasureString(text, font);
				DrawText(gr, text, font, video.OverlayTestInfoColor, video.OverlayTestInfoHAlignment, InCorner(bm, video.OverlayTestInfoPosition, size.Width, size.Height));
			}

			// The comment: the test's comment, or its name and date (and hour), at the top or bottom.
			CommentMode commentMode = video.OverlayCommentMode;
			// Example: a mode of value 1 joins the first two text entries with a space, such as a
			// name and a date; a text-based mode with no TextInfo gives no comment.
			string comment = commentMode == CommentMode.testComment ? overlayInfo.Comment
				: commentMode == CommentMode.none || overlayInfo.TextInfo == null ? null
				: string.Join(" ", overlayInfo.TextInfo.GetRange(0, Math.Min((int)commentMode + 1, overlayInfo.TextInfo.Count)));
			if (!string.IsNullOrEmpty(comment))
			{
				// A band across the image, below (above) what the top (bottom) corners hold.
				Font font = video.OverlayCommentFont ?? SystemFonts.DefaultFont;
				// Measured wrapped to the bitmap width, so a long comment takes several lines in
				// its band.
				float height = gr.MeasureString(comment, font, bm.Width).Height;
				bool bottom = video.OverlayCommentBottom;
				// Placed just inside the deeper corner on its side so it doesn't cover them,
				// without adding to the corner heights. Example: a 15-high band in a 180-high
				// bitmap with 80 used bottom-right sits at y 85.
				float y = bottom ? bm.Height - height - Math.Max(mCornerHeights[(int)Position.bottomLeft], mCornerHeights[(int)Position.bottomRight])
					: Math.Max(mCornerHeights[(int)Position.topLeft], mCornerHeights[(int)Position.topRight]);
				DrawText(gr, comment, font, video.OverlayCommentColor, video.OverlayCommentHAlignment, new RectangleF(0, y, bm.Width, height));
			}
		}

		/// <summary>
		/// The time and the frame rate (divided as the preferences say), at the top left.
		/// </summary>
		private static void OverlayType1(Bitmap bm, Graphics gr, OverlayInfo overlayInfo)
		{
			Preferences.VideoPref video = Preferences.Video;
			// Example: 25 fps with divider 4 shows 6.25; a divider of 0, or division turned off,
			// shows the rate as captured.
			double frameRate = overlayInfo.FrameRate / (video.DivideVideoFramerate && video.FramerateDivider > 0 ? video.FramerateDivider : 1);
			// The format keeps at most two decimals, so 12.5 stays 12.5 and 25 shows as 25.
			string text = Utilities.GetTimeString(overlayInfo.Time, video.TimeFormat) + "   " + frameRate.ToString("0.##") + " fps";
			// Text height follows the bitmap: a 24th of its height in pixels, at least 6, so 7.5
			// px for a 180-pixel preview.
			using (Font font = new Font(FontFamily.GenericSansSerif, Math.Max(6, bm.Height / 24f), GraphicsUnit.Pixel))
			{
				SizeF size = gr.MeasureString(text, font);
				RectangleF r = InCorner(bm, Position.topLeft, size.Width, size.Height);
				// The brushes come from OverlayOn, this method's only caller.
				gr.FillRectangle(mBackgroundFontBrush, r);
				gr.DrawString(text, font, mFontBrush, r.Location);
			}
		}

		/// <summary>
		/// Where something of that size goes in a corner, after what the corner holds already.
		/// </summary>
		private static RectangleF InCorner(Bitmap bm, Position corner, float width, float height)
		{
			// Right corners align the right edge with the bitmap's; left corners start at 0.
			float x = corner == Position.topRight || corner == Position.bottomRight ? bm.Width - width : 0;
			// Bottom corners stack upwards from the bottom edge, top corners downwards. Example: a
			// 20-high text in an empty top-left corner goes at y 0, a picture after it at y 20.
			float y = corner == Position.bottomLeft || corner == Position.bottomRight ? bm.Height - height - mCornerHeights[(int)corner] : mCornerHeights[(int)corner];
			// Every placement reserves its height, whether or not the caller then draws in it.
			mCornerHeights[(int)corner] += height;
			return new RectangleF(x, y, width, height);
		}

		private static void DrawText(Graphics gr, string text, Font font, Color color, HorizontalAlignment alignment, RectangleF r)
		{
			// The band is filled first so the text reads against the translucent background.
			gr.FillRectangle(mBackgroundFontBrush, r);
			// An empty colour draws white; Right maps to Far, Center to Center and any other
			// alignment to Near.
			using (SolidBrush brush = new SolidBrush(color.IsEmpty ? Color.White : color))
				gr.DrawString(text, font, brush, r, new StringFormat { Alignment = alignment == HorizontalAlignment.Right ? StringAlignment.Far : alignment == HorizontalAlignment.Center ? StringAlignment.Center : StringAlignment.Near });
		}

		/// <summary>
		/// Clean resources
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
				components.Dispose();
			base.Dispose(disposing);
		}
		#endregion

		#region Windows Forms Designer generated code
		/// <summary>
		/// This method is required for Windows Forms designer support.
		/// Do not change the method contents inside the source code editor. The Forms designer might
		/// not be able to load this method if it was changed manually.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.toolTip = new ToolTip(this.components);
			this.label4 = new Label();
			this.rbNoOverlay = new RadioButton();
			this.rbViewTextOverlay = new RadioButton();
			this.rbOverlayType2 = new RadioButton();
			this.gpTimeOverlayConfiguration = new GroupBox();
			this.label7 = new Label();
			this.cbFrameRateIntervals = new ComboBox();
			this.label8 = new Label();
			this.label9 = new Label();
			this.cbResolutions = new ComboBox();
			this.label10 = new Label();
			this.PanelOverlayType2 = new Panel();
			this.groupBox2 = new GroupBox();
			this.imageOverlayUserControl1 = new ImageOverlayUserControl();
			this.groupBox3 = new GroupBox();
			this.imageOverlayUserControl2 = new ImageOverlayUserControl();
			this.groupBox4 = new GroupBox();
			Label testInfoLabel = new Label();
			this.cbTestInfo = new ComboBox();
			this.fontSetupUserControl1 = new FontSetupUserControl();
			this.positionLRTB_UserControl = new PositionLRTB_UserControl();
			Label commentLabel = new Label();
			this.cbComment = new ComboBox();
			this.fontSetupUserControl2 = new FontSetupUserControl();
			this.chkCommentBottom = new CheckBox();
			this.pb_Position = new PictureBox();
			//
			// label4
			//
			this.label4.AutoSize = true;
			this.label4.Location = new Point(8, 10);
			this.label4.Text = "Overlay on the screen video:";
			//
			// rbNoOverlay, rbViewTextOverlay, rbOverlayType2
			//
			this.rbNoOverlay.Location = new Point(8, 30);
			this.rbNoOverlay.Size = new Size(80, 24);
			this.rbNoOverlay.Name = "rbNoOverlay";
			this.rbNoOverlay.Text = "None";
			this.rbNoOverlay.Click += new EventHandler(this.rbViewNoOverlay_Click);
			this.rbViewTextOverlay.Location = new Point(96, 30);
			this.rbViewTextOverlay.Size = new Size(170, 24);
			this.rbViewTextOverlay.Name = "rbViewTextOverlay";
			this.rbViewTextOverlay.Text = "Time and frame rate";
			this.rbViewTextOverlay.Click += new EventHandler(this.rbViewTextOverlay_Click);
			this.rbOverlayType2.Location = new Point(274, 30);
			this.rbOverlayType2.Size = new Size(310, 24);
			this.rbOverlayType2.Name = "rbOverlayType2";
			this.rbOverlayType2.Text = "Time, frame rate, pictures and texts";
			this.rbOverlayType2.Click += new EventHandler(this.rbOverlayType2_Click);
			//
			// gpTimeOverlayConfiguration
			//
			this.label7.Location = new Point(8, 22);
			this.label7.Size = new Size(150, 20);
			this.label7.Text = "Frame rate divided by";
			this.cbFrameRateIntervals.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cbFrameRateIntervals.Location = new Point(160, 19);
			this.cbFrameRateIntervals.Size = new Size(60, 21);
			this.cbFrameRateIntervals.Name = "cbFrameRateIntervals";
			this.label8.Location = new Point(228, 22);
			this.label8.Size = new Size(200, 20);
			this.label8.Text = "(1: as captured)";
			this.label9.Location = new Point(8, 50);
			this.label9.Size = new Size(150, 20);
			this.label9.Text = "Time shown as";
			this.cbResolutions.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cbResolutions.Location = new Point(160, 47);
			this.cbResolutions.Size = new Size(150, 21);
			this.cbResolutions.Name = "cbResolutions";
			this.label10.Location = new Point(318, 50);
			this.label10.Size = new Size(200, 20);
			this.label10.Text = "(hours:minutes:seconds)";
			this.gpTimeOverlayConfiguration.Location = new Point(8, 58);
			this.gpTimeOverlayConfiguration.Size = new Size(584, 78);
			this.gpTimeOverlayConfiguration.Text = "Time and frame rate";
			this.gpTimeOverlayConfiguration.Controls.AddRange(new Control[] { this.label7, this.cbFrameRateIntervals, this.label8, this.label9, this.cbResolutions, this.label10 });
			//
			// groupBox2, groupBox3: the pictures
			//
			this.imageOverlayUserControl1.Dock = DockStyle.Fill;
			this.imageOverlayUserControl1.Name = "imageOverlayUserControl1";
			this.groupBox2.Location = new Point(0, 0);
			this.groupBox2.Size = new Size(290, 150);
			this.groupBox2.Text = "Picture 1";
			this.groupBox2.Controls.Add(this.imageOverlayUserControl1);
			this.imageOverlayUserControl2.Dock = DockStyle.Fill;
			this.imageOverlayUserControl2.Name = "imageOverlayUserControl2";
			this.groupBox3.Location = new Point(294, 0);
			this.groupBox3.Size = new Size(290, 150);
			this.groupBox3.Text = "Picture 2";
			this.groupBox3.Controls.Add(this.imageOverlayUserControl2);
			//
			// groupBox4: the test's information and the comment
			//
			testInfoLabel.Location = new Point(8, 24);
			testInfoLabel.Size = new Size(110, 20);
			testInfoLabel.Text = "Test information";
			this.cbTestInfo.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cbTestInfo.Location = new Point(120, 21);
			this.cbTestInfo.Size = new Size(120, 21);
			this.cbTestInfo.Name = "cbTestInfo";
			this.fontSetupUserControl1.Location = new Point(248, 16);
			this.fontSetupUserControl1.Size = new Size(200, 32);
			this.fontSetupUserControl1.Name = "fontSetupUserControl1";
			this.positionLRTB_UserControl.Location = new Point(456, 12);
			this.positionLRTB_UserControl.Size = new Size(120, 60);
			this.positionLRTB_UserControl.Name = "positionLRTB_UserControl";
			commentLabel.Location = new Point(8, 84);
			commentLabel.Size = new Size(110, 20);
			commentLabel.Text = "Comment";
			this.cbComment.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cbComment.Location = new Point(120, 81);
			this.cbComment.Size = new Size(120, 21);
			this.cbComment.Name = "cbComment";
			this.fontSetupUserControl2.Location = new Point(248, 76);
			this.fontSetupUserControl2.Size = new Size(200, 32);
			this.fontSetupUserControl2.Name = "fontSetupUserControl2";
			this.chkCommentBottom.Location = new Point(456, 80);
			this.chkCommentBottom.Size = new Size(120, 24);
			this.chkCommentBottom.Name = "chkCommentBottom";
			this.chkCommentBottom.Text = "At the bottom";
			this.groupBox4.Location = new Point(0, 154);
			this.groupBox4.Size = new Size(584, 116);
			this.groupBox4.Text = "Texts";
			this.groupBox4.Controls.AddRange(new Control[] { testInfoLabel, this.cbTestInfo, this.fontSetupUserControl1, this.positionLRTB_UserControl, commentLabel, this.cbComment, this.fontSetupUserControl2, this.chkCommentBottom });
			//
			// PanelOverlayType2
			//
			this.PanelOverlayType2.Location = new Point(8, 142);
			this.PanelOverlayType2.Size = new Size(584, 270);
			this.PanelOverlayType2.Name = "PanelOverlayType2";
			this.PanelOverlayType2.Controls.AddRange(new Control[] { this.groupBox2, this.groupBox3, this.groupBox4 });
			//
			// pb_Position: the overlay's preview
			//
			this.pb_Position.Location = new Point(8, 418);
			this.pb_Position.Size = new Size(320, 180);
			this.pb_Position.BorderStyle = BorderStyle.FixedSingle;
			this.pb_Position.Name = "pb_Position";
			this.pb_Position.Paint += new PaintEventHandler(this.pb_Position_Paint);
			this.toolTip.SetToolTip(this.pb_Position, "Preview of the overlay");
			//
			// VideoScreenOverlaySetupForm
			//
			this.ClientSize = new Size(600, 606);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.ShowIcon = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Name = "VideoScreenOverlaySetupForm";
			this.Text = "Video overlay";
			this.Controls.AddRange(new Control[] { this.label4, this.rbNoOverlay, this.rbViewTextOverlay, this.rbOverlayType2, this.gpTimeOverlayConfiguration, this.PanelOverlayType2, this.pb_Position });
		}
		#endregion
	}

	/// <summary>
	/// The frame data OverlayOn draws from: time and frame rate for the time text, the pictures for
	/// the test picture source, the comment, and text lines for the test information and other
	/// comment modes.
	/// </summary>
	public class OverlayInfo {
		public double Time;
		public double FrameRate;
		public Image Image1;
		public Image Image2;
		public string Comment;
		public List<string> TextInfo;

		/// <summary>
		/// TextInfo stays null here, which turns off the test information and every comment mode
		/// but the test comment.
		/// </summary>
		public OverlayInfo(double frameRate) {
			FrameRate = frameRate;
		}

		public OverlayInfo(double frameRate, List<string> textInfo) : this(frameRate) {
			TextInfo = textInfo;
		}
	}
}
