using System;
using System.Linq;
using System.Collections.Generic;
using System.Drawing;
using BioGenICam;
using DraleTix;
namespace Ralralin
{
	/// <summary>
	/// Abstract base that every camera family derives from. Members marked abstract must be
	/// implemented; virtual members return fixed placeholders (true, 0, null or an empty struct)
	/// until a derived class overrides them.
	/// </summary>
	public abstract partial class GenICamera : IDisposable
    {
        /// <summary>
        /// Reference version for comparing a camera's feature-naming level; SFNC_2_orGT_Used
        /// reports whether a camera is at this level or higher.
        /// </summary>
        public static readonly System.Version SFNC_2_0_0 = new System.Version("2.0.0"); // cf. https://fr.wikipedia.org/wiki/Standard_Features_Naming_Convention

        /// <summary>
        /// Shared text for features a derived camera does not provide, so every family reports them
        /// the same way.
        /// </summary>
        protected const string NotImplemented = "Not Implemented";

        protected CameraSettings cameraSettings;
        protected CameraModels cameraModel;

        protected GenICamPanel displayControl; // ecran d'affichage

        protected Bitmap lastCameraBitmap;
        protected int videoIdx;

		protected bool blobsFinderEnabled;
		protected int blobsFinderThreshold;
		protected UInt32 blobFinderSizeMini;
		protected UInt32 blobFinderSizeMaxi;
		protected int blobsCount;

		protected bool blobsFinderThresholdAuto;
		/// <summary>
		/// State for the automatic threshold: images to skip at start, images accumulated so far,
		/// and the running sum of their thresholds. The averaged result is presumably reported
		/// through EndThresholdAuto.
		/// </summary>
		protected int thresholdAutoInitialImCount = 0;
		protected int thresholdAutoImCount = 0;
		protected int thresholdsum = 0;

		///////////////////////////////////////////////////////////////////////

		protected bool allowedToDisplay;

		///////////////////////////////////////////////////////////////////////

		// variables additionnelles

		protected List<IntPtr> imagList = null;

		/// <summary>
		/// Holds one size per compressed image in imagList, so the two lists must grow and shrink
		/// together, index for index, for the AVI writer to pair each buffer with its length.
		/// </summary>
		protected List<int> compImagSizes = null; // list used only in case on Aspera compressors and RpR mode off, needed for aviwriter

		/// <summary>
		/// Target image count for a recording; capturedImCount and lostImCount are counted against
		/// it.
		/// </summary>
		protected int CountOfImToCapture;
		protected int capturedImCount;
		protected int lostImCount;

		protected RTCompressor rtCompressor;

		protected string aviFileName = null;
		protected string aviAuthorName = "";
		protected BayerCompressors aviBayerCompressorType = BayerCompressors.None;
		protected string aviCompressorName = null;
		protected int compressionQuality = 0;

		protected AviFileWriter aviWriter = null;

		protected DateTime startTime;

		protected DateTime refTime;

		///////////////////////////////////////////////////////////////////////

		// external trigger parameters and methods

		// trigger in

		protected TriggerSources triggerInSource;
		protected TriggerActivations triggerInPolarity;

		// trigger out

		protected int triggerOutLine;
		protected int triggerOutPolarity;

		// trigger in

		protected bool triggerInOn;

		///////////////////////////// trigger out

		protected bool triggerOutOn;

		///////////////////////////////////////////////////////////////////////

		// for logging purpose

		protected IntPtr compressedEmptyImag = IntPtr.Zero;
		/// <summary>
		/// Byte length of compressedEmptyImag; only meaningful while that pointer is not
		/// IntPtr.Zero.
		/// </summary>
		protected int compEmptyImagSize;

		/// <summary>
		/// Backing fields for the reference-time bookkeeping. The public RefTimeValid, RefImagID
		/// and StartImagID accessors shown here do not read or write them.
		/// </summary>
		private bool refTimeValid;
		private long refImagID;
		private long startImagID;


		///////////////////////////////////////////////////////////////////////

		public virtual void Dispose()
		{
		}

		/// <summary>
		/// Releases the camera; CloseAndCreateAgain does the same and then opens it again.
		/// </summary>
		public abstract void Close();

		public abstract void CloseAndCreateAgain();

