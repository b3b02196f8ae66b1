/*
 * Three compression modes with implicit values 0, 1 and 2.
 */
namespace Ralralin
{
    public enum CompressMode
    {
        RealTimeCompression,
        RealTimeStreaming,
        DeferredTimeCompression
    }
}
