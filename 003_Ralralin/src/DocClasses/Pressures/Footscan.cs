using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;

namespace Ralralin.DocClasses.Pressures
{
    /// <summary>
    /// A pressure plate recording: its steps (frames of pressure matrices with their centre of pressure), how it
    /// is shown, and the step events (start and end of each left and right step) found in it.
    /// </summary>
    public class Footscan
    {
        /// <summary>
        /// Messages sent to the views: an event of the feet data, a change of the recording.
        /// </summary>
        public const int FootEventMsg = 1;
        public const int ChangedMsg = 2;

        public Footscan()
        {
            Handler = new FootscanHandler(this);
        }

        public List<FootscanStep> Steps { get; } = new List<FootscanStep>();

        public FootscanHandler Handler { get; }

        /// <summary>
        /// Raised when the feet data change (steps read, events found or cleared).
        /// </summary>
        public event EventHandler<FootscanEventArgs> FeetDataEvent;

        public bool Visible { get; set; } = true;
        public bool ShowText { get; set; } = true;
        public bool ShowHorizontalAxis { get; set; } = true;
        public bool ShowHorizontalValues { get; set; } = true;
        public bool ShowVerticalAxis { get; set; } = true;
        public bool ShowVerticalValues { get; set; } = true;
        public bool ShowEvents { get; set; } = true;
        /// <summary>
        /// Events drawn in a row ("h") or a column ("v").
        /// </summary>
        public string EventsLayout { get; set; } = "h";
        public bool Modified { get; set; }
        /// <summary>
        /// Why the last operation could not be done.
        /// </summary>
        public string Message { get; private set; } = "";

        /// <summary>
        /// Step events found, in time order: their kind and their time (s).
        /// </summary>
        public List<(TimeEventsStepTypes type, double time)> Events { get; } = new List<(TimeEventsStepTypes, double)>();

        public bool CanDetectEvents()
        {
            Message = Steps.Count == 0 ? "The recording has no step." : "";
            return Steps.Count > 0;
        }

        public bool HasEvents() => Events.Count > 0;

        /// <summary>
        /// One start and one end event per step, on the step's side.
        /// </summary>
        public void DetectEvents()
        {
            Events.Clear();
            foreach (FootscanStep step in Steps)
            {
                bool left = step.Descriptor.LeftRight;
                Events.Add((left ? TimeEventsStepTypes.leftStart : TimeEventsStepTypes.rightStart, step.StartTime));
                Events.Add((left ? TimeEventsStepTypes.leftEnd : TimeEventsStepTypes.rightEnd, step.EndTime));
            }
            Events.Sort((a, b) => a.time.CompareTo(b.time));
            Modified = true;
            FeetDataEvent?.Invoke(this, new FootscanEventArgs(this, FootscanReasons.mEvents));
        }

        public void ClearEvents()
        {
            Events.Clear();
            FeetDataEvent?.Invoke(this, new FootscanEventArgs(this, FootscanReasons.mEvents));
        }

        /// <summary>
        /// Reads the steps: their count, then each step.
        /// </summary>
        public void GetFrom(BinaryReader reader)
        {
            Steps.Clear();
            int count = reader.ReadInt32();
            for (int i = 0; i < count; i++)
            {
                FootscanStep step = FootscanStep.CreateFrom(reader);
                step.BuidCoPGraphicsPath();
                Steps.Add(step);
            }
            FeetDataEvent?.Invoke(this, new FootscanEventArgs(this, FootscanReasons.ready));
        }

        public void PutTo(BinaryWriter writer)
        {
            writer.Write(Steps.Count);
            foreach (FootscanStep step in Steps)
                step.PutTo(writer);
        }

        /// <summary>
        /// The steps under the feet at a time (s).
        /// </summary>
        public IEnumerable<FootscanStep> StepsAt(double time) => Steps.Where(s => s.StartTime <= time && time < s.EndTime);
    }

    /// <summary>
    /// Plays a Footscan recording: its duration and, at a time, the frame and centre of pressure of each step.
    /// </summary>
    public class FootscanHandler
    {
        private readonly Footscan footscan;

        public FootscanHandler(Footscan footscan)
        {
            this.footscan = footscan;
        }

        /// <summary>
        /// Duration of the recording, in ms: the end of its last step.
        /// </summary>
        public double Duration => footscan.Steps.Count == 0 ? 0.0 : footscan.Steps.Max(s => s.EndTime) * 1000.0;

        /// <summary>
        /// Frame of a step shown at a time (s), -1 when the foot is not on the plate.
        /// </summary>
        public int FrameAt(FootscanStep step, double time)
        {
            int frame = (int)Math.Floor(time * 100.0 + 1e-9) - step.Descriptor.StartFrame;
            return frame >= 0 && frame < step.Descriptor.frameNo ? frame : -1;
        }

        /// <summary>
        /// Centres of pressure of the steps on the plate at a time (s).
        /// </summary>
        public List<Point> CentresOfPressureAt(double time)
        {
            var result = new List<Point>();
            foreach (FootscanStep step in footscan.StepsAt(time))
            {
                int frame = FrameAt(step, time);
                if (frame >= 0)
                    result.Add(step.CoP[frame]);
            }
            return result;
        }
    }
}
