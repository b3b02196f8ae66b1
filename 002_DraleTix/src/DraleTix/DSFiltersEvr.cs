/*
 * Three renderer wrappers derive from DSFilter, and each is built by passing a filter-graph
 * pointer, a window pointer and a stream count to Initialize. Each wrapper holds typed native
 * pointers for its filter and related interfaces, and ReleaseNative frees them when the object is
 * disposed. Both the constructors and Dispose rely on try/finally, so base disposal still runs
 * when Initialize or ReleaseNative throws. dsConst collects nine integer codes, numbered 1 to 9.
 */
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;

namespace DraleTix
{
    public partial class VideoMixingRenderer7 : DSFilter
    {
        public unsafe VideoMixingRenderer7(CaptureNative.IFilterGraph* pGraph, CaptureNative.NativeWindow* hwndApp, int nbStreams)
            : base()
        {
            // The flag turns true only after Initialize returns normally. If Initialize throws,
            // the finally block sees false and disposes the base, so a half-built object does not
            // keep base resources, and the exception still reaches the caller.
            bool flag = false;
            try
            {
                this.Initialize(pGraph, hwndApp, nbStreams);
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
        /// Works the same as the three-argument overload, with the stream count fixed at 1.
        /// </summary>
        public unsafe VideoMixingRenderer7(CaptureNative.IFilterGraph* pGraph, CaptureNative.NativeWindow* hwndApp)
            : base()
        {
            bool flag = false;
            try
            {
                this.Initialize(pGraph, hwndApp, 1);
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
        /// Cleanup only calls ReleaseNative, so both branches of Dispose release the same native
        /// pointers and differ only in the flag they pass to the base.
        /// </summary>
        private void Cleanup()
        {
            this.ReleaseNative();
        }
        /// <summary>
        /// U1 marshals the bool return as a single byte.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public override bool HasDeinterlaceCapabilities()
        {
            // Unconditionally reports deinterlace support; no native query is made here.
            return true;
        }
        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool A_0)
        {
            // A true A_0 means disposal by explicit call and goes through Cleanup. A false A_0
            // calls ReleaseNative directly. In both branches base.Dispose runs in a finally with
            // the same flag, so base cleanup still happens if native release throws.
            if (A_0)
            {
                try
                {
                    this.Cleanup();
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
            {
                try
                {
                    this.ReleaseNative();
                }
                finally
                {
                    base.Dispose(false);
                }
            }
        }
        /// <summary>
        /// Raw native pointers, not tracked by the garbage collector, so they are freed only
        /// through ReleaseNative in Dispose.
        /// </summary>
        private unsafe CaptureNative.Vmr7Filter* filter;
        private unsafe CaptureNative.Vmr7FilterConfig* filterConfig;
        private unsafe CaptureNative.Vmr7Control* control;
    }
    public partial class VideoMixingRenderer9 : DSFilter
    {
        /// <summary>
        /// Same construction pattern as VideoMixingRenderer7, with VMR9 native types.
        /// </summary>
        public unsafe VideoMixingRenderer9(CaptureNative.IFilterGraph* pGraph, CaptureNative.NativeWindow* hwndApp, int nbStreams)
            : base()
        {
            bool flag = false;
            try
            {
                this.Initialize(pGraph, hwndApp, nbStreams);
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
        /// Defaults to a single stream, like the VMR7 two-argument overload.
        /// </summary>
        public unsafe VideoMixingRenderer9(CaptureNative.IFilterGraph* pGraph, CaptureNative.NativeWindow* hwndApp)
            : base()
        {
            bool flag = false;
            try
            {
                this.Initialize(pGraph, hwndApp, 1);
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
        private void Cleanup()
        {
            this.ReleaseNative();
        }
        [return: MarshalAs(UnmanagedType.U1)]
        public override bool HasDeinterlaceCapabilities()
        {
            return true;
        }
        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool A_0)
        {
            if (A_0)
            {
                try
                {
                    this.Cleanup();
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
            {
                try
                {
                    this.ReleaseNative();
                }
                finally
                {
                    base.Dispose(false);
                }
            }
        }
        /// <summary>
        /// Same three-pointer layout as VideoMixingRenderer7: filter, config and control.
        /// </summary>
        private unsafe CaptureNative.Vmr9Filter* filter;
        private unsafe CaptureNative.Vmr9FilterConfig* filterConfig;
        private unsafe CaptureNative.Vmr9Control* control;
    }
    public partial class EnhancedVideoRenderer : DSFilter
    {
        /// <summary>
        /// Only one constructor here, so callers must always give a stream count.
        /// </summary>
        public unsafe EnhancedVideoRenderer(CaptureNative.IFilterGraph* pGraph, CaptureNative.NativeWindow* hwndApp, int nbStreams)
            : base()
        {
            bool flag = false;
            try
            {
                this.Initialize(pGraph, hwndApp, nbStreams);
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
        private void Cleanup()
        {
            this.ReleaseNative();
        }
        [return: MarshalAs(UnmanagedType.U1)]
        public override bool HasDeinterlaceCapabilities()
        {
            return true;
        }
        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool A_0)
        {
            if (A_0)
            {
                try
                {
                    this.Cleanup();
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
            {
                try
                {
                    this.ReleaseNative();
                }
                finally
                {
                    base.Dispose(false);
                }
            }
        }
        /// <summary>
        /// Unlike the VMR classes, display control and mixer control are held as two separate
        /// pointers, four native pointers in all.
        /// </summary>
        private unsafe CaptureNative.EvrFilter* filter;
        private unsafe CaptureNative.EvrFilterConfig* filterConfig;
        private unsafe CaptureNative.EvrDisplayControl* displayControl;
        private unsafe CaptureNative.EvrMixerControl* mixerControl;
    }
    /// <summary>
    /// Holds only static fields, so creating an instance adds nothing.
    /// </summary>
    public class dsConst
    {
        public dsConst()
        {
        }
        /// <summary>
        /// These are static fields rather than const, so their values are not compile-time
        /// constants and cannot serve as switch case labels. The codes run 1 through 9, and none
        /// uses 0.
        /// </summary>
        public static int MC_Preview = 1;
		public static int MC_Run = 2;
		public static int MC_Pause = 3;
		public static int MC_Stop = 4;
		public static int MC_StopWhenReady = 5;
		public static int MC_StartRecording = 6;
		public static int MC_StopRecording = 7;
		public static int MC_RunAndPause = 8;
		public static int MC_StartSyncRecording = 9;
    }
}
