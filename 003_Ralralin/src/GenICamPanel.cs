using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Ralralin.Document_Forms.AcquisitionForms;
using Ralralin.Document_Forms.ViewForms;
using BioGenICam;
using DraleTix;
using unvell.D2DLib;
using unvell.D2DLib.WinForm;
using Ralralin.DocClasses;
using Ralralin.DocClasses.Markers_Classes;
using System.Linq;
using VELDENOR;

namespace Ralralin
{
    /// <summary>
    /// Carries the frame index and the video index of the camera the targets came from, so handlers
    /// can tell several panels apart.
    /// </summary>
    public class TargetsEventArgs : EventArgs
    {
        public int VideoIndex;
        public int FrameIdx;
        public BioGenICam.Target[] Targets;

        public TargetsEventArgs(BioGenICam.Target[] targets, int frameIdx, int videoIndex)
        {
            Targets = targets;
            FrameIdx = frameIdx;
            VideoIndex = videoIndex;
        }
    }

    /// <summary>
    /// Carries the threshold found by the automatic threshold search and the bitmap that goes with
    /// it.
    /// </summary>
    public class ThresholdAutoEventArgs : EventArgs
    {
        public Bitmap bitmapResult;
        public int threshold;

        public ThresholdAutoEventArgs(int threshold, Bitmap bitmapResult)
        {
            this.threshold = threshold;
            // The reference is stored as given, so the sender and every handler share one Bitmap
            // instance, and disposing it in one place affects all of them.
            this.bitmapResult = bitmapResult;
        }
    }

#pragma warning disable 1591
    /// <summary>
    /// This class displays the images from the camera
    /// </summary>
    public class GenICamPanel : D2DControl, IGenICamPanel, IVideoPanel
    {
        protected GenICamera genICamera;
        /// <summary>
        /// Starts at zero, meaning the first video source, until another index is set.
        /// </summary>
        protected int videoIdx = 0;
        int videoWidth = 0;
        bool isUpdateMenuExposure = false;
        /// <summary>
        /// Markers are drawn as crosses unless another display mode is chosen.
        /// </summary>
        MarkersDisplayModes markersDisplayMode = MarkersDisplayModes.Cross;
        Pen penCrossDot = null;
        Font fontIndexes = null;
        SolidBrush brushIndexes = null;
        SolidBrush brushMeasurementAxis = null;
        Bitmap singleImage = null;
        /// <summary>
        /// The camera thread replaces the image while the panel may be drawing it.
        /// </summary>
        readonly object imageLock = new object();
        bool endCalibAuto = false;
        IDocument document;
        /// <summary>
        /// Starts true so that the first video calibrator is treated differently from later ones.
        /// </summary>
        bool firstVideoCalibrator = true;
        VideoDltCalibator dltCalibrator = null;
        Tracker2DRT tracker;
        TargetsEventArgs targetsToDisplay;
        bool showCameraInfo;
        Font fontCameraInfo;
        Font fontMeasures;
        bool measuresDisplayed;
        List<PointD> calibImagePoints;
        bool useEmbeddedPhotoHandler;
        GenICamContextMenu genICamContextMenu;
        #region ---- Events 

        public event EventHandler<TargetsEventArgs> TargetsCaptured;
        public event EventHandler<ThresholdAutoEventArgs> EndThresholdAuto;
        public event EventHandler<AoiChangesEventArgs> AoiChanged;
        public event EventHandler<PhotoEventArgs> PhotoCapturedEvent;
        /// <summary>
        /// Raised through the VideoCalibrated delegate type rather than EventHandler, so handlers
        /// must match that delegate's signature.
        /// </summary>
        public event VideoCalibrated OnVideoCalibrated;
        #endregion ---- Event
        public GenICamPanel(GenICamera genICamera, int videoIdx, bool useEmbeddedPhotoHandler)
        {
            this.videoIdx = videoIdx;
            this.useEmbeddedPhotoHandler = useEmbeddedPhotoHandler;
            GenICamera = genICamera;
            BuildContextMenu();
            InitTargetsTrackingHandlers();
        }
        public GenICamPanel()
        {

        }
        /// <summary>
        /// Dispose
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The base class is always called, whatever the value of disposing, so D2DControl can
            // release what it owns.
            if (disposing && genICamera != null)
            {
                genICamera.TargetsCaptured -= ph_EndTracking;
                genICamera.EndThresholdAuto -= this_EndThresholdAuto;
            }
            base.Dispose(disposing);
        }
        void CreateAndSetVideoForm(GenICamera camera) { }
        /// <summary>
        /// The targets the camera finds, and its automatic threshold, come to the panel.
        /// </summary>
        protected void InitTargetsTrackingHandlers()
        {
            if (genICamera == null)
                return;
            genICamera.TargetsCaptured += ph_EndTracking;
            genICamera.EndThresholdAuto += this_EndThresholdAuto;
        }

