using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using BioGenICam;

namespace Ralralin
{
	/// <summary>
	/// The members the camera manager drives: sensor and trigger set-up, and the recording of the
	/// captured frames into an AVI file.
	/// </summary>
	public abstract partial class GenICamera
	{
		protected CameraDevice cameraDevice;
		protected bool recording;
		protected bool aviWritingPending;
		private System.Threading.Thread fileSavingThread;
		protected bool freeRunning = true;
		protected TriggerSelector triggerSelector = TriggerSelector.FrameStart;
		protected SensorShutterModes sensorShutterMode = SensorShutterModes.Global;
		protected int aviWritingResult = -1;
		private AviWriterDevice writerDeviceInfo;

		protected GenICamera(CameraDevice cameraDevice)
		{
			this.cameraDevice = cameraDevice;
			writerDeviceInfo = new AviWriterDevice(this);
		}

		/// <summary>
		/// Applies the settings to the camera.
		/// </summary>
		public static void UpdateSettings(CameraSettings cameraSettings, GenICamera camera)
		{
			camera.UpdateSettingsTo(cameraSettings);
		}

		/// <summary>
		/// The device the camera grabs from.
		/// </summary>
		public CameraDevice BUDevice => cameraDevice;

		/// <summary>
		/// The AVI file the camera records into.
		/// </summary>
		public AviWriterDevice WriterDeviceInfo => writerDeviceInfo;

		/// <summary>
		/// True from the start of a recording until its AVI file is written.
		/// </summary>
		public bool Recording => aviWritingPending;

		/// <summary>
		/// True when the camera takes its frames at its own frame rate, false when a trigger starts them.
		/// </summary>
		public virtual bool FreeRunning
		{
			get { return freeRunning; }
			set { freeRunning = value; }
		}

		/// <summary>
		/// The sensor size the configuration of the camera starts from.
		/// </summary>
		public GenICamParams Params { get; } = new GenICamParams();

		/// <summary>
		/// The size of the area of interest, or null when the camera has none.
		/// </summary>
		public Size? AoiSize => AoiAvailable ? AOI.Size : (Size?)null;

		public GenICamParameter<bool> FrameBurstStart { get; } = new GenICamParameter<bool>();
		public GenICamParameter<string> FrameBurstStartSource { get; } = new GenICamParameter<string>();
		public GenICamParameter<float> LineDebouncerTimeAbs { get; } = new GenICamParameter<float>();

		public virtual SensorShutterModes SensorShutterMode
		{
			get { return sensorShutterMode; }
			set { sensorShutterMode = value; }
		}

		// image processing and strobe settings of the camera
		public bool StrobeEnable { get; set; }
		public StrobeModes StrobeMode { get; set; }
		/// <summary>ms</summary>
		public double StrobeDuration { get; set; }
		/// <summary>ms</summary>
		public double StrobeDelay { get; set; }
		public GenICamStrobeTime StrobeTime { get; set; }
		public double UserDefinedWhiteBalance { get; set; }
		public double CCTAdaptAutoSpeed { get; set; }
		public double CCTAdaptMaxGainDb { get; set; }
		public double CCTAdaptSetPoint { get; set; }
		/// <summary>The gain the automatic exposure reached.</summary>
		public double GainAE { get; set; }
		public double Lift { get; set; }
		public double Gamma { get; set; } = 1;

		/// <summary>The exposure in µs.</summary>
		public double ExposureTimeUs => Exposure * 1000.0;

		public WhiteBalanceModes WhiteBalanceAutoMode
		{
			get { return WhiteBalanceMode; }
			set { WhiteBalanceMode = value; }
		}

		public WhiteBalanceMethod WbMethod
		{
			get { return WhiteBalanceMethod; }
			set { WhiteBalanceMethod = value; }
		}

		public List<WhiteBalanceMethod> GetWhiteBalanceMethods() => WhiteBalanceMethods;

