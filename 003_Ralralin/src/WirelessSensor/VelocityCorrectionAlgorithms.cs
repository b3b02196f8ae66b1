/*
 * Velocity corrections: None is 0 and the default, then ZeroStanceOnly, Undrift and AccBiasRemoval
 * as 1 to 3.
 */
namespace Ralralin.WirelessSensor
{
    public enum VelocityCorrectionAlgorithms
    {
        None, ZeroStanceOnly, Undrift, AccBiasRemoval
    }
}
