/*
 * Releases the compression graph. The media control is stopped first, while it is still held. Each
 * interface and filter is then released in turn, from the event and seeking interfaces through the
 * compressor, multiplexer and source filters to the builder and the graph itself. Every pointer is
 * set to null after its release.
 */
using CaptureNative;

namespace DraleTix
{
    public partial class Compress2Avi
    {
        /// <summary>
        /// Stops the graph and releases the filters and interfaces that were set, leaving each
        /// pointer null.
        /// </summary>
        protected unsafe void Cleanup()
        {
            if (pMediaController != null)
                IMediaControl.Stop(pMediaController);
            NativeObjects.Release(pMediaEvent);
            pMediaEvent = null;
            NativeObjects.Release(pMediaSeeking);
            pMediaSeeking = null;
            NativeObjects.Release(pMediaController);
            pMediaController = null;
            NativeObjects.Release(compressorFilter);
            compressorFilter = null;
            NativeObjects.Release(pCompress);
            pCompress = null;
            NativeObjects.Release(pMultiplex);
            pMultiplex = null;
            NativeObjects.Release(pSource);
            pSource = null;
            NativeObjects.Release(pCGBuilder);
            pCGBuilder = null;
            NativeObjects.Release(pGraph);
            pGraph = null;
        }
    }
}
