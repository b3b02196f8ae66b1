/*
 * Modes for merging events across axes; NoChange is 0 and the default.
 */
namespace Ralralin.WirelessSensor
{
    public enum InterAxialEventsMergingModes
    {
        NoChange, Inner, Outer, InnerEx0
    }
}