		public abstract bool CameraOpened {get;}

		public abstract bool CaptureInProgress {get;}

		/// <summary>
		/// Provides the count of bytes corresponding to one pixel for the current Pixel Format
		/// </summary>
		public abstract int BytesPerPixel
		{
			get;
		}

		/// <summary>
		/// Color mode : Monochrome/RGB/Bayer
		/// Raw data or RGB data as acquired from sensor 
		/// </summary>
		public abstract GenICameraColorMode ColorMode 
		{
			get;
			set;
		}

		/// <summary>
		/// Selects raw sensor data versus converted data; GenICamPixelFormat depends on both this
		/// and ColorMode, so changing either one changes BytesPerPixel.
		/// </summary>
		protected abstract bool SensorRawDataUsed 
		{
			get;
			set;
		}

		/// <summary>
		/// Provide the PixelFormat of acquired images according to the current ColorMode and SensorRawDataUsed
		/// </summary>
		public abstract PixelFormatGenICam GenICamPixelFormat 
		{
			get;
		}


		/// <summary>
		/// count of horizontal pixels in the current frame, aka the AreaOfInterest (AOI)
		/// </summary>
		public abstract int Width 
		{
			get;
			set;
		}

		/// <summary>
		/// count of vertical pixels in the current frame, aka the AreaOfInterest (AOI)
		/// </summary>
		public abstract int Height 
		{
			get;
			set;
		}

		/// <summary>
		/// True if Width and Height can be modified to arbitrary values
		/// </summary>
		public abstract bool AoiAvailable 
		{
			get;
		}

		/// <summary>
		/// True if the width, aka Width, can be modified independently from the height, aka Height
		/// </summary>
		public abstract bool AoiIndividualized 
		{
			get;
			set;
		}

		/// <summary>
		/// position of the upper lefe corner and size of the AreaOfInterest
		/// </summary>
		public abstract System.Drawing.Rectangle AOI 
		{
			get;
			set;
		}

		/// <summary>
		/// maximal possible width of the image depending of the sensor
		/// </summary>
		public abstract int WidthMax 
		{
			get;
		}

		/// <summary>
		/// maximal possible height of the image depending of the sensor
		/// </summary>
		public abstract int HeightMax 
		{
			get;
		}


		/// <summary>
		/// Write-only: the image format is applied to the camera but cannot be read back through
		/// this member.
		/// </summary>
		public abstract Ralralin.Application_classes.ImageFormatG ImageFormat
		{
			set;
		}


		/// <summary>
		/// is the requiered resulting framerate during continuous grabbing in Hz
		/// </summary>
		public abstract float FrameRate
		{
			// Requested rate in Hz. The rate actually delivered is given by ResultingFrameRate and
			// may be lower, up to FrameRateMax for the current AOI.
			get ;
			set ; 
		}


		/// <summary>
		/// is the maximal framerate for the current AOI
		/// </summary>
		public abstract float FrameRateMax
		{
			get;
		}


		/// <summary>
		/// true if auto mode in exposure is availalble
		/// </summary>
		public abstract bool ExposureAutoAvailable 
		{
			get;
		}

		/// <summary>
		/// true if exposure is in auto mode
		/// </summary>
		public abstract bool ExposureAuto 
		{
			get ;
			set ; 
		}

		/// <summary>
		/// true if manual exposure can be controled
		/// </summary>
		public abstract bool ExposureAvailable 
		{
			get ;
		}

		/// <summary>
		/// Manual exposure time in milliseconds (ms)
		/// </summary>
		public abstract float Exposure 
		{
			// In milliseconds, unlike the step given by GetExposureRange, which is in
			// microseconds.
			get ;
			set ; 
		}

		/// <summary>
		/// Upper exposure limit. Since the exposure has to fit within one frame period, this
		/// presumably depends on the current frame rate.
		/// </summary>
		public abstract float ExposureMax
		{
			get;
		}


		/// <summary>
		/// current gain mode
		/// </summary>
		public abstract GainAutoModes GainAutoMode
		{
			get ;
			set ; 
		}


		/// <summary>
		/// current white balance mode
		/// </summary>
		public abstract WhiteBalanceModes WhiteBalanceMode
		{
			get;
			set ; 
		}

