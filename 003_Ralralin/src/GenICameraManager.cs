using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Drawing;
using Basler.Pylon;
using Ralralin.Application_classes;
using Ralralin.DocClasses;
using Ralralin.Utility_classes;

namespace Ralralin
{
    /// <summary>
    /// Owns the opened cameras, the camera information list built from pylon enumeration, and the
    /// shared capture, recording and trigger state that is applied to every camera in the list.
    /// </summary>
    public class GenICameraManager : IDisposable
    {
        // Preferences data
        private CameraSettingsList _CamerasSettings;
        private CameraInfoList _CamerasInfo;
        private List<ICameraInfo> Pylon_DevicesInfo;
        private List<GenICamera> _Cameras;
        private BioGenICam.BayerCompressors SpecComprCompressor;

        private bool IsDisposed;
        private bool _AviFilesReady;
        private bool CaptureStarted;
        private uint _TimeOut;
        private int _Qualitycompress;
        private int _FrameLimit;
        private TriggerActivations TargetEdge;
        private float _FrameRate;
        private int ImIndex;

        private int[] TimeBeforeLastImage;
        private string[] CaptAbsDates;
        private int PrevImageCount;
        private ulong prevErCount;
        private uEye.Defines.IdleState _IdleState;
        private bool _UseExternTrigger4Live;
        private EventHandler<ImagesCaptureEventArgs> EndOfImagesCapturesEvent;
        private EventHandler<AviFilesWritingEndedEventArgs> AviFilesWritingEndedEvent;
        private EventHandler<FrameRateEventArgs> FrameRateChangedEvent;
        private EventHandler<ImagesCaptureEventArgs>[] EndOfImagesCaptures4Cam;
        private EventHandler<AviWritingEventArgs>[] AviWritingEnded4Cam;

        public GenICameraManager()
        {
            TimeOut = 1000u;
        }

        public void Dispose()
        {
            if (!IsDisposed)
            {
                // Buffers are freed and device info cleared before the Pop below, which must come
                // after cameras release their resources.
                FreeBuffers(false);
                if (Pylon_DevicesInfo != null)
                {
                    Pylon_DevicesInfo.Clear();
                    Pylon_DevicesInfo = null;
                }

                IsDisposed = true;
                // the buffers must have been  released and camera(s) must have been closed before disposing the factory !
                try
                {
                    GenICam.Runtime.CObjectAllocator.Pop();
                }
                catch (Exception ex)
                {
                    Ralralin.Utility_classes.MessageUtilities.ShowError("GenICamError", ex);
                }
                GC.SuppressFinalize(this);
            }
        }

        /// <summary>
        /// Camera informations list.
        /// </summary>
        public CameraInfoList CameraInformationsList => _CamerasInfo;

        /// <summary>
        /// Camera settings list.
        /// </summary>
        public CameraSettingsList CamerasSettings
        {
            get
            {
                return _CamerasSettings;
            }
            set
            {
                _CamerasSettings = value;
            }
        }

        /// <summary>
        /// The list of instanciated cameras.
        /// </summary>
        public List<GenICamera> Cameras => _Cameras;

        /// <summary>
        /// The maximal waiting time to capture an image(in ms).
        /// </summary>
        public uint TimeOut
        {
            get
            {
                return _TimeOut;
            }
            set
            {
                _TimeOut = value;
            }
        }

        public float FrameRate
        {
            get {
                return _FrameRate;
            }
            set
            {
                _FrameRate = value;
            }
        }

        public bool UseExternTrigger4Live
        {
            get
            {
                return _UseExternTrigger4Live;
            }
            set
            {
                _UseExternTrigger4Live = value;
            }
        }

        /// <summary>
        /// The compression quality factor for the Avi files.
        /// </summary>
        public int CompressionQuality
        {
            get
            {
                return _Qualitycompress;
            }
            set
            {
                _Qualitycompress = value;
            }
        }

        public bool AviFilesReady => _AviFilesReady;

        /// <summary>
        /// The image number per camera which where captured.
        /// </summary>
        public int CapturedImCount => ImIndex;

