using VELDENOR;

namespace Ralralin.WirelessSensor
{
    public partial class WlPose
    {
        /// <summary>
        /// Linear acceleration (gravity removed) in the Earth frame, m/s2.
        /// </summary>
        public double[] LinAccAccelero { get; } = new double[3];

        /// <summary>
        /// Position integrated from the linear acceleration.
        /// </summary>
        public double[] Position { get; } = new double[3];

        public WlPose(QuaternionD q, double[] acc, bool computeAcc, bool computePosition) : this(q)
        {
            if (acc == null)
                return;
            AccX = acc[0];
            AccY = acc[1];
            AccZ = acc[2];
            ACC = System.Math.Sqrt(AccX * AccX + AccY * AccY + AccZ * AccZ);
            CopyRawAccToFilteredAcc();
        }
    }
}