		public IEnumerable<Ralralin.Application_Forms.CameraAttribute> GetCameraAttributes() => Ralralin.Application_Forms.CameraAttribute.Attributes;

		/// <summary>
		/// Opens the device again; restartCapture also starts the live capture.
		/// </summary>
		public void OpenBUDevice(bool reopen, bool restartCapture)
		{
			if (reopen && cameraDevice.DeviceOpened)
				cameraDevice.CloseDevice();
			cameraDevice.OpenDevice();
			if (restartCapture)
				StartLiveCapture();
		}

		public Size GetSensorSize()
		{
			return new Size(WidthMax, HeightMax);
		}

		/// <summary>
		/// Sets the image back to the whole sensor size given in Params.
		/// </summary>
		public virtual void ResetParamsConfig()
		{
			AOI = new Rectangle(0, 0, Params.SensorWidth, Params.SensorHeight);
		}

		/// <summary>
		/// Tells whether frameRate can be reached, and gives back the maximum frame rate in it.
		/// </summary>
		public bool CheckFrameRate(ref float frameRate)
		{
			float frameRateMax = FrameRateMax;
			bool possible = frameRate > 0 && frameRate <= frameRateMax;
			frameRate = frameRateMax;
			return possible;
		}

		/// <summary>
		/// The longest exposure (µs) a frame period allows at frameRate.
		/// </summary>
		public bool CheckExposure(float frameRate, out int exposure)
		{
			exposure = ComputeMaxExposure(frameRate);
			return exposure > 0;
		}

		public float GetFrameRateMax() => FrameRateMax;

		public float GetResultingFrameRate() => ResultingFrameRate;

		public void SetTriggerSelector(TriggerSelector selector)
		{
			triggerSelector = selector;
		}

		public void InvalidateTimeRef()
		{
			refTimeValid = false;
		}

		public void ResetTimeStamp()
		{
			refImagID = 0;
			startImagID = 0;
		}

		public void SetCompressionQuality(int quality)
		{
			compressionQuality = quality;
		}

		public void StopGrabbing(bool waitStopped)
		{
			StopCapture(waitStopped);
		}

		public void AbortGrabbing(bool waitCancelled)
		{
			recording = false;
			StopCapture(waitCancelled);
		}

		/// <summary>
		/// Releases the last live image.
		/// </summary>
		public void FlushBufferSingle()
		{
			lastCameraBitmap?.Dispose();
			lastCameraBitmap = null;
		}

		/// <summary>
		/// Prepares the recording of nbImToCapture frames into the file named by the provider.
		/// </summary>
		public bool PrepareToRecordAvi(int nbImToCapture, BayerCompressors rtCompressorType, TemporaryAviFileNameProviderDlg temporaryAviFileNameProvider, BayerCompressors compressorType)
		{
			return PrepareToRecordAvi(nbImToCapture, rtCompressorType, temporaryAviFileNameProvider(videoIdx + 1), compressorType, Compressor.GetCompressorName(compressorType));
		}

		public bool PrepareToRecordAvi(int nbImToCapture, CompressorTypeProviderDlg rtCompressorTypeProvider, TemporaryAviFileNameProviderDlg temporaryAviFileNameProvider, CompressorNameProviderDlg compressorNameProvider)
		{
			BayerCompressors rtCompressorType = rtCompressorTypeProvider(videoIdx + 1, out compressionQuality);
			string compressorName = compressorNameProvider(videoIdx + 1, out int quality);
			return PrepareToRecordAvi(nbImToCapture, rtCompressorType, temporaryAviFileNameProvider(videoIdx + 1), Compressor.GetBayerCompressorType(compressorName), compressorName);
		}

