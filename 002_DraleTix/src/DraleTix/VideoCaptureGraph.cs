/*
 * Builds and drives a DirectShow capture graph on top of DSGraph. It holds native filter pointers
 * plus a SyncGrabber that exposes the latest frame and its timestamps. Each constructor runs
 * Initialize, which resets state and creates the graph builder and, optionally, a renderer,
 * recording the HRESULT in buildError; a throw during construction disposes the base instead.
 * SetSettings applies a device write only where a capability flag in the current
 * DirectShowCameraSettings allows it, then saves, loads and copies the new settings. Disposal
 * frees the zoom factor table only on the explicit dispose path.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Runtime.InteropServices;

using System.Runtime.ExceptionServices;

using System.Security.Permissions;
using System.Security;
using CaptureNative;
using BioGenICam;

namespace DraleTix
{
	public partial class VideoCaptureGraph : DSGraph
	{
        #region LOCAL
        /// <summary>
        /// Null until a grabber is attached and again after ClearSyncFilterResources. The callback,
        /// timestamp and image getters test it for null first.
        /// </summary>
        private SyncGrabber syncGrabber;

        private int selectedFormatIndex = -1;
        private int selectedModeIndex = -1;

        private string filterName;
        private string compressorName = null;
        private Size aoiSize;
        private bool aoiUsed = false;
        private bool imageFormatUsed = false;
        private bool usePixelClockMax = false;
        private bool isIdsDevice = false;
        private bool isMjpgDevice = false;
        private bool mjpegCompatible = false;
        private B264Parameters b264Params = new B264Parameters(0);
        /// <summary>
        /// The default of 50.0 is also reapplied by Initialize.
        /// </summary>
        private double frameRate = 50.0;
        private int imageFormatId;
        private bool supportAoi;
        private bool supportFrameRate;
        private int propertyValue0;
        private int propertyValue1;
        private int propertyValue2;
        private int propertyValue3;
        private int propertyValue4;
        private int propertyValue5;
        private int propertyValue6;
        private int propertyValue7;
        /// <summary>
        /// One min/max/step triple shared by GetBrightnessRange and GetExpositionRange, so both
        /// report the same numbers.
        /// </summary>
        private int rangeMin;
        private int rangeMax;
        private int rangeStep;
        private int defaultBrightness;
        private int contrastMin;
        private int contrastMax;
        private int contrastStep;
        private int defaultContrast;
        private int sharpnessMin;
        private int sharpnessMax;
        private int sharpnessStep;
        private int defaultSharpness;
        /// <summary>
        /// Frame counts are reported as total minus base. Raising a base to the current total
        /// therefore restarts the visible count at zero.
        /// </summary>
        private int droppedFramesBase;
        private int notDroppedFramesBase;
        private int droppedFramesTotal;
        private int notDroppedFramesTotal;
        /// <summary>
        /// Unmanaged table of zoomFactorCount doubles. GetZoomFactorIndex searches it, and
        /// ReleaseAllResources passes it to Module1.aai.
        /// </summary>
        private unsafe double* zoomFactors;
        private int zoomFactorCount;
        private Guid formatGuid = Guid.Empty;
        private BinningFactor binningFactor;
        private DirectShowCameraSettings settings;

        /// <summary>
        /// Native filter pointers that Initialize resets to null.
        /// </summary>
        protected unsafe DsFilter* pAudioCaptureFilter;
        protected unsafe DsFilter* pCaptureFilter;
        protected unsafe DsFilter* pInfinitePinTeeFilter;
        protected unsafe DsFilter* pMuxFilter;
        protected unsafe AmGraphStreams* pAMGraphStreams;
        protected unsafe AmPushSource* pAMPushSource;
        protected unsafe DsFilter* pSGFilter;
        protected unsafe DsFilter* pColorConverter;
        protected unsafe DsFilter* pFileWriterFilter;
        protected string aviFileName;
        protected bool interleavedDevice;
        protected bool captureStarted;
        protected bool DVDevice;
        /// <summary>
        /// Initialize sets this to 75.
        /// </summary>
        protected int quality;
        #endregion

		#region GLOBAL
        public VideoCaptureGraph(Control container, RendererTypes rendererType, int id) : base(id)
        {
            // Stays false if Initialize throws, so the finally block disposes the base before the
            // exception propagates. On success nothing is released.
            bool initialized = false;
            try
            {
                // Reading container.Handle creates the window handle if it does not exist yet, and
                // it throws NullReferenceException when container is null.
                Initialize(container, container.Handle, true, rendererType);
                // Keeps this object reachable until Initialize has returned.
                GC.KeepAlive(this);
                initialized = true;
            }
            finally
            {
                if (!initialized)
                    base.Dispose(true);
            }
        }

        public VideoCaptureGraph(Control container, RendererTypes rendererType, int id, [MarshalAs(UnmanagedType.U1)] bool createRenderer)
            : base(id)
        {
            bool initialized = false;
            try
            {
                // createRenderer decides whether Initialize also builds a renderer.
                Initialize(container, container.Handle, createRenderer, rendererType);
                GC.KeepAlive(this);
                initialized = true;
            }
            finally
            {
                if (!initialized)
                    base.Dispose(true);
            }
        }
        public VideoCaptureGraph(IntPtr hwndApp, RendererTypes rendererType, int id)
            : base(id)
        {
            bool initialized = false;
            try
            {
                // No container is given, so itsContainer stays null until PrepareRendering stores
                // one.
                Initialize(null, hwndApp, true, rendererType);
                initialized = true;
            }
            finally
            {
                if (!initialized)
                    base.Dispose(true);
            }
        }
        private unsafe void Initialize(Control container, IntPtr hwndApp, [MarshalAs(UnmanagedType.U1)] bool autoRenderer, RendererTypes rendererType)
        {
            // Every native pointer and option is reset here so that a fresh graph starts from
            // known values.
            pAudioCaptureFilter = null;
            pCaptureFilter = null;
            pInfinitePinTeeFilter = null;
            pMuxFilter = null;
            pAMGraphStreams = null;
            pAMPushSource = null;
            itsContainer = container;
            syncGrabber = null;
            pSGFilter = null;
            pFileWriterFilter = null;
            interleavedDevice = true;
            captureStarted = false;
            aviFileName = null;
            compressorName = null;
            frameRate = 50.0;
            quality = 75;
            mjpegCompatible = false;
            settings = new DirectShowCameraSettings();
            usePixelClockMax = false;
            supportFrameRate = false;
            supportAoi = false;
            DVDevice = false;
            imageFormatUsed = false;
            aoiUsed = false;
            imageFormatId = 0;
            zoomFactors = null;
            zoomFactorCount = 0;
            isMjpgDevice = false;
            isIdsDevice = false;
            // The application window handle is kept as a native window pointer in the base field
            // theHWND.
            theHWND = (CaptureNative.NativeWindow*)hwndApp.ToPointer();
            // Failures here do not throw; they show only in buildError. The renderer is created
            // only when InitGraphBuilder returned a non-negative (success) code and autoRenderer
            // is true. In that case its result replaces the earlier code.
            int num = InitGraphBuilder();
            buildError = num;
            if (num >= 0 && autoRenderer)
            {
                buildError = CreateRenderer(hwndApp, rendererType, 1);
            }
        }

        private int SetVideoProcAmpValue(VideoProcAmpProperty property, int value)
        {
            // Passes flag value 2 on each write, the same value the Brightness setter uses.
            return SetVideoProcAmp(property, value, 2);
        }

        private int SetCameraControlValue(CameraControlProperty property, int value)
        {
            // Passes flag value 2 on each write, the same value the Exposition setter uses.
            return SetCameraControl(property, value, 2);
        }

        private int GetDefaultResult()
        {
            return 0;
        }

        private unsafe int GetZoomFactorIndex(double zoomFactor)
        {
            // The count is fetched only while the table pointer is still null.
            if (zoomFactors == null)
                GetZoomFactorCount(out zoomFactorCount);
            int count = zoomFactorCount;
            // Linear search with exact double equality. For a table {1.0, 2.0, 4.0}, the value 2.0
            // gives index 1, while 3.0 or 2.0000001 finds no match.
            for (int index = 0; index < count; index++)
            {
                if (zoomFactors[index] == zoomFactor)
                    return index;
            }
            // No match falls back to index 0, which cannot be told apart from a real match on the
            // first entry.
            return 0;
        }

        public virtual int SelectFrameRateMode(int mode)
        {
            float num;
            Size aOI;
            // The AOI size and rate reported by the three-argument overload are discarded.
            return this.SelectFrameRateMode(mode, out aOI, out num);
        }

		#region PUBLIC METHODS

        public int SetCallback(CallbackModes mode)
        {
            if (syncGrabber == null)
            {
                GC.KeepAlive(this);
                // 0x80004003 is E_POINTER, returned when no grabber is attached.
                return unchecked((int)0x80004003);
            }
            int result = syncGrabber.SetCallback(mode);
            GC.KeepAlive(this);
            return result;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public static bool WaitForGrabbersSynchronised()
        {
            // Blocks up to 2000 ms on every registered grabber handle in SyncGrabber's static
            // array, across all graph instances. Only result 0 gives true; a timeout (258) or any
            // error gives false.
            return SyncGrabber.WaitForGrabbersTimeout(2000U) == 0u;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public static bool AreGrabbersSynchronised()
        {
            // Polls once with a zero timeout. Like the blocking variant, it sets the stop event
            // and closes the handles when all are signalled.
            return SyncGrabber.WaitForGrabbers();
        }

        public void ClearSyncFilterResources()
        {
            if (syncGrabber != null)
            {
                // The callback is switched to None before Dispose, so the grabber's resources are
                // released only after callbacks are turned off.
                syncGrabber.SetCallback(CallbackModes.None);
                if (syncGrabber != null)
                    syncGrabber.Dispose();
                // Clearing the field makes later calls report no grabber (E_POINTER, -1 or false)
                // instead of reaching the disposed object.
                syncGrabber = null;
            }
        }

        public unsafe long GetStartTime()
        {
            if (syncGrabber == null)
            {
                return -1L;
            }
            // Start, end and sync times are 64-bit values at offsets 24, 32 and 40 of the native
            // frame block. The -1 result means only that no grabber exists.
            long result = *(long*)((byte*)syncGrabber.FrameBufferPtr + 24);
            GC.KeepAlive(this);
            return result;
        }

        public unsafe long GetEndTime()
        {
            if (syncGrabber == null)
            {
                return -1L;
            }
            long endTime = *(long*)((byte*)syncGrabber.FrameBufferPtr + 32);
            GC.KeepAlive(this);
            return endTime;
        }

        public unsafe long GetSyncTime()
        {
            if (syncGrabber == null)
            {
                return -1L;
            }
            long syncTime = *(long*)((byte*)syncGrabber.FrameBufferPtr + 40);
            GC.KeepAlive(this);
            return syncTime;
        }

        public void RequestLastImage(Bitmap lastImage)
        {
            // PrepareFrameBuffer flags the frame block and, on its first use, sizes it from
            // lastImage's width and height. A later bitmap of another size does not change that
            // allocation.
            this.syncGrabber.PrepareFrameBuffer(lastImage);
            GC.KeepAlive(this);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public bool GetLastImage(Bitmap lastImage)
        {
            if (this.syncGrabber == null)
            {
                GC.KeepAlive(this);
                return false;
            }
            // Vertical mirroring follows settings.UpDownMirror. The third argument is true here,
            // whereas GetCurrentImage passes false.
            bool lastImage2 = this.syncGrabber.getLastImage(lastImage, this.settings.UpDownMirror, true);
            GC.KeepAlive(this);

            return lastImage2;
        }

        public virtual int PrepareRendering(Control container)
        {
            // FitToContainer runs only when Render succeeds. The container is then stored even if
            // FitToContainer fails, and that failure code is returned.
            int num = Render();
            if (num >= 0)
            {
                num = FitToContainer(container);
                itsContainer = container;	
            }
            return num;
        }

        public override Bitmap GetCurrentImage()
        {
            // The base class image wins; the grabber is asked only when the base returns null.
            Bitmap bmp = base.GetCurrentImage();
            if (bmp != null)
            {
                return bmp;
            }
            if (syncGrabber != null)
            {

                // The fallback bitmap is 24 bits per pixel and AOI-sized. AOI_Size must therefore
                // hold a positive width and height, since the Bitmap constructor throws
                // ArgumentException for a zero size.
                bmp = new Bitmap(aoiSize.Width, aoiSize.Height, PixelFormat.Format24bppRgb);
                // A failed copy yields null rather than a blank bitmap.
                if (!syncGrabber.getLastImage(bmp, this.settings.UpDownMirror, false))
                    bmp = null;
            }
            GC.KeepAlive(this);
            return bmp;
        }

        public DirectShowCameraSettings CameraSettings
        {
            get { return settings; }
        }

        public void SetSettings(DirectShowCameraSettings cameraSettings)
        {
            // Each device write is gated by a capability flag of the current settings, read before
            // the CopyFrom at the end runs. Most writes are skipped when cameraSettings is null.
            if (settings.supportAutoExposure && cameraSettings != null)
            {
                ExposureAuto = cameraSettings.exposureAutoMode;
            }

            if (settings.supportExposure && cameraSettings != null)
            {
                Exposure = cameraSettings.exposure;
            }

            if (settings.supportHwGainAuto && cameraSettings != null)
            {
                // Copies the four hardware gain entries and factors into the stored settings only;
                // no device setter is called for them here.
                for (int i = 0; i < 4; i++)
                {
                    settings.HwGain[i] = cameraSettings.HwGain[i];
                    settings.HwGainFactor[i] = cameraSettings.HwGainFactor[i];
                }
            }

            // Gain auto, white balance, sharpness, brightness and contrast are applied even for a
            // null argument, by writing back the values already held in settings.
            if (settings.supportHwGainAuto || settings.supportVPA_GainAuto)
            {
                GainAutoMode = (cameraSettings != null) ? cameraSettings.gainAutoMode : settings.gainAutoMode;
            }

            if (settings.supportGainBoost && cameraSettings != null)
            {
                GainBoostEnabled = cameraSettings.gainBoostEnabled;
            }

            if (settings.supportWhiteBalanceAuto || settings.supportVPA_WhiteBalanceAuto)
            {
                WhiteBalanceMode = (cameraSettings != null) ? cameraSettings.whiteBalanceAutoMode : settings.whiteBalanceAutoMode;
            }

            // Flip support comes from the SupportFlipVertical and SupportFlipHorizontal
            // properties, not from settings flags.
            if (SupportFlipVertical && cameraSettings != null)
            {
                FlipVertical = cameraSettings.UpDownMirror;
            }

            if (SupportFlipHorizontal && cameraSettings != null)
            {
                FlipHorizontal = cameraSettings.LeftRightMirror;
            }

            if (settings.supportAutoFocus && cameraSettings != null)
            {
                AutoFocus = cameraSettings.AutoFocusEnabled;
            }
            if (settings.supportManualFocus && cameraSettings != null)
            {
                uEyeFocus = cameraSettings.uEyeFocus;
            }

            if (settings.supportAntiFlicker && cameraSettings != null)
            {
                AntiFlickerEnabled = cameraSettings.AntiFlickerEnabled;
            }

            if (settings.supportUeyeBacklightCompensation && cameraSettings != null)
            {
                UeyeBacklightCompensationEnabled = cameraSettings.UeyeBacklightCompensationEnabled;
            }

            if (settings.supportNoiseReduction && cameraSettings != null)
            {
                NoiseReductionEnabled = cameraSettings.NoiseReductionEnabled;
            }

            if (settings.support_uEyeZoom && cameraSettings != null)
            {
                ZoomFactor = cameraSettings.ZoomFactor;
            }


            if (settings.supportSharpness)
                Sharpness = (cameraSettings != null) ? cameraSettings.Sharpness : settings.Sharpness;

            if (settings.supportBrightness)
                Brightness = (cameraSettings != null) ? cameraSettings.Brightness : settings.Brightness;

            if (settings.supportContrast)
                Contrast = (cameraSettings != null) ? cameraSettings.Contrast : settings.Contrast;


            // Save and load both receive the caller's object before settings itself is updated.
            // Settings is overwritten only for a non-null argument.
            InternalSaveSettings(cameraSettings);
            InternalLoadSettings(cameraSettings);
            if (cameraSettings != null)
                settings.CopyFrom(cameraSettings);
            GC.KeepAlive(this);
        }

        public string DeviceName
        {
            get { return settings.deviceName; }
        }

        public bool IsDV
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return DVDevice;
            }
        }
        public bool IsIdsDevice
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return isIdsDevice;
            }
        }

        public unsafe bool IsMagewellDevice
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                // Queried from the capture filter on each read rather than cached in a field.
                bool result = VideoInputDevices.IsMagewellDevice(this.pCaptureFilter);
                GC.KeepAlive(this);
                return result;
            }
        }

        public bool IsMJPGDevice
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return isMjpgDevice;
            }
        }
        public BinningFactor BinningFactorValue
        {
            get
            {
                return binningFactor;
            }
            set
            {
                binningFactor = value;
            }
        }

        public bool SupportAOI
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return supportAoi;
            }
        }

        public bool SupportFrameRate
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return supportFrameRate;
            }
        }

        public bool SupportAutoExposure
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return settings.supportAutoExposure;
            }
        }


        public bool SupportExposure
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return settings.supportExposure;
            }
        }

        public bool SupportGainAuto
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return settings.supportHwGainAuto || settings.supportVPA_GainAuto;
            }
        }

        public bool SupportGainBoost
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return settings.supportGainBoost;
            }
        }

        public bool SupportWhiteBalanceAuto
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return settings.supportWhiteBalanceAuto || settings.supportVPA_WhiteBalanceAuto;
            }
        }

        public Size AOI_Size
        {
            get
            {
                return aoiSize;
            }
            set
            {
                aoiSize = value;
            }
        }

        public bool AOI_Used
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return aoiUsed;
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                aoiUsed = value;
            }
        }
        public bool ImageFormat_Used
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return imageFormatUsed;
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                imageFormatUsed = value;
            }
        }
        public int ImageFormatID
        {
            get
            {
                return imageFormatId;
            }
            set
            {
                imageFormatId = value;
            }
        }
        public bool UsePixelClockMax
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return usePixelClockMax;
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                usePixelClockMax = value;
            }
        }
        public double FrameRate
        {
            get
            {
                return frameRate;
            }
            set
            {
                frameRate = value;
            }
        }

        public string CompressorName
        {
            get
            {
                return compressorName;
            }
            set
            {
                compressorName = value;
            }
        }
        public int Quality
        {
            get
            {
                return quality;
            }
            set
            {
                quality = value;
            }

        }
        public bool MjpegCompatible
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return mjpegCompatible;
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                mjpegCompatible = value;
            }
        }
        public B264Parameters B264Params
        {
            get
            {
                return b264Params;
            }
            set
            {
                b264Params = value;
            }
        }

        public bool SupportAutoFocus
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return settings.supportAutoFocus;
            }
        }
        public bool SupportManualFocus
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return settings.supportManualFocus;
            }
        }

        public bool SupportZoom
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return settings.support_uEyeZoom;
            }
        }


        public bool SupportBrightness
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return settings.supportBrightness;
            }
        }

        public int GetBrightnessRange(out int brightnessMini, out int brightnessMaxi, out int brightnessStep)
        {
            // 0x80004005 is E_FAIL; when it is returned, all three outputs stay 0.
            int hr = unchecked((int)0x80004005);
            brightnessMini = 0;
            brightnessMaxi = 0;
            brightnessStep = 0;
            if (settings.supportBrightness)
            {
                brightnessMini = rangeMin;
                brightnessMaxi = rangeMax;
                brightnessStep = rangeStep;
                hr = ResultCode.S_OK;
            }
            return hr;
        }

        public int Brightness
        {
            set
            {
                // Write-only. When brightness is unsupported the value is silently dropped;
                // otherwise settings.Brightness is updated whatever the device call returns.
                if (settings.supportBrightness)
                {
                    SetVideoProcAmp(VideoProcAmpProperty.Brightness, value, 2);
                    settings.Brightness = value;
                }
            }
        }

        public int DefaultBrightness
        {
            get
            {
                return defaultBrightness;
            }
        }

        public bool SupportContrast
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return settings.supportContrast;
            }
        }

        public double DefaultContrast
        {
            get
            {
                // Returns the int field defaultContrast widened to double.
                return defaultContrast;
            }
        }

        public bool SupportSharpness
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return settings.supportSharpness;
            }
        }

        public int DefaultSharpness
        {
            get
            {
                return defaultSharpness;
            }
        }

        public bool SupportBacklightCompensation
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return settings.supportUeyeBacklightCompensation;
            }
        }

        public bool SupportWideDynamicRange
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return settings.supportWideDynamicRange;
            }
        }
        public bool WideDynamicRangeEnabled
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                // The getter returns false in every case and the setter ignores its value,
                // whatever SupportWideDynamicRange reports.
                return false;
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
            }
        }

        public bool SupportNoiseReduction
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return settings.supportNoiseReduction;
            }
        }

        public bool SupportAntiFlicker
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return settings.supportAntiFlicker;
            }
        }
        public bool SupportExpositionAuto
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return settings.supportExpositionAuto;
            }
        }

        public bool SupportExpositionManual
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return settings.supportExpositionManual;
            }
        }
        public int GetExpositionRange(out int expoMini, out int expoMaxi, out int expoStep)
        {
            int hr = unchecked((int)0x80004005);
            expoMini = 0;
            expoMaxi = 0;
            expoStep = 0;
            // Gated by supportExpositionManual, not supportExpositionAuto. When unsupported, the
            // method returns E_FAIL with zero outputs.
            if (settings.supportExpositionManual)
            {
                expoMini = rangeMin;
                expoMaxi = rangeMax;
                expoStep = rangeStep;
                hr = ResultCode.S_OK;
            }
            return hr;
        }
        public int Exposition
        {
            set
            {
                // Like Brightness: dropped when unsupported, otherwise written as
                // CameraControlProperty.Exposure and stored in settings.Exposition regardless of
                // the device result.
                if (settings.supportExpositionManual)
                {
                    SetCameraControl(CameraControlProperty.Exposure, value, 2);
                    settings.Exposition = value;
                }
            }
        }

        public int DroppedFramesCount
        {
            get
            {
                // Example: droppedFramesTotal 120 and droppedFramesBase 100 report 20.
                return droppedFramesTotal - droppedFramesBase;
            }
        }

        public int NotDroppedFramesCount
        {
            get
            {
                return notDroppedFramesTotal - notDroppedFramesBase;
            }
        }
		#endregion

		#region PROTECTED METHODS
        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // Explicit disposal frees the zoom table and the graph resources. The disposing-false
            // path releases only the graph resources.
            if (disposing)
            {
                try
                {
                    ReleaseAllResources();
                }
                finally
                {
                    // In both branches the base disposal sits in finally, so it runs even when
                    // releasing this class's resources throws.
                    base.Dispose(true);
                }
            }
            else
            {
                try
                {
                    ReleaseGraphResources();
                }
                finally
                {
                    base.Dispose(false);
                }
            }
        }
        #endregion

        #endregion

        #region PRIVATE
        private unsafe void ReleaseAllResources()
        {
            // The zoom table pointer is handed to Module1.aai before the graph resources are
            // released.
            double* zoomFactorTable = zoomFactors;
            if (zoomFactorTable != null)
                Module1.aai((void*)zoomFactorTable);
            ReleaseGraphResources();
        }
        #endregion
    }
}
