/*
 * Manual is 0; the Auto members are 1 to 5, not the numbers in their names.
 */
namespace Ralralin.WirelessSensor
{
    public enum AccVarianceThresholdModes
    {
        Manual, Auto1, Auto2, Auto3, Auto5, Auto10
    }
}
