/*
 * Trajectory correction choices from None, 0 and the default, to RotatTrajectories, 3.
 */
namespace Ralralin.WirelessSensor
{
    public enum TrajectoryCorrectiionMethods
    {
        None,FixedTransversePosition,ExtremStepPositionsAdjustment,RotatTrajectories
    }
}
