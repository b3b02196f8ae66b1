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
		/// Per-image overlay state. It keeps its own frame rate and a back reference to its owning
		/// overlay.
		/// </summary>
		private class AnimatedOverlay : IDisposable
		{
			#region Attributes
			private PictureOverlay mOwner;
			private Image mImg;
			private Image[] mOverlayFrames;
			private int mOverlayFrameW;
			private int mOverlayFrameH;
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

			// return the overlay rectangle drawn on the image
			public Rectangle DrawOverlay(Bitmap ovrImg, Graphics ovGr, Image img)
			{
				return new Rectangle();
			}
			#endregion
		}
		#region Attributes
		/// <summary>
		/// These overlay fields are static, so one overlay state is shared by every instance of
		/// this form and by the static OverlayOn.
		/// </summary>
		private static VideoScreenOverlaySetupForm.AnimatedOverlay mImage1;
		private static VideoScreenOverlaySetupForm.AnimatedOverlay mImage2;
		private static SolidBrush mFontBrush;
		private static SolidBrush mBackgroundFontBrush;
		/// <summary>
		/// Static rectangles that live until CleanOverlay runs, so a new overlay may start from the
		/// previous overlay's values.
		/// </summary>
		private static Rectangle mOverlayR1;
		private static Rectangle mOverlayR2;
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
		#endregion

		#region Constructors
		// default constructor
		public VideoScreenOverlaySetupForm()
		{
			//
			// The InitializeComponent() call is required for Windows Forms designer support.
			//
			InitializeComponent();
		}
		#endregion

		#region Methods
		protected override void OnClosing(CancelEventArgs e)
		{
		}

		private void InitControls()
		{
		}

		private void UpdateControls()
		{
		}

		void rbOverlayType2_Click(object sender, EventArgs e)
		{
		}

		void rbViewTextOverlay_Click(object sender, EventArgs e)
		{
		}

		void rbViewNoOverlay_Click(object sender, EventArgs e)
		{
		}

		void pb_Position_Paint(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Static, so overlays can be drawn on recorded frames without opening the setup form.
		/// </summary>
		public static void OverlayOn(Bitmap bm, OverlayInfo overlayInfo)
		{
		}

		/// <summary>
		/// Cleans the last overlay info.
		/// </summary>
		/// <remarks> Must call to discard the curent overlay info. </remarks>
		public static void CleanOverlay()
		{
		}

		/// <summary>
		/// Both overlay kinds take the bitmap and a Graphics, so the caller owns the Graphics for
		/// the bitmap and decides when to release it.
		/// </summary>
		private static void OverlayType2(Bitmap bm, Graphics gr, OverlayInfo overlayInfo)
		{
		}

		private static void OverlayType1(Bitmap bm, Graphics gr, OverlayInfo overlayInfo)
		{
		}

		/// <summary>
		/// Clean resources
		/// </summary>
		protected override void Dispose(bool disposing)
		{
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
		}
		#endregion
	}

	/// <summary>
	/// Values handed to OverlayOn for one frame: time, frame rate, up to two images, a comment and
	/// lines of text.
	/// </summary>
	public class OverlayInfo {
		public double Time;
		public double FrameRate;
		public Image Image1;
		public Image Image2;
		public string Comment;
		public List<string> TextInfo;

		/// <summary>
		/// Use this constructor when there are no text lines to overlay.
		/// </summary>
		public OverlayInfo(double frameRate) {
		}

		public OverlayInfo(double frameRate, List<string> textInfo) {
		}
	}
}