        #region ---- Public Property

        public GenICamera GenICamera
        {
            get
            {
                return genICamera;
            }
            set
            {
                genICamera = value;
                if (genICamera != null)
                {
                    genICamera.VideoIndex = videoIdx;
                    genICamera.DisplayControl = this;
                }
            }
        }
        public IVideoForm VideoForm
        {
            get { return null; }
            set { }
        }
        public IDocument Document
        {
            get { return null; }
            set { }
        }

        public Size NativeVideoSize
        {
            get { return Size.Empty; }
        }
        /// <summary>
        /// A copy of the image shown now (the camera thread replaces and disposes the shown one).
        /// </summary>
        public Bitmap CurrentImage
        {
            get 
            {
                lock (imageLock)
                    return (Bitmap)singleImage?.Clone();
            }
        }
        public Bitmap CameraBitmap
        {
            get
            {
                return genICamera?.CameraBitmap;
            }
        }

        public int VideoIndex
        {
            get
            {
                return videoIdx;
            }
            set
            {
                videoIdx = value;
            }
        }

        public bool RTMarkersIdentification
        {
            get
            {
                return true;
            }
            set
            {
                
            }
        }

        public bool FPCaptureRuns
        {
            get
            {

                return true;
            }
            set
            {
                
            }
        }

        /// <summary>
        /// The device of the camera shown.
        /// </summary>
        public CameraDevice BUDevice => genICamera?.BUDevice;

        /// <summary>
        /// The control the panel sits in.
        /// </summary>
        public Control HostControl => Parent;

        /// <summary>
        /// Builds the panel's camera menu again, from the camera's current state.
        /// </summary>
        public void ReloadPersistedMinicontrol()
        {
            BuildContextMenu();
        }

        public VideoDltCalibator DltCalibrator
        {
            
            get
            {
                return dltCalibrator;
            }
            private set
            {
                dltCalibrator = value;
            }
        }

        public GenICamContextMenu GenICamCntxtMenu { get
            {
                return genICamContextMenu;
            }
        }

        #endregion ---- Public Property
        public static string GetLocalizedText(string textCode)
        {
            return null;
        }
        public void BuildContextMenu()
        {
            genICamContextMenu?.Dispose();
            genICamContextMenu = new GenICamContextMenu(this, useEmbeddedPhotoHandler);
            genICamContextMenu.RazCalibrator += (s, e) => ClearCalibImagePoints();
            genICamContextMenu.AddCalibFrame += Calibration_OnPictureReceived;
            genICamContextMenu.Calibrate += (s, e) => Calibrate();
            ContextMenuStrip = genICamContextMenu;
        }

        /// <summary>
        /// Calibrates the camera by DLT on the image points collected and the calibration targets
        /// of the 2D tracking settings; the projected targets then show on the image.
        /// </summary>
        void Calibrate()
        {
            if (RTTracking2DSettings.DltCalibTargets == null)
                return;
            if (DltCalibrator == null)
                DltCalibrator = new VideoDltCalibator(videoIdx, genICamera?.CameraInformation?.FriendlyName) { BlobsMagnification = BioGenICam.BlobsFinderClr.BlobsMagnification };
            DltCalibrator.Calibrate(this, RTTracking2DSettings.DltCalibTargets, RTTracking2DSettings.ExpectedDistToCamera);
            if (DltCalibrator.Succeeded)
                OnVideoCalibrated?.Invoke(this, new VideoCalibratedEventArgs(DltCalibrator, videoIdx));
            Invalidate();
        }
        void mnuItemLockImage_Click(object sender, EventArgs e)
        {
            
        }