		/// <summary>
		/// Raised with the spots found in an image while the blob finder is enabled.
		/// </summary>
		public abstract event EventHandler<TargetsEventArgs> TargetsCaptured;

		/// <summary>
		/// Raised once the automatic threshold estimate is complete.
		/// </summary>
		public abstract event EventHandler<ThresholdAutoEventArgs> EndThresholdAuto;

		/// <summary>
		/// Raised when the requested count of images has been captured.
		/// </summary>
		public abstract event EventHandler<ImagesCaptureEventArgs> EndOfImagesCapture;

		/// <summary>
		/// Raised after the AVI file has been written, or after writing has stopped.
		/// </summary>
		public abstract event EventHandler<AviWritingEventArgs> AviWritingEnded;

		///////////////////////////////////////////////////////////////////////


        /// <summary>
        /// use to add a title to text error
        /// </summary>
        protected abstract string CameraExeptTitle { get; }

		public abstract void StartLiveCapture();

		/// <summary>
		/// waitStopped chooses whether the call blocks until capture has actually stopped; without
		/// waiting, poll CaptureIsStopped.
		/// </summary>
		public abstract void StopCapture(bool waitStopped);

		public abstract bool CaptureIsStopped {get;}


		////////////////////////////////// camera capture Into An Avi file

		// asynchronous (non blocking) methods

		public abstract int PrepareRecordingAvi(int nbImToCapture,
											    BayerCompressors rtCompressor,
												string fileName, 
											    BayerCompressors compressor, 
											    string compressorName);

		/// <summary>
		/// Overload that takes the compressor choices from delegates instead of fixed values.
		/// </summary>
		public abstract int PrepareRecordingAvi(int nbImToCapture,
											    CompressorTypeProviderDlg rtCompressorTypeProvider,
											    string fileName, 
											    CompressorNameProviderDlg compressorNameProvidor);

		/// <summary>
		/// Prepares and starts a recording in a single call.
		/// </summary>
		public abstract void StartRecordingAvi(int nbImToCapture, 
											   BayerCompressors rtCompressor,
											   string fileName, 
											   BayerCompressors compressor, 
											   string compressorName);

		public abstract void StartRecording();
		
		public abstract void StopRecording();

		/// <summary>
		/// Returns whether the recording was cancelled; WriteToAviFileCancelled reports the same
		/// state afterwards.
		/// </summary>
		public abstract bool CancelRecording();

		/// <summary>
		/// Get Camera parameters as a CameraSettings object
		/// if not redefined make this method abstract
		/// </summary>
		/// <returns></returns>
		public virtual CameraSettings GetCameraSettings()
		{
			return null;
		}

		/// <summary>
		/// Apply Camera settings passed in cameraSettings parameter.
		/// if not redefined make this method abstract
		/// </summary>
		/// <param name="cameraSettings"></param>
		/// <returns>true if succeed, false otherwise</returns>
		public virtual bool UpdateSettingsTo(CameraSettings cameraSettings)
		{
			return true;
		}

		public virtual void ApplySettings(CameraSettings cameraSettings)
		{
		}

		/// <summary>
		/// Provides all the camera settings. null if failed.
		/// </summary>
		public virtual CameraSettings CameraSettings
		{
			get
			{
				return null;
			}
		}

		public virtual CameraInfo CameraInformation
		{
			get
			{
				return null;
			}
		}


		public virtual bool SFNC_2_orGT_Used
		{
			get
			{
				return true;
			}
		}

		/// <summary>
		/// display control
		/// </summary>
		public virtual GenICamPanel DisplayControl
		{
			get
			{
				return null;
			}
			set
			{
			}
		}

		public virtual bool AllowedToDisplay
		{
			get
			{
				return true;
			}
			set
			{
			}
		}

		public virtual int VideoIndex
		{
			get
			{
				return 0;
			}
			set
			{
			}
		}

		public virtual Bitmap CameraBitmap
		{
			get
			{
				return null;
			}
		}

		public virtual CameraModels Model
		{
			get
			{
				// Default is the enum value 0, which may not match any declared model.
				return 0;
			}
		}

		public virtual int CapturedImCount
		{
			get
			{
				return 0;
			}
		}

