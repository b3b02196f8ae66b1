using CaptureNative;

namespace DraleTix
{
    public partial class ImagesToAvi
    {
        /// <summary>
        /// Stops the render graph and releases the timeline and its interfaces, leaving each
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
            NativeObjects.Release(pRender);
            pRender = null;
            NativeObjects.Release(pTLGroup);
            pTLGroup = null;
            NativeObjects.Release(pTLGroupObj);
            pTLGroupObj = null;
            NativeObjects.Release(pTL);
            pTL = null;
        }
    }
}