        private void mnuItemLockImage_POIDynamic(object sender, AoiChangesEventArgs e)
        {
        }
        private void GenICamera_Updated(object sender, EventArgs e)
        {
            
        }
        /// <summary>
        /// The targets of the image shown join the calibration's image points, in their order.
        /// </summary>
        private void Calibration_OnPictureReceived(object sender, EventArgs e)
        {
            TargetsEventArgs shown = targetsToDisplay;
            if (shown?.Targets == null)
                return;
            foreach (BioGenICam.Target target in shown.Targets.OrderBy(t => t.num))
                CalibImagePoints.Add(new PointD((double)target.x / BioGenICam.BlobsFinderClr.BlobsMagnification, (double)target.y / BioGenICam.BlobsFinderClr.BlobsMagnification));
        }
        void mnuItemSetExposureTime_Click(object sender, EventArgs e)
        {
        }
        public void UpdateExposureMenu()
        {
            
        }
        /// <summary>
        /// Keeps a copy of the image (the camera reuses its own) and the targets found in it, and
        /// redraws the panel.
        /// </summary>
        public void Display(Bitmap imToDisplay, TargetsEventArgs targetsToDisplayEvtArgs)
        {
            Bitmap previous;
            lock (imageLock)
            {
                previous = singleImage;
                singleImage = (Bitmap)imToDisplay.Clone();
            }
            previous?.Dispose();
            targetsToDisplay = targetsToDisplayEvtArgs;
            Invalidate();
        }

        #region ---- Public Property

        public bool ShowCameraInfo
        {
            get { return true; }
            set { }
        }

        #endregion ---- Public Property
        protected override void OnRender(D2DGraphics g)
        {
            lock (imageLock)
            {
                if (singleImage == null)
                    return;
                g.DrawBitmap(singleImage, new D2DRect(0, 0, Width, Height));
                videoWidth = singleImage.Width;
            }
            if (targetsToDisplay?.Targets != null)
                DrawTargets(g, targetsToDisplay.Targets);
            DrawProjectorState(g, dltCalibrator);
        }
        void this_EndThresholdAuto(object sender, ThresholdAutoEventArgs e)
        {
            EndThresholdAuto?.Invoke(this, e);
        }
        /// <summary>
        /// The targets the camera found go to the live tracker and the panel's listeners.
        /// </summary>
        void ph_EndTracking(object sender, TargetsEventArgs e)
        {
            tracker?.ProcessImageRT(e.FrameIdx, e.Targets);
            TargetsCaptured?.Invoke(this, e);
        }
        BioGenICam.Target[] MappingTargetsForCameraGain(BioGenICam.Target[] targetsForMapping)
        {
            return null;
        }
        /// <summary>
        /// A cross on each target.
        /// </summary>
        void DrawTargets(D2DGraphics g, BioGenICam.Target[] targets)
        {
            float scale = (float)Width / videoWidth / BioGenICam.BlobsFinderClr.BlobsMagnification;
            foreach (BioGenICam.Target target in targets)
            {
                float x = target.x * scale, y = target.y * scale;
                g.DrawLine(new D2DPoint(x - 5, y), new D2DPoint(x + 5, y), D2DColor.Red);
                g.DrawLine(new D2DPoint(x, y - 5), new D2DPoint(x, y + 5), D2DColor.Red);
            }
        }
        public void DoEndTracking() 
        {
            
        }

        /// <summary>
        /// Once the camera is calibrated, a square where each calibration target projects, and the
        /// calibration's RMS error.
        /// </summary>
        void DrawProjectorState(D2DGraphics g, IVideoProjector projector)
        {
            if (projector == null || !projector.Succeeded || RTTracking2DSettings.DltCalibTargets == null)
                return;
            float scale = (float)Width / videoWidth;
            foreach (PointD target in RTTracking2DSettings.DltCalibTargets)
            {
                Point p = projector.Project(new float[] { (float)target.X, (float)target.Y, target.Dim > 2 ? (float)target.Z : 0 });
                g.DrawRectangle(new D2DRect(p.X * scale - 4, p.Y * scale - 4, 8, 8), D2DColor.GreenYellow);
            }
            g.DrawText(string.Format("RMS {0:0.00} px", projector.RmsError), D2DColor.GreenYellow, "Arial", 10, 4, 4);
        }
        private Point GetPointFromProj(float[] coll, float[] rows, IVideoProjector projector)
        {
            return Point.Empty;
        }