		public virtual int BuffersCount
		{
			get
			{
				return 0;
			}
		}

		public virtual DateTime StartTime
		{
			get
			{
				// Default DateTime is DateTime.MinValue, which callers can read as "no time
				// recorded".
				return new DateTime();
			}
		}

		public virtual DateTime RefTime
		{
			get
			{
				return new DateTime();
			}
		}

		public virtual bool RefTimeValid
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
		/// Not virtual, so derived classes cannot override it; it always returns 0 and ignores any
		/// assignment.
		/// </summary>
		public long RefImagID
		{
			get
			{
				return 0;
			}
			set
			{
			}
		}

		/// <summary>
		/// Not virtual like RefImagID: it always reads 0 and discards assigned values.
		/// </summary>
		public long StartImagID
		{
			get
			{
				return 0;
			}
			set
			{
			}
		}

		public virtual string AviAuthorName  
		{
			get
			{
				return null;
			}
			set
			{
			}
		}

		public virtual bool WriteToAviFileCancelled
		{
			get
			{
				return true;
			}
		}

		public virtual int CompressionQuality
		{
			get
			{
				return 0;
			}
			set
			{
			}
		}

		public virtual UInt32 TimeOut
		{
			get 
			{
				return 0;
			}
			set
			{
			}
		}

		/// <summary>
		/// True if and only if the camera is capable of acquiring both color and monochrome images
		/// </summary>
		public virtual bool Monochrome
		{
			get 
			{
				return true;
			}
		}

		public virtual bool BlackAndWhiteAllowed
		{
			get 
			{
				return true;
			}
		}

		public virtual bool BlackAndWhite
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
		/// True if and only if the image can be mirrored from left to right
		/// </summary>
		public virtual bool LeftRightMirrorAvailable
		{
			get 
			{
				return true;
			}
		}

		/// <summary>
		/// state of mirorring from left to right. Or true if and only if the image is mirrored to left to right
		/// </summary>
		public virtual bool LeftRightMirror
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
		/// True if and only if the image can be mirrored from up to down
		/// </summary>
		public virtual bool UpDownMirrorAvailable
		{
			get 
			{
				return true;
			}
		}

		/// <summary>
		/// state of mirorring up and down. Or true if and only if the image is mirrored up and down
		/// </summary>
		public virtual bool UpDownMirror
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
		/// True if the camera image can be binned
		/// </summary>
		public virtual bool BinningAvailable
		{
			get 
			{
				return true;
			}
		}

		/// <summary>
		/// Binning factor
		/// </summary>
		public virtual BinningFactor Binning
		{
			get 
			{
				return default(BinningFactor);
			}
			set
			{
			}
		}
		
		/// <summary>
		/// frame rate in Hz
		/// </summary>
		public virtual int RefreshFrameRate
		{
			get
			{
				return 0;
			}
			set
			{
			}
		}

		public virtual bool FrameRateEnable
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
		/// provides the actual frame rate dictated by the camera
		/// </summary>
		public virtual float ResultingFrameRate
		{
			get 
			{
				return 0;
			}
		}

		/// <summary>
		/// Provides the min and max of the exposure in ms and the resolution in µs
		/// </summary>
		/// <param name="exposureMini"></param>
		/// <param name="exposureMaxi"></param>
		/// <param name="exposureStep"></param>
		public virtual void GetExposureRange(out double exposureMini, out double exposureMaxi, out double exposureStep)
		{
			// Units are milliseconds for the minimum and maximum and microseconds for the step, so
			// convert before stepping through the range.
			exposureMini = 0;
			exposureMaxi = 0;
			exposureStep = 0;
		}

		/// <summary>
		/// True if Gain can be automatically controled. If False the method SetGain_Trackbar_Update cannot be called
		/// </summary>
		public virtual bool GainAutoAvailable 
		{
			get 
			{
				return true;
			}
		}

		/// <summary>
		/// True if the gain can be boosted
		/// </summary>
		public virtual bool GainBoostAvailable
		{
			get 
			{
				return true;
			}
		}

		/// <summary>
		/// True if the can is boosted. False if not of if not boosetable
		/// </summary>
		public virtual bool GainBoostEnabled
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
		/// True if the camera can modify the colour balance gains
		/// </summary>
		public virtual bool WhiteBalanceAvailable 
		{
			get 
			{
				return true;
			}
		}

