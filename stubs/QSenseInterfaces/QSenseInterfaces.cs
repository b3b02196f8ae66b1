// Stands in for the QSense core interface library (QSenseInterfaces): its USB device list, the parser's data
// modes, state codes and memory addresses, and the raw 9-axis sample. No USB device is ever found.
namespace QSenseInterfaces
{
    public static class CoreInterface
    {
        public static class UsbDevices
        {
        }
    }

    public static class CoreInterfaceParser
    {
        public enum DataModes { }
        public enum StateCodes { }
        public enum MemoryAddress { }
    }

    /// <summary>One raw sample: accelerometer, gyroscope and magnetometer axes.</summary>
    public struct Raw9Dof
    {
    }
}
