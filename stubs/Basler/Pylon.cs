// Stands in for Basler's pylon .NET SDK (Basler.Pylon): camera enumeration and frame grabbing. No camera
// is connected here: CameraFinder finds the cameras a test connects, and those emulated cameras make the
// frames.
using System;
using System.Collections.Generic;

namespace Basler.Pylon
{
    /// <summary>The description of a device, read by key.</summary>
    public interface ICameraInfo
    {
        string this[string key] { get; }
    }

    public static class CameraInfoKey
    {
        public const string FriendlyName = "FriendlyName";
        public const string FullName = "FullName";
        public const string ModelName = "ModelName";
        public const string SerialNumber = "SerialNumber";
        public const string VendorName = "VendorName";
        public const string DeviceClass = "DeviceClass";
        public const string DeviceVersion = "DeviceVersion";
        public const string UserDefinedName = "UserDefinedName";
    }

    public static class CameraFinder
    {
        static readonly List<ICameraInfo> connected = new List<ICameraInfo>();

        /// <summary>The cameras connected now.</summary>
        public static List<ICameraInfo> Enumerate()
        {
            lock (connected)
                return new List<ICameraInfo>(connected);
        }

        /// <summary>Connects an emulated camera (tests).</summary>
        public static void Connect(ICameraInfo camera) { lock (connected) connected.Add(camera); }

        public static void Disconnect(ICameraInfo camera) { lock (connected) connected.Remove(camera); }
    }

    /// <summary>
    /// A camera that exists only in memory: its keys describe it, and it makes 8-bit frames of its size with
    /// the given image maker (frame number -> Width*Height bytes).
    /// </summary>
    public class EmulatedCameraInfo : ICameraInfo
    {
        readonly Dictionary<string, string> keys;

        public EmulatedCameraInfo(Dictionary<string, string> keys, int width, int height, Func<long, byte[]> makeImage)
        {
            this.keys = keys;
            Width = width;
            Height = height;
            MakeImage = makeImage;
        }

        public string this[string key] => keys.TryGetValue(key, out string value) ? value : null;
        public int Width { get; }
        public int Height { get; }
        public Func<long, byte[]> MakeImage { get; }
    }

    public class GrabResult : IDisposable
    {
        internal GrabResult(int width, int height, byte[] pixelData, long imageNumber)
        {
            Width = width;
            Height = height;
            PixelData = pixelData;
            ImageNumber = imageNumber;
            Timestamp = DateTime.Now.Ticks * 100;
        }

        public bool GrabSucceeded => PixelData != null;
        public int Width { get; }
        public int Height { get; }
        public byte[] PixelData { get; }
        public long ImageNumber { get; }
        /// <summary>Nanoseconds.</summary>
        public long Timestamp { get; }
        public void Dispose() { }
    }

    public class StreamGrabber
    {
        readonly Camera camera;
        long imageNumber;

        internal StreamGrabber(Camera camera) { this.camera = camera; }

        public bool IsGrabbing { get; private set; }
        public void Start() { IsGrabbing = true; }
        public void Stop() { IsGrabbing = false; }

        /// <summary>The next frame, or null when the camera is not grabbing.</summary>
        public GrabResult RetrieveResult(int timeoutMs)
        {
            if (!IsGrabbing || !camera.IsOpen)
                return null;
            var info = camera.CameraInfo as EmulatedCameraInfo;
            if (info == null)
                return null;
            long number = ++imageNumber;
            return new GrabResult(info.Width, info.Height, info.MakeImage(number), number);
        }
    }

    public class Camera : IDisposable
    {
        public Camera(ICameraInfo cameraInfo)
        {
            CameraInfo = cameraInfo;
            StreamGrabber = new StreamGrabber(this);
        }

        public ICameraInfo CameraInfo { get; }
        public StreamGrabber StreamGrabber { get; }
        public bool IsOpen { get; private set; }
        /// <summary>The sensor size, in pixels.</summary>
        public int SensorWidth => (CameraInfo as EmulatedCameraInfo)?.Width ?? 0;
        public int SensorHeight => (CameraInfo as EmulatedCameraInfo)?.Height ?? 0;

        /// <summary>Opens the camera; only a connected camera opens.</summary>
        public Camera Open()
        {
            if (!CameraFinder.Enumerate().Contains(CameraInfo))
                throw new InvalidOperationException("The camera is not connected.");
            IsOpen = true;
            return this;
        }

        public void Close() { StreamGrabber.Stop(); IsOpen = false; }
        public void Dispose() { Close(); }
    }
}
