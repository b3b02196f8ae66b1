/*
 * Two axis conventions: ENU is 0 and the default, NED is 1.
 */
namespace Ralralin.WirelessSensor
{
    public enum AxisSystems { ENU,NED}
}
