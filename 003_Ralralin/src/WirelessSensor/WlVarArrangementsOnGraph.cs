/*
 * Ways to group variables on a graph; ArrangementBySensor is 0 and the default.
 */
namespace Ralralin.WirelessSensor
{
    public enum WlVarArrangementsOnGraph
    {
        ArrangementBySensor, ArrangementByType, ArrangementByTypeAndAxis
    }
}