        /// <summary>
        /// The predicted memory for each camera image buffer in bytes.
        /// </summary>
        public long SizeOfOneImageByCam => ((_CamerasInfo.guidS == null) ? 0L : ((long)_CamerasInfo.guidS.Width
        * _CamerasInfo.guidS.Height));

        /// <summary>
        /// The name of the Avi file author.
        /// </summary>
        public string AviAuthorName
        {
            set
            {
                // If the first camera refuses the author name, it is not set on any other camera.
                if (!_Cameras[0].WriterDeviceInfo.SetAviAuthor(value))
                {
                    NLog.LogManager.GetCurrentClassLogger().Warn("Avi author name not set !");
                    return;
                }
                for (int i = 1; i < _Cameras.Count; i++)
                {
                    _Cameras[i].WriterDeviceInfo.SetAviAuthor(value);
                }
            }
        }

        /// <summary>
        /// Throws if no camera list was created yet (CloseAndCreateAgain), because it is still null.
        /// </summary>
        public bool AviRecordingEnded => !_Cameras.CheckAviRecording();

        /// <summary>
        /// NOT USED AT TIME !
        /// </summary>
        public event EventHandler<ImagesCaptureEventArgs> EndOfImagesCaptures
        {
            add
            {
                EndOfImagesCapturesEvent += value;
            }
            remove
            {
                EndOfImagesCapturesEvent -= value;
            }
        }

        /// <summary>
        /// This event rises when the writing of the Avi files has ended.
        /// </summary>
        public event EventHandler<AviFilesWritingEndedEventArgs> AviFilesWritingEnded
        {
            add
            {
                AviFilesWritingEndedEvent += value;
            }
            remove
            {
                AviFilesWritingEndedEvent -= value;
            }
        }

        /// <summary>
        /// NOT USED AT TIME !
        /// </summary>
        public event EventHandler<FrameRateEventArgs> FrameRateChanged
        {
            add
            {
                FrameRateChangedEvent += value;
            }
            remove
            {
                FrameRateChangedEvent -= value;
            }
        }

        private string CheckNullValue(string value)
        {
            if (String.IsNullOrEmpty(value))
            {
                return "A null value was passed";
            }
            return "null";
        }

        /// <summary>
        /// To be called only when needed e.g. when the button "refresh the list" is pressed.
        /// </summary>
        /// <returns>the number of devices found</returns>
        public int RefreshCameraList()
        {
            try
            {
                int i = EnumerateDevices();
                return i;
            }
            catch (Exception ex)
            {
                MessageUtilities.ShowError("GenICameraManagerRefresh error", ex);
                return 0;
            }
        }

        private int EnumerateDevices()
        {
            try
            {

                if (Pylon_DevicesInfo != null)
                {
                    Pylon_DevicesInfo.Clear();
                }

                Pylon_DevicesInfo = Basler.Pylon.CameraFinder.Enumerate();
                foreach (ICameraInfo device in Pylon_DevicesInfo)
                {
                    if (device != null)
                    {
                        string display = device[CameraInfoKey.FriendlyName];
                        DraleTix.DSLogLibSingleton.EventLog.Info(display);
                    }
                }
                return Pylon_DevicesInfo.Count;
            }
            catch (Exception ex)
            {
                MessageUtilities.ShowError("GenICameraManagerRefresh error", ex);
                return 0;
            }
        }

        private int CountDevices(List<ICameraInfo> devices)
        {
            if (devices == null)
            {
                return 0;
            }
            return devices.Count;
        }

