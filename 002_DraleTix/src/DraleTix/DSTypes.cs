using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Xml;

namespace DraleTix
{
    /// <summary>
    /// A stream's place in the renderer's composition area: 0..1 covers the area; left > right or
    /// top > bottom shows the stream mirrored.
    /// </summary>
    public class NormRect
    {
        public float left;
        public float top;
        public float right;
        public float bottom;

        public NormRect()
        {
        }

        public NormRect(float left, float top, float right, float bottom)
        {
            this.left = left;
            this.top = top;
            this.right = right;
            this.bottom = bottom;
        }

        public NormRect Copy() => new NormRect(left, top, right, bottom);
    }

    public enum RendererTypes
    {
        VMR7,
        VMR9,
        EVR
    }

    /// <summary>
    /// Counts the players of a group that have reached the synchronisation point.
    /// </summary>
    public class SyncCounter
    {
        private int count;

        public int Count => count;

        public int Increment() => Interlocked.Increment(ref count);

        public int Decrement() => Interlocked.Decrement(ref count);

        public void Reset() => Interlocked.Exchange(ref count, 0);
    }

    /// <summary>
    /// Video processing amplifier properties, numbered as DirectShow numbers them.
    /// </summary>
    public enum VideoProcAmpProperty
    {
        Brightness,
        Contrast,
        Hue,
        Saturation,
        Sharpness,
        Gamma,
        ColorEnable,
        WhiteBalance,
        BacklightCompensation,
        Gain
    }

    /// <summary>
    /// Camera control properties, numbered as DirectShow numbers them.
    /// </summary>
    public enum CameraControlProperty
    {
        Pan,
        Tilt,
        Roll,
        Zoom,
        Exposure,
        Iris,
        Focus
    }

    /// <summary>
    /// Units in which a media seeking interface reads and sets positions.
    /// </summary>
    public enum TimeFormat
    {
        MediaTime,
        Frame,
        Sample,
        Field,
        Byte
    }

    public static class ResultCode
    {
        public const int S_OK = 0;
        public const int S_FALSE = 1;
        public const int E_FAIL = unchecked((int)0x80004005);
        public const int E_POINTER = unchecked((int)0x80004003);
        public const int E_INVALIDARG = unchecked((int)0x80070057);
    }

    public enum ExposureAutoModes
    {
        Off,
        Once,
        Continuous
    }

    /// <summary>
    /// Auto modes of the gain and the white balance; the two sets share the values Off, Once, On.
    /// </summary>
    public enum AutoModesDS
    {
        GainAuto_Off = 0,
        GainAuto_Once = 1,
        GainAuto_On = 2,
        WhiteBalanceAuto_Off = 0,
        WhiteBalanceAuto_Once = 1,
        WhiteBalanceAuto_On = 2
    }

    public enum ExposureModesDS
    {
        Manual,
        Auto
    }

    public static class UserSettings
    {
        /// <summary>
        /// Cameras are started by the hardware trigger line of the serial port.
        /// </summary>
        public static bool HWTriggerSync;
    }

    /// <summary>
    /// The capture library's log.
    /// </summary>
    public sealed class DSLogLibSingleton
    {
        private static readonly DSLogLibSingleton eventLog = new DSLogLibSingleton();

        private DSLogLibSingleton()
        {
        }

        public static DSLogLibSingleton EventLog => eventLog;

        public void Info(string message) => Trace.TraceInformation(message);

        public void Warn(string message) => Trace.TraceWarning(message);

        public void Error(string message) => Trace.TraceError(message);
    }

    /// <summary>
    /// Where the capture library and the program keep their data files.
    /// </summary>
    public static class Bio
    {
        public static string mySeparator = Path.DirectorySeparatorChar.ToString();

        public static string BsDataDir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "DraleTix") + mySeparator;

        public static XmlWriterSettings wrSetts = new XmlWriterSettings { Indent = true };
    }
}
