/*
 * Keeps the per-source state of a player that mixes up to MaxSources video files in one filter
 * graph. Each added file takes the next slot, numbered 0 to srcCount - 1, in parallel arrays:
 * seeking and audio interfaces, a renderer, a display rectangle, and start and stop times.
 * ResetMembers allocates empty arrays, CreateInterfaces takes the graph-wide interfaces once
 * pGraph exists, and AddSrcFileName fills slots. The positioning methods turn seconds into units
 * of 1e-7 s, offset by each source's start time. FreeNativeResources stops the graph, releases
 * every interface and buffer, and sets srcCount back to zero.
 */
using System;
using System.Runtime.InteropServices;
using CaptureNative;

namespace DraleTix
{
    public partial class VideoPlayer
    {
        /// <summary>
        /// Most sources one player mixes.
        /// </summary>
        public const int MaxSources = 16;

        /// <summary>
        /// Replaces every slot array with a fresh one of MaxSources entries; pointers still held in
        /// the old arrays are not released here, which is the job of FreeNativeResources.
        /// </summary>
        private unsafe void ResetMembers()
        {
            pVideoFrameStep = null;
            pMediaSeeking = null;
            pMediaEvent = null;
            pDeinterlaceFilter = null;
            pMediaSeekingTab = new IMediaSeeking*[MaxSources];
            pDirectSoundRendererTab = new DsFilter*[MaxSources];
            pBasicAudioTab = new IBasicAudio*[MaxSources];
            videoRect = new NormRect[MaxSources];
            startTimes = new double[MaxSources];
            stopTimes = new double[MaxSources];
            srcCount = 0;
            timeFormat = (int)TimeFormat.MediaTime;
            memDC = null;
            memBM = null;
            szFile = IntPtr.Zero;
            startTime = 0.0;
            stopTime = 0.0;
            syncPlayersCounter = null;
        }

        /// <summary>
        /// Needs pGraph to exist. Seeking and event interfaces are required, but frame stepping is
        /// optional, so a graph without it still returns S_OK.
        /// </summary>
        private unsafe int CreateInterfaces()
        {
            pMediaSeeking = IFilterGraph.QueryMediaSeeking(pGraph);
            pMediaEvent = IFilterGraph.QueryMediaEvent(pGraph);
            pVideoFrameStep = IFilterGraph.QueryVideoFrameStep(pGraph);
            // On this failure any interface already obtained stays in its field, and
            // FreeNativeResources releases it later.
            if (pMediaSeeking == null || pMediaEvent == null)
                return unchecked((int)0x80004002);
            return ResultCode.S_OK;
        }

        /// <summary>
        /// Stops the graph first when it has a control interface. Every slot of the three interface
        /// arrays is then released and emptied, whether or not it was ever filled.
        /// </summary>
        private unsafe void FreeNativeResources()
        {
            if (pMediaControl != null)
                IMediaControl.Stop(pMediaControl);
            // The loop runs over the whole array length, not just srcCount; when ResetMembers
            // never ran, the null check makes it run zero times. All three arrays share the length
            // MaxSources.
            for (int i = 0; i < (pMediaSeekingTab?.Length ?? 0); i++)
            {
                NativeObjects.Release(pMediaSeekingTab[i]);
                pMediaSeekingTab[i] = null;
                NativeObjects.Release(pBasicAudioTab[i]);
                pBasicAudioTab[i] = null;
                NativeObjects.Release(pDirectSoundRendererTab[i]);
                pDirectSoundRendererTab[i] = null;
            }
            // With srcCount back at zero, AddSrcFileName fills from slot 0 again, and
            // VideoDuration and SetPositions see no sources.
            srcCount = 0;
            NativeObjects.Release(pMediaSeeking);
            pMediaSeeking = null;
            NativeObjects.Release(pMediaEvent);
            pMediaEvent = null;
            NativeObjects.Release(pVideoFrameStep);
            pVideoFrameStep = null;
            NativeObjects.Release(pDeinterlaceFilter);
            pDeinterlaceFilter = null;
            if (memBM != null)
            {
                Module1.DeleteObject(memBM);
                memBM = null;
            }
            if (memDC != null)
            {
                Module1.DeleteDC(memDC);
                memDC = null;
            }
            // szFile is the unmanaged copy made by Marshal.StringToHGlobalUni in AddSrcFileName,
            // so Marshal.FreeHGlobal releases it.
            if (szFile != IntPtr.Zero)
            {
                Marshal.FreeHGlobal(szFile);
                szFile = IntPtr.Zero;
            }
            if (nativeBuffer != null)
            {
                Module1.free(nativeBuffer);
                nativeBuffer = null;
            }
        }

