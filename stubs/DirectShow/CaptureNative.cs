// Stands in for the native side of the capture library (namespace CaptureNative): its wrappers
// of the DirectShow host (filter graph, media control and seeking, renderers, capture and
// compression filters, timeline) and of Direct3D's version query. The stand-in host builds
// graphs that render nothing; it opens AVI files far enough to know their video size and
// duration. It has no capture device and no compressor.
namespace CaptureNative
{
    using System;
    using System.IO;
    using System.Runtime.InteropServices;

    public static unsafe class NativeObjects
    {
        public static T* Create<T>() where T : unmanaged
        {
            var p = (T*)Marshal.AllocHGlobal(sizeof(T));
            *p = default;
            return p;
        }

        public static void Release(void* p)
        {
            if (p != null)
                Marshal.FreeHGlobal((IntPtr)p);
        }
    }

    public static class DirectXRuntime
    {
        /// <summary>
        /// The stand-in host answers as a DirectX 9.0c system.
        /// </summary>
        public static bool GetVersion(out int major, out int minor, out char letter)
        {
            major = 9;
            minor = 0;
            letter = 'c';
            return true;
        }
    }

    public unsafe struct IFilterGraph
    {
        public IMediaControl* control;
        public int sourceCount;
        public int videoWidth;
        public int videoHeight;
        public long duration;
        public int x, y, width, height;

        public static IFilterGraph* Create() => NativeObjects.Create<IFilterGraph>();

        /// <summary>
        /// Only the media control is cached on the graph. QueryMediaSeeking, QueryMediaEvent and
        /// QueryVideoFrameStep return a new object on every call, so positions set through one are
        /// not seen through another. In DirectShow, each of these queries reaches the same graph.
        /// </summary>
        public static IMediaControl* QueryMediaControl(IFilterGraph* graph)
        {
            if (graph->control == null)
            {
                graph->control = NativeObjects.Create<IMediaControl>();
                graph->control->state = IMediaControl.Stopped;
            }
            return graph->control;
        }

        public static IMediaSeeking* QueryMediaSeeking(IFilterGraph* graph)
        {
            var seeking = NativeObjects.Create<IMediaSeeking>();
            seeking->duration = graph->duration;
            seeking->stop = graph->duration;
            return seeking;
        }

        public static IMediaEvent* QueryMediaEvent(IFilterGraph* graph) => NativeObjects.Create<IMediaEvent>();

        public static IVideoFrameStep* QueryVideoFrameStep(IFilterGraph* graph) => NativeObjects.Create<IVideoFrameStep>();

        public static int AddFilter(IFilterGraph* graph, void* filter, string name) => graph == null || filter == null ? E_POINTER : 0;

        public static int Render(IFilterGraph* graph) => 0;

        /// <summary>
        /// Adds a source file: an AVI file gives its video size and duration; another file fails.
        /// </summary>
        public static int RenderFile(IFilterGraph* graph, string fileName, out IMediaSeeking* seeking, out IBasicAudio* audio)
        {
            seeking = null;
            audio = null;
            if (!ReadAviHeader(fileName, out int width, out int height, out long duration))
                return VFW_E_UNKNOWN_FILE_TYPE;
            graph->sourceCount++;
            if (graph->videoWidth == 0)
            {
                graph->videoWidth = width;
                graph->videoHeight = height;
            }
            graph->duration = Math.Max(graph->duration, duration);
            seeking = NativeObjects.Create<IMediaSeeking>();
            seeking->duration = duration;
            seeking->stop = duration;
            audio = NativeObjects.Create<IBasicAudio>();
            return 0;
        }

        public static int GetNativeVideoSize(IFilterGraph* graph, out int width, out int height)
        {
            width = graph->videoWidth;
            height = graph->videoHeight;
            return width > 0 ? 0 : E_FAIL;
        }

        public static int SetVideoPosition(IFilterGraph* graph, int x, int y, int width, int height)
        {
            graph->x = x;
            graph->y = y;
            graph->width = width;
            graph->height = height;
            return 0;
        }

        private static bool ReadAviHeader(string fileName, out int width, out int height, out long duration)
        {
            width = height = 0;
            duration = 0;
            try
            {
                using var reader = new BinaryReader(File.OpenRead(fileName));
                if (new string(reader.ReadChars(4)) != "RIFF")
                    return false;
                reader.ReadInt32();
                if (new string(reader.ReadChars(4)) != "AVI ")
                    return false;
                reader.ReadBytes(12);
                if (new string(reader.ReadChars(4)) != "avih")
                    return false;
                reader.ReadInt32();
                int microSecPerFrame = reader.ReadInt32();
                reader.ReadBytes(12);
                int totalFrames = reader.ReadInt32();
                reader.ReadBytes(12);
                width = reader.ReadInt32();
                height = reader.ReadInt32();
                duration = (long)totalFrames * microSecPerFrame * 10;
                return true;
            }
            catch (IOException)
            {
                return false;
            }
            catch (UnauthorizedAccessException)
            {
                return false;
            }
        }