        /// <summary>
        /// Creates the list of cameras.</br>
        /// If the same camera is plugged to different USB ports the corresponding entries appear
        /// several time in the list because we can not distinguish the different USB ports in the interface (UsbCamera).
        /// </summary>
        /// <param name="refresh">If true the device list is refresh, if false it is not.</param>
        /// <returns>The list of informations about the cameras</returns>
        public CameraInfoList GetCameraListInfo(bool refresh)
        {
            try
            {
                if (refresh)  RefreshCameraList() ; 

                // Returns null when no devices are found; a previously built info list is then
                // left as it was.
                if (CountDevices(Pylon_DevicesInfo) == 0) 
                {
                    return null;
                }
                _CamerasInfo = new CameraInfoList();
                CameraInfo cameraInfo;

                bool DejaTrouve = false;
                foreach (var cameraDeviceList in Pylon_DevicesInfo)
                {
                    cameraInfo = new CameraInfo(cameraDeviceList);
                    // Only these two part numbers are listed; every other device found by
                    // enumeration is dropped.
                    if (cameraInfo.PartNumber == "acA1300-30gm" || cameraInfo.PartNumber == "acA1300-30gc")
                    {
                        // After the first acA1300-30gm, later entries with the same part number
                        // are skipped. The colour model is never skipped, so duplicates of it
                        // stay, matching the summary note about several USB ports.
                        if (!DejaTrouve || cameraInfo.PartNumber != "acA1300-30gm")
                        {
                            _CamerasInfo.Add(cameraInfo);
                        }
                    }
                    // Set after the add test so that the first monochrome camera itself is still
                    // added.
                    if (cameraInfo.PartNumber == "acA1300-30gm")
                        DejaTrouve = true;
                }
                
                return _CamerasInfo;
            }
            catch (Exception ex)
            {
                MessageUtilities.ShowError("GenICameraManagerListInfo error", ex);
                return null;
            }
        }

        /// <summary>
        /// Opens the next camera in the informations list and adds it to the list of cameras.
        /// </summary>
        /// <param name="cameraInfoList">The camera informations list</param>
        /// <param name="useSensorRawData">If true the cameras will capture the sensor raw data</param>
        /// <returns>The next camera</returns>
        public GenICamera CreateNextCamera(CameraInfoList cameraInfoList, bool useSensorRawData)
        {
            if (cameraInfoList == null)
            {
                return null;
            }
            // The next camera is the info entry at index _Cameras.Count, so cameras are opened in
            // list order. This returns null once every entry has a camera. _Cameras must exist
            // first, as CloseAndCreateAgain sets it up.
            CameraInfo cameraInfo = (_Cameras.Count < cameraInfoList.Count) ? cameraInfoList[_Cameras.Count] : null;
            if (cameraInfo == null || cameraInfo.PartNumber == null)
            {
                return null;
            }
            GenICamera result = AddCamera(cameraInfo, useSensorRawData);
            if (_CamerasSettings != null)
            {
                // AddCamera has just appended the camera, so Count - 1 is its index; the settings
                // list must have at least as many entries as opened cameras.
                GenICamera.UpdateSettings(_CamerasSettings[_Cameras.Count - 1], result);
            }

            return result;
        }

        private GenICamera AddCamera(CameraInfo cameraInfo, bool useSensorRawData)
        {
            if (cameraInfo == null)
            {
                return null;
            }
            CameraDevice cameraDevices = new CameraDevice(cameraInfo.UsbCameraInfo);
            GenICamera item = new PylonGenICamera(cameraDevices, useSensorRawData);
            item.AviWritingEnded += OnAviWritingEnded;
            cameraInfo.AOI.MaxSize = item.GetSensorSize();
            cameraInfo.guidS = new CaptureBufferGuide(item.Width, item.Height);
            _Cameras.Add(item);
            return item;
        }

        /// <summary>
        /// Closes the opened cameras in the Cameras list and resets the Cameras list.
        /// </summary>
        public void CloseAndCreateAgain()
        {
            if (_Cameras != null)
            {
                foreach (var camera in _Cameras)
                {
                    if (camera != null)
                    {
                        camera.Dispose();
                    }
                }

                _Cameras.Clear();
            }
            _Cameras = new List<GenICamera>();
        }

        public void SuppressCameras()
        {
            _Cameras?.Clear();
        }

        public void SuppressCamera(GenICamera camera)
        {
            if (_Cameras == null)
            {
                return;
            }
            // The loop stops right after Remove, because changing the list while enumerating it
            // further would throw.
            foreach (var camera2 in _Cameras)
            {
                if (camera2 == camera)
                {
                    _Cameras.Remove(camera2);
                    break;
                }
            }
        }

