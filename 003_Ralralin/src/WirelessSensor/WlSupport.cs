using System;
using System.Collections.Generic;

namespace Ralralin.WirelessSensor
{
    /// <summary>
    /// Where a sensor sits on the body.
    /// </summary>
    [Flags]
    public enum WlSensorTags { None = 0, Left = 1, Right = 2, LowerBody = 4, UpperBody = 8, LowerBodySupportingPart = 16 }

    /// <summary>
    /// Units a wireless channel measures in.
    /// </summary>
    public enum WlSensorMeasurementUnit { none, AccG, deg_per_sec, tesla, quaternion, deg, mV, ms }

    /// <summary>
    /// Unit names of the Delsys channels.
    /// </summary>
    public static class ChannelUnits
    {
        public const string mV = "mV", g = "g", ms2 = "m/s²", DegreesPerSecond = "°/s", uTesla = "µT", Newton = "N", kg = "kg", ms = "ms";
    }

    /// <summary>
    /// Modes of a sensor system and its sampling.
    /// </summary>
    public enum OperationModes { SDK_MODE, STANDALONE_MODE, EMULATE_MODE }
    public enum SubOperationModes { SAMPLING, CONFIGURE }
    public enum SamplingModes { HiFi, PowerSave, UltraStreaming }

    /// <summary>
    /// Rotation sequences a calibration applies.
    /// </summary>
    public enum EulerTransformations { XYZ, ZYX, XZY, ZXZ }

    /// <summary>
    /// Kinds of signal a recording broadcasts.
    /// </summary>
    public enum WlBiosignalTypes { EMG, IMU }

    /// <summary>
    /// A quaternion component channel.
    /// </summary>
    public interface IQuaternionChannel
    {
        WlSensorQuaternionComp QuaternionComponent { get; set; }
    }

    /// <summary>
    /// A channel that carries the components of a quaternion together.
    /// </summary>
    public interface IQuaternionComp { }

    /// <summary>
    /// A Wit channel that holds one value per sample (one component) rather than a triad.
    /// </summary>
    public interface IWlWitChannelWithOneValue { }

    /// <summary>
    /// An object that can be copied from another of its kind.
    /// </summary>
    public interface iCopyable
    {
        WlChannel Copy();
    }

    /// <summary>
    /// Errors of the wireless sensors.
    /// </summary>
    public class WlException : Exception
    {
        public const string WL_XMLInvalid = "Invalid wireless sensor setup in XML";

        public WlException(string message) : base(message) { }
        public WlException(string message, Exception inner) : base(message, inner) { }
    }

    /// <summary>
    /// Display ranges of the channels, set from the sensor's sample mode.
    /// </summary>
    public class WlAmplitudes
    {
        public float[] AccelMin = { -2, -2, -2 }, AccelMax = { 2, 2, 2 };
        public float[] GyroMin = { -2000, -2000, -2000 }, GyroMax = { 2000, 2000, 2000 };
        public float[] MagnetMin = { -1.1f, -1.1f, -1.1f }, MagnetMax = { 1.1f, 1.1f, 1.1f };
        public float[] AngleMin = { -200.1f, -200.1f, -200.1f }, AngleMax = { 200.1f, 200.1f, 200.1f };
        public float[] QuaternionMin = { -1.1f, -1.1f, -1.1f, -1.1f }, QuaternionMax = { 1.1f, 1.1f, 1.1f, 1.1f };
    }

    /// <summary>
    /// Recording-wide events of the wireless acquisition.
    /// </summary>
    public static class WlRecord
    {
        public delegate void BioSignalHandler(WlBiosignalTypes type, double[] data);

        public static event BioSignalHandler BioSignal;

        public static void OnBioSignal(WlBiosignalTypes type, double[] data) => BioSignal?.Invoke(type, data);
    }

    /// <summary>
    /// Full-scale values of the channel types, for the display scales of the channels.
    /// </summary>
    public static class WlChannelTypesExtensions
    {
        extension(WlChannelTypes type)
        {
            /// <summary>
            /// Full scale of one channel type: g for accelerometers, deg/s for gyroscopes, unit-scaled field for
            /// magnetometers, 1 for quaternions and angles (whose channels scale it to degrees).
            /// </summary>
            public float Range
            {
                get
                {
                    switch (type)
                    {
                        case WlChannelTypes.sensorAccelero: case WlChannelTypes.ACC: case WlChannelTypes.Accelero:
                        case WlChannelTypes.acceleroChannelType: case WlChannelTypes.kAccelerometers:
                            return 8f;
                        case WlChannelTypes.sensorGyro: case WlChannelTypes.GYRO: case WlChannelTypes.Gyro:
                        case WlChannelTypes.gyroChannelType: case WlChannelTypes.kGyroscope:
                            return 2000f;
                        default:
                            return 1f;
                    }
                }
            }
        }

        static float Span(WlChannelTypes type)
        {
            switch (type)
            {
                case WlChannelTypes.sensorAccelero: return type.Range * 2f;
                case WlChannelTypes.sensorAngle: return type.Range * 200.1f;
                case WlChannelTypes.sensorGyro: return type.Range;
                default: return type.Range * 1.1f;
            }
        }

        static int Count(WlChannelTypes type) => type == WlChannelTypes.sensorQuaternion ? 4 : 3;

        public static float[] GetMaxScaleValue(this WlChannelTypes type, WlSensorModels model, int configuration)
        {
            var values = new float[Count(type)];
            for (int i = 0; i < values.Length; i++)
                values[i] = Span(type);
            return values;
        }

        public static float[] GetMinScaleValue(this WlChannelTypes type, WlSensorModels model, int configuration)
        {
            var values = type.GetMaxScaleValue(model, configuration);
            for (int i = 0; i < values.Length; i++)
                values[i] = -values[i];
            return values;
        }
    }

    /// <summary>
    /// Units of the signals, by WlBiosignalTypes.
    /// </summary>
    public static class Utils
    {
        public static readonly string[] WlBiosignalUnits = { "mV", "g" };
    }

    /// <summary>
    /// Names of the quaternion components.
    /// </summary>
    public static class WlSensorQuaternionCompExtensions
    {
        public static string GetQuaternionComponentName(this WlSensorQuaternionComp component) => component.ToString();
    }

    /// <summary>
    /// Sample rates the sensor models stream at.
    /// </summary>
    public static class WlSensorModelsExtensions
    {
        extension(WlSensorModels model)
        {
        public float[] SampleRates => SampleRatesOf(model);
        }

        static float[] SampleRatesOf(WlSensorModels model)
        {
            switch (model)
            {
                case WlSensorModels.Yost3sMiniWireless: case WlSensorModels.YOST_WIRELESS: return new float[] { 100f, 200f, 50f };
                case WlSensorModels.WitBWT901CL: case WlSensorModels.WitWT901BLE: case WlSensorModels.WitWT901BLECL: case WlSensorModels.WtGyro:
                    return new float[] { 100f, 200f, 50f, 20f, 10f };
                default: return new float[] { 100f };
            }
        }
    }
}