        public const int E_POINTER = unchecked((int)0x80004003);
        public const int E_FAIL = unchecked((int)0x80004005);
        public const int VFW_E_UNKNOWN_FILE_TYPE = unchecked((int)0x80040240);
    }

    public unsafe struct IMediaControl
    {
        public const int Stopped = 0, Paused = 1, Running = 2;
        public int state;

        /// <summary>
        /// In this stub the state changes at once and 0 is returned, whereas DirectShow's Run may
        /// return S_FALSE while the graph is still changing state.
        /// </summary>
        public static int Run(IMediaControl* control) { control->state = Running; return 0; }

        public static int Pause(IMediaControl* control) { control->state = Paused; return 0; }

        public static int Stop(IMediaControl* control) { control->state = Stopped; return 0; }
    }

    /// <summary>
    /// Positions are in 100 ns units.
    /// </summary>
    public unsafe struct IMediaSeeking
    {
        public int timeFormat;
        public long duration;
        public long current;
        public long stop;

        public static int SetTimeFormat(IMediaSeeking* seeking, int format)
        {
            // The stand-in source seeks in media time only.
            if (format != 0)
                return unchecked((int)0x80004001);
            seeking->timeFormat = format;
            return 0;
        }

        public static int SetPositions(IMediaSeeking* seeking, long current, long stop)
        {
            seeking->current = Math.Max(0, Math.Min(current, seeking->duration));
            seeking->stop = Math.Max(seeking->current, Math.Min(stop, seeking->duration));
            return 0;
        }
    }

    public struct IMediaEvent { public int pending; }

    public struct IVideoFrameStep { public int steps; }

    /// <summary>
    /// Volume in hundredths of a decibel: 0 is full volume, -10000 silence.
    /// </summary>
    public unsafe struct IBasicAudio
    {
        public int volume;

        /// <summary>
        /// This stub stores any value, whereas DirectShow's put_Volume rejects values outside
        /// -10000 to 0 with E_INVALIDARG.
        /// </summary>
        public static int PutVolume(IBasicAudio* audio, int volume)
        {
            audio->volume = volume;
            return 0;
        }
    }

    public struct ICaptureGraphBuilder { public int unused; }

    public struct ICompressor { public int unused; }

    /// <summary>
    /// A capture, compression or other filter; the stand-in host makes none.
    /// </summary>
    public unsafe struct DsFilter
    {
        public int unused;

        public static string FriendlyName(DsFilter* filter) => null;

        /// <summary>
        /// IAMVideoProcAmp / IAMCameraControl Set, and the camera maker's extension features.
        /// </summary>
        public static int SetVideoProcAmp(DsFilter* filter, int property, int value, int flags) => E_PROP_ID_UNSUPPORTED;

        public static int SetCameraControl(DsFilter* filter, int property, int value, int flags) => E_PROP_ID_UNSUPPORTED;

        public static int SetFeature(DsFilter* filter, string feature, double value) => E_PROP_ID_UNSUPPORTED;

        /// <summary>
        /// ISampleGrabber::SetCallback.
        /// </summary>
        public static int SetCallback(DsFilter* filter, int mode) => filter == null ? unchecked((int)0x80004003) : 0;

        public const int E_PROP_ID_UNSUPPORTED = unchecked((int)0x80070490);
    }

    public struct MonikerHandle { public int unused; }

    public struct AmGraphStreams { public int unused; }

    public struct AmPushSource { public int unused; }

    public struct CaptureContext { public int unused; }

    /// <summary>
    /// The frame shared with a sample grabber: bytes 5 and 6 are flags; at 8 the pixel buffer,
    /// 12 width, 16 height; at 24, 32, 40 the start, end and sync times.
    /// </summary>
    public struct FrameBuffer
    {
        public long header;
        public int buffer;
        public int width;
        public int height;
        public int reserved;
        public long startTime;
        public long endTime;
        public long syncTime;
    }

    public struct NativeWindow { public int unused; }

    public struct NativeDeviceContext { public int unused; }

    public struct NativeBitmap { public int unused; }

    public struct NativeFont { public int unused; }

    public struct Vmr7Filter { public int streams; }

    public struct Vmr7FilterConfig { public int streams; }

    public struct Vmr7Control { public int mode; }

    public struct Vmr9Filter { public int streams; }

    public struct Vmr9FilterConfig { public int streams; }

    public struct Vmr9Control { public int mode; }

    public struct EvrFilter { public int streams; }

    public struct EvrFilterConfig { public int streams; }

    public struct EvrDisplayControl { public int mode; }

    public struct EvrMixerControl { public int mode; }

    public struct ITimeline { public int unused; }

    public struct ITimelineObject { public int unused; }

    public struct ITimelineGroup { public int unused; }

    public struct IRenderEngine { public int unused; }
}