        /// <summary>
        /// Exchanges two cameras.</br>
        /// The camera informations of both cameras are exchanged too.
        /// </summary>
        /// <param name="camera1">A camera instance</param>
        /// <param name="camera2">A camera instance</param>
        /// <returns>True if the camera exchange has succeeded, otherwise false.</returns>
        public bool ExchangeCameras(GenICamera camera1, GenICamera camera2)
        {
            if (camera1 == null || camera2 == null)
            {
                return false;
            }
            int index1 = _Cameras.IndexOf(camera1);
            int index2 = _Cameras.IndexOf(camera2);
            if (index1 < 0 || index2 < 0)
            {
                return false;
            }
            // Camera information is swapped at the same indices as the cameras, because camera
            // index i pairs with info entry i.
            CameraInfo camInfo = _CamerasInfo[index1];
            _CamerasInfo[index1] = _CamerasInfo[index2];
            _CamerasInfo[index2] = camInfo;
            _Cameras[index1] = camera2;
            _Cameras[index2] = camera1;
            return true;
        }

        /// <summary>
        /// Generates a <b>default</b> list of camera settings. To get the cameras informations call the <see cref="GetCameraListInfo(bool)"/> method.</br>
        /// </summary>
        /// <param name="cameraSettingsList"></param>
        /// <returns>The settings list.</returns>
        public CameraSettingsList UpdateSettings(CameraSettingsList cameraSettingsList)
        {
            if (_CamerasInfo == null)
            {
                return null;
            }

            // The passed list is ignored and replaced with fresh defaults from the camera
            // information, which also become CamerasSettings.
            cameraSettingsList = _CamerasInfo.CreateSettingsList();
            CamerasSettings = cameraSettingsList;
            return cameraSettingsList;
        }

        /// <summary>
        /// Apply the camera settings to the camera executing the actual capture (embedded firmware).
        /// </summary>
        /// <param name="camera"></param>
        public void ApplySettings(GenICamera camera)
        {
            if (camera.FreeRunning)
            {
                // A free-running camera with no AOI uses the full sensor size of the first info
                // entry.
                camera.Params.SensorWidth = camera.AoiSize?.Width ?? _CamerasInfo[0].AOI.MaxSize.Width ;
                camera.Params.SensorHeight = camera.AoiSize?.Height ?? _CamerasInfo[0].AOI.MaxSize.Height ;
            }
            else
            {
                camera.Params.SensorHeight = camera.GetSensorSize().Height ;
                camera.Params.SensorWidth = camera.GetSensorSize().Width;
            }
            camera.ResetParamsConfig();
        }

        public Size AOI_Egalize(AOI_Positions position, int pixelMult)
        {
            // Returns an offset, not an AOI size: zero in both axes when the larger sensor side is
            // 2048 or more, otherwise based on the gap to 2048 and rounded down to a pixelMult
            // multiple.
            Size size = default(Size);
            float sensorHeight = _CamerasInfo[0].AOI.MaxSize.Height;
            float sensorWidth = _CamerasInfo[0].AOI.MaxSize.Width;
            float maxSide = Math.Max(sensorHeight, sensorWidth);
            switch (position)
            {
                case AOI_Positions.Center:
                    if (maxSide < 2048f)
                    {
                        // e.g. maxSide 1280 and pixelMult 16: (2048-1280)/2 = 384, already a
                        // multiple of 16, so it stays 384.
                        size.Width = (int)((2048f - maxSide) / 2f);
                        size.Width -= size.Width % pixelMult;
                        size.Height = (int)((2048f - maxSide) / 2f);
                        size.Height -= size.Height % pixelMult;
                    }
                    break;
                case AOI_Positions.TopLeft:
                case AOI_Positions.TopRight:
                    if (maxSide < 2048f)
                    {
                        size.Width = (int)((2048f - maxSide) / 2f);
                        size.Width -= size.Width % pixelMult;
                    }
                    break;
                case AOI_Positions.BottomLeft:
                case AOI_Positions.BottomRight:
                    if (maxSide < 2048f)
                    {
                        size.Width = (int)((2048f - maxSide) / 2f);
                        size.Width -= size.Width % pixelMult;
                        // Lower positions use the whole gap vertically, e.g. 2048-1280 = 768,
                        // whereas the centre uses half of it.
                        size.Height = (int)(2048f - maxSide);
                        size.Height -= size.Height % pixelMult;
                    }
                    break;
            }
            return size;
        }