		private bool PrepareToRecordAvi(int nbImToCapture, BayerCompressors rtCompressorType, string fileName, BayerCompressors compressorType, string compressorName)
		{
			FreeRecordedImageBuffers();
			CountOfImToCapture = nbImToCapture;
			capturedImCount = 0;
			aviFileName = fileName;
			aviBayerCompressorType = compressorType;
			aviCompressorName = compressorName;
			aviWritingResult = -1;
			MakeRTCompressor(rtCompressorType, Width, Height, GenICamPixelFormat);
			imagList = new List<IntPtr>(nbImToCapture);
			compImagSizes = new List<int>(nbImToCapture);
			aviWriter = new AviFileWriter(Width, Height)
			{
				PixelFormat = GenICamPixelFormat,
				FrameRate = FrameRate,
				RTCompressorType = rtCompressor == null ? BayerCompressors.none : rtCompressor.BayerCompressor,
				BayerCompressor = compressorType,
				CompressorName = compressorName,
				Quality = compressionQuality,
			};
			return true;
		}

		/// <summary>
		/// From now on the captured frames are kept for the AVI file.
		/// </summary>
		public void StartToRecordAvi()
		{
			capturedImCount = 0;
			aviWritingPending = recording = aviWriter != null;
		}

		/// <summary>
		/// Ends the recording: waits until the AVI file is written.
		/// </summary>
		public void EndRecording()
		{
			recording = false;
			fileSavingThread?.Join();
		}

		/// <summary>
		/// Writes the kept frames into the AVI file and tells it through AviWritingEnded.
		/// </summary>
		private void WriteAviFile()
		{
			aviWriter.PrepareImagPtrArray(imagList);
			aviWritingResult = aviWriter.WriteToAviFile(aviFileName);
			aviWritingPending = false;
			OnAviWritingEnded(new AviWritingEventArgs(aviFileName, imagList.Count, aviWritingResult >= 0));
		}

		protected abstract void OnAviWritingEnded(AviWritingEventArgs e);

		/// <summary>
		/// Keeps a copy of one captured frame of Width x Height x BytesPerPixel bytes, coded by the
		/// real-time compressor when there is one (it codes into a buffer of its own, reused for each
		/// frame). Recording ends with the last frame asked for.
		/// </summary>
		protected unsafe void RecordFrame(byte[] frame)
		{
			if (!recording)
				return;
			fixed (byte* src = frame)
			{
				byte* image = src;
				int size = frame.Length;
				if (rtCompressor != null)
					size = rtCompressor.CompressImage(src, &image);
				IntPtr copy = Marshal.AllocHGlobal(size);
				Buffer.MemoryCopy(image, (void*)copy, size, size);
				AddCompressedImage(copy, size);
			}
			if (++capturedImCount >= CountOfImToCapture)
			{
				// the last frame asked for: the file is written on a thread of its own
				recording = false;
				fileSavingThread = new System.Threading.Thread(WriteAviFile) { IsBackground = true, Name = "AVI file saving" };
				fileSavingThread.Start();
			}
		}

		/// <summary>
		/// The AVI file of a camera: its author, whether it was written, and its release.
		/// </summary>
		public class AviWriterDevice
		{
			private readonly GenICamera camera;

			internal AviWriterDevice(GenICamera camera)
			{
				this.camera = camera;
			}

			public bool SetAviAuthor(string author)
			{
				camera.aviAuthorName = author;
				return true;
			}

			/// <summary>
			/// True once the frames were written into the file.
			/// </summary>
			public bool IsFileReady()
			{
				return camera.aviWritingResult >= 0 && File.Exists(camera.aviFileName);
			}

			public void CloseFile()
			{
				camera.aviWriter?.FreeImagPtrArray();
			}

			public void ReleaseFile()
			{
				camera.aviWriter?.Dispose();
				camera.aviWriter = null;
				camera.FreeRecordedImageBuffers();
			}

			public void AbortFileSavingThread()
			{
				camera.aviWriter?.CancelWriting();
				camera.fileSavingThread?.Join();
			}

			public void FlushBufferSingle()
			{
				camera.FlushBufferSingle();
			}
		}
	}
}
