/*
 * Two event kinds: ScreenVideoRequested, 0 and the default, and StopPushFrame, 1.
 */
namespace Ralralin.UserControls
{
    public enum ScreenVideoEventType
    {
        ScreenVideoRequested,
        StopPushFrame
    }

}