		/// <summary>
		/// True if once mode is available one shot
		/// </summary>
		public virtual bool WhiteBalanceModeOnceAvailable 
		{
			get 
			{
				return true;
			}
		}

		/// <summary>
		/// True if continuous adjustment is available
		/// </summary>
		public virtual bool WhiteBalanceModeContinousAvailable 
		{
			get 
			{
				return true;
			}
		}

		/// <summary>
		/// methods to adjust the colour balance
		/// </summary>
		public virtual List<WhiteBalanceMethod> WhiteBalanceMethods
		{
			get
			{
				return null;
			}
		}

		/// <summary>
		/// current method used to compute the colour balance
		/// </summary>
		public virtual WhiteBalanceMethod WhiteBalanceMethod
		{
			get
			{
				return null;
			}
			set
			{
			}
		}

		/// <summary>
		/// True if autofocus is supported
		/// </summary>
		public virtual bool AutoFocusAvailable 
		{
			get 
			{
				return true;
			}
		}

		/// <summary>
		/// Change the focal to autofocus mode
		/// </summary>
		public virtual bool AutoFocus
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
		/// True if manual focus is supported
		/// </summary>
		public virtual bool ManualFocusAvailable
		{
			get 
			{
				return true;
			}
		}

		/// <summary>
		/// Provides the focus range
		/// </summary>
		/// <param name="focusMini"></param>
		/// <param name="focusMaxi"></param>
		/// <param name="focusStep"></param>
		public virtual void GetFocusRange(out int focusMini, out int focusMaxi, out int focusStep)
		{
			focusMini = 0;
			focusMaxi = 0;
			focusStep = 0;
		}

		/// <summary>
		/// Focus command
		/// </summary>
		public virtual int Focus
		{
			get 
			{
				return 0;
			}
			set
			{
			}
		}

		/// <summary>
		/// True if zoom can be controled
		/// </summary>
		public virtual bool ZoomAvailable
		{
			get 
			{
				return true;
			}

		}

		/// <summary>
		/// Provides the zoom range
		/// </summary>
		/// <param name="zoomMini"></param>
		/// <param name="zoomMaxi"></param>
		/// <param name="zoomStep"></param>
		public virtual void GetZoomRange(out int zoomMini, out int zoomMaxi, out int zoomStep)
		{
			zoomMini = 0;
			zoomMaxi = 0;
			zoomStep = 0;
		}

		/// <summary>
		/// Zoom Command
		/// </summary>
		public virtual int Zoom
		{
			get 
			{
				return 0;
			}
			set
			{
			}
		}

		/// <summary>
		/// True if the contrast can be controled
		/// </summary>
		public virtual bool ContrastAvailable 
		{
			get 
			{
				return true;
			}
		}

		/// <summary>
		/// Provides the contrast range
		/// </summary>
		/// <param name="contrastMini"></param>
		/// <param name="contrastMaxi"></param>
		/// <param name="contrastStep"></param>
		public virtual void GetContrastRange(out double contrastMini, out double contrastMaxi, out double contrastStep)
		{
			contrastMini = 0;
			contrastMaxi = 0;
			contrastStep = 0;
		}

		/// <summary>
		/// contrast command
		/// </summary>
		public virtual double Contrast
		{
			get 
			{
				return 0;
			}
			set
			{
			}
		}

		/// <summary>
		/// True if the sharpness can be controled
		/// </summary>
		public virtual bool SharpnessAvailable 
		{
			get 
			{
				return true;
			}
		}

		/// <summary>
		/// Provides the sharpness range
		/// </summary>
		/// <param name="sharpnessMini"></param>
		/// <param name="sharpnessMaxi"></param>
		/// <param name="sharpnessStep"></param>
		public virtual void GetSharpnessRange(out int sharpnessMini, out int sharpnessMaxi, out int sharpnessStep)
		{
			sharpnessMini = 0;
			sharpnessMaxi = 0;
			sharpnessStep = 0;
		}

		/// <summary>
		/// Sharpness command
		/// </summary>
		public virtual int Sharpness
		{
			get 
			{
				return 0;
			}
			set
			{
			}
		}

