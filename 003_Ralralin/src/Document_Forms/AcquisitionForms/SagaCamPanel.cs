using System;
using System.Drawing;
using System.Windows.Forms;
using Ralralin.DocClasses.Markers_Classes;

namespace Ralralin.Document_Forms.AcquisitionForms
{
    /// <summary>
    /// Shows the images and markers of one SAGA camera, and runs its image and marker captures.
    /// </summary>
    public class SagaCamPanel : UserControl
    {
        private readonly SagaCam sagaCam;
        private volatile bool imageCaptureRunning;
        private volatile bool markersCaptureRunning;
        private volatile bool markersRTCaptureRunning;
        private bool showBackgroundImage = true;

        public SagaCamPanel(SagaCam sagaCam)
        {
            this.sagaCam = sagaCam;
            sagaCam.HostPanel = this;
            if (sagaCam.DeadZones == null)
                sagaCam.DeadZones = new DeadZones();
            PictureBox = new PictureBox { Dock = DockStyle.Fill, SizeMode = PictureBoxSizeMode.Zoom };
            PictureBox.Paint += PictureBox_Paint;
            Controls.Add(PictureBox);
        }

        public SagaCam SagaCam => sagaCam;

        public PictureBox PictureBox { get; }

        public DeadZones DeadZones => sagaCam.DeadZones;

        public MarkersDisplayModes MarkerDisplayMode { get; set; }

        /// <summary>
        /// The markers of the last capture reply, drawn over the image.
        /// </summary>
        public CaptureResults Results { get; } = new CaptureResults();

        public class CaptureResults
        {
            /// <summary>
            /// Held while DataF and Params are swapped or read, so they always go together.
            /// </summary>
            public readonly object SyncLocker = new object();
            public DocClasses.DataAccess.MarkersDataF DataF;
            public int[] Params;
        }

        /// <summary>
        /// The image is redrawn with the panel, so new markers show.
        /// </summary>
        protected override void OnInvalidated(InvalidateEventArgs e)
        {
            base.OnInvalidated(e);
            PictureBox.Invalidate();
        }

        /// <summary>
        /// Draws a cross on each marker of the last reply, at the image's scale.
        /// </summary>
        private void PictureBox_Paint(object sender, PaintEventArgs e)
        {
            lock (Results.SyncLocker)
            {
                if (Results.DataF == null || sagaCam.NativeWidth == 0 || sagaCam.NativeHeight == 0)
                    return;
                float scaleX = (float)PictureBox.Width / sagaCam.NativeWidth, scaleY = (float)PictureBox.Height / sagaCam.NativeHeight;
                for (int i = 0; i < Results.DataF.Mat.GetLength(1); i++)
                {
                    float x = (float)Results.DataF.Mat[0, i] * scaleX, y = (float)Results.DataF.Mat[1, i] * scaleY;
                    e.Graphics.DrawLine(Pens.Red, x - 4, y, x + 4, y);
                    e.Graphics.DrawLine(Pens.Red, x, y - 4, x, y + 4);
                }
            }
        }

        /// <summary>
        /// The frames the last real-time capture stored.
        /// </summary>
        public int FrameStored { get; private set; }

        public ZoneModes ZoneMode
        {
            get { return sagaCam.ZoneMode; }
            set { sagaCam.ZoneMode = value; }
        }

        public bool ShowBackgroudImage
        {
            get { return showBackgroundImage; }
            set { showBackgroundImage = value; PictureBox.Invalidate(); }
        }

        public void DisplayBackgroundImage(bool display)
        {
            ShowBackgroudImage = display;
        }

        /// <summary>
        /// Takes one image from the camera (oneShot), or starts taking them until StopImageCapture.
        /// </summary>
        public void StartImageCapture(bool oneShot)
        {
            imageCaptureRunning = true;
            do
            {
                Bitmap image = sagaCam.CaptureImage();
                if (image == null)
                    break;
                Image previous = PictureBox.Image;
                PictureBox.Image = image;
                previous?.Dispose();
            }
            while (!oneShot && imageCaptureRunning);
            imageCaptureRunning = false;
        }

        public void StopImageCapture()
        {
            imageCaptureRunning = false;
        }

        public bool IsImageCaptureStopped(bool waitStopped)
        {
            while (waitStopped && imageCaptureRunning)
                Application.DoEvents();
            return !imageCaptureRunning;
        }

        public void StartMarkersCapture(bool oneShot)
        {
            markersCaptureRunning = true;
            sagaCam.StartMarkersCapture();
            if (oneShot)
                StopMarkersCapture();
        }

        public void StopMarkersCapture()
        {
            sagaCam.StopMarkersCapture();
            markersCaptureRunning = false;
        }

        public bool IsMarkersCaptureStopped(bool waitStopped)
        {
            while (waitStopped && markersCaptureRunning)
                Application.DoEvents();
            return !markersCaptureRunning;
        }

        public void PrepareToRTCapture(double duration, int frameRate, int nbMarkers)
        {
            sagaCam.PrepareToRTCapture(duration, frameRate, nbMarkers);
        }

        public void StartMarkersRTCapture()
        {
            FrameStored = 0;
            markersRTCaptureRunning = true;
        }

        /// <summary>
        /// Asks the camera for its real-time markers until it reports the end of the capture.
        /// </summary>
        public bool IsMarkersRTCaptureStopped(bool waitStopped)
        {
            do
            {
                if (!markersRTCaptureRunning)
                    return true;
                MarkersCaptureReply reply = sagaCam.DoMarkersRTCapture(false);
                if (reply != null)
                    FrameStored += reply.framesCaptured;
                else
                {
                    markersRTCaptureRunning = false;
                    sagaCam.DoOnEndMarkersRTCapture();
                }
            }
            while (waitStopped);
            return !markersRTCaptureRunning;
        }

        public void SetSizeRatio(float ratio)
        {
            Size = new Size((int)(sagaCam.NativeSize.Width * ratio), (int)(sagaCam.NativeSize.Height * ratio));
        }

        public void SetSize(Size size)
        {
            Size = size;
        }

        /// <summary>
        /// The largest size within size that keeps the width/height ratio of the camera image.
        /// </summary>
        public Size GetSizeWithNativeRatio(Size size)
        {
            Size native = sagaCam.NativeSize;
            if (native.Width == 0 || native.Height == 0)
                return size;
            float ratio = Math.Min((float)size.Width / native.Width, (float)size.Height / native.Height);
            return new Size((int)(native.Width * ratio), (int)(native.Height * ratio));
        }

        public Size SetSizeWithNativeRatio(Size size)
        {
            Size = GetSizeWithNativeRatio(size);
            return Size;
        }
    }
}
