using System.Linq;

namespace Ralralin.WirelessSensor.Yost
{
    /// <summary>
    /// Sizes (width, height, depth, mm) of the Yost wireless sensor by accelerometer range * 3 + gyro range. The case is
    /// the same whatever the ranges.
    /// </summary>
    public static class HmDtSensorSizes
    {
        public static readonly double[][] _sensorSizes = Enumerable.Repeat(new double[] { 35, 60, 15 }, 5 * 3 + 4).ToArray();
    }
}
