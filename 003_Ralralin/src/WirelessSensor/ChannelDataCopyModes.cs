/*
 * copyValue aliases duplicate; nocopy aliases unchanged, which is 0 and the default.
 */
namespace Ralralin.WirelessSensor
{
    public enum ChannelDataCopyModes { unchanged, copyReference, duplicate, copyValue = duplicate, nocopy = unchanged }
}
