/*
 * Camera settings of a DirectShow capture graph. Each property setter first stores its value in
 * settings and then pushes it to the device through SetCameraControl, SetVideoProcAmp or
 * SetFeature. Those three return E_POINTER while there is no capture filter, and the setters
 * ignore the result, so the stored value changes even when the device is not reached. The settings
 * of each device are saved to and loaded from their own XML file. ReleaseGraphResources tears the
 * capture chain down.
 */
using System;
using System.Drawing;
using System.IO;
using System.Xml;
using CaptureNative;
using Ralralin;

namespace DraleTix
{
    public partial class VideoCaptureGraph
    {
        // Flags of the device's property set: 1 automatic, 2 manual.
        private const int AutoFlag = 1;
        /// <summary>
        /// Passed as the flags argument of the camera control and video proc amp calls.
        /// </summary>
        private const int ManualFlag = 2;

        /// <summary>
        /// Exposure wanted by the 3M exposure control; applied when m3ExposureDesired is set.
        /// </summary>
        public double m3Exposure;

        public bool m3ExposureDesired;

        /// <summary>
        /// Selects the device's capture mode (frame rate and area); gives back the area and frame
        /// rate in use.
        /// </summary>
        public virtual unsafe int SelectFrameRateMode(int mode, out Size aoi, out float rate)
        {
            // The out values are set before the null check, so callers get the current area and
            // rate even on failure. They are read before the mode index is stored.
            aoi = aoiSize;
            rate = (float)frameRate;
            if (pCaptureFilter == null)
                return ResultCode.E_POINTER;
            selectedModeIndex = mode;
            return ResultCode.S_OK;
        }

        /// <summary>
        /// The device's zoom factors; none without a zoom.
        /// </summary>
        public unsafe int GetZoomFactorCount(out int count)
        {
            // count is 0 when there are no zoom factors, and it is set even when the result is
            // E_POINTER.
            count = zoomFactors == null ? 0 : zoomFactorCount;
            return pCaptureFilter == null ? ResultCode.E_POINTER : ResultCode.S_OK;
        }

        public unsafe int SetVideoProcAmp(VideoProcAmpProperty property, int value, int flags)
        {
            if (pCaptureFilter == null)
                return ResultCode.E_POINTER;
            return DsFilter.SetVideoProcAmp(pCaptureFilter, (int)property, value, flags);
        }

        public unsafe int SetCameraControl(CameraControlProperty property, int value, int flags)
        {
            if (pCaptureFilter == null)
                return ResultCode.E_POINTER;
            return DsFilter.SetCameraControl(pCaptureFilter, (int)property, value, flags);
        }

        private unsafe int SetFeature(string feature, double value)
        {
            if (pCaptureFilter == null)
                return ResultCode.E_POINTER;
            return DsFilter.SetFeature(pCaptureFilter, feature, value);
        }

        /// <summary>
        /// Stops the graph and releases the grabber and every filter of the capture chain.
        /// </summary>
        private unsafe void ReleaseGraphResources()
        {
            // The sync resources are cleared and the graph is stopped before any filter is
            // released. The filters go from the writer end of the chain back to the capture
            // filters.
            ClearSyncFilterResources();
            if (pMediaControl != null)
                IMediaControl.Stop(pMediaControl);
            captureStarted = false;
            NativeObjects.Release(pFileWriterFilter);
            pFileWriterFilter = null;
            NativeObjects.Release(pColorConverter);
            pColorConverter = null;
            NativeObjects.Release(pSGFilter);
            pSGFilter = null;
            NativeObjects.Release(pAMPushSource);
            pAMPushSource = null;
            NativeObjects.Release(pAMGraphStreams);
            pAMGraphStreams = null;
            NativeObjects.Release(pMuxFilter);
            pMuxFilter = null;
            NativeObjects.Release(pInfinitePinTeeFilter);
            pInfinitePinTeeFilter = null;
            NativeObjects.Release(pCaptureFilter);
            pCaptureFilter = null;
            NativeObjects.Release(pAudioCaptureFilter);
            pAudioCaptureFilter = null;
        }

        /// <summary>
        /// The file in which the settings of the named device are kept.
        /// </summary>
        public static string SettingsFileName(string deviceName)
        {
            // Characters not allowed in file names become '_'. For example, "A/B" becomes "A_B".
            foreach (char c in Path.GetInvalidFileNameChars())
                deviceName = deviceName.Replace(c, '_');
            return Bio.BsDataDir + "DSCameras" + Bio.mySeparator + deviceName + ".xml";
        }