		/// <summary>
		/// True if the anti flicker option is available
		/// </summary>
		public virtual bool AntiFlickerAvailable 
		{
			get 
			{
				return true;
			}
		}

		/// <summary>
		/// Enable/disable the anti-flicker option
		/// </summary>
		public virtual bool AntiFlicker 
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
		/// Select the frequency of the light source 
		/// </summary>
		public virtual AntiFlickerModes AntiFlickerMode
		{
			get 
			{
				return default(AntiFlickerModes);
			}
			set
			{
			}
		}

		/// <summary>
		/// true if the light source is too strong and has to be compensated
		/// </summary>
		public virtual bool BacklightCompensationAvailable 
		{
			get 
			{
				return true;
			}
		}

		/// <summary>
		/// Enable/disable the backlight compensation
		/// </summary>
		public virtual bool BacklightCompensation 
		{
			get 
			{
				return true;
			}
			set
			{
			}
		}

		public virtual bool WideDynamicRangeAvailable 
		{
			get 
			{
				return true;
			}
		}

		public virtual bool WideDynamicRange 
		{
			get 
			{
				return true;
			}
			set
			{
			}
		}

		public virtual bool NoiseReductionAvailable
		{
			get 
			{
				return true;
			}
		}

		public virtual bool NoiseReduction 
		{
			get 
			{
				return true;
			}
			set
			{
			}
		}

		public virtual bool TriggerInOn
		{
			get
			{
				return true;
			}
			set
			{
			}
		}

		public virtual TriggerSources TriggerInSource
		{
			get
			{
				return default(TriggerSources);
			}
			set
			{
			}
		}

		public virtual TriggerActivations TriggerInActivation
		{
			get
			{
				return default(TriggerActivations);
			}
			set
			{
			}
		}

		public virtual bool TriggerOutOn
		{
			get
			{
				return true;
			}
			set
			{
			}
		}

		public virtual int TriggerOutLine
		{
			get
			{
				return 0;
			}
			set
			{
			}
		}

		public virtual int TriggerOutPolarity
		{
			get
			{
				return 0;
			}
			set
			{
			}
		}

		public virtual bool UseExternTrigger4Live
		{
			get
			{
				return true;
			}
			set
			{
			}
		}

		public virtual bool BlobsFinderEnabled
		{
			get
			{
				return blobsFinderEnabled;
			}
			set
			{
				blobsFinderEnabled = value;
			}
		}

		public virtual int BlobFinderThreshold
		{
			get
			{
				return blobsFinderThreshold;
			}
			set
			{
				blobsFinderThreshold = value;
			}
		}

		public virtual bool BlobFinderThresholdAuto
		{
			get
			{
				return blobsFinderThresholdAuto;
			}
			set
			{
				blobsFinderThresholdAuto = value;
			}
		}

		public virtual UInt32 BlobFinderSizeMini
		{
			get
			{
				return blobFinderSizeMini;
			}
			set
			{
				blobFinderSizeMini = value;
			}
		}

		public virtual UInt32 BlobFinderSizeMaxi
		{
			get
			{
				return blobFinderSizeMaxi;
			}
			set
			{
				blobFinderSizeMaxi = value;
			}
		}

		public virtual int BlobsCount
		{
			get
			{
				return blobsCount;
			}
			set
			{
				blobsCount = value;
			}
		}
		
		public virtual int BlobsMagnification 
		{
			get
			{
				return BlobsFinderClr.BlobsMagnification;
			}
		}


        /// <summary>
        /// Not virtual and always null, so CameraExeptTitle is the only per-camera text that
        /// reaches error messages.
        /// </summary>
        protected string CameraExeptTxt
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// Not virtual: an exception passed here is written to the program log under
        /// CameraExeptTitle.
        /// </summary>
        protected void ShowException(Exception excep)
        {
            NLog.LogManager.GetCurrentClassLogger().Error(excep, CameraExeptTitle);
        }

		public virtual unvell.D2DLib.D2DRect GetVideoRectangleInPanel()
		{
			return new unvell.D2DLib.D2DRect();
		}

		public virtual float VideoToPanelScale
		{
			get
			{
				return 0;
			}
		}

		public virtual Point VideoToPanel(int x, int y)
		{
			return new Point();
		}

