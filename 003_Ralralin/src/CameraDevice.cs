using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Basler.Pylon;

namespace Ralralin
{
	/// <summary>
	/// A pylon camera found by the enumeration: opened, grabbing, and giving its frames.
	/// </summary>
	public class CameraDevice : IDisposable
	{
		private readonly Camera camera;

		public CameraDevice(ICameraInfo usbCameraInfo)
		{
			CameraInfo = usbCameraInfo;
			camera = new Camera(usbCameraInfo);
		}

		public ICameraInfo CameraInfo { get; }

		public bool DeviceOpened => camera.IsOpen;

		public Size SensorSize => new Size(camera.SensorWidth, camera.SensorHeight);

		public bool IsGrabbing => camera.StreamGrabber.IsGrabbing;

		public void OpenDevice()
		{
			if (!camera.IsOpen)
				camera.Open();
		}

		public void CloseDevice()
		{
			camera.Close();
		}

		public void StartGrabbing()
		{
			camera.StreamGrabber.Start();
		}

		public void StopGrabbing()
		{
			camera.StreamGrabber.Stop();
		}

		/// <summary>
		/// The next frame, or null when none came within timeOut ms.
		/// </summary>
		public GrabResult Grab(int timeOut)
		{
			return camera.StreamGrabber.RetrieveResult(timeOut);
		}

		public void Dispose()
		{
			camera.Dispose();
		}
	}

	/// <summary>
	/// The trigger a camera's trigger settings apply to.
	/// </summary>
	public enum TriggerSelector
	{
		FrameStart,
		FrameBurstStart,
		AcquisitionStart,
	}

	public enum SensorShutterModes
	{
		Global,
		Rolling,
		GlobalReset,
	}

	/// <summary>
	/// A camera feature holding one value.
	/// </summary>
	public class GenICamParameter<T>
	{
		public T Value { get; set; }
	}

	/// <summary>
	/// The sensor size a camera configuration starts from.
	/// </summary>
	public class GenICamParams
	{
		public int SensorWidth;
		public int SensorHeight;
	}

	public static class CameraListExtensions
	{
		/// <summary>
		/// True while one of the cameras still records.
		/// </summary>
		public static bool CheckAviRecording(this List<GenICamera> cameras)
		{
			return cameras.Any(camera => camera.Recording);
		}
	}
}
