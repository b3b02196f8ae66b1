using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using CaptureNative;

namespace DraleTix
{
    /// <summary>
    /// Base of the capture and player graphs: the filter graph, its renderer, and the window the
    /// video is shown in.
    /// </summary>
    public class DSGraph : IDisposable
    {
        protected Control itsContainer;
        protected unsafe CaptureNative.NativeWindow* theHWND;
        protected int buildError;
        protected DSFilter pVMRFilter;
        protected unsafe IFilterGraph* pGraph;
        protected unsafe IMediaControl* pMediaControl;
        protected Rectangle videoDestination;
        private readonly int id;
        private bool disposed;

        public DSGraph(int id)
        {
            this.id = id;
        }

        ~DSGraph()
        {
            Dispose(false);
        }

        public int Id => id;

        public int BuildError => buildError;

        /// <summary>
        /// Where the video is drawn in its container, in the container's client coordinates.
        /// </summary>
        public Rectangle VideoDestination => videoDestination;

        /// <summary>
        /// True with a DirectX 9 or later runtime; the version found is given back.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool IsDirectXVersion9orMore(ref int majorVersion, ref int minorVersion, ref char versionLetter)
        {
            if (!DirectXRuntime.GetVersion(out majorVersion, out minorVersion, out versionLetter))
                return false;
            return majorVersion >= 9;
        }

        protected unsafe int InitGraphBuilder()
        {
            pGraph = IFilterGraph.Create();
            if (pGraph == null)
                return ResultCode.E_FAIL;
            pMediaControl = IFilterGraph.QueryMediaControl(pGraph);
            return pMediaControl == null ? ResultCode.E_FAIL : ResultCode.S_OK;
        }

        /// <summary>
        /// Adds the renderer of the given type, with nbStreams input streams, drawing in hwndApp.
        /// </summary>
        protected unsafe int CreateRenderer(IntPtr hwndApp, RendererTypes rendererType, int nbStreams)
        {
            if (pGraph == null)
                return ResultCode.E_POINTER;
            pVMRFilter?.Dispose();
            CaptureNative.NativeWindow* hwnd = (CaptureNative.NativeWindow*)hwndApp.ToPointer();
            switch (rendererType)
            {
                case RendererTypes.VMR7:
                    pVMRFilter = new VideoMixingRenderer7(pGraph, hwnd, nbStreams);
                    break;
                case RendererTypes.VMR9:
                    pVMRFilter = new VideoMixingRenderer9(pGraph, hwnd, nbStreams);
                    break;
                default:
                    pVMRFilter = new EnhancedVideoRenderer(pGraph, hwnd, nbStreams);
                    break;
            }
            return ResultCode.S_OK;
        }

        public unsafe int Render()
        {
            if (pGraph == null)
                return ResultCode.E_POINTER;
            return IFilterGraph.Render(pGraph);
        }

        /// <summary>
        /// Places the video in the container's client area: as large as fits with the video's
        /// own aspect ratio, centred; the whole area when the video size is not known.
        /// </summary>
        public unsafe int FitToContainer(Control container)
        {
            if (container == null)
                return ResultCode.E_POINTER;
            Size area = container.ClientSize;
            int videoWidth = 0, videoHeight = 0;
            if (pGraph != null)
                IFilterGraph.GetNativeVideoSize(pGraph, out videoWidth, out videoHeight);
            if (videoWidth <= 0 || videoHeight <= 0)
            {
                videoDestination = new Rectangle(Point.Empty, area);
            }
            else
            {
                double scale = Math.Min((double)area.Width / videoWidth, (double)area.Height / videoHeight);
                int width = (int)Math.Round(videoWidth * scale), height = (int)Math.Round(videoHeight * scale);
                videoDestination = new Rectangle((area.Width - width) / 2, (area.Height - height) / 2, width, height);
            }
            if (pGraph != null)
                return IFilterGraph.SetVideoPosition(pGraph, videoDestination.X, videoDestination.Y, videoDestination.Width, videoDestination.Height);
            return ResultCode.S_OK;
        }

        public virtual Bitmap GetCurrentImage() => pVMRFilter?.GetCurrentImage();

        /// <summary>
        /// Shifts the stream's output rectangle by dx, dy (composition area units).
        /// </summary>
        public virtual int MoveOuputRect(int streamNum, float dx, float dy)
        {
            if (pVMRFilter == null)
                return ResultCode.E_FAIL;
            var rect = new NormRect();
            int hr = pVMRFilter.GetOuputRect(streamNum, rect);
            if (hr < 0)
                return hr;
            rect.left += dx;
            rect.right += dx;
            rect.top += dy;
            rect.bottom += dy;
            return pVMRFilter.SetOuputRect(streamNum, rect);
        }

        protected virtual unsafe void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposed)
                return;
            disposed = true;
            if (disposing)
                pVMRFilter?.Dispose();
            pVMRFilter = null;
            if (pMediaControl != null)
            {
                IMediaControl.Stop(pMediaControl);
                NativeObjects.Release(pMediaControl);
                pMediaControl = null;
            }
            if (pGraph != null)
            {
                NativeObjects.Release(pGraph);
                pGraph = null;
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