        /// <summary>
        /// Test whether the desired frame rate can be applied and return the maximum frame
        /// rate. All cameras have to be opened before executing this method. 
        /// </summary>
        /// <param name="frameRate">The desired frame rate</param>
        /// <returns>The maximum frame rate</returns>
        public float CheckFrameRate(float frameRate)
        {
            // The requested rate is kept even when the check fails.
            _FrameRate = frameRate;
            // Only the first camera is checked, and frameRate is passed by ref so the camera can
            // return the maximum it can reach. A negative result means the rate was refused.
            if (_Cameras[0].CheckFrameRate(ref frameRate))
                return frameRate;
            else
                return -1f;
        }

        /// <summary>
        /// Test whether the predicted exposure time can be applied and returns it.
        /// </summary>
        /// <param name="frameRate">The frame rate</param>
        /// <returns>The exposure time if it can be applied, otherwise -1.</returns>
        public int CheckExposure(float frameRate)
        {
            if (_Cameras[0].CheckExposure(frameRate, out int result))
                return result;
            else
                return -1;
        }

        /// <summary>
        /// The maximum frame rate fills the interval [min, max].</br>
        /// The maximum frame rate is not displayed outside the Movia measurement process.
        /// </summary>
        public float FrameRateMax => _Cameras[0].GetFrameRateMax();

        public bool FrameRateEnable
        {
            set
            {
                for (int i = 0; i < _Cameras.Count; i++)
                {
                    _Cameras[i].FreeRunning = value;
                }
            }
        }

        public float ResultingFrameRate => _Cameras[0].GetResultingFrameRate();

        public void TriggerConfig(bool external, TriggerActivations edgeMode, int masterCameraIdx)
        {
            TargetEdge = edgeMode;
            if (external)
            {
                _Cameras[masterCameraIdx].SetTriggerSelector(TriggerSelector.FrameStart);
                // In external mode only the master camera is configured here; the other cameras
                // keep their current trigger setup.
                _Cameras[masterCameraIdx].FrameBurstStart.Value = false;//this is the default : Free running
                _Cameras[masterCameraIdx].LineDebouncerTimeAbs.Value = 3000;
            }
            else
            {
                for (int i = 0; i < _Cameras.Count; i++)
                {
                    _Cameras[i].SetTriggerSelector(TriggerSelector.FrameStart);
                }
                // With exactly two cameras, camera 0 starts bursts by software and camera 1 takes
                // its burst start from Line1, so it follows the other camera's signal.
                if (Cameras.Count == 2)
                {
                    _Cameras[0].FrameBurstStart.Value = true;
                    _Cameras[0].FrameBurstStartSource.Value = "Software";
                    _Cameras[1].FrameBurstStartSource.Value = "Line1";
                }
            }
            if (!external)
            {
                for (int i = 0; i < _Cameras.Count; i++)
                {
                    _Cameras[i].FreeRunning = true;
                }
            }
            // Runs after either branch, so the 3000 debounce set on the master just above is
            // always overwritten with 0.
            for (int i = 0; i < _Cameras.Count; i++)
            {
                _Cameras[i].LineDebouncerTimeAbs.Value = 0f;
                _Cameras[i].SensorShutterMode = SensorShutterModes.Rolling;
            }

        }

        public void InvalidateTimeRef()
        {
            for (int i = 0; i < _Cameras.Count; i++)
            {
                _Cameras[i].InvalidateTimeRef();
                _Cameras[i].ResetTimeStamp();
            }
        }

        /// <summary>
        /// Preview mode. Start image capture, continuous acquisition mode using a single buffer. </br>
        /// This method has be called  after the <see cref="ApplySettings"/> and before the <see cref="StopCapture"/> method has been called.
        /// </summary>
        public void StartLiveCapture()
        {
            _UseExternTrigger4Live = false;
            PrevImageCount = 0;
            for (int i = 0; i < _Cameras.Count; i++)
            {
                _Cameras[i].StartLiveCapture();
                _Cameras[i].SetCompressionQuality(_Qualitycompress);
            }
            CaptureStarted = true;
        }


