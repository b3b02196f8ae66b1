/*
 * Variance analysis modes: EachAxis is 0, and X_axis to Z_axis are 3 to 5.
 */
namespace Ralralin.WirelessSensor
{
    public enum AccVarianceAnalysisModes
    {
        EachAxis, Module, ModuleAxisValidated
        , X_axis, Y_axis, Z_axis
    }
}
