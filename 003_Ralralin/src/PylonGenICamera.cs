using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using System.Threading;
using Basler.Pylon;
using BioGenICam;
using DraleTix;
using Ralralin.Application_classes;

namespace Ralralin
{
	/// <summary>
	/// A Basler camera reached through pylon, giving 8-bit frames (monochrome, or raw Bayer data when
	/// the sensor raw data is used). Live capture runs on its own thread at the frame rate asked for;
	/// each frame is shown in the display control and, while recording, kept for the AVI file.
	/// </summary>
	public class PylonGenICamera : GenICamera
	{
		private const float DefaultFrameRate = 30f;

		private bool sensorRawDataUsed;
		private GenICameraColorMode colorMode = GenICameraColorMode.Mono8;
		private Rectangle aoi;
		private float frameRate = DefaultFrameRate;
		private float resultingFrameRate;
		private float exposure = 10f;
		private bool exposureAuto;
		private GainAutoModes gainAutoMode;
		private WhiteBalanceModes whiteBalanceMode;
		private Thread captureThread;
		private volatile bool stopRequested;
		private uint timeOut = 1000;
		private BlobsFinderClr blobsFinder;

		public override event EventHandler<TargetsEventArgs> TargetsCaptured;
		public override event EventHandler<ThresholdAutoEventArgs> EndThresholdAuto;
		public override event EventHandler<ImagesCaptureEventArgs> EndOfImagesCapture;
		public override event EventHandler<AviWritingEventArgs> AviWritingEnded;

		public PylonGenICamera(CameraDevice cameraDevice, bool useSensorRawData) : base(cameraDevice)
		{
			sensorRawDataUsed = useSensorRawData;
			cameraDevice.OpenDevice();
			aoi = new Rectangle(Point.Empty, cameraDevice.SensorSize);
			cameraModel = CameraModels.baslerPylon6;
		}

		public override void Dispose()
		{
			Close();
			FreeBuffers(false);
			blobsFinder?.Dispose();
			cameraDevice.Dispose();
		}

		public override void Close()
		{
			StopCapture(true);
			cameraDevice.CloseDevice();
		}

		public override void CloseAndCreateAgain()
		{
			Close();
			cameraDevice.OpenDevice();
		}

		public override bool CameraOpened => cameraDevice.DeviceOpened;
		public override bool CaptureInProgress => captureThread != null && captureThread.IsAlive;
		public override int BytesPerPixel => RTCompressor.BytesPerPixel(GenICamPixelFormat);

		public override GenICameraColorMode ColorMode
		{
			get { return colorMode; }
			set { colorMode = value; }
		}

		protected override bool SensorRawDataUsed
		{
			get { return sensorRawDataUsed; }
			set { sensorRawDataUsed = value; }
		}

		public override PixelFormatGenICam GenICamPixelFormat => sensorRawDataUsed ? PixelFormatGenICam.BayerRG8 : PixelFormatGenICam.Mono8;

		public override int Width
		{
			get { return aoi.Width; }
			set { aoi.Width = Math.Min(value, WidthMax - aoi.X); }
		}

		public override int Height
		{
			get { return aoi.Height; }
			set { aoi.Height = Math.Min(value, HeightMax - aoi.Y); }
		}

		public override bool AoiAvailable => true;
		public override bool AoiIndividualized { get; set; } = true;

		public override Rectangle AOI
		{
			get { return aoi; }
			set { aoi = Rectangle.Intersect(value, new Rectangle(0, 0, WidthMax, HeightMax)); }
		}

		public override int WidthMax => cameraDevice.SensorSize.Width;
		public override int HeightMax => cameraDevice.SensorSize.Height;

		public override ImageFormatG ImageFormat
		{
			set { AOI = new Rectangle(0, 0, value.Width, value.Height); }
		}

		public override float FrameRate
		{
			get { return frameRate; }
			set { frameRate = Math.Min(value, FrameRateMax); }
		}

		/// <summary>
		/// The rate the sensor read-out allows for the AOI: fewer lines read faster.
		/// </summary>
		public override float FrameRateMax => Height == 0 ? 0 : DefaultFrameRate * HeightMax / Height;

		public override float ResultingFrameRate => resultingFrameRate;

		public override bool ExposureAutoAvailable => false;

		public override bool ExposureAuto
		{
			get { return exposureAuto; }
			set { exposureAuto = value; }
		}

		public override bool ExposureAvailable => true;

		public override float Exposure
		{
			get { return exposure; }
			set { exposure = Math.Min(value, ExposureMax); }
		}

		public override float ExposureMax => 1000f / frameRate;

		public override int ComputeMaxExposure(float frameRate)
		{
			return frameRate <= 0 ? 0 : (int)(1e6f / frameRate);
		}