        /// <summary>
        /// Stop the capture process.
        /// </summary>
        /// <param name="waitStopped">True if the the grabbing should wait until the capturing actually stopped.</param>
        public void StopCapture(bool waitStopped)
        {
            // A stop without a start only logs a warning, so calling this twice is harmless.
            if (!CaptureStarted)
            {
                NLog.LogManager.GetCurrentClassLogger().Warn("NOT STARTED !");
                return;
            }
            _FrameLimit = 0;
            // Recording is finalised only while every previous camera reported its file ready.
            // Once one camera fails, the later cameras are not ended or closed.
            bool filesReady = _AviFilesReady;
            
            for (int i = 0; i < _Cameras.Count; i++)
            {
                // Grabbing stops before the recording ends, so no frames reach a writer that is
                // closing.
                _Cameras[i].StopGrabbing(waitStopped);
                if (filesReady)
                {
                    _Cameras[i].EndRecording();
                    filesReady = _Cameras[i].WriterDeviceInfo.IsFileReady();
                    _Cameras[i].WriterDeviceInfo.CloseFile();
                    _Cameras[i].WriterDeviceInfo.ReleaseFile();
                }
                _Cameras[i].FlushBufferSingle();
                // Updated inside the loop, so the flag ends up reflecting the last camera that was
                // processed.
                _AviFilesReady = filesReady;
            }
            CaptureStarted = false;
        }

        public void CancelWriteToAviFiles(bool waitCancelled)
        {
            for (int i = 0; i < _Cameras.Count; i++)
            {
                // Recording is cancelled before grabbing is aborted, so aborted grabs do not feed
                // a cancelled writer. The file saving thread is stopped after both.
                _Cameras[i].CancelRecording();
                _Cameras[i].AbortGrabbing(waitCancelled);
                _Cameras[i].WriterDeviceInfo.AbortFileSavingThread();
                _Cameras[i].WriterDeviceInfo.FlushBufferSingle();
            }
            _AviFilesReady = false;
        }

        /// <summary>
        /// returns the memory requirement per camera in byte
        /// </summary>
        /// <param name="nbImToCapture"></param>
        /// <param name="rtCompressorType"></param>
        /// <returns></returns>
        public int EstimateMemoryRequirement(int nbImToCapture, BioGenICam.BayerCompressors rtCompressorType)
        {
            long TotBytesByCam = SizeOfOneImageByCam * nbImToCapture;

            // Predicted buffer sizes apply only when guidS is set and a real compressor is chosen;
            // NoCompressor2 takes the else branch.
            if (_CamerasInfo.guidS != null && rtCompressorType != BioGenICam.BayerCompressors.NoCompressor2)
            {
                if (_AviFilesReady)
                {
                    _CamerasInfo.guidS.AdjustCompressorPredictedBufferSize(nbImToCapture);
                }
                // Replaces the uncompressed width-by-height estimate with the predicted buffer of
                // the first entry; the int cast can turn sizes of 2 GB or more negative.
                TotBytesByCam = (int)_CamerasInfo.guidS.PredictedBufferSize;
                // Starts at 1 because the first entry's predicted size is already in
                // TotBytesByCam.
                for (int i = 1; i < _CamerasInfo.Count; i++)
                {
                    if (_CamerasInfo[i].guidS != null && rtCompressorType != BioGenICam.BayerCompressors.NoCompressor2)
                    {
                        if (_AviFilesReady)
                            _CamerasInfo[i].guidS.AdjustCompressorPredictedBufferSize(nbImToCapture);
                        long predictedBufferSize = (int)_CamerasInfo[i].guidS.PredictedBufferSize;
                        // The predicted size is cast to int first, so a value at or above 2^31
                        // comes back negative; adding 2147483648 to a negative value recovers the
                        // unsigned size, e.g. -1 gives 2147483647.
                        TotBytesByCam = (predictedBufferSize < 0L) ? (TotBytesByCam + 2147483648L + predictedBufferSize) : (TotBytesByCam + predictedBufferSize);
                    }
                }
            }
            else if (_CamerasInfo.guidS != null && nbImToCapture >= 4)
            {
                // This branch runs when guidS is set and no real-time compressor is chosen; with
                // no guidS there is no image size, so TotBytesByCam stays 0.
                _CamerasInfo.guidS.AdjustCompressorPredictedBufferSize(nbImToCapture);
                if (_CamerasInfo.guidS.PredictedBufferSize == 2147483648L)
                {
                    // Rounds the raw size up to a 2048-byte multiple and then adds one more block,
                    // e.g. 10 images of 100x100 give 100000 bytes, rounded up to 100352, then
                    // 102400.
                    TotBytesByCam = (((long)nbImToCapture * (long)_CamerasInfo.guidS.Width * (long)_CamerasInfo.guidS.Height + 2048 - 1) / 2048 + 1) * 2048;
                    // Adds a further 64-byte step on top of the 2048-byte size, e.g. 102400
                    // becomes 102464.
                    TotBytesByCam = (TotBytesByCam / 64 + 1) * 64;
                }
            }
            return (int)TotBytesByCam;
        }

