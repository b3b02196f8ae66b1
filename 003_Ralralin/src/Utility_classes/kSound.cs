/*
 * Sound ids in declaration order, from Silent 0, the default, to Discovered 13.
 */
namespace Ralralin.Utility_classes
{
    public enum kSound
    {
        Silent = 0,
        OK,
        Error,
        Warning,
        AttentionPlease,
        Add,
        Cut,
        Clear,
        Completed,
        Completed2,
        Success,
        Infobulle,
        PrintFinished,
        Discovered
    }
}
