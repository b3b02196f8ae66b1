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

        public TargetsEventArgs(BioGenICam.Target[] targets, int frameIdx, int videoIndex)
        {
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
            base.Dispose(disposing);
        }
        void CreateAndSetVideoForm(GenICamera camera) { }
        protected void InitTargetsTrackingHandlers()
        {
            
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
                return null;
            }
            private set
            {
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
            ContextMenuStrip = genICamContextMenu;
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
        private void Calibration_OnPictureReceived(object sender, EventArgs e)
        {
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
                if (singleImage != null)
                    g.DrawBitmap(singleImage, new D2DRect(0, 0, Width, Height));
            }
        }
        void this_EndThresholdAuto(object sender, ThresholdAutoEventArgs e)
        {
            
        }
        void ph_EndTracking(object sender, TargetsEventArgs e)
        {
            
        }
        BioGenICam.Target[] MappingTargetsForCameraGain(BioGenICam.Target[] targetsForMapping)
        {
            return null;
        }
        void DrawTargets(D2DGraphics g, BioGenICam.Target[] targets)
        {
        }
        public void DoEndTracking() 
        {
            
        }

        void DrawProjectorState(D2DGraphics g, IVideoProjector projector)
        {
            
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
            get { return null; }
        }

        public void ClearCalibImagePoints()
        {
            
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
            get { return true; }
            set {  }
        }
        public int BlobFinderThreshold
        {
            get { return 0; }
            set { }
        }

        public bool BlobFinderThresholdAuto
        {
            get { return true; }
            set { }
        }
        public uint BlobFinderSizeMini
        {
            get { return 0; }
            set { }
        }
        public uint BlobFinderSizeMaxi
        {
            get { return 0; }
            set { }
        }

        public Ralralin.DocClasses.Markers_Classes.MarkersDisplayModes MarkerDisplayMode
        {
            get { return default(MarkersDisplayModes);  }
            set { }
        }

        public int BlobsCount
        {
            get { return 0; }
            set { }
        }

        public Ralralin.DocClasses.Markers_Classes.Tracker2DRT Tracker
        {
            get { return null; }
            set { }
        }
        #endregion
    }
#pragma warning restore 1591
}