        public int PrepareToRecordAvi(int nbImToCapture, BioGenICam.BayerCompressors rtCompressorType, BioGenICam.TemporaryAviFileNameProviderDlg TemporaryAviFileNameProvider, BioGenICam.BayerCompressors compressorType, string compressorName)
        {
            // Zero images prepares nothing and keeps the previous ready flag.
            if (nbImToCapture == 0)
            {
                return 0;
            }
            prevErCount = 0uL;
            _AviFilesReady = false;

            if (_Cameras[0].PrepareToRecordAvi(nbImToCapture, rtCompressorType, TemporaryAviFileNameProvider, compressorType))
            {
                // The returned size comes from the width-by-height estimate, and casting to int
                // overflows for totals of 2 GB or more. Only the first camera is prepared here; -1
                // means its preparation failed.
                return (int)(SizeOfOneImageByCam * nbImToCapture);
            }
            return -1;
        }

        public int PrepareToRecordAvi(int nbImToCapture, BioGenICam.CompressorTypeProviderDlg rtCompressorTypeProvider, BioGenICam.TemporaryAviFileNameProviderDlg TemporaryAviFileNameProvider, BioGenICam.CompressorNameProviderDlg compressorNameProvidor)
        {
            if (nbImToCapture == 0)
            {
                return 0;
            }
            prevErCount = 0uL;
            _AviFilesReady = false;

            if (_Cameras[0].PrepareToRecordAvi(nbImToCapture, rtCompressorTypeProvider, TemporaryAviFileNameProvider, compressorNameProvidor))
            {
                return (int)(SizeOfOneImageByCam * nbImToCapture);
            }
            return -1;
        }

        /// <summary>
        /// Start writing the image to the Avi file.</br>
        /// This method should be executed before the grabbing has been started.</br>
        /// </summary>
        public void StartToRecordAvi()
        {
            for (int i = 0; i < _Cameras.Count; i++)
            {
                _Cameras[i].StartToRecordAvi();
            }
        }

        public void StopRecording()
        {
            for (int i = 0; i < _Cameras.Count; i++)
            {
                _Cameras[i].StopRecording();
            }

        }

        /// <summary>
        /// NOT USED
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnEndOfImagesCaptures(object sender, ImagesCaptureEventArgs e)
        {
            if (this.EndOfImagesCapturesEvent != null)
            {
                this.EndOfImagesCapturesEvent(this, e);
            }
        }

        private void OnAviWritingEnded(object sender, AviWritingEventArgs e)
        {
            // Files count as ready only when no camera is still recording; each camera raises this
            // handler, and only the last one to finish notifies listeners.
            _AviFilesReady = !_Cameras.CheckAviRecording();
            if (_AviFilesReady)
            {
                if (AviWritingEnded4Cam != null)
                {
                    for (int i = 0; i < AviWritingEnded4Cam.Length; i++)
                    {
                        AviWritingEnded4Cam[i]?.Invoke(this, e);
                    }
                }
                if (this.AviFilesWritingEndedEvent != null)
                {
                    // Only the name of the file that finished last is passed on.
                    this.AviFilesWritingEndedEvent(this, new AviFilesWritingEndedEventArgs(new string[] { e.FileName }));
                }
            }
        }



