using System;

namespace Ralralin.WirelessSensor
{
    /// <summary>
    /// Computed data a sensor's recording holds in full, one sample per pose.
    /// </summary>
    [Flags]
    public enum WlSensorDataUsedFormats
    {
        WlSensorDataUsedFormat_None = 0,
        WlSensorDataUsedFormat_Vectors = 1,
        WlSensorDataUsedFormat_Acceleration = 2,
        WlSensorDataUsedFormat_Quaternions = 4
    }

    /// <summary>
    /// Data of a sensor's recording beyond its channels.
    /// </summary>
    public class WlSensorDatas
    {
        /// <summary>Computed data held for every pose; without a format, only the poses received count.</summary>
        public WlSensorDataUsedFormats WlDataUsedFormat { get; set; }
    }
}
