/*
 * Axes X 0 to W 3; NONE 4 has alias unspecified, and X is the default.
 */
namespace Ralralin.WirelessSensor
{
    public enum WlSensorAxis { X, Y, Z, W, NONE, unspecified = NONE}
}