        /// <summary>
        /// Adds a video file as the next source; it is shown on the whole composition area until
        /// placed otherwise.
        /// </summary>
        public virtual unsafe int AddSrcFileName(string srcFileName)
        {
            // Returns E_POINTER with no graph, and E_FAIL once all MaxSources slots are used; in
            // both cases nothing changes.
            if (pGraph == null)
                return ResultCode.E_POINTER;
            if (srcCount >= MaxSources)
                return ResultCode.E_FAIL;
            // On failure the HRESULT is returned as is and no slot is taken.
            int hr = IFilterGraph.RenderFile(pGraph, srcFileName, out IMediaSeeking* seeking, out IBasicAudio* audio);
            if (hr < 0)
                return hr;
            // With audio rendering disabled, the audio interface is released at once and the slot
            // stays null, so SetMute on this source returns E_POINTER.
            if (!audioRendererEnabled)
            {
                NativeObjects.Release(audio);
                audio = null;
            }
            pMediaSeekingTab[srcCount] = seeking;
            pBasicAudioTab[srcCount] = audio;
            // Normalised coordinates from 0 to 1 on both axes cover the whole area.
            videoRect[srcCount] = new NormRect(0f, 0f, 1f, 1f);
            startTimes[srcCount] = 0.0;
            // Durations count units of 1e-7 s, so 300,000,000 becomes 30.0 s.
            stopTimes[srcCount] = seeking->duration / 1e7;
            // Only the first file's name is kept as szFile.
            if (srcCount == 0)
                szFile = Marshal.StringToHGlobalUni(srcFileName);
            srcCount++;
            // Returns RenderFile's code, which may be a success code other than S_OK.
            return hr;
        }

        /// <summary>
        /// Mute sets the IBasicAudio volume to -10000, its silent minimum. Unmute sets 0, full
        /// volume, rather than any earlier level.
        /// </summary>
        public unsafe int SetMute(int streamNum, [MarshalAs(UnmanagedType.U1)] bool mute)
        {
            IBasicAudio* audio = pBasicAudioTab[streamNum];
            if (audio == null)
                return ResultCode.E_POINTER;
            return IBasicAudio.PutVolume(audio, mute ? -10000 : 0);
        }

        /// <summary>
        /// Length of the longest source, in seconds.
        /// </summary>
        public unsafe double VideoDuration
        {
            get
            {
                // Takes the longest of the non-null sources and gives 0.0 with none. For example,
                // sources of 20 s and 35 s give 35.0.
                long duration = 0;
                for (int i = 0; i < srcCount; i++)
                    if (pMediaSeekingTab[i] != null)
                        duration = Math.Max(duration, pMediaSeekingTab[i]->duration);
                return duration / 1e7;
            }
        }

        /// <summary>
        /// Moves every source to position seconds after its own start time. With refresh, a
        /// stopped graph is paused so the frames at the new position are shown.
        /// </summary>
        public int SetPosition(double position, [MarshalAs(UnmanagedType.U1)] bool refresh)
        {
            // For example, position 5 with start times 0 and 2 moves the sources to 5 and 7. With
            // no sources the array is empty, and SetPositions returns E_FAIL.
            var positions = new double[srcCount];
            for (int i = 0; i < srcCount; i++)
                positions[i] = startTimes[i] + position;
            return SetPositions(positions, null, refresh);
        }

        /// <summary>
        /// The stop time is offset by each start time just like the position.
        /// </summary>
        public int SetPositions(double position, double stopTime, [MarshalAs(UnmanagedType.U1)] bool refresh)
        {
            var positions = new double[srcCount];
            var stops = new double[srcCount];
            for (int i = 0; i < srcCount; i++)
            {
                positions[i] = startTimes[i] + position;
                stops[i] = startTimes[i] + stopTime;
            }
            return SetPositions(positions, stops, refresh);
        }

        public int SetPositions(double[] positions, [MarshalAs(UnmanagedType.U1)] bool refresh)
        {
            return SetPositions(positions, null, refresh);
        }

        /// <summary>
        /// Sets each source's position and stop time, in seconds; without stop times each source
        /// plays to its stored stop time.
        /// </summary>
        public unsafe int SetPositions(double[] positions, double[] stopTimes, [MarshalAs(UnmanagedType.U1)] bool refresh)
        {
            // Fails with no sources. Otherwise the loop stops at the first failing HRESULT and at
            // the shorter of srcCount and positions.Length, so sources past the array's end are
            // left where they were.
            if (srcCount == 0)
                return ResultCode.E_FAIL;
            int hr = ResultCode.S_OK;
            for (int i = 0; i < srcCount && i < positions.Length && hr >= 0; i++)
            {
                IMediaSeeking* seeking = pMediaSeekingTab[i];
                // A null slot ends the call, and the sources before it have already been moved.
                if (seeking == null)
                    return ResultCode.E_POINTER;
                // The parameter stopTimes wins when it has an entry for this source; otherwise the
                // stop time stored in the field is reused.
                double stop = stopTimes != null && i < stopTimes.Length ? stopTimes[i] : this.stopTimes[i];
                // Seconds are rounded to units of 1e-7 s, so 1.5 becomes 15,000,000.
                hr = IMediaSeeking.SetPositions(seeking, (long)Math.Round(positions[i] * 1e7), (long)Math.Round(stop * 1e7));
                if (hr >= 0)
                    this.stopTimes[i] = seeking->stop / 1e7;
            }
            if (hr >= 0)
                stopTime = this.stopTimes[0];
            // Refresh only pauses a stopped graph; a running or paused graph is left as it is.
            if (hr >= 0 && refresh && pMediaControl != null && pMediaControl->state == IMediaControl.Stopped)
                hr = IMediaControl.Pause(pMediaControl);
            return hr;
        }
    }
}