		private WhiteBalanceMethod whiteBalanceMethod = new CannedWhiteBalanceMethod();

		public override List<WhiteBalanceMethod> WhiteBalanceMethods => new List<WhiteBalanceMethod> { new CannedWhiteBalanceMethod() };

		public override WhiteBalanceMethod WhiteBalanceMethod
		{
			get { return whiteBalanceMethod; }
			set { whiteBalanceMethod = value; }
		}

		public override GainAutoModes GainAutoMode
		{
			get { return gainAutoMode; }
			set { gainAutoMode = value; }
		}

		public override WhiteBalanceModes WhiteBalanceMode
		{
			get { return whiteBalanceMode; }
			set { whiteBalanceMode = value; }
		}

		protected override string CameraExeptTitle => "Basler pylon camera";

		public override GenICamPanel DisplayControl
		{
			get { return displayControl; }
			set { displayControl = value; }
		}

		public override bool AllowedToDisplay
		{
			get { return allowedToDisplay; }
			set { allowedToDisplay = value; }
		}

		public override int VideoIndex
		{
			get { return videoIdx; }
			set { videoIdx = value; }
		}

		public override Bitmap CameraBitmap => lastCameraBitmap;
		public override CameraModels Model => cameraModel;
		public override int CapturedImCount => capturedImCount;
		public override int BuffersCount => imagList == null ? 0 : imagList.Count;
		public override DateTime StartTime => startTime;

		public override uint TimeOut
		{
			get { return timeOut; }
			set { timeOut = value; }
		}

		public override CameraInfo CameraInformation => new CameraInfo(cameraDevice.CameraInfo);

		public override bool UpdateSettingsTo(CameraSettings cameraSettings)
		{
			AOI = cameraSettings.AOI.IsEmpty ? new Rectangle(0, 0, WidthMax, HeightMax) : cameraSettings.AOI;
			if (cameraSettings.FrameRate > 0)
				FrameRate = cameraSettings.FrameRate;
			if (cameraSettings.Exposure > 0)
				Exposure = cameraSettings.Exposure;
			GainAutoMode = cameraSettings.GainAutoMode;
			WhiteBalanceMode = cameraSettings.WhiteBalanceMode;
			return true;
		}

		/// <summary>
		/// Starts grabbing on a thread of its own; the frames are shown, and kept while recording.
		/// </summary>
		public override void StartLiveCapture()
		{
			if (CaptureInProgress)
				return;
			stopRequested = false;
			startTime = DateTime.Now;
			cameraDevice.StartGrabbing();
			captureThread = new Thread(CaptureLoop) { IsBackground = true, Name = "PylonGenICamera capture" };
			captureThread.Start();
		}

		public override void StopCapture(bool waitStopped)
		{
			stopRequested = true;
			if (waitStopped && captureThread != null && captureThread != Thread.CurrentThread)
				captureThread.Join();
			cameraDevice.StopGrabbing();
		}

		public override bool CaptureIsStopped => !CaptureInProgress;

		private void CaptureLoop()
		{
			int period = (int)(1000f / frameRate);
			int framesCount = 0;
			DateTime firstFrameTime = DateTime.Now;
			while (!stopRequested)
			{
				GrabResult grabResult = cameraDevice.Grab((int)timeOut);
				if (grabResult == null || !grabResult.GrabSucceeded)
					break;
				byte[] frame = CropToAoi(grabResult);
				ShowFrame(frame, framesCount);
				bool wasRecording = recording;
				RecordFrame(frame);
				if (wasRecording && !recording)
					EndOfImagesCapture?.Invoke(this, new ImagesCaptureEventArgs(capturedImCount, lostImCount));
				framesCount++;
				double seconds = (DateTime.Now - firstFrameTime).TotalSeconds;
				if (seconds > 0)
					resultingFrameRate = (float)(framesCount / seconds);
				Thread.Sleep(period);
			}
		}

		/// <summary>
		/// The AOI part of a whole-sensor frame.
		/// </summary>
		private byte[] CropToAoi(GrabResult grabResult)
		{
			if (aoi.X == 0 && aoi.Y == 0 && aoi.Width == grabResult.Width && aoi.Height == grabResult.Height)
				return grabResult.PixelData;
			byte[] frame = new byte[aoi.Width * aoi.Height];
			for (int y = 0; y < aoi.Height; y++)
				Buffer.BlockCopy(grabResult.PixelData, (aoi.Y + y) * grabResult.Width + aoi.X, frame, y * aoi.Width, aoi.Width);
			return frame;
		}

