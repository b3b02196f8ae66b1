using System.Collections.Generic;
using System.Collections.Specialized;
using System.Drawing;
using System.IO.Ports;
using System.Windows.Forms;
using Ralralin.DocClasses;
using Ralralin.DocClasses.DataAccess;
using NLog;

namespace Ralralin.Document_Forms.AcquisitionForms
{
    /// <summary>
    /// Groups the cameras, keeps their id-to-number table, and drives settings and real-time
    /// capture. Most members are empty or return defaults in this class.
    /// </summary>
    public class SagaCameraMngr
    {
        CDocument document;
        SagaCamList mainSagaCamList;
        SagaCamList[] sagaCamGroups;
        List<SagaCamViewer> viewers;
        bool viewersCreated;
        int nbViewers;
        docChangeDlg docChangeHandler;
        /// <summary>
        /// These are bare file names, so they resolve against the current working directory unless
        /// a caller combines them with a folder.
        /// </summary>
        public static string CameraIdsFileName = "CameraIds.txt";
        public static string CameraSettingsFileName = "CameraSettings.scs";
        SagaCam autoThresholdSagaCam;
        bool rtCaptureRunning;
        SagaCam subscribedMaster;
        short rtFrameRate;
        int rtFramesCount;

        public SagaCameraMngr(CDocument aDoc)
        {
            document = aDoc;
        }

        public SagaCameraMngr(CDocument aDoc, int nbViewers)
        {
            document = aDoc;
        }

        public void DoBeforeEnd()
        {
        }

        void OnDocChanged(kDocChgReasons reason, object param) { }
        void RunRTCapture(object state) { }

        #region SagaCam management
        public void LookForAndShowEtherSagaCameras(int startLsbIPAddress) { }

        public void BuilMainSagaCamList(bool showReport) { }

        public void SetSystemCameraNumbers() { }

        public void CreateSagaCamGroups() { }

        public void CreateSagaCamGroups(int nbGroups) { }

        /// <summary>
        /// Returns null here. Callers must handle a missing table.
        /// </summary>
        public static OrderedDictionary LoadCameraIdAssoTable()
        {
            return null;
        }

        void UpdateCameraIdAssoTable()
        {
        }

        public static void SaveCameraIdAssoTable(SagaCamList sagaCamList)
        {
        }

        bool AssignCameras(OrderedDictionary cameraIdsAndNums)
        {
            return true;
        }

        /// <summary>
        /// The list is passed by ref, so the caller's reference may be replaced.
        /// </summary>
        public static bool AssignCamerasWithAssoTable(OrderedDictionary cameraIdsAndNums, ref SagaCamList sagaCamList)
        {
            return true;
        }

        public void LoadAndApplySettings()
        {
        }

        public void SaveSettings()
        {
        }

        #endregion SagaCam management

        public SagaCamList MainSagaCamList => null;
        public List<Image2D>[] Data2D => null;

        public void CreateViewers(Form owner)
        {
        }

        public void CreateViewers(Form owner, bool StoreUndistordedCoordinates) { }

        public Rectangle GetViewersRect()
        {
            return new Rectangle();
        }

        public void SetAndInitViewers(SagaCamViewer viewer)
        {
        }

        public void WaitEndCapture()
        {

        }

        #region RT Capture
        public void OpenRT3DViewwer(Form ownerForm)
        {

        }
        void OnRT3DViewerFormClosing(object sender, FormClosingEventArgs e)
        {
        }

        public void SignalStartCaptureTo3DViewer()
        {
        }

        public void PrepareToRTCapture(double duration, int frameRate, int nbMarkers)
        {
        }

        public void PrepareToLocalRTCapture(double duration, int frameRate, int nbMarkers)
        {
        }

        public void StartRTCapture()
        {
        }

        /// <summary>
        /// Always reports the capture as ended.
        /// </summary>
        public bool IsRTCaptureEnded(bool waitForEnded)
        {
            return true;
        }

        public void DoOnRTCaptureEnded()
        {
        }

        public void ForceToStopRTCapture()
        {
        }

        /// <summary>
        /// Always 0 here, whatever capture has run.
        /// </summary>
        public int FramesCount => 0;

        public SagaCam MasterSagaCam
        {
            get;
            private set;
        }

        public void SubscribeToMaster(SagaCam masterCandidate)
        {

        }

        public void UnsubscribeToMaster()
        {

        }

        public void DoAutoThreshold(object sagaObj)
        {

        }
        #endregion RT Capture
    }
}
