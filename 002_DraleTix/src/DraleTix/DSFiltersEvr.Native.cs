/*
 * Native parts of the three renderers. Each Initialize creates its filter, config and control
 * objects and sets the stream count on both filter and config. It then adds the filter to the
 * graph under a fixed name, turning a failing HRESULT into a COMException. Only after the filter
 * is added does InitStreams size the base class's stream arrays. ReleaseNative releases the
 * objects in reverse order of creation and sets each field to null.
 */
using CaptureNative;

namespace DraleTix
{
    public partial class VideoMixingRenderer7
    {
        /// <summary>
        /// Adds the renderer to the graph in mixing mode with nbStreams inputs.
        /// </summary>
        private unsafe void Initialize(IFilterGraph* pGraph, NativeWindow* hwndApp, int nbStreams)
        {
            filter = NativeObjects.Create<Vmr7Filter>();
            filterConfig = NativeObjects.Create<Vmr7FilterConfig>();
            control = NativeObjects.Create<Vmr7Control>();
            // Filter and config get the same count so they agree on the number of mixer inputs.
            filter->streams = filterConfig->streams = nbStreams;
            int hr = IFilterGraph.AddFilter(pGraph, filter, "Video Mixing Renderer 7");
            // On failure InitStreams is skipped, so the stream arrays keep their earlier size.
            if (hr < 0)
                throw new System.Runtime.InteropServices.COMException("The VMR-7 renderer could not be added.", hr);
            InitStreams(nbStreams);
        }

        private unsafe void ReleaseNative()
        {
            // Reverse of creation order: control, then config, then the filter.
            NativeObjects.Release(control);
            control = null;
            NativeObjects.Release(filterConfig);
            filterConfig = null;
            NativeObjects.Release(filter);
            filter = null;
        }
    }

    public partial class VideoMixingRenderer9
    {
        private unsafe void Initialize(IFilterGraph* pGraph, NativeWindow* hwndApp, int nbStreams)
        {
            filter = NativeObjects.Create<Vmr9Filter>();
            filterConfig = NativeObjects.Create<Vmr9FilterConfig>();
            control = NativeObjects.Create<Vmr9Control>();
            filter->streams = filterConfig->streams = nbStreams;
            int hr = IFilterGraph.AddFilter(pGraph, filter, "Video Mixing Renderer 9");
            if (hr < 0)
                throw new System.Runtime.InteropServices.COMException("The VMR-9 renderer could not be added.", hr);
            InitStreams(nbStreams);
        }

        private unsafe void ReleaseNative()
        {
            NativeObjects.Release(control);
            control = null;
            NativeObjects.Release(filterConfig);
            filterConfig = null;
            NativeObjects.Release(filter);
            filter = null;
        }
    }

    public partial class EnhancedVideoRenderer
    {
        private unsafe void Initialize(IFilterGraph* pGraph, NativeWindow* hwndApp, int nbStreams)
        {
            filter = NativeObjects.Create<EvrFilter>();
            filterConfig = NativeObjects.Create<EvrFilterConfig>();
            displayControl = NativeObjects.Create<EvrDisplayControl>();
            // The EVR has two control objects, display and mixer, where the VMR renderers have
            // one.
            mixerControl = NativeObjects.Create<EvrMixerControl>();
            filter->streams = filterConfig->streams = nbStreams;
            int hr = IFilterGraph.AddFilter(pGraph, filter, "Enhanced Video Renderer");
            if (hr < 0)
                throw new System.Runtime.InteropServices.COMException("The EVR renderer could not be added.", hr);
            InitStreams(nbStreams);
        }

        private unsafe void ReleaseNative()
        {
            // Released in reverse order: mixer control first, filter last.
            NativeObjects.Release(mixerControl);
            mixerControl = null;
            NativeObjects.Release(displayControl);
            displayControl = null;
            NativeObjects.Release(filterConfig);
            filterConfig = null;
            NativeObjects.Release(filter);
            filter = null;
        }
    }
}
