/*
 * Manages the main list of Ethernet cameras. It connects them from a start address taken from the
 * preferences, numbers them from a text file of id and number pairs, then loads and applies their
 * saved binary settings. Numbering comes before settings because numbering reorders the list. Both
 * file names are relative, so they resolve against the current working directory. The viewer,
 * group and real-time capture members have empty bodies or return fixed values.
 */
using SAGAInterface;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Drawing;
using System.IO.Ports;
using System.Windows.Forms;
using Ralralin.DocClasses;
using Ralralin.DocClasses.DataAccess;
using NLog;

namespace Ralralin.Document_Forms.AcquisitionForms
{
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
        /// Public static and writable, so changing it affects every load and save of the table.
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

        /// <summary>
        /// The cameras are let go.
        /// </summary>
        public void DoBeforeEnd()
        {
            // Does nothing when no list has been built.
            mainSagaCamList?.Disconnect();
        }

        void OnDocChanged(kDocChgReasons reason, object param) { }
        void RunRTCapture(object state) { }

        #region SagaCam management
        /// <summary>
        /// Connects the cameras from the address whose last byte is startLsbIPAddress, and shows
        /// what was found.
        /// </summary>
        public void LookForAndShowEtherSagaCameras(int startLsbIPAddress)
        {
            ConnectEtherSagaCameras(startLsbIPAddress);
            // The first line gives the count, then one line per camera such as "Camera 0: "
            // followed by its id. MessageBox.Show blocks until the user closes it.
            System.Text.StringBuilder report = new System.Text.StringBuilder(mainSagaCamList.Count + " camera(s) found");
            foreach (SagaCam sagaCam in mainSagaCamList)
                report.AppendLine().Append("Camera " + sagaCam.Number + ": " + sagaCam.Id);
            MessageBox.Show(report.ToString(), "Network cameras");
        }

        /// <summary>
        /// The cameras from the address the preferences name.
        /// </summary>
        public void BuilMainSagaCamList(bool showReport)
        {
            byte[] firstAddress = Application_classes.Preferences.SagaCameras.SubnetIPAddress;
            // The last byte of the preferred address is used when the address has at least four
            // bytes; a four-byte address ending in 20 gives 20. Otherwise the start is 1.
            int startLsbIPAddress = firstAddress != null && firstAddress.Length > 3 ? firstAddress[3] : 1;
            if (showReport)
                LookForAndShowEtherSagaCameras(startLsbIPAddress);
            else
                ConnectEtherSagaCameras(startLsbIPAddress);
        }

        /// <summary>
        /// The cameras from the address whose last byte is startLsbIPAddress replace those listed,
        /// numbered after the camera ids file and with their saved settings.
        /// </summary>
        void ConnectEtherSagaCameras(int startLsbIPAddress)
        {
            // The old cameras are let go before the new list replaces them.
            mainSagaCamList?.Disconnect();
            mainSagaCamList = SagaCamList.BuildEthernetCameraList(Application_classes.Preferences.SagaCameras.MaxNumOfCameras, startLsbIPAddress);
            // Must run before LoadAndApplySettings, because numbering sorts the list by number.
            SetSystemCameraNumbers();
            LoadAndApplySettings();
        }

        /// <summary>
        /// Numbers the cameras after the camera ids file, which keeps the numbers of new cameras
        /// too; each camera shows its number.
        /// </summary>
        public void SetSystemCameraNumbers()
        {
            OrderedDictionary cameraIdsAndNums = LoadCameraIdAssoTable();
            // The table is rewritten when the file is missing or names only some of the cameras.
            // When the file is missing, the cameras keep the numbers they were built with and the
            // list is not reordered.
            if (cameraIdsAndNums == null || !AssignCameras(cameraIdsAndNums))
                UpdateCameraIdAssoTable();
            foreach (SagaCam sagaCam in mainSagaCamList)
                sagaCam.DisplayNumber();
        }

        public void CreateSagaCamGroups() { }

        public void CreateSagaCamGroups(int nbGroups) { }

