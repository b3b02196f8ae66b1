/*
 * Quaternion components W 0 to Z 3; w aliases W, the default.
 */
namespace Ralralin.WirelessSensor
{
    public enum WlSensorQuaternionComp
    {
        W, X, Y, Z, w = W
    }
}