        /// <summary>
        /// Keeps the settings (the current ones when none are given) in the device's file.
        /// </summary>
        private void InternalSaveSettings(DirectShowCameraSettings cameraSettings)
        {
            // Falls back to the current settings, and to the current device name. With no name at
            // all nothing is saved.
            DirectShowCameraSettings toSave = cameraSettings ?? settings;
            string deviceName = toSave.deviceName ?? settings.deviceName;
            if (deviceName == null)
                return;
            string fileName = SettingsFileName(deviceName);
            // CreateDirectory makes the folder when missing and does nothing when it exists.
            Directory.CreateDirectory(Path.GetDirectoryName(fileName));
            using (XmlWriter writer = XmlWriter.Create(fileName, Bio.wrSetts))
                toSave.Save(writer);
        }

        /// <summary>
        /// Reads the device's file back into the settings (the current ones when none are given).
        /// </summary>
        private void InternalLoadSettings(DirectShowCameraSettings cameraSettings)
        {
            DirectShowCameraSettings target = cameraSettings ?? settings;
            string deviceName = target.deviceName ?? settings.deviceName;
            // Without a name or a file the target is left unchanged.
            if (deviceName == null || !File.Exists(SettingsFileName(deviceName)))
                return;
            using (XmlReader reader = XmlReader.Create(SettingsFileName(deviceName)))
            {
                reader.MoveToContent();
                DirectShowCameraSettings loaded = DirectShowCameraSettings.CreateFrom(reader);
                // Copying into the target keeps the same object, so references to it stay valid. A
                // null result leaves the target as it was.
                if (loaded != null)
                    target.CopyFrom(loaded);
            }
        }

        public ExposureAutoModes ExposureAuto
        {
            get { return settings.exposureAutoMode; }
            set
            {
                settings.exposureAutoMode = value;
                // The stored exposure is sent with the mode: Off uses the manual flag, any other
                // mode the automatic flag.
                SetCameraControl(CameraControlProperty.Exposure, (int)settings.exposure, value == ExposureAutoModes.Off ? ManualFlag : AutoFlag);
            }
        }

        public float Exposure
        {
            get { return settings.exposure; }
            set
            {
                settings.exposure = value;
                // Pushed only while auto exposure is off. Otherwise the value is kept, and
                // ExposureAuto sends it once auto is switched off. The cast truncates, so 12.7
                // becomes 12.
                if (settings.exposureAutoMode == ExposureAutoModes.Off)
                    SetCameraControl(CameraControlProperty.Exposure, (int)value, ManualFlag);
            }
        }

        public GainAutoModes GainAutoMode
        {
            get { return settings.gainAutoMode; }
            set
            {
                settings.gainAutoMode = value;
                // Devices with proc-amp gain auto get the stored gain with a flag. The rest get
                // the mode's number as the GainAuto feature.
                if (settings.supportVPA_GainAuto)
                    SetVideoProcAmp(VideoProcAmpProperty.Gain, settings.Gain, value == GainAutoModes.Off ? ManualFlag : AutoFlag);
                else
                    SetFeature("GainAuto", (int)value);
            }
        }

        /// <summary>
        /// The modes are mapped by their numeric values.
        /// </summary>
        public AutoModesDS GainMode => (AutoModesDS)(int)settings.gainAutoMode;

        public void SetGainMode(AutoModesDS mode)
        {
            GainAutoMode = (GainAutoModes)(int)mode;
        }

        public bool GainBoostEnabled
        {
            get { return settings.gainBoostEnabled; }
            set
            {
                settings.gainBoostEnabled = value;
                SetFeature("GainBoost", value ? 1 : 0);
            }
        }

        public WhiteBalanceModes WhiteBalanceMode
        {
            get { return settings.whiteBalanceAutoMode; }
            set
            {
                settings.whiteBalanceAutoMode = value;
                // Proc-amp white balance is sent with value 0 and only the flag carries the mode.
                // Otherwise the mode's number goes to the WhiteBalanceAuto feature.
                if (settings.supportVPA_WhiteBalanceAuto)
                    SetVideoProcAmp(VideoProcAmpProperty.WhiteBalance, 0, value == WhiteBalanceModes.Off ? ManualFlag : AutoFlag);
                else
                    SetFeature("WhiteBalanceAuto", (int)value);
            }
        }

        public void SetWhiteBalanceMode(AutoModesDS mode)
        {
            WhiteBalanceMode = (WhiteBalanceModes)(int)mode;
        }