        public static OrderedDictionary LoadCameraIdAssoTable()
        {
            // A missing file gives null, which the caller treats differently from an empty table.
            if (!System.IO.File.Exists(CameraIdsFileName))
                return null;
            OrderedDictionary cameraIdsAndNums = new OrderedDictionary();
            foreach (string line in System.IO.File.ReadAllLines(CameraIdsFileName))
            {
                // Lines split on spaces and tabs; a line without exactly two parts or with a
                // non-integer number is skipped. For a repeated id, the later line wins through
                // the indexer.
                string[] idAndNum = line.Split(new[] { ' ', '\t' }, System.StringSplitOptions.RemoveEmptyEntries);
                if (idAndNum.Length == 2 && int.TryParse(idAndNum[1], out int number))
                    cameraIdsAndNums[idAndNum[0]] = number;
            }
            return cameraIdsAndNums;
        }

        void UpdateCameraIdAssoTable()
        {
            SaveCameraIdAssoTable(mainSagaCamList);
        }

        /// <summary>
        /// One line a camera: its id, then its number.
        /// </summary>
        public static void SaveCameraIdAssoTable(SagaCamList sagaCamList)
        {
            // Overwrites the whole file. The tab separator matches the split in
            // LoadCameraIdAssoTable.
            System.IO.File.WriteAllLines(CameraIdsFileName, sagaCamList.Select(sagaCam => sagaCam.Id + "\t" + sagaCam.Number));
        }

        bool AssignCameras(OrderedDictionary cameraIdsAndNums)
        {
            return AssignCamerasWithAssoTable(cameraIdsAndNums, ref mainSagaCamList);
        }

        /// <summary>
        /// The list is passed by ref, so the caller's reference may be replaced.
        /// </summary>
        /// <summary>
        /// Each camera of the table takes its number there, the others the numbers after; the
        /// list comes back in the numbers' order. False when a camera is not in the table.
        /// </summary>
        public static bool AssignCamerasWithAssoTable(OrderedDictionary cameraIdsAndNums, ref SagaCamList sagaCamList)
        {
            bool allFound = true;
            // New cameras are numbered after the highest number in the table: with numbers {0, 2},
            // unknown cameras get 3, then 4. An empty table starts at 0.
            int nextNumber = cameraIdsAndNums.Count == 0 ? 0 : cameraIdsAndNums.Values.Cast<int>().Max() + 1;
            foreach (SagaCam sagaCam in sagaCamList)
            {
                // Ids match with string equality, so the comparison is case-sensitive.
                if (cameraIdsAndNums.Contains(sagaCam.Id))
                    sagaCam.Number = (int)cameraIdsAndNums[sagaCam.Id];
                else
                {
                    sagaCam.Number = nextNumber++;
                    allFound = false;
                }
            }
            SagaCamList sorted = new SagaCamList();
            // OrderBy is stable, so cameras with equal numbers keep their previous relative order.
            sorted.AddRange(sagaCamList.OrderBy(sagaCam => sagaCam.Number));
            // The caller's variable now points to a new list, and anything holding the old list
            // keeps the old order.
            sagaCamList = sorted;
            return allFound;
        }

        public void LoadAndApplySettings()
        {
            // Without a list or a settings file, nothing is loaded and ApplySettings is not
            // called.
            if (mainSagaCamList == null || !System.IO.File.Exists(CameraSettingsFileName))
                return;
            // The reader and its file are closed before ApplySettings runs. If reading throws, for
            // example on a file that ends early, ApplySettings is not reached.
            using (System.IO.BinaryReader reader = new System.IO.BinaryReader(System.IO.File.OpenRead(CameraSettingsFileName)))
                mainSagaCamList.LoadSettings(reader);
            mainSagaCamList.ApplySettings();
        }

        public void SaveSettings()
        {
            if (mainSagaCamList == null)
                return;
            // File.Create truncates an existing settings file before the list writes into it.
            using (System.IO.BinaryWriter writer = new System.IO.BinaryWriter(System.IO.File.Create(CameraSettingsFileName)))
                mainSagaCamList.SaveSettings(writer);
        }

        #endregion SagaCam management

        public SagaCamList MainSagaCamList => mainSagaCamList;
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

        public bool IsRTCaptureEnded(bool waitForEnded)
        {
            // Always reports the capture as ended.
            return true;
        }

        public void DoOnRTCaptureEnded()
        {
        }

        public void ForceToStopRTCapture()
        {
        }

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
