using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Ralralin.Document_Forms.AcquisitionForms
{
    /// <summary>
    /// A window showing the panels of a group of SAGA cameras; marker captures run on a background
    /// worker and their replies come back through ProcessCaptureReply.
    /// </summary>
    public class SagaCamViewer : Form
    {
        protected SagaCamPanelList sagaCamPanels = new SagaCamPanelList();
        protected BackgroundWorker markersCaptureBackGndWorker;
        /// <summary>
        /// A markers capture is under way; cleared once its reply is shown.
        /// </summary>
        protected volatile bool m_isCapturing;

        public SagaCamViewer()
        {
            Init_BackGroundWorkers();
        }

        public SagaCamPanelList SagaCamPanels => sagaCamPanels;

        /// <summary>
        /// The camera panels, by camera number.
        /// </summary>
        protected SagaCamPanelList Views => sagaCamPanels;

        /// <summary>
        /// Builds the workers of the captures; a viewer that captures otherwise overrides it.
        /// </summary>
        protected virtual void Init_BackGroundWorkers()
        {
            markersCaptureBackGndWorker = new BackgroundWorker { WorkerSupportsCancellation = true };
            markersCaptureBackGndWorker.DoWork += MarkersCaptureBackGndWorker_DoWork;
            markersCaptureBackGndWorker.RunWorkerCompleted += (sender, e) =>
            {
                if (e.Error == null && !e.Cancelled && e.Result is MarkersCaptureReply reply)
                    ProcessCaptureReply(reply);
            };
        }

        protected virtual void MarkersCaptureBackGndWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            e.Result = (e.Argument as SagaCam)?.DoMarkersCapture();
        }

        public virtual void ProcessCaptureReply(MarkersCaptureReply mcr)
        {
            Invalidate();
        }

        public bool IsBusyWorkingWithCameras()
        {
            return (markersCaptureBackGndWorker != null && markersCaptureBackGndWorker.IsBusy)
                || !sagaCamPanels.IsImageCaptureStopped(false) || !sagaCamPanels.IsMarkersCaptureStopped(false);
        }

        public void StopAllCamerasGrabbing()
        {
            markersCaptureBackGndWorker?.CancelAsync();
            sagaCamPanels.StopImageCapture();
            sagaCamPanels.StopMarkersCapture();
        }

        /// <summary>
        /// Sizes the window to the image of camera camIndex, at its native size or scaled by sizeRatio.
        /// </summary>
        protected virtual void AdjustFormToCamera(int camIndex, float sizeRatio, bool adjustFormToNativeSize)
        {
            if (camIndex < 0 || camIndex >= sagaCamPanels.Count)
                return;
            SagaCamPanel panel = sagaCamPanels[camIndex];
            panel.SetSizeRatio(adjustFormToNativeSize ? 1f : sizeRatio);
            ClientSize = panel.Size;
        }

        /// <summary>
        /// Lays the camera panels side by side within the window, each keeping its image ratio.
        /// </summary>
        protected virtual void AdjustCamerasToForm()
        {
            if (sagaCamPanels.Count == 0)
                return;
            Size cell = new Size(ClientSize.Width / sagaCamPanels.Count, ClientSize.Height);
            for (int i = 0; i < sagaCamPanels.Count; i++)
            {
                sagaCamPanels[i].SetSizeWithNativeRatio(cell);
                sagaCamPanels[i].Location = new Point(i * cell.Width, 0);
            }
        }
    }
}