        /// <summary>
        /// Automatic exposure, or the manual exposure time given.
        /// </summary>
        public void SetExposureTime(ExposureModesDS mode, double exposureTime)
        {
            if (mode == ExposureModesDS.Auto)
            {
                ExposureAuto = ExposureAutoModes.Continuous;
            }
            else
            {
                // Off must come first: the Exposure setter pushes only while auto is off, so the
                // new time would otherwise just be stored.
                ExposureAuto = ExposureAutoModes.Off;
                Exposure = (float)exposureTime;
            }
        }

        /// <summary>
        /// Waits (up to 2 s) until the grabbers have delivered a frame; false without a grabber.
        /// </summary>
        public bool WaitFrame()
        {
            if (syncGrabber == null)
                return false;
            return WaitForGrabbersSynchronised();
        }

        /// <summary>
        /// The renderer mirrors the picture by swapping the edges of its output rectangle.
        /// </summary>
        public bool SupportFlipVertical => pVMRFilter is VideoMixingRenderer9;

        /// <summary>
        /// Only the VMR-9 renderer reports support for mirroring.
        /// </summary>
        public bool SupportFlipHorizontal => pVMRFilter is VideoMixingRenderer9;

        public bool FlipVertical
        {
            get { return settings.UpDownMirror; }
            set
            {
                // Edges are swapped only when the value changes, so setting the same value twice
                // does not undo the mirror. For example, (0,0,1,1) becomes top 1, bottom 0.
                // Without a renderer only the setting changes.
                if (value != settings.UpDownMirror && pVMRFilter != null)
                {
                    var rect = new NormRect();
                    if (pVMRFilter.GetOuputRect(0, rect) >= 0)
                        pVMRFilter.SetOuputRect(0, new NormRect(rect.left, rect.bottom, rect.right, rect.top));
                }
                settings.UpDownMirror = value;
            }
        }

        public bool FlipHorizontal
        {
            get { return settings.LeftRightMirror; }
            set
            {
                if (value != settings.LeftRightMirror && pVMRFilter != null)
                {
                    var rect = new NormRect();
                    // Swaps left and right of stream 0's rectangle.
                    if (pVMRFilter.GetOuputRect(0, rect) >= 0)
                        pVMRFilter.SetOuputRect(0, new NormRect(rect.right, rect.top, rect.left, rect.bottom));
                }
                settings.LeftRightMirror = value;
            }
        }

        public bool AutoFocus
        {
            get { return settings.AutoFocusEnabled; }
            set
            {
                settings.AutoFocusEnabled = value;
                // The stored focus goes with the flag. The uEyeFocus setter pushes a new value
                // only while auto focus is off.
                SetCameraControl(CameraControlProperty.Focus, settings.uEyeFocus, value ? AutoFlag : ManualFlag);
            }
        }

        public int uEyeFocus
        {
            get { return settings.uEyeFocus; }
            set
            {
                settings.uEyeFocus = value;
                if (!settings.AutoFocusEnabled)
                    SetCameraControl(CameraControlProperty.Focus, value, ManualFlag);
            }
        }

        public bool AntiFlickerEnabled
        {
            get { return settings.AntiFlickerEnabled; }
            set
            {
                settings.AntiFlickerEnabled = value;
                SetFeature("AntiFlicker", value ? 1 : 0);
            }
        }

        public bool UeyeBacklightCompensationEnabled
        {
            get { return settings.UeyeBacklightCompensationEnabled; }
            set
            {
                settings.UeyeBacklightCompensationEnabled = value;
                SetFeature("BacklightCompensation", value ? 1 : 0);
            }
        }

        public bool NoiseReductionEnabled
        {
            get { return settings.NoiseReductionEnabled; }
            set
            {
                settings.NoiseReductionEnabled = value;
                SetFeature("NoiseReduction", value ? 1 : 0);
            }
        }

        /// <summary>
        /// One of the device's zoom factors; a value it does not have selects the first.
        /// </summary>
        public double ZoomFactor
        {
            get { return settings.ZoomFactor; }
            set
            {
                settings.ZoomFactor = value;
                // The device gets the factor's index, not the factor itself.
                SetFeature("Zoom", GetZoomFactorIndex(value));
            }
        }

        public int Sharpness
        {
            get { return settings.Sharpness; }
            set
            {
                settings.Sharpness = value;
                // Always sent with the manual flag.
                SetVideoProcAmp(VideoProcAmpProperty.Sharpness, value, ManualFlag);
            }
        }

        public double Contrast
        {
            get { return settings.Contrast; }
            set
            {
                settings.Contrast = value;
                // Math.Round rounds halves to even, so 2.5 sends 2 and 3.5 sends 4.
                SetVideoProcAmp(VideoProcAmpProperty.Contrast, (int)Math.Round(value), ManualFlag);
            }
        }
    }
}
