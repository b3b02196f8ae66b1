using VELDENOR;

namespace Ralralin.WirelessSensor
{
    public partial class PoseEstimator
    {
        /// <summary>
        /// Rotates between NED and ENU frames, in SlimDX form.
        /// </summary>
        public static SlimDX.Quaternion qned2enu;

        /// <summary>
        /// The pose of the current orientation, with its linear acceleration and position when asked for.
        /// </summary>
        WlPose CompletePose(double[] acc, bool computeAcc, bool computePosition)
        {
            SampleIntervalCount++;
            WlPose pose = ComputePose(Qest, acc, computeAcc, computePosition);
            if (computeAcc && acc != null)
                ComputeLinearAcc(acc, pose, Qest);
            if (computePosition)
                ComputePosition(pose);
            return pose;
        }
    }
}