        /// <summary>
        /// Compute Size in order to keep width/height ratio of Native video image.
        /// </summary>
        public Size GetSizeWithNativeRatio(int width, int height)
        {
            return Size.Empty;
        }

        public static string ExposureTostring(float exposure) { return null; }
        public void DrawMeasures(float timeValue)
        {
            
        }
        public void UpdateZoom()
        {
            
        }



        #region ---- Properties

        public VideoPlayer VideoPlayer
        {
            get{ return null; }
        }

        public VideoCaptureGraph VideoCaptureGraph
        {
            get { return null; }
            set { }
        }
        #endregion - Properties
        public List<PointD> CalibImagePoints
        {
            get { return calibImagePoints ?? (calibImagePoints = new List<PointD>()); }
        }

        public void ClearCalibImagePoints()
        {
            CalibImagePoints.Clear();
        }
        public ProjectorCalibForm ProjectorCalibrationForm
        {
            get { return null; }
            set { }
        }
        #region --- IVideoPanel Stuff

        /// <summary>
        /// Explicit interface members can only be reached through an IVideoPanel reference. They
        /// stay separate from Control.Size, so code that holds the panel as a Control never sees
        /// these values.
        /// </summary>
        Size IVideoPanel.Size
        {
            get{ return Size.Empty; }
            set{  }
        }

        /// <summary>
        /// Explicit implementation, which keeps it apart from Control.Location in the same way as
        /// Size.
        /// </summary>
        Point IVideoPanel.Location
        {
            get{ return Point.Empty; }
            set { }
        }

        /// <summary>
        /// Explicit implementation, reached only through IVideoPanel, so it does not replace
        /// Control.Left.
        /// </summary>
        int IVideoPanel.Left
        {
            get { return 0; }
            set { }
        }

        int IVideoPanel.Top
        {
            get { return 0; }
            set { }
        }

        int IVideoPanel.Width
        {
            get { return 0; }
            set { }
        }

        int IVideoPanel.Height
        {
            get { return 0; }
            set { }
        }

        /// <summary>
        /// Explicit implementation, separate from Control.FindForm, which is not virtual. A caller
        /// gets this version only through an IVideoPanel reference.
        /// </summary>
        System.Windows.Forms.Form IVideoPanel.FindForm()
        {
            return null;
        }
        #endregion --- IVideoPanel Stuff

        #region --- 

        public bool BlobsFinderEnabled
        {
            get { return genICamera.BlobsFinderEnabled; }
            set { genICamera.BlobsFinderEnabled = value; }
        }
        public int BlobFinderThreshold
        {
            get { return genICamera.BlobFinderThreshold; }
            set { genICamera.BlobFinderThreshold = value; }
        }

        public bool BlobFinderThresholdAuto
        {
            get { return genICamera.BlobFinderThresholdAuto; }
            set { genICamera.BlobFinderThresholdAuto = value; }
        }
        public uint BlobFinderSizeMini
        {
            get { return genICamera.BlobFinderSizeMini; }
            set { genICamera.BlobFinderSizeMini = value; }
        }
        public uint BlobFinderSizeMaxi
        {
            get { return genICamera.BlobFinderSizeMaxi; }
            set { genICamera.BlobFinderSizeMaxi = value; }
        }

        public Ralralin.DocClasses.Markers_Classes.MarkersDisplayModes MarkerDisplayMode
        {
            get { return markersDisplayMode;  }
            set { markersDisplayMode = value; }
        }

        public int BlobsCount
        {
            get { return genICamera.BlobsCount; }
            set { genICamera.BlobsCount = value; }
        }

        public Ralralin.DocClasses.Markers_Classes.Tracker2DRT Tracker
        {
            get { return tracker; }
            set { tracker = value; }
        }
        #endregion
    }
#pragma warning restore 1591
}
