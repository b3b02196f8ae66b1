using SlimDX;

namespace Ralralin.WirelessSensor
{
    /// <summary>
    /// The sensor's feedback buffer of orientations: one quaternion (w, x, y, z) and one time stamp (in ticks)
    /// a sample, written at FirstFreedataIdx and wrapping at Data_Capacity_Samples.
    /// </summary>
    public partial class WlSensor
    {
        public float[] FBData { get; } = new float[4 * WlChannel.FBLength];
        public long[] FBTimeStamp { get; } = new long[WlChannel.FBLength];
        public WlSensorDataCounters Cptr_Infos { get; } = new WlSensorDataCounters();

        /// <summary>The orientation held in the feedback buffer at a buffer index.</summary>
        public Quaternion get_pitch_roll_yaw_quaternion_at(int index)
            => new Quaternion(FBData[index * 4 + 1], FBData[index * 4 + 2], FBData[index * 4 + 3], FBData[index * 4]);
    }

    /// <summary>Counts of the samples a sensor has received.</summary>
    public class WlSensorDataCounters
    {
        public int Data_Count;
    }
}