		/// <summary>
		/// Not virtual and does nothing; derived classes cannot change its behaviour.
		/// </summary>
		public void SetGenICamPreferedSize()
		{
		}

		/// <summary>
		/// Sizes the AOI and places it within the sensor according to position, which defaults to
		/// centred.
		/// </summary>
		public virtual void AOI_Set(Size size, AOI_Positions position = AOI_Positions.Center)
		{
		}

		/// <summary>
		/// Computes the rectangle that AOI_Set would use for the same size and position, without
		/// applying it.
		/// </summary>
		public virtual Rectangle AOI_Get(Size size, AOI_Positions position = AOI_Positions.Center)
		{
			return new Rectangle();
		}

		public virtual Rectangle AOI_GetMax()
		{
			return new Rectangle();
		}

		public virtual Rectangle AOI_GetDefault()
		{
			return new Rectangle();
		}

		public virtual void AOI_SetToMax()
		{
		}



		protected virtual void SelectDTCompressor(BayerCompressors compressorType, string compressorName)
		{
		}

		protected virtual void MakeRTCompressor(BayerCompressors rtCompressorType, int width, int height, PixelFormatGenICam pixelFormat)
		{
			rtCompressor?.Dispose();
			switch (rtCompressorType)
			{
				case BayerCompressors.Bic0: rtCompressor = new RTCompressorBic0(width, height, pixelFormat); break;
				case BayerCompressors.Bic1: rtCompressor = new RTCompressorBic1(width, height, pixelFormat); break;
				case BayerCompressors.Bic2: rtCompressor = new RTCompressorBic2(width, height, pixelFormat); break;
				case BayerCompressors.Bic3: rtCompressor = new RTCompressorBic3(width, height, pixelFormat); break;
				default: rtCompressor = null; break;
			}
		}


		/// <summary>
		/// Not virtual and empty, so compressedEmptyImag stays at IntPtr.Zero unless a derived
		/// class assigns it directly.
		/// </summary>
		protected void BuildCompressedEmptyBitmap()
		{
		}


		/// <summary>
		/// Stores one compressed image. Any override must add to imagList and compImagSizes
		/// together to keep the two lists aligned.
		/// </summary>
		protected virtual void AddCompressedImage(IntPtr compressedImag, 
												   int compImagSize)
		{
			imagList.Add(compressedImag);
			compImagSizes.Add(compImagSize);
		}

		/// <summary>
		/// Not virtual: releases the recorded buffers in imagList.
		/// </summary>
		protected void FreeRecordedImageBuffers()
		{
			if (imagList == null)
				return;
			foreach (IntPtr imag in imagList)
				System.Runtime.InteropServices.Marshal.FreeHGlobal(imag);
			imagList.Clear();
			compImagSizes?.Clear();
		}

		/// <summary>
		/// onlyCaptureBuffers limits the release to capture buffers and leaves the other buffers in
		/// place.
		/// </summary>
		public virtual void FreeBuffers(bool onlyCaptureBuffers)
		{
		}

		/// <summary>
		/// Releases the buffers from index fromIdx onward, for example after a recording ends
		/// before all the prepared buffers were used.
		/// </summary>
		public virtual void RemoveUnusedBuffers(int fromIdx)
		{
		}

		public virtual bool PrepareToGrabContinuousAdjust(int nbImToCapture, BayerCompressors rtCompressorType)
		{
			return true;
		}

		/// <summary>
		/// Static helpers that size a capture by camera model; ComputeMaxAOIheight returns the
		/// tallest AOI for the given width and frame rate. The base versions all return 0.
		/// </summary>
		static public int ComputeMaxAOIheight(CameraModels cameraModel, float frameRate, int aoiWidth)
		{
			return 0;
		}

		/// <summary>
		/// The instance overload uses this camera's own model; the static overload takes the model
		/// as an argument.
		/// </summary>
		public virtual int ComputeMaxExposure(float frameRate)
		{
			return 0;
		}

		static public int ComputeMaxExposure(CameraModels cameraModel, float frameRate)
		{
			return 0;
		}

		static public float ComputeMaxFrameRate(CameraModels cameraModel, Size AOI)
		{
			return 0;
		}

		////
	}
}