		/// <summary>
		/// The targets of the frame, when the blob finder is on; the automatic threshold, asked
		/// for, is found on the frame first.
		/// </summary>
		private TargetsEventArgs FindTargets(byte[] frame, int frameIdx)
		{
			if (!blobsFinderEnabled)
				return null;
			if (blobsFinder == null || blobsFinder.Width != aoi.Width || blobsFinder.Height != aoi.Height)
			{
				blobsFinder?.Dispose();
				blobsFinder = new BlobsFinderClr(aoi.Width, aoi.Height);
			}
			GCHandle pinned = GCHandle.Alloc(frame, GCHandleType.Pinned);
			try
			{
				blobsFinder.MakeGreyBuff(pinned.AddrOfPinnedObject(), GenICamPixelFormat);
			}
			finally
			{
				pinned.Free();
			}
			if (blobsFinderThresholdAuto)
			{
				blobsFinder.ThresholdAuto(null);
				blobsFinderThreshold = blobsFinder.Threshold;
				blobsFinderThresholdAuto = false;
				EndThresholdAuto?.Invoke(this, new ThresholdAutoEventArgs(blobsFinderThreshold, null));
			}
			blobsFinder.Threshold = blobsFinderThreshold;
			blobsFinder.MinBlobSize = (int)blobFinderSizeMini;
			blobsFinder.MaxBlobSize = blobFinderSizeMaxi > 0 ? (int)blobFinderSizeMaxi : aoi.Width * aoi.Height;
			Target[] targets = blobsFinder.FindBlobs();
			blobsCount = targets.Length;
			return new TargetsEventArgs(targets, frameIdx, videoIdx);
		}

		/// <summary>
		/// Makes the grey image of the frame the camera bitmap, and shows it in the display control
		/// with the targets found in it, which go to the listeners too.
		/// </summary>
		private void ShowFrame(byte[] frame, int frameIdx)
		{
			Bitmap bitmap = new Bitmap(aoi.Width, aoi.Height, PixelFormat.Format8bppIndexed);
			ColorPalette palette = bitmap.Palette;
			for (int i = 0; i < 256; i++)
				palette.Entries[i] = Color.FromArgb(i, i, i);
			bitmap.Palette = palette;
			BitmapData data = bitmap.LockBits(new Rectangle(0, 0, aoi.Width, aoi.Height), ImageLockMode.WriteOnly, PixelFormat.Format8bppIndexed);
			for (int y = 0; y < aoi.Height; y++)
				Marshal.Copy(frame, y * aoi.Width, data.Scan0 + y * data.Stride, aoi.Width);
			bitmap.UnlockBits(data);

			// The panel copies the frame before it becomes the last image, which another thread may free.
			TargetsEventArgs targets = FindTargets(frame, frameIdx);
			if (displayControl != null && allowedToDisplay)
				displayControl.Display(bitmap, targets);
			Bitmap previous = lastCameraBitmap;
			lastCameraBitmap = bitmap;
			previous?.Dispose();
			if (targets != null)
				TargetsCaptured?.Invoke(this, targets);
		}

		protected override void OnAviWritingEnded(AviWritingEventArgs e)
		{
			AviWritingEnded?.Invoke(this, e);
		}

		public override int PrepareRecordingAvi(int nbImToCapture, BayerCompressors rtCompressor, string fileName, BayerCompressors compressor, string compressorName)
		{
			return PrepareToRecordAvi(nbImToCapture, rtCompressor, videoNum => fileName, compressor) ? nbImToCapture : -1;
		}

		public override int PrepareRecordingAvi(int nbImToCapture, CompressorTypeProviderDlg rtCompressorTypeProvider, string fileName, CompressorNameProviderDlg compressorNameProvidor)
		{
			return PrepareToRecordAvi(nbImToCapture, rtCompressorTypeProvider, videoNum => fileName, compressorNameProvidor) ? nbImToCapture : -1;
		}

		public override void StartRecordingAvi(int nbImToCapture, BayerCompressors rtCompressor, string fileName, BayerCompressors compressor, string compressorName)
		{
			if (PrepareRecordingAvi(nbImToCapture, rtCompressor, fileName, compressor, compressorName) > 0)
				StartRecording();
		}

		public override void StartRecording()
		{
			StartToRecordAvi();
		}

		public override void StopRecording()
		{
			recording = false;
		}

		public override bool CancelRecording()
		{
			bool wasRecording = recording;
			recording = false;
			aviWritingPending = false;
			aviWriter?.CancelWriting();
			FreeRecordedImageBuffers();
			return wasRecording;
		}

		public override void FreeBuffers(bool onlyCaptureBuffers)
		{
			FreeRecordedImageBuffers();
			if (!onlyCaptureBuffers)
				FlushBufferSingle();
		}
	}
}
