/*
 * Wraps a native media graph that plays one or more sources through a single mixing renderer, and
 * exposes per-stream layout, overlay drawing and seeking on top of it. A constructor builds the
 * graph, the renderer and the control interfaces in order, and records the first failure in
 * buildError. Stream placement works on videoRect, a cached rectangle per stream in normalized
 * coordinates where 0 to 1 spans the output. Layout helpers edit those rectangles and then push
 * them to pVMRFilter through SetOuputRect, which only updates the cache when the filter accepts.
 * Text and shape drawing go into the memory device context made by GetOverlayDC, which
 * PrepareToBlend can then hand to the renderer.
 */
using System;
using System.Collections.Specialized;
using System.Drawing;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace DraleTix
{
    public partial class VideoPlayer : DSGraph
    {
        /// <summary>
        /// Public, static and writable, so every VideoPlayer shares a single value of each of these
        /// four codes and any caller can change them.
        /// </summary>
        public static uint mWM_PAINT = 15U;

        public static uint mWM_GRAPHNOTIFY = 1037U;

        public static uint mEC_REPAINT = 5U;

        public static uint mEC_COMPLETE = 1U;

        protected unsafe CaptureNative.IVideoFrameStep* pVideoFrameStep;

        protected unsafe CaptureNative.IMediaSeeking* pMediaSeeking;

        protected unsafe CaptureNative.IMediaSeeking*[] pMediaSeekingTab;

        protected unsafe CaptureNative.IMediaEvent* pMediaEvent;

        protected unsafe CaptureNative.DsFilter* pDeinterlaceFilter;

        protected unsafe CaptureNative.DsFilter*[] pDirectSoundRendererTab;

        protected unsafe CaptureNative.IBasicAudio*[] pBasicAudioTab;

        /// <summary>
        /// Number of sources; every per-stream loop in this class runs from 0 (or 1) up to this
        /// count.
        /// </summary>
        protected int srcCount;

        protected int timeFormat;

        /// <summary>
        /// Cached output rectangle per stream, in normalized units where 0..1 covers the whole
        /// output; values outside that range place a stream partly off the visible area.
        /// </summary>
        protected NormRect[] videoRect;

        protected double[] startTimes;

        protected double[] stopTimes;

        /// <summary>
        /// Memory device context and bitmap created by GetOverlayDC; the drawing methods and the
        /// five-argument PrepareToBlend use them, so GetOverlayDC must run first.
        /// </summary>
        protected unsafe CaptureNative.NativeDeviceContext* memDC;

        protected unsafe CaptureNative.NativeBitmap* memBM;

        protected IntPtr szFile;

        protected double startTime;

        protected double stopTime;

        protected SyncCounter syncPlayersCounter;

        /// <summary>
        /// Small native block allocated in each constructor before initialisation starts.
        /// </summary>
        private unsafe int* nativeBuffer;

        /// <summary>
        /// Starts true in every constructor; in this class it is only read and written through
        /// AudioRendererEnabled.
        /// </summary>
        private bool audioRendererEnabled;

        private bool isInterlaced;

        /// <summary>
        /// Returns true only for the four fixed codes listed; any other value, zero included, gives
        /// false.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool IsCompressedFourCC(uint a)
        {
            return ((a == 842094158 || a == 875967048 || a == 1395937357) ? true : (a == 877088845));
        }

        /// <summary>
        /// Builds the player in three stages, each run only while buildError is still non-negative:
        /// the graph builder, then the renderer, then the control interfaces. A failing stage
        /// leaves its negative code in buildError and skips the rest, so callers check buildError
        /// rather than catch an exception. The last parameter is not used here.
        /// </summary>
        private unsafe void InitPlayer(Control a, IntPtr b, RendererTypes c, int d, int e)
        {
            // Clears members first so a failed stage leaves fields in a known state for Dispose.
            ResetMembers();
            itsContainer = a;
            buildError = InitGraphBuilder();
            if (buildError >= 0)
            {
                // The container's window handle is passed to the renderer as its user data,
                // together with the renderer type and the stream count d.
                IntPtr userdata = a.Handle;
                buildError = CreateRenderer(userdata, c, d);
                if (buildError >= 0)
                {
                    itsContainer = a;
                    // A zero application handle leaves theHWND null rather than casting zero to a
                    // window pointer.
                    if ((void*)b != null)
                    {
                        theHWND = (CaptureNative.NativeWindow*)((void*)b);
                    }
                    else
                    {
                        theHWND = null;
                    }

                    buildError = CreateInterfaces();
                }
            }
        }

        /// <summary>
        /// Builds a player for nbStreams streams; if InitPlayer throws, the finally block disposes
        /// the base before the exception leaves the constructor.
        /// </summary>
        public unsafe VideoPlayer(Control container, IntPtr hwndApp, RendererTypes rendererType, int nbStreams, int id)
            : base(id)
        {
            // Allocated before initialisation so that it exists even when InitPlayer fails part
            // way.
            int* num = (int*)Module1.AllocateMemory(20u);
            nativeBuffer = num;
            audioRendererEnabled = true;
            isInterlaced = false;
            // The flag is set only after InitPlayer returns, so base.Dispose(true) runs on an
            // exception and not on success.
            bool flag = false;
            try
            {
                InitPlayer(container, hwndApp, rendererType, nbStreams, id);
                flag = true;
            }
            finally
            {
                if (!flag)
                {
                    base.Dispose(true);
                }
            }
        }

        /// <summary>
        /// Same as the stream-count constructor with the stream count fixed at 1.
        /// </summary>
        public unsafe VideoPlayer(Control container, IntPtr hwndApp, RendererTypes rendererType, int id)
            : base(id)
        {
            int* num = (int*)Module1.AllocateMemory(20u);
            nativeBuffer = num;
            audioRendererEnabled = true;
            isInterlaced = false;
            bool flag = false;
            try
            {
                InitPlayer(container, hwndApp, rendererType, 1, id);
                flag = true;
            }
            finally
            {
                if (!flag)
                {
                    base.Dispose(true);
                }
            }
        }

        /// <summary>
        /// Uses the container's own window handle as the application window, with one stream.
        /// </summary>
        public unsafe VideoPlayer(Control container, RendererTypes rendererType, int id)
            : base(id)
        {
            int* num = (int*)Module1.AllocateMemory(20u);
            nativeBuffer = num;
            audioRendererEnabled = true;
            isInterlaced = false;
            bool flag = false;
            try
            {
                // Reading Control.Handle creates the window handle if the control does not have
                // one yet.
                IntPtr handle = container.Handle;
                InitPlayer(container, handle, rendererType, 1, id);
                // Keeps this instance reachable until initialisation has finished with its native
                // pointers.
                GC.KeepAlive(this);
                flag = true;
            }
            finally
            {
                if (!flag)
                {
                    base.Dispose(true);
                }
            }
        }

        /// <summary>
        /// Explicit-dispose path; it frees the same native resources as the finalizer path.
        /// </summary>
        private void Destroy()
        {
            FreeNativeResources();
        }

        /// <summary>
        /// Both paths free native resources first and call the base Dispose in a finally block, so
        /// base cleanup still runs if freeing throws.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // Finalizer path: only native resources are released and the base is told that managed
            // objects must not be touched.
            if (!disposing)
            {
                try
                {
                    FreeNativeResources();
                }
                finally
                {
                    base.Dispose(false);
                }
            }
            else
            {
                try
                {
                    Destroy();
                }
                finally
                {
                    base.Dispose(true);
                }
            }
        }

        /// <summary>
        /// Write-only; the counter is only stored here.
        /// </summary>
        public SyncCounter SyncPlayersCounter
        {
            set
            {
                syncPlayersCounter = value;
            }
        }

        public int CountOfSources
        {
            get
            {
                return srcCount;
            }
        }

        /// <summary>
        /// Adds every name in order through AddSrcFileName, then evens out the stream alphas so the
        /// new set is blended equally. An empty collection adds nothing but still runs
        /// EgaliseAlpha.
        /// </summary>
        public virtual int AddSrcFileNames(StringCollection srcFileNames)
        {
            int num = 0;
            if (0 < srcFileNames.Count)
            {
                do
                {
                    AddSrcFileName(srcFileNames[num]);
                  num=num+1;
                }
                while (num < srcFileNames.Count);
            }
            // Runs after all additions so the alpha is computed from the final srcCount.
            EgaliseAlpha();
            return -1;
        }

        /// <summary>
        /// Gives every stream the same alpha of 1/srcCount and returns the result of the last
        /// SetAlpha call; without a renderer, or with no sources, it returns the failure code.
        /// </summary>
        public int EgaliseAlpha()
        {
            if (pVMRFilter == null)
            {
                return -2147467259;
            }
            int num = srcCount;
            // Example: 4 sources give 1.0/4 = 0.25 each; a count of 0 would give 1, but then the
            // loop below does not run.
            float num2 = ((num > 0) ? ((float)(1.0 / (float)num)) : 1f);
            float alpha = num2;
            int num3 = 0;
            // Stays the failure code when the loop does not run, so zero sources report failure.
            int result = -2147467259;
            if (0 < num)
            {
              do
              {
                    result = pVMRFilter.SetAlpha(num3, alpha);
                  num3=num3+1;
                }
                while (num3 < srcCount);
            }
            GC.KeepAlive(this);
            return result;
        }

        /// <summary>
        /// Forwards to the mixing renderer; returns the failure code when no renderer was created.
        /// </summary>
        public int SetAlpha(int streamNum, float alpha)
        {
            DSFilter dSFilter = pVMRFilter;
            if (dSFilter == null)
            {
                return -2147467259;
            }
            int result = dSFilter.SetAlpha(streamNum, alpha);
            GC.KeepAlive(this);
            return result;
        }

        /// <summary>
        /// With no renderer, order is set to 0 so the out parameter is always assigned before the
        /// failure code is returned.
        /// </summary>
        public int GetZOrder(int streamNum, out int order)
        {
            DSFilter dSFilter = pVMRFilter;
            if (dSFilter == null)
            {
                order = 0;
                return -2147467259;
            }
            int result = dSFilter.GetZOrder(streamNum, out order);
            GC.KeepAlive(this);
            return result;
        }

        /// <summary>
        /// Higher order values are what PlaceAutomatically gives the main stream (1) against the
        /// others (0).
        /// </summary>
        public int SetZOrder(int streamNum, int order)
        {
            DSFilter dSFilter = pVMRFilter;
            if (dSFilter == null)
            {
                return -2147467259;
            }
            int result = dSFilter.SetZOrder(streamNum, order);
            GC.KeepAlive(this);
            return result;
        }

        /// <summary>
        /// Reads the rectangle from the renderer rather than from the videoRect cache.
        /// </summary>
        public int GetOuputRect(int streamNum, [Out] NormRect aNormRect)
        {
            DSFilter dSFilter = pVMRFilter;
            if (dSFilter == null)
            {
                return -2147467259;
            }
            int result = dSFilter.GetOuputRect(streamNum, aNormRect);
            GC.KeepAlive(this);
            return result;
        }

        /// <summary>
        /// Sends a stream's rectangle to the renderer; every layout method in this class goes
        /// through here to apply a rectangle.
        /// </summary>
        public int SetOuputRect(int streamNum, NormRect aNormRect)
        {
            DSFilter dSFilter = pVMRFilter;
            if (dSFilter == null)
            {
                return -2147467259;
            }
            int num = dSFilter.SetOuputRect(streamNum, aNormRect);
            // The cache is updated only on success, so videoRect keeps matching what the renderer
            // last accepted.
            if (num >= 0)
            {
                videoRect[streamNum] = aNormRect;
            }
            return num;
        }

        /// <summary>
        /// The base class moves the stream in the renderer; on success the cached rectangle is
        /// shifted by the same amounts, e.g. left 0, right 1 with dx 0.25 becomes 0.25..1.25.
        /// </summary>
        public override int MoveOuputRect(int streamNum, float dx, float dy)
        {
            int num = base.MoveOuputRect(streamNum, dx, dy);
            if (num >= 0)
            {
                NormRect[] array = videoRect;
                array[streamNum].left += dx;
                NormRect[] array2 = videoRect;
                array2[streamNum].right += dx;
                NormRect[] array3 = videoRect;
                array3[streamNum].top += dy;
                NormRect[] array4 = videoRect;
                array4[streamNum].bottom += dy;
            }
            return num;
        }

        /// <summary>
        /// Lays out all streams from mode flags: Divide splits the output between 2, 3 or 4
        /// streams, PIP shows stream param full size with the others in corners, and Mix also sets
        /// alpha and z-order. It then passes mode and param to the renderer and pushes each cached
        /// rectangle, stopping at the first result that is not exactly zero. Under Divide, other
        /// stream counts keep their current rectangles.
        /// </summary>
        public int PlaceAutomatically(uint mode, uint param)
        {
            if ((MIXER_MODE.Divide & mode) != 0)
            {
                int num = srcCount;
                if (num == 2)
                {
                    // Side by side: each stream keeps a full-size rectangle offset by half a
                    // width, so stream 0 spans x -0.5..0.5 and stream 1 spans x 0.5..1.5; with
                    // Scale the clamp trims them to the left and right halves.
                    if ((MIXER_MODE.Vertical & param) != 0)
                    {
                        NormRect[] array = videoRect;
                        array[0].top = 0f;
                        array[0].left = -0.5f;
                        array[0].bottom = 1f;
                        array[0].right = 0.5f;
                        NormRect[] array2 = videoRect;
                        array2[1].top = 0f;
                        array2[1].left = 0.5f;
                        array2[1].bottom = 1f;
                        array2[1].right = 1.5f;
                    }
                    else
                    {
                        // Stacked: the same half offset applied vertically, so after clamping
                        // stream 0 is the top half and stream 1 the bottom half.
                        NormRect[] array3 = videoRect;
                        array3[0].top = -0.5f;
                        array3[0].left = 0f;
                        array3[0].bottom = 0.5f;
                        array3[0].right = 1f;
                        NormRect[] array4 = videoRect;
                        array4[1].top = 0.5f;
                        array4[1].left = 0f;
                        array4[1].bottom = 1.5f;
                        array4[1].right = 1f;
                    }
                }
                else if (num == 3)
                {
                    // After clamping, stream 0 fills the left half, stream 1 the bottom-right
                    // quarter and stream 2 the top-right quarter.
                    if ((MIXER_MODE.Vertical & param) != 0)
                    {
                        NormRect[] array5 = videoRect;
                        array5[0].top = 0f;
                        array5[0].left = -0.5f;
                        array5[0].bottom = 1f;
                        array5[0].right = 0.5f;
                        NormRect[] array6 = videoRect;
                        array6[1].top = 0.5f;
                        array6[1].left = 0.5f;
                        array6[1].bottom = 1.5f;
                        array6[1].right = 1.5f;
                        NormRect[] array7 = videoRect;
                        array7[2].top = -0.5f;
                        array7[2].left = 0.5f;
                        array7[2].bottom = 0.5f;
                        array7[2].right = 1.5f;
                    }
                    else
                    {
                        // After clamping, stream 0 fills the top half, stream 1 the bottom-left
                        // quarter and stream 2 the bottom-right quarter.
                        NormRect[] array8 = videoRect;
                        array8[0].top = -0.5f;
                        array8[0].left = 0f;
                        array8[0].bottom = 0.5f;
                        array8[0].right = 1f;
                        NormRect[] array9 = videoRect;
                        array9[1].top = 0.5f;
                        array9[1].left = -0.5f;
                        array9[1].bottom = 1.5f;
                        array9[1].right = 0.5f;
                        NormRect[] array10 = videoRect;
                        array10[2].top = 0.5f;
                        array10[2].left = 0.5f;
                        array10[2].bottom = 1.5f;
                        array10[2].right = 1.5f;
                    }
                }
                else if (num == 4)
                {
                    // Four quarters after clamping: stream 0 top-left, 1 bottom-left, 2 top-right,
                    // 3 bottom-right; the Vertical flag has no effect here.
                    NormRect[] array11 = videoRect;
                    array11[0].top = -0.5f;
                    array11[0].left = -0.5f;
                    array11[0].bottom = 0.5f;
                    array11[0].right = 0.5f;
                    NormRect[] array12 = videoRect;
                    array12[1].top = 0.5f;
                    array12[1].left = -0.5f;
                    array12[1].bottom = 1.5f;
                    array12[1].right = 0.5f;
                    NormRect[] array13 = videoRect;
                    array13[2].top = -0.5f;
                    array13[2].left = 0.5f;
                    array13[2].bottom = 0.5f;
                    array13[2].right = 1.5f;
                    NormRect[] array14 = videoRect;
                    array14[3].top = 0.5f;
                    array14[3].left = 0.5f;
                    array14[3].bottom = 1.5f;
                    array14[3].right = 1.5f;
                }
                // Without Scale the rectangles stay half off screen, so each stream shows only
                // part of its image in its area.
                if ((MIXER_MODE.Scale & mode) != 0)
                {
                    FitIntoCompositionArea();
                }
            }
            else if ((MIXER_MODE.PIP & mode) != 0)
            {
                // Stream param becomes the full background; param must be a valid stream index.
                NormRect[] array15 = videoRect;
                array15[(int)param].top = 0f;
                array15[(int)param].left = 0f;
                array15[(int)param].bottom = 1f;
                array15[(int)param].right = 1f;
                int num2 = 0;
                if (0 < srcCount)
                {
                    do
                    {
                        if (num2 != (int)param)
                        {
                            float num3;
                            float num4;
                            float top;
                            float left;
                            // Corner slots 0.3 wide: odd indexes go to top 0.05..0.35, even ones
                            // to 0.65..0.95; indexes below 2 go to x 0.05..0.35, the rest to
                            // 0.65..0.95. So stream 1 is top-left, 0 bottom-left, 2 bottom-right
                            // and 3 top-right; a fifth stream would share a corner.
                            if (num2 % 2 != 0)
                            {
                                num3 = 0.35f;
                                top = 0.05f;
                            }
                            else
                            {
                                num3 = 0.95f;
                                top = 0.65f;
                            }
                            if (num2 < 2)
                            {
                                num4 = 0.05f;
                                left = 0.35f;
                            }
                            else
                            {
                                num4 = 0.65f;
                                left = 0.95f;
                            }
                            NormRect[] array16 = videoRect;
                            array16[num2].top = top;
                            array16[num2].left = num4;
                            array16[num2].bottom = num3;
                            array16[num2].right = left;
                        }
                      num2=num2+1;
                    }
                    while (num2 < srcCount);
                }
                // The main stream gets full alpha and z-order 1, the others 0.75 and z-order 0;
                // only SetZOrder results are checked.
                if ((MIXER_MODE.Mix & mode) != 0)
                {
                    int num5 = 0;
                    int num6 = 0;
                    if (0 < srcCount)
                    {
                        // Stops at the first stream whose SetZOrder result is not zero, leaving
                        // later streams unchanged.
                        while (num6 == 0)
                        {
                            if (num5 == (int)param)
                            {
                                SetAlpha(num5, 1f);
                                num6 = SetZOrder(num5, 1);
                            }
                            else
                            {
                                SetAlpha(num5, 0.75f);
                                num6 = SetZOrder(num5, 0);
                            }
                         num5=num5+1;
                            if (num5 >= srcCount)
                            {
                                break;
                            }
                        }
                    }
                }
            }
            // Called only when a renderer exists; its return value is not used.
            pVMRFilter?.SetMixerMode((int)mode, (int)param);
            int num7 = 0;
            int result = 0;
            // Because SetOuputRect fails without a renderer, the loop then ends after stream 0 and
            // that failure is returned.
            if (0 < srcCount)
            {
                while (result == 0)
                {
                    result = SetOuputRect(num7, videoRect[num7]);
                  num7=num7+1;
                    if (num7 >= srcCount)
                    {
                        break;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Same layouts as PlaceAutomatically shifted up by one index, so streams 1 onward share
        /// the space while stream 0 is given a fixed rectangle. Unlike PlaceAutomatically it does
        /// not call SetMixerMode, and only streams from index 1 are pushed to the renderer.
        /// </summary>
        public int PlaceAutomatically2(uint mode, uint param)
        {
            if ((MIXER_MODE.Divide & mode) != 0)
            {
                int num = srcCount;
                // Three sources means two arranged streams (1 and 2), laid out like the two-source
                // case of PlaceAutomatically.
                if (num == 3)
                {
                    if ((MIXER_MODE.Vertical & param) != 0)
                    {
                        NormRect[] array = videoRect;
                        array[1].top = 0f;
                        array[1].left = -0.5f;
                        array[1].bottom = 1f;
                        array[1].right = 0.5f;
                        NormRect[] array2 = videoRect;
                        array2[2].top = 0f;
                        array2[2].left = 0.5f;
                        array2[2].bottom = 1f;
                        array2[2].right = 1.5f;
                    }
                    else
                    {
                        NormRect[] array3 = videoRect;
                        array3[1].top = -0.5f;
                        array3[1].left = 0f;
                        array3[1].bottom = 0.5f;
                        array3[1].right = 1f;
                        NormRect[] array4 = videoRect;
                        array4[2].top = 0.5f;
                        array4[2].left = 0f;
                        array4[2].bottom = 1.5f;
                        array4[2].right = 1f;
                    }
                }
                else if (num == 4)
                {
                    if ((MIXER_MODE.Vertical & param) != 0)
                    {
                        NormRect[] array5 = videoRect;
                        array5[1].top = 0f;
                        array5[1].left = -0.5f;
                        array5[1].bottom = 1f;
                        array5[1].right = 0.5f;
                        NormRect[] array6 = videoRect;
                        array6[2].top = 0.5f;
                        array6[2].left = 0.5f;
                        array6[2].bottom = 1.5f;
                        array6[2].right = 1.5f;
                        NormRect[] array7 = videoRect;
                        array7[3].top = -0.5f;
                        array7[3].left = 0.5f;
                        array7[3].bottom = 0.5f;
                        array7[3].right = 1.5f;
                    }
                    else
                    {
                        NormRect[] array8 = videoRect;
                        array8[1].top = -0.5f;
                        array8[1].left = 0f;
                        array8[1].bottom = 0.5f;
                        array8[1].right = 1f;
                        NormRect[] array9 = videoRect;
                        array9[2].top = 0.5f;
                        array9[2].left = -0.5f;
                        array9[2].bottom = 1.5f;
                        array9[2].right = 0.5f;
                        NormRect[] array10 = videoRect;
                        array10[3].top = 0.5f;
                        array10[3].left = 0.5f;
                        array10[3].bottom = 1.5f;
                        array10[3].right = 1.5f;
                    }
                }
                else if (num == 5)
                {
                    NormRect[] array11 = videoRect;
                    array11[1].top = -0.5f;
                    array11[1].left = -0.5f;
                    array11[1].bottom = 0.5f;
                    array11[1].right = 0.5f;
                    NormRect[] array12 = videoRect;
                    array12[2].top = 0.5f;
                    array12[2].left = -0.5f;
                    array12[2].bottom = 1.5f;
                    array12[2].right = 0.5f;
                    NormRect[] array13 = videoRect;
                    array13[3].top = -0.5f;
                    array13[3].left = 0.5f;
                    array13[3].bottom = 0.5f;
                    array13[3].right = 1.5f;
                    NormRect[] array14 = videoRect;
                    array14[4].top = 0.5f;
                    array14[4].left = 0.5f;
                    array14[4].bottom = 1.5f;
                    array14[4].right = 1.5f;
                }
                if ((MIXER_MODE.Scale & mode) != 0)
                {
                    FitIntoCompositionArea();
                }
            }
            else if ((MIXER_MODE.PIP & mode) != 0)
            {
                NormRect[] array15 = videoRect;
                array15[(int)param].top = 0f;
                array15[(int)param].left = 0f;
                array15[(int)param].bottom = 1f;
                array15[(int)param].right = 1f;
                // The corner loop starts at stream 1, so stream 0 is never placed in a corner.
                int num2 = 1;
                if (1 < srcCount)
                {
                    do
                    {
                        if (num2 != (int)param)
                        {
                            float num3;
                            float num4;
                            float top;
                            float left;
                            if (num2 % 2 != 0)
                            {
                                num3 = 0.35f;
                                top = 0.05f;
                            }
                            else
                            {
                                num3 = 0.95f;
                                top = 0.65f;
                            }
                            if (num2 < 2)
                            {
                                num4 = 0.05f;
                                left = 0.35f;
                            }
                            else
                            {
                                num4 = 0.65f;
                                left = 0.95f;
                            }
                            NormRect[] array16 = videoRect;
                            array16[num2].top = top;
                            array16[num2].left = num4;
                            array16[num2].bottom = num3;
                            array16[num2].right = left;
                        }
                      num2=num2+1;
                    }
                    while (num2 < srcCount);
                }
                if ((MIXER_MODE.Mix & mode) != 0)
                {
                    int num5 = 1;
                    int num6 = 0;
                    if (1 < srcCount)
                    {
                        while (num6 == 0)
                        {
                            if (num5 == (int)param)
                            {
                                SetAlpha(num5, 1f);
                                num6 = SetZOrder(num5, 1);
                            }
                            else
                            {
                                SetAlpha(num5, 0.75f);
                                num6 = SetZOrder(num5, 0);
                            }
                         num5=num5+1;
                            if (num5 >= srcCount)
                            {
                                break;
                            }
                        }
                    }
                }
            }
            // Set after any Scale clamp, so stream 0 always keeps x -0.5..0.5 over the full height
            // in the cache.
            NormRect[] array17 = videoRect;
            array17[0].top = 0f;
            array17[0].left = -0.5f;
            array17[0].bottom = 1f;
            array17[0].right = 0.5f;
            // Starts at 1, so stream 0's rectangle is only stored in videoRect and not sent to the
            // renderer here.
            int num7 = 1;
            int result = 0;
            if (1 < srcCount)
            {
                while (result == 0)
                {
                    result = SetOuputRect(num7, videoRect[num7]);
                  num7=num7+1;
                    if (num7 >= srcCount)
                    {
                        break;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Goes through every stream and, for each edge below 0 or above 1, assigns the nearest
        /// bound (0 or 1) through the local normRect. It does not call the renderer;
        /// PlaceAutomatically pushes the rectangles afterwards.
        /// </summary>
        public void FitIntoCompositionArea()
        {
            int num = 0;
            if (0 < srcCount)
            {
                do
                {
                    NormRect[] array = videoRect;
                    NormRect normRect = array[num];
                    float top = normRect.top;
                    if (top < 0f)
                    {
                        NormRect[] array2 = videoRect;
                        normRect = array2[num];
                        normRect.top = 0f;
                    }
                    else if (top > 1f)
                    {
                        NormRect[] array3 = videoRect;
                        normRect = array3[num];
                        normRect.top = 1f;
                    }
                    NormRect[] array4 = videoRect;
                    normRect = array4[num];
                    float left = normRect.left;
                    if (left < 0f)
                    {
                        NormRect[] array5 = videoRect;
                        normRect = array5[num];
                        normRect.left = 0f;
                    }
                    else if (left > 1f)
                    {
                        NormRect[] array6 = videoRect;
                        normRect = array6[num];
                        normRect.left = 1f;
                    }
                    NormRect[] array7 = videoRect;
                    normRect = array7[num];
                    float bottom = normRect.bottom;
                    if (bottom < 0f)
                    {
                        NormRect[] array8 = videoRect;
                        normRect = array8[num];
                        normRect.bottom = 0f;
                    }
                    else if (bottom > 1f)
                    {
                        NormRect[] array9 = videoRect;
                        normRect = array9[num];
                        normRect.bottom = 1f;
                    }
                    NormRect[] array10 = videoRect;
                    normRect = array10[num];
                    float right = normRect.right;
                    if (right < 0f)
                    {
                        NormRect[] array11 = videoRect;
                        normRect = array11[num];
                        normRect.right = 0f;
                    }
                    else if (right > 1f)
                    {
                        NormRect[] array12 = videoRect;
                        normRect = array12[num];
                        normRect.right = 1f;
                    }
                    num=num+1;
                }
                while (num < srcCount);
            }
        }

        /// <summary>
        /// Treats one stream's edges like FitIntoCompositionArea, assigning 0 or 1 to any edge
        /// outside 0..1, then pushes the result to the renderer.
        /// </summary>
        public int AutoScale(int streamNum)
        {
            NormRect[] array = videoRect;
            NormRect normRect = array[streamNum];
            float top = normRect.top;
            if (top < 0f)
            {
                NormRect[] array2 = videoRect;
                normRect = array2[streamNum];
                normRect.top = 0f;
            }
            else if (top > 1f)
            {
                NormRect[] array3 = videoRect;
                normRect = array3[streamNum];
                normRect.top = 1f;
            }
            NormRect[] array4 = videoRect;
            normRect = array4[streamNum];
            float left = normRect.left;
            if (left < 0f)
            {
                NormRect[] array5 = videoRect;
                normRect = array5[streamNum];
                normRect.left = 0f;
            }
            else if (left > 1f)
            {
                NormRect[] array6 = videoRect;
                normRect = array6[streamNum];
                normRect.left = 1f;
            }
            NormRect[] array7 = videoRect;
            normRect = array7[streamNum];
            float bottom = normRect.bottom;
            if (bottom < 0f)
            {
                NormRect[] array8 = videoRect;
                normRect = array8[streamNum];
                normRect.bottom = 0f;
            }
            else if (bottom > 1f)
            {
                NormRect[] array9 = videoRect;
                normRect = array9[streamNum];
                normRect.bottom = 1f;
            }
            NormRect[] array10 = videoRect;
            normRect = array10[streamNum];
            float right = normRect.right;
            if (right < 0f)
            {
                NormRect[] array11 = videoRect;
                normRect = array11[streamNum];
                normRect.right = 0f;
            }
            else if (right > 1f)
            {
                NormRect[] array12 = videoRect;
                normRect = array12[streamNum];
                normRect.right = 1f;
            }
            // Sends the local normRect, which was last read from videoRect[streamNum], and returns
            // the renderer's result.
            return SetOuputRect(streamNum, normRect);
        }

        /// <summary>
        /// Applies AutoScale to each stream in turn and stops at the first result that is not zero;
        /// with no sources it returns 0.
        /// </summary>
        public int AutoScale()
        {
            int num = 0;
            int result = 0;
            if (0 < srcCount)
            {
                while (result == 0)
                {
                    result = AutoScale(num);
                  num=num+1;
                    if (num >= srcCount)
                    {
                        break;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Sets the stream to cover the whole output, 0..1 on both axes, and pushes it; the cache
        /// is written before the call, whatever the renderer answers.
        /// </summary>
        public int ScaleMax(int streamNum)
        {
            NormRect[] array = videoRect;
            array[streamNum].top = 0f;
            NormRect[] array2 = videoRect;
            array2[streamNum].left = 0f;
            NormRect[] array3 = videoRect;
            array3[streamNum].bottom = 1f;
            NormRect[] array4 = videoRect;
            array4[streamNum].right = 1f;
            GC.KeepAlive(this);
            return SetOuputRect(streamNum, videoRect[streamNum]);
        }

        /// <summary>
        /// Swaps left and right so the renderer draws the stream mirrored; e.g. left 0, right 1
        /// becomes left 1, right 0. A second call swaps them back.
        /// </summary>
        public int MirrorH(int streamNum)
        {
            NormRect normRect = videoRect[streamNum];
            float right = normRect.right;
            normRect.right = normRect.left;
            normRect.left = right;
            int num = SetOuputRect(streamNum, normRect);
            if (num >= 0)
            {
                videoRect[streamNum] = normRect;
            }
            return num;
        }

        /// <summary>
        /// Swaps top and bottom, the vertical counterpart of MirrorH, storing the result only when
        /// the renderer accepts it.
        /// </summary>
        public int MirrorV(int streamNum)
        {
            NormRect normRect = videoRect[streamNum];
            float bottom = normRect.bottom;
            normRect.bottom = normRect.top;
            normRect.top = bottom;
            int num = SetOuputRect(streamNum, normRect);
            if (num >= 0)
            {
                videoRect[streamNum] = normRect;
            }
            return num;
        }

        /// <summary>
        /// True only when the renderer's runtime type is exactly VideoMixingRenderer9, so a derived
        /// type reports false.
        /// </summary>
        public bool SupportFlipHorizontal
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                bool result = ((pVMRFilter != null) ? (pVMRFilter.GetType() == typeof(VideoMixingRenderer9)) : false);
                GC.KeepAlive(this);
                return result;
            }
        }

        /// <summary>
        /// Reports and sets mirroring of stream 0 only; a stream counts as flipped when its right
        /// edge lies left of its left edge.
        /// </summary>
        public bool FlipHorizontal
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                float right = videoRect[0].right;
                float left = videoRect[0].left;
                return right < left;
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                // Setting false does nothing, and setting true mirrors only when right is strictly
                // greater than left, so an already flipped stream is not flipped back.
                if (!value)
                {
                    return;
                }
                float right = videoRect[0].right;
                float left = videoRect[0].left;
                if (right > left)
                {
                    MirrorH(0);
                }
            }
        }

        /// <summary>
        /// Reads the cached rectangle, so it reflects the last state SetOuputRect accepted or a
        /// layout method stored.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool IsFlipHorizontally(int streamNum)
        {
            NormRect normRect = videoRect[streamNum];
            return normRect.right < normRect.left;
        }

        /// <summary>
        /// Toggles each time it is called, because it swaps the edges through MirrorH.
        /// </summary>
        public void FlipHorizontally(int streamNum)
        {
            MirrorH(streamNum);
        }

        /// <summary>
        /// Same exact-type check as SupportFlipHorizontal.
        /// </summary>
        public bool SupportFlipVertical
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                bool result = ((pVMRFilter != null) ? (pVMRFilter.GetType() == typeof(VideoMixingRenderer9)) : false);
                GC.KeepAlive(this);
                return result;
            }
        }

        /// <summary>
        /// Vertical counterpart for stream 0: flipped when bottom is above top; setting true
        /// mirrors only an unflipped stream and false is ignored.
        /// </summary>
        public bool FlipVertical
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                float bottom = videoRect[0].bottom;
                float top = videoRect[0].top;
                return bottom < top;
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                if (!value)
                {
                    return;
                }
                float bottom = videoRect[0].bottom;
                float top = videoRect[0].top;
                if (bottom > top)
                {
                    MirrorV(0);
                }
            }
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public bool IsFlipVertically(int streamNum)
        {
            NormRect normRect = videoRect[streamNum];
            return normRect.bottom < normRect.top;
        }

        public void FlipVertically(int streamNum)
        {
            MirrorV(streamNum);
        }

        /// <summary>
        /// Only stored here; the flag is not read elsewhere in this class.
        /// </summary>
        public bool AudioRendererEnabled
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return audioRendererEnabled;
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                audioRendererEnabled = value;
            }
        }

        /// <summary>
        /// Write-only; applies the same mute state to each entry of pBasicAudioTab by index.
        /// </summary>
        public unsafe bool Mute
        {
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                int num = 0;
                if (0 < pBasicAudioTab.Length)
                {
                    do
                    {
                        SetMute(num, value);
                      num=num+1;
                    }
                    while (num < pBasicAudioTab.Length);
                }
            }
        }

        /// <summary>
        /// Draws into the overlay memory context from GetOverlayDC, with a pen of width 2 that is
        /// created and deleted around each call.
        /// </summary>
        public unsafe void DrawLine(Color color, Point pt1, Point pt2)
        {
            // Packs the color as red in the low byte, green next and blue above it; e.g. (255,
            // 128, 0) gives 0x000080FF.
            void* ptr = Module1.CreatePen(0, 2, color.R | ((color.G | ((uint)color.B << 8)) << 8));
            Module1.SelectObject(memDC, ptr);
            Module1.MoveToEx(memDC, pt1.X, pt1.Y, null);
            Module1.LineTo(memDC, pt2.X, pt2.Y);
            Module1.DeleteObject(ptr);
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Draws part of the ellipse bounded by x, y, width and height, with startAngle and
        /// sweepAnle in radians because they go straight into Math.Cos and Math.Sin.
        /// </summary>
        public unsafe void DrawArc(Color color, int x, int y, int width, int height, float startAngle, float sweepAnle)
        {
            void* ptr = Module1.CreatePen(0, 2, color.R | ((color.G | ((uint)color.B << 8)) << 8));
            Module1.SelectObject(memDC, ptr);
            // A negative sweep selects the other arc direction so the arc runs back from the start
            // angle.
            if (sweepAnle < 0f)
            {
                Module1.SetArcDirection(memDC, 2);
            }
            else
            {
                Module1.SetArcDirection(memDC, 1);
            }
            // End angle = start + sweep; the two radial points below are where these angles meet
            // the ellipse.
            double num = (double)startAngle + sweepAnle;
            double num2 = height;
            double num3 = width;
            // Each point is the center plus cos times half the width and minus sin times half the
            // height, so positive angles go up on screen. Example: x 0, y 0, size 100x100, start
            // 0, sweep pi/2 gives (100, 50) and (50, 0); results are truncated to int.
            Module1.Arc(memDC, x, y, x + width, y + height, x - (int)((Math.Cos(startAngle) + 1.0) * num3 * -0.5), y - (int)((1.0 - Math.Sin(startAngle)) * num2 * -0.5), x - (int)((Math.Cos(num) + 1.0) * num3 * -0.5), y - (int)((1.0 - Math.Sin(num)) * num2 * -0.5));
            Module1.DeleteObject(ptr);
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Same geometry as DrawArc, but fills the wedge with a solid brush of the given color.
        /// </summary>
        public unsafe void FillPie(Color color, int x, int y, int width, int height, float startAngle, float sweepAnle)
        {
            void* ptr = Module1.CreateSolidBrush(color.R | ((color.G | ((uint)color.B << 8)) << 8));
            Module1.SelectObject(memDC, ptr);
            if (sweepAnle < 0f)
            {
                Module1.SetArcDirection(memDC, 2);
            }
            else
            {
                Module1.SetArcDirection(memDC, 1);
            }
            double num = (double)startAngle + sweepAnle;
            double num2 = height;
            double num3 = width;
            Module1.Pie(memDC, x, y, x + width, y + height, x - (int)((Math.Cos(startAngle) + 1.0) * num3 * -0.5), y - (int)((1.0 - Math.Sin(startAngle)) * num2 * -0.5), x - (int)((Math.Cos(num) + 1.0) * num3 * -0.5), y - (int)((1.0 - Math.Sin(num)) * num2 * -0.5));
            Module1.DeleteObject(ptr);
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Draws text into the overlay memory context with a GDI font built from the .NET font; the
        /// font is deleted after drawing, so each call creates a new one.
        /// </summary>
        public unsafe void DrawString(string text, Font font, Color color, float x, float y)
        {
            void* ptr = CreateThisFont(font);
            Module1.SelectObject(memDC, ptr);
            // Text is drawn over a black background color.
            Module1.SetBkColor(memDC, 0u);
            Module1.SetTextColor(memDC, color.R | ((color.G | ((uint)color.B << 8)) << 8));
            // The text is copied to unmanaged UTF-16 memory for TextOutW and freed right after; x
            // and y are truncated to whole pixels.
            IntPtr intPtr = Marshal.StringToHGlobalUni(text);
            Module1.TextOutW(memDC, (int)x, (int)y, (char*)intPtr.ToPointer(), text.Length);
            Marshal.FreeHGlobal(intPtr);
            Module1.DeleteObject(ptr);
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Uses a caller-supplied font handle, which this overload neither creates nor deletes, so
        /// the caller owns it.
        /// </summary>
        public unsafe void DrawString(string text, IntPtr font, Color color, float x, float y)
        {
            void* pointer = font.ToPointer();
            Module1.SelectObject(memDC, pointer);
            Module1.SetBkColor(memDC, 0u);
            Module1.SetTextColor(memDC, color.R | ((color.G | ((uint)color.B << 8)) << 8));
            IntPtr intPtr = Marshal.StringToHGlobalUni(text);
            Module1.TextOutW(memDC, (int)x, (int)y, (char*)intPtr.ToPointer(), text.Length);
            Marshal.FreeHGlobal(intPtr);
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Creates a GDI font from the .NET font's name, height and italic, underline and strikeout
        /// flags, with a fixed weight; the caller owns the returned handle, as DrawString shows by
        /// deleting it.
        /// </summary>
        public unsafe CaptureNative.NativeFont* CreateThisFont(Font font)
        {
            IntPtr intPtr = Marshal.StringToHGlobalUni(font.Name);
            CaptureNative.NativeFont* result = Module1.CreateFontW(font.Height, 0, 0, 0, 1000, font.Italic ? 1u : 0u, font.Underline ? 1u : 0u, font.Strikeout ? 1u : 0u, 1u, 8u, 1u, 5u, 0u, (char*)intPtr.ToPointer());
            Marshal.FreeHGlobal(intPtr);
            GC.KeepAlive(this);
            return result;
        }

        /// <summary>
        /// Creates an off-screen context and a width by height bitmap compatible with the given
        /// window, selects the bitmap into it and returns that context. Each call replaces memDC
        /// and memBM with new objects.
        /// </summary>
        public unsafe IntPtr GetOverlayDC(IntPtr hWnd, int width, int height)
        {
            void* pointer = hWnd.ToPointer();
            CaptureNative.NativeDeviceContext* ptr = Module1.GetDC((CaptureNative.NativeWindow*)pointer);
            memDC = Module1.CreateCompatibleDC(ptr);
            memBM = Module1.CreateCompatibleBitmap(ptr, width, height);
            // The window context is released once the compatible objects exist; only the memory
            // context is kept.
            Module1.ReleaseDC((CaptureNative.NativeWindow*)pointer, ptr);
            Module1.SelectObject(memDC, (void*)memBM);
            IntPtr result = (IntPtr)(void*)memDC;
            GC.KeepAlive(this);
            return result;
        }

        /// <summary>
        /// Passes the caller's context and bitmap to the renderer for blending with the given
        /// alpha; fails without a renderer.
        /// </summary>
        public int PrepareToBlend(IntPtr hdc, IntPtr hBitmap, [MarshalAs(UnmanagedType.U1)] bool blend, float alpha, int width, int height)
        {
            DSFilter dSFilter = pVMRFilter;
            if (dSFilter == null)
            {
                return -2147467259;
            }
            int result = dSFilter.PrepareToBlend(hdc, hBitmap, blend, alpha, width, height);
            GC.KeepAlive(this);
            return result;
        }

        /// <summary>
        /// Same, but uses the memory context and bitmap from GetOverlayDC, so overlay drawing done
        /// earlier is what gets blended.
        /// </summary>
        public unsafe int PrepareToBlend(IntPtr hdc, [MarshalAs(UnmanagedType.U1)] bool blend, float alpha, int width, int height)
        {
            DSFilter dSFilter = pVMRFilter;
            if (dSFilter == null)
            {
                return -2147467259;
            }
            int result = dSFilter.PrepareToBlend(hdc, blend, alpha, width, height, memDC, memBM);
            GC.KeepAlive(this);
            return result;
        }

        /// <summary>
        /// Queries the seeking interface, through Utilities, for its current time format.
        /// </summary>
        public unsafe int GetTimeFormatW()
        {
            int timeFormatW = Utilities.GetTimeFormatW(pMediaSeeking);
            GC.KeepAlive(this);
            return timeFormatW;
        }

        /// <summary>
        /// Returns the result of Utilities.SetTimeFormat for the seeking interface.
        /// </summary>
        public unsafe int SetTimeFormat(TimeFormat format)
        {
            int timeFormat = Utilities.SetTimeFormat(format, pMediaSeeking);
            GC.KeepAlive(this);
            return timeFormat;
        }

        /// <summary>
        /// These short forms forward to the overloads with the last argument set to true.
        /// </summary>
        public int SetPosition(double position)
        {
            return SetPosition(position, true);
        }

        public int SetPositions(double[] positions, double[] stopTimes)
        {
            return SetPositions(positions, stopTimes, true);
        }

        public int SetPositions(double position, double stopTime)
        {
            return SetPositions(position, stopTime, true);
        }

        public int SetPositions(double[] positions)
        {
            return SetPositions(positions, true);
        }

        /// <summary>
        /// Starts false in every constructor and is only read here.
        /// </summary>
        public bool IsInterlaced
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return isInterlaced;
            }
        }

        /// <summary>
        /// Plain stored values; setting them here does not seek the graph.
        /// </summary>
        public double StartTime
        {
            get
            {
                return startTime;
            }
            set
            {
                startTime = value;
            }
        }

        /// <summary>
        /// The arrays are stored and returned as given, so a caller holding one shares it with this
        /// player.
        /// </summary>
        public double[] StartTimes
        {
            get
            {
                return startTimes;
            }
            set
            {
                startTimes = value;
            }
        }

        public double[] StopTimes
        {
            get
            {
                return stopTimes;
            }
            set
            {
                stopTimes = value;
            }
        }

        /// <summary>
        /// Read-only here; stopTime is not assigned in this class.
        /// </summary>
        public double StopTime
        {
            get
            {
                return stopTime;
            }
        }
    }
}