        /// <summary>
        /// NOT USED AT TIME.</br>
        /// Prepare the acquisition of images.
        /// </summary>
        /// <param name="c_ImagesToGrab">The count of images to capture.</param>
        /// <param name="rtCompressorType">
        /// The type of compressor to use.</br>
        /// This parameter gives the user the possibility to compress the image in realtime.</br>
        /// </param>
        /// <returns>true if no error occurred, otherwise false.</returns>
        public bool PrepareToGrabContinuousAdjust(int c_ImagesToGrab, BioGenICam.BayerCompressors rtCompressorType)
        {
            FreeBuffers(false);
            // Dispose also calls FreeBuffers, so this only reports whether the manager has already
            // been disposed.
            if (IsDisposed)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Removes the unused buffers.
        /// </summary>
        /// <param name="fromIdx">the buffer index from which it is safe, to start destroying unused buffers.</param>
        public void RemoveUnusedBuffers(int fromIdx)
        {
        }

        /// <summary>
        /// Free all buffers.
        /// </summary>
        /// <param name="onlyCaptureBuffers">True to free only 'capture' buffers, False if 'capture' and auxB.</param>
        public void FreeBuffers(bool onlyCaptureBuffers)
        {
            if (_Cameras == null)
            {
                return;
            }

            for (int i = 0; i < _Cameras.Count; i++)
            {
                _Cameras[i].FreeBuffers(onlyCaptureBuffers);
            }
        }
    }

    /// <summary>
    /// Event argument for teh frame rate
    /// </summary>
    public class FrameRateEventArgs : EventArgs
    {
        /// <summary>
        /// The frame rate.
        /// </summary>
        public float FrameRate;

        /// <summary>
        /// Frame rate changed event.
        /// </summary>
        /// <param name="frameRate">The changed frame rate.</param>
        public FrameRateEventArgs(float frameRate)
        {
            FrameRate = frameRate;
        }
    }

    public class ImagesCaptureEventArgs : EventArgs
    {
        public int ImagesCount;
        public ulong ErrorsCount;

        public ImagesCaptureEventArgs(int capturedImagesCount, ulong errorsCount)
        {
            ImagesCount = capturedImagesCount;
            ErrorsCount = errorsCount;
        }

        public ImagesCaptureEventArgs(int capturedImagesCount, int errorsCount) : this(capturedImagesCount, (ulong)errorsCount)
        {
        }
    }

    public class EndWriteFilesEventArgs : EventArgs
    {
        private StringCollection fileNames;

        /// <summary>
        /// The names of the created Avi files
        /// </summary>
        public StringCollection FileNames
        {
            get
            {
                return this.fileNames;
            }
            set
            {
                this.fileNames = value;
            }
        }
    }

    public class AviWritingEventArgs : EventArgs
    {
        /// <summary>
        /// The file name
        /// </summary>
        public string FileName;

        /// <summary>
        /// The frames count
        /// </summary>
        public int FramesCount;

        /// <summary>
        /// the success
        /// </summary>
        public bool Success;

        /// <summary>
        /// The constructor.
        /// </summary>
        /// <param name="fileName">The file name</param>
        /// <param name="framesCount">The nomber of frames</param>
        /// <param name="success">The success</param>
        public AviWritingEventArgs(string fileName, int framesCount, bool success)
        {
            this.FileName = fileName;
            this.FramesCount = framesCount;
            this.Success = success;
        }


    }

    public class AviFilesWritingEndedEventArgs : EventArgs
    {
        private int terminatedRecordingCount;
        public string[] FileNames;
        public int TerminatedRecordingCount => terminatedRecordingCount;

        public AviFilesWritingEndedEventArgs(int terminatedRecordingCount)
        {
            this.terminatedRecordingCount = terminatedRecordingCount;
        }

        public AviFilesWritingEndedEventArgs(string[] fileNames)
        {
            FileNames = fileNames;
        }
    }
}
