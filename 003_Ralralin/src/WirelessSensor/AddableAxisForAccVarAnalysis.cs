/*
 * Axis orderings from None 0 to Z_Y_X 15; each name lists its axes in order.
 */
namespace Ralralin.WirelessSensor
{
    public enum AddableAxisForAccVarAnalysis
    {
        None, X, X_Y, X_Y_Z, X_Z, X_Z_Y, Y, Y_X, Y_X_Z, Y_Z, Y_Z_X, Z, Z_X, Z_X_Y, Z_Y, Z_Y_X
    }
}
