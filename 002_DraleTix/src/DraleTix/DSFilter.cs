/*
 * Keeps the mixing state of a renderer's streams and the settings of a bitmap blended over the
 * video. InitStreams sizes three parallel arrays with one entry per stream. Every stream accessor
 * checks the stream number against them and returns E_INVALIDARG when it is out of range. Values
 * are only stored here; derived renderers can override HasDeinterlaceCapabilities, GetCurrentImage
 * and Dispose(bool).
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;

namespace DraleTix
{
    /// <summary>
    /// Base of the video renderers (VMR-7, VMR-9, EVR): the mixer's streams, each with its output
    /// rectangle, alpha and z order, and the bitmap blended over the video.
    /// </summary>
    public abstract class DSFilter : IDisposable
    {
        /// <summary>
        /// Empty until InitStreams runs, so until then every stream call fails with E_INVALIDARG.
        /// All three arrays always have the same length.
        /// </summary>
        protected NormRect[] outputRects = new NormRect[0];
        protected float[] alphas = new float[0];
        protected int[] zOrders = new int[0];
        protected int mixerMode;
        protected int mixerParam;
        protected IntPtr blendDC;
        protected IntPtr blendBitmap;
        protected bool blending;
        protected float blendAlpha;
        protected Size blendSize;
        private bool disposed;

        protected DSFilter()
        {
        }

        /// <summary>
        /// The finalizer passes false, since managed objects may already be gone.
        /// </summary>
        ~DSFilter()
        {
            Dispose(false);
        }

        /// <summary>
        /// Gives each of the mixer's streams the whole composition area, opaque, in stream order.
        /// </summary>
        protected void InitStreams(int nbStreams)
        {
            // Replaces the arrays, dropping earlier settings. For example, with nbStreams 2 both
            // streams get the rectangle (0,0,1,1) and alpha 1, with z orders 0 and 1.
            outputRects = new NormRect[nbStreams];
            alphas = new float[nbStreams];
            zOrders = new int[nbStreams];
            for (int i = 0; i < nbStreams; i++)
            {
                outputRects[i] = new NormRect(0f, 0f, 1f, 1f);
                alphas[i] = 1f;
                zOrders[i] = i;
            }
        }

        public int StreamCount => outputRects.Length;

        private bool ValidStream(int streamNum) => streamNum >= 0 && streamNum < outputRects.Length;

        [return: MarshalAs(UnmanagedType.U1)]
        public virtual bool HasDeinterlaceCapabilities() => false;

        public int SetAlpha(int streamNum, float alpha)
        {
            // Alpha must lie in 0..1 inclusive, so 1.5 or -0.1 is rejected and the stored value is
            // left as it was.
            if (!ValidStream(streamNum) || alpha < 0f || alpha > 1f)
                return ResultCode.E_INVALIDARG;
            alphas[streamNum] = alpha;
            return ResultCode.S_OK;
        }

        public int GetAlpha(int streamNum, out float alpha)
        {
            // On an invalid stream the out value is 0 and the result is E_INVALIDARG.
            alpha = ValidStream(streamNum) ? alphas[streamNum] : 0f;
            return ValidStream(streamNum) ? ResultCode.S_OK : ResultCode.E_INVALIDARG;
        }

        public int GetZOrder(int streamNum, out int order)
        {
            order = ValidStream(streamNum) ? zOrders[streamNum] : 0;
            return ValidStream(streamNum) ? ResultCode.S_OK : ResultCode.E_INVALIDARG;
        }

        public int SetZOrder(int streamNum, int order)
        {
            // Only the stream number is checked; any order value is stored.
            if (!ValidStream(streamNum))
                return ResultCode.E_INVALIDARG;
            zOrders[streamNum] = order;
            return ResultCode.S_OK;
        }

        /// <summary>
        /// Copies the stream's rectangle into aNormRect.
        /// </summary>
        public int GetOuputRect(int streamNum, NormRect aNormRect)
        {
            if (!ValidStream(streamNum) || aNormRect == null)
                return ResultCode.E_INVALIDARG;
            NormRect r = outputRects[streamNum];
            // The fields are copied into the caller's object rather than replacing it, so the
            // caller keeps its own reference.
            aNormRect.left = r.left;
            aNormRect.top = r.top;
            aNormRect.right = r.right;
            aNormRect.bottom = r.bottom;
            return ResultCode.S_OK;
        }

        public int SetOuputRect(int streamNum, NormRect aNormRect)
        {
            if (!ValidStream(streamNum) || aNormRect == null)
                return ResultCode.E_INVALIDARG;
            // A copy is stored, so later changes to the caller's object don't reach the mixer
            // state.
            outputRects[streamNum] = aNormRect.Copy();
            return ResultCode.S_OK;
        }

        public int SetMixerMode(int mode, int param)
        {
            mixerMode = mode;
            mixerParam = param;
            return ResultCode.S_OK;
        }

        /// <summary>
        /// Sets the bitmap (selected in hdc) blended over the video with the given alpha; blend
        /// false removes it.
        /// </summary>
        public int PrepareToBlend(IntPtr hdc, IntPtr hBitmap, [MarshalAs(UnmanagedType.U1)] bool blend, float alpha, int width, int height)
        {
            // Handles are stored as given, without checks.
            blendDC = hdc;
            blendBitmap = hBitmap;
            blending = blend;
            blendAlpha = alpha;
            blendSize = new Size(width, height);
            return ResultCode.S_OK;
        }

        public unsafe int PrepareToBlend(IntPtr hdc, [MarshalAs(UnmanagedType.U1)] bool blend, float alpha, int width, int height,
            CaptureNative.NativeDeviceContext* memDC, CaptureNative.NativeBitmap* memBM)
        {
            // Blending needs memDC and memBM; removing the blend accepts nulls.
            if (blend && (memDC == null || memBM == null))
                return ResultCode.E_POINTER;
            // A zero hdc falls back to memDC's pointer used as the DC handle.
            return PrepareToBlend(hdc != IntPtr.Zero ? hdc : (IntPtr)memDC, (IntPtr)memBM, blend, alpha, width, height);
        }

        /// <summary>
        /// The image the renderer shows; null when it shows none.
        /// </summary>
        public virtual Bitmap GetCurrentImage() => null;

        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // The base class only marks itself disposed; derived classes release their objects in
            // their overrides.
            disposed = true;
        }

        public void Dispose()
        {
            // Dispose(true) runs only once, and SuppressFinalize keeps the finalizer from calling
            // Dispose(false) afterwards.
            if (!disposed)
                Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
