/*
 * Calibrates the internal parameters of one camera from grabbed markers. Start reads the camera
 * index from the text box, resets the counters and a fresh point list, and runs a background
 * worker that does one markers capture on that camera. On completion, the grab is counted and the
 * markers are shown in the grid. Stop cancels the worker, stops grabbing, feeds the 3D reference
 * points and their scaled image positions to a DLT calibrator, and stores the resulting internal
 * parameters at the camera's index. calibProgress and calibTask track where the current camera
 * stands.
 */
using Basler.Pylon;
using Ralralin.DocClasses;
using Ralralin.DocClasses.DataAccess;
using Ralralin.Document_Forms.AcquisitionForms;
using System.ComponentModel;
using System.Drawing;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;
using VELDENOR;

#pragma warning disable 67

namespace Ralralin.Document_Forms.Calibration
{
    #region Modes où sont classés les paramètres intrinsèques: #Point#Kind#
    /// <summary>#Point#Kind#Structure des codes des paramètres intrinsèques permettant aux modes calibration d'identifier les paramètres qu'ils manipulent</summary>
    public struct ParamsCodes
    {
        #region Codes des paramètres
        /// <summary>
        /// The intrinsic codes run from 0 to 5, and the pose codes Q1 to t3 reuse the same 0 to 5
        /// range, so a code is only meaningful together with the mode that reads it.
        /// </summary>
        public const int ScaleRatio = 0;
        public const int PrincPoint_u0 = 1;
        public const int PrincPoint_v0 = 2;
        public const int Focale = 3;
        public const int Skew = 4;
        public const int Kk = 5;
        public const int Q1 = 0;
        public const int Q2 = 1;
        public const int Q3 = 2;
        public const int t1 = 3;
        public const int t2 = 4;
        public const int t3 = 5;
        #endregion
        /// <summary>
        /// p1 and p2 share the Kk code 5, and Poses is 6, just past the last intrinsic code; these
        /// are static fields rather than constants, so their values can change at run time.
        /// </summary>
        public static int p1 = Kk;
        public static int p2 = Kk;
        public static int Poses = 6;
    }
    #endregion

    public partial class PreCalibForm : SagaCamViewer
    {
        /// <summary>
        /// Static, so every instance of the form shares this setting.
        /// </summary>
        public static DistorsionTypes DistorsionType = DistorsionTypes.RadialEpw_Tangential;
        public static bool classicRadialDistorsion = false;
        public static bool TangDistorsionEnable => true;

        private ISaga3rtAppForm appForm;
        private BackgroundWorker calibWorker;
        private int currentCamIndex;
        private CalibrationTasks.CalibTaskResult calibTask;
        /// <summary>
        /// Counts replies whose data fail IsDataFProper; a proper reply does not reset it, so
        /// grabbing stops at every 200th improper reply in total.
        /// </summary>
        int counterI = 0;
        /// <summary>
        /// Reset to 0 by Start and raised by one after each successful calibration.
        /// </summary>
        private int calibStep;
        /// <summary>
        /// Reset by Start and raised by one for each reply the calibration worker receives.
        /// </summary>
        private int grabCount;
        private int pointsCount;
        private int lastFrameNumber;
        /// <summary>
        /// Indexed by camera index; Stop grows it with Array.Resize when an index falls past its
        /// end.
        /// </summary>
        private CameraInternalParam[] cameraParams;
        private CalibPointsList calibPoints;
        private CData2DAccess data2DAccess;
        private PreCalibForm.CalibProgress calibProgress;
        /// <summary>How far the calibration of the current camera has gone.</summary>
        public enum CalibProgress { Idle, Grabbing, Computing, Done }
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button startButton;
        private System.Windows.Forms.Label cameraLabel;
        private System.Windows.Forms.Label nameLabel;
        private System.Windows.Forms.TextBox nameTextBox;
        private System.Windows.Forms.TextBox camIndexTextBox;
        private System.Windows.Forms.Button stopButton;
        private System.Windows.Forms.DataGridView markersGrid;
        private System.Windows.Forms.Label countLabel;
        private System.Windows.Forms.Label thresholdLabel;
        private System.Windows.Forms.Label modeLabel;
        private System.Windows.Forms.NumericUpDown thresholdUpDown;
        private System.Windows.Forms.ComboBox modeComboBox;
        private System.Windows.Forms.CheckBox showGridCheckBox;
        private System.Windows.Forms.DataGridViewTextBoxColumn idColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn positionColumn;

        #region Constructor, initialisation, Close
        public PreCalibForm()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }
        #endregion

