/*
 * Pose estimator choices; Embedded is 0 and the default, before four named algorithms.
 */
namespace Ralralin.WirelessSensor
{
    public enum PoseEstimatorAlgorithms { Embedded, Mahony, Magdwick, Fourati, EKF }
}
