/*
 * Euler angle components: Roll 0, Pitch 1, Yaw 2.
 */
namespace Ralralin.WirelessSensor
{
    public enum WlSensorAngleComp
    {
        Roll, Pitch, Yaw
    }
}