        #region Register / Unregister App Form
        /// <summary>#Point#Kind#Attache la fenêtre de l'application au présent Document Form avec des liens dans les deux sens</summary>
        /// <param name="anIAppForm">#Kind#Fenêtre propriétaire</param>
        public void RegisterAppForm(Form anIAppForm)
        {
            // The as cast leaves appForm null, with no exception, when the form does not implement
            // ISaga3rtAppForm.
            appForm = anIAppForm as ISaga3rtAppForm;
        }
        #endregion

        #region Intercepting the CamView events

        /// <summary>#Point#Kind#Spécialiser par overriding la capture des images</summary>
        protected override void Init_BackGroundWorkers()
        {
            // OnStartClick and OnStopClick both dereference calibWorker, so this override must
            // have run before those buttons are used.
            calibWorker = new BackgroundWorker();
            // Required because MarkersCaptureBackGndWorker_DoWork calls
            // calibWorker.ReportProgress, which throws InvalidOperationException when progress
            // reporting is off.
            calibWorker.WorkerReportsProgress = true;
            calibWorker.WorkerSupportsCancellation = true;
            calibWorker.DoWork += CalibWorker_DoWork;
            calibWorker.RunWorkerCompleted += CalibWorker_RunWorkerCompleted;
        }

        /// <summary>
        /// Grabs the markers of the current camera once, for the calibration points.
        /// </summary>
        private void CalibWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            // Set before the range check, so an out-of-range index still reads as Grabbing until
            // completion; e.Result then stays null and the step is marked Failed.
            calibProgress = CalibProgress.Grabbing;
            if (currentCamIndex < 0 || currentCamIndex >= sagaCamPanels.Count)
                return;
            e.Result = sagaCamPanels[currentCamIndex].SagaCam.DoMarkersCapture();
        }

        /// <summary>
        /// Shows the grabbed markers; the step is done when the camera gave a reply.
        /// </summary>
        private void CalibWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Result is read only when there was no error and no cancellation, because reading it
            // after an error throws; every other case yields a null reply.
            MarkersCaptureReply reply = e.Error == null && !e.Cancelled ? e.Result as MarkersCaptureReply : null;
            calibTask = reply != null ? CalibrationTasks.CalibTaskResult.Done : CalibrationTasks.CalibTaskResult.Failed;
            calibProgress = CalibProgress.Idle;
            if (reply != null)
            {
                // Only replies that arrived are counted; failed grabs leave grabCount unchanged.
                grabCount++;
                ProcessCaptureReply(reply);
            }
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            // Camera grabbing is stopped before the base close runs, but only when the cameras are
            // busy.
            if (IsBusyWorkingWithCameras())
                StopAllCamerasGrabbing();
            base.OnClosing(e);
        }

        public void DoOnEnding()
        {
            StopAllCamerasGrabbing();
        }
        #endregion

        #region management of the combox of the screen
        protected override void AdjustFormToCamera(int camIndex, float sizeRatio, bool adjustFormToNativeSize)
        {
            // The index shown in the text box is the one Start reads again, so the adjusted camera
            // becomes the default target.
            currentCamIndex = camIndex; camIndexTextBox.Text = camIndex.ToString();
            base.AdjustFormToCamera(camIndex, sizeRatio, adjustFormToNativeSize);
        }

        protected override void AdjustCamerasToForm()
        {
            currentCamIndex = 0; camIndexTextBox.Text = currentCamIndex.ToString();
            base.AdjustCamerasToForm();
        }
        #endregion

        #region Interaction with cameras
        protected override void MarkersCaptureBackGndWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            // The argument must be a MarkersCaptureAsyncArgs; anything else raises
            // InvalidCastException.
            var args = (MarkersCaptureAsyncArgs)e.Argument;
            var capture = new MarkersCapture(args.Camera.ID)
            {
                DGrabTimeout = args.dGrabTimeout,
                ImageType = args.ImageType,
                INeedReply = args.INeedReply,
                PixelCorrectionIsActivated = args.PixelCorrectionIsActivated,
                ReplySize = args.ReplySize
            };
            capture.RunOnOneCamera(args.Camera);
            // The camera ID goes in as the percentProgress argument and the capture as the user
            // state of calibWorker's report, even though this code runs in the base capture
            // worker.
            calibWorker.ReportProgress(args.Camera.ID, capture);
            e.Result = capture;
        }
        #endregion

        #region Start / Stop
        /// <summary>
        /// Starts grabbing the calibration points of the camera whose index is shown.
        /// </summary>
        private void OnStartClick(object sender, System.EventArgs e)
        {
            // A second click while a grab is pending is ignored.
            if (calibWorker.IsBusy)
                return;
            int camIndex;
            // Text that is not an integer leaves currentCamIndex at its last value.
            if (int.TryParse(camIndexTextBox.Text, out camIndex))
                currentCamIndex = camIndex;
            // A new list discards the points of any previous run.
            calibPoints = new CalibPointsList { camIndex = currentCamIndex };
            grabCount = 0;
            calibStep = 0;
            calibTask = CalibrationTasks.CalibTaskResult.NotDone;
            calibWorker.RunWorkerAsync();
        }

        /// <summary>
        /// Stops grabbing and calibrates the camera on the points grabbed.
        /// </summary>
        private void OnStopClick(object sender, System.EventArgs e)
        {
            // CancelAsync only requests cancellation; the capture itself is stopped by
            // StopAllCamerasGrabbing.
            calibWorker.CancelAsync();
            StopAllCamerasGrabbing();
            // Null until Start has been clicked once, so there is nothing to calibrate.
            if (calibPoints == null)
                return;
            calibProgress = CalibProgress.Computing;
            var calibrator = new VideoDltCalibator(calibPoints.camIndex, nameTextBox.Text) { BlobsMagnification = BioGenICam.BlobsFinderClr.BlobsMagnification };
            calibrator.RefPoints = calibPoints.Select(p => new PointD(p.X, p.Y, p.Z)).ToList();
            // Image coordinates are scaled by the blob magnification and rounded to integers; for
            // example, U = 12.34 with a magnification of 8 gives 98.72, which becomes 99.
            calibrator.PushTargets(calibPoints.Select(p => new BioGenICam.Target((int)System.Math.Round(p.U * calibrator.BlobsMagnification), (int)System.Math.Round(p.V * calibrator.BlobsMagnification), -1, 0)).ToArray());
            calibrator.Calibrate();
            calibProgress = CalibProgress.Idle;
            // points on a plane give no internal parameters
            if (calibrator.InternalParameters == null)
            {
                calibTask = CalibrationTasks.CalibTaskResult.Failed;
                return;
            }
            // The array grows to camIndex + 1 and keeps its existing entries; with length 2 and
            // camIndex 3 it becomes length 4, and slot 2 stays null.
            if (cameraParams == null || cameraParams.Length <= calibPoints.camIndex)
                System.Array.Resize(ref cameraParams, calibPoints.camIndex + 1);
            cameraParams[calibPoints.camIndex] = calibrator.InternalParameters;
            // The principal point is copied back into the list so that it travels with the points.
            calibPoints.U0 = cameraParams[calibPoints.camIndex].u0;
            calibPoints.V0 = cameraParams[calibPoints.camIndex].v0;
            pointsCount = calibPoints.Count;
            calibStep++;
            calibTask = CalibrationTasks.CalibTaskResult.Done;
            calibProgress = CalibProgress.Done;
        }
        #endregion

        #region Process the reply by drawing result on image ans
        public override void ProcessCaptureReply(MarkersCaptureReply mcr)
        {
            // Proper data fill the grid; improper data only advance the counter.
            if (CData2DAccess.IsDataFProper(mcr.DataF))
            {
                showGridData(mcr);
            }
            else
            {
                counterI++;
                if (counterI == 200)
                {
                    counterI = 0;
                    StopAllCamerasGrabbing();
                }
            }

            // The view is refreshed and m_isCapturing is cleared whatever the data quality was.
            this.Invalidate();
            UpdateViewResults(mcr);
            m_isCapturing = false;
        }

        void UpdateViewResults(MarkersCaptureReply reply)
        {
            // Stopped replies leave the previous results on screen.
            if (reply.Stopped) return;

            var viewer = Views[reply.ID];
            // DataF and Params are written together under the shared lock, so a reader holding the
            // same lock sees a matching pair.
            lock (viewer.Results.SyncLocker)
            {
                viewer.Results.DataF = reply.DataF;
                viewer.Results.Params = reply.Params;
            }
            viewer.Invalidate();
        }
        #endregion

        #region Affichage Données Saga
        void showGridData(MarkersCaptureReply reply)
        {
            var matSrc = reply.DataF;
            this.markersGrid.Rows.Clear();
            int camID = reply.ID;
            // Each camera's object count is stored at the nbObjectsInter offset plus the camera
            // ID.
            int numberOfObjects = reply.Params[CData2DAccess.Const.nbObjectsInter + camID];
            if (numberOfObjects > 0)
            {
                this.markersGrid.Visible = true;
                for (int i = 0; i < numberOfObjects; i++)
                {
                    // Row 2 holds the marker ID and rows 0 and 1 hold its position; the int casts
                    // truncate toward zero, so 12.7 shows as 12.
                    var val = new string[] { ((int)matSrc.Mat[2, i]).ToString(), ((int)matSrc.Mat[0, i]).ToString() + ",  " + ((int)matSrc.Mat[1, i]).ToString() };
                    this.markersGrid.Rows.Add(val);
                }
            }
            else
                this.markersGrid.Visible = false;
        }
        #endregion
    }
}
