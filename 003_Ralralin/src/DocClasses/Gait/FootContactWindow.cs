using Ralralin.DocClasses;
using Ralralin.DocClasses.DataAccess;
using System;
using static Ralralin.DocClasses.Event;

namespace Ralralin.DocClasses.Gait
{
    /// <summary>
    /// One foot contact, given both as sample indices and as times, with its contact types and its
    /// foot positions at start, end and mid-time.
    /// </summary>
    public class FootContactWindow
    {
        public int startIdx;
        public int endIdx;
        public int terminalStanceStartIdx;
        public double start;
        public double end;
        public double terminalStanceStart;
        public Event.GaitType heelStrikeType;
        public Event.GaitType toeOffType;
        public string info;
        public int id;
        private uint flags;
        public SPoint3D StartPosition;
        public SPoint3D EndPosition;
        public SPoint3D ForeFootStartPosition;
        public SPoint3D ForeFootEndPosition;
        public SPoint3D PositionAtMidTime;
        public uint Flags { get => flags; set => flags = value; }

        public FootContactWindow()
        {
        }

        /// <summary>
        /// A contact known only by its times (from time events); its sample indices are unknown.
        /// </summary>
        public FootContactWindow(double start, double end, string info)
        {
            this.startIdx = -1;
            this.endIdx = -1;
            this.start = start;
            this.end = end;
            this.info = info;
        }

        /// <summary>
        /// Side of the foot in contact.
        /// </summary>
        public Side Side { get; set; }

        private string name;
        /// <summary>
        /// "LFC" for a left foot contact, "RFC" for a right one, unless set otherwise.
        /// </summary>
        public string Name { get => name ?? (Side == Side.Left ? "LFC" : "RFC"); set => name = value; }

        /// <summary>
        /// Next contact of the same foot (null for the last one).
        /// </summary>
        public FootContactWindow Next { get; set; }

        /// <summary>
        /// In identification mode the contacts keep the order they were identified in (no sorting by time).
        /// </summary>
        public bool IdentMode { get; set; }

        /// <summary>
        /// Position of the contact along the travel axis (X of the position at mid-time).
        /// </summary>
        public float ContactCenter => PositionAtMidTime.X;

        /// <summary>
        /// Lateral deviation of the contact from the line of progression (Y of the position at mid-time).
        /// </summary>
        public float GaitLineDelta => PositionAtMidTime.Y;

        /// <summary>
        /// Recording the contact belongs to.
        /// </summary>
        public Ralralin.DB.Test Test { get; set; }

        /// <summary>
        /// Which part of the support opens the contact, as used in event names ("FC" or "T.O.").
        /// </summary>
        public string LegSupportFeature => heelStrikeType.GaitTypeString();

        /// <summary>
        /// Time of the contact start.
        /// </summary>
        public float TimeValue => (float)start;

        /// <summary>
        /// Sample index of the contact start.
        /// </summary>
        public int TimeIndex => startIdx;

        /// <summary>
        /// Wall-clock start and stop of the contact, from the time origin of the recording.
        /// </summary>
        public ContactTimeSpan TimeSpan => new ContactTimeSpan(Origin.AddSeconds(start), Origin.AddSeconds(end));

        /// <summary>
        /// Wall-clock time of the recording's time 0.
        /// </summary>
        public DateTime Origin { get; set; }

        /// <summary>
        /// Start and stop times of a contact.
        /// </summary>
        public struct ContactTimeSpan
        {
            public DateTime StartTime;
            public DateTime StopTime;
            public ContactTimeSpan(DateTime startTime, DateTime stopTime) { StartTime = startTime; StopTime = stopTime; }
        }

        public FootContactWindow(int startIdx, int endIdx, double start, double end, string info = null)
        {
            this.startIdx = startIdx;
            this.endIdx = endIdx;
            this.start = start;
            this.end = end;
            this.info = info;
        }

        public FootContactWindow(int startIdx, int endIdx, double start, double end, int id, string info = null)
        {
            this.startIdx = startIdx;
            this.endIdx = endIdx;
            this.start = start;
            this.end = end;
            this.id = id;
            this.info = info;
        }

        public double Duration => (end - start);
        /// <summary>
        /// This is nonzero only for a window that starts at first contact and ends at toe off. Any
        /// other pair of contact types gives 0.
        /// </summary>
        public double TerminalStance => (heelStrikeType == Event.GaitType.FirstContact && toeOffType == Event.GaitType.ToeOff) ? (end - terminalStanceStart) : 0.0;
        /// <summary>
        /// The count is inclusive of both indices. Example: indices 10 to 14 give a width of 5.
        /// </summary>
        public int Width => endIdx - startIdx + 1;

        public override string ToString()
        {
            return string.Format("VG: Start:{0},   End:{1},   StartIdx:{2},   EndIdx:{3},   Width:{4},  Info:{5}", start, end, startIdx, endIdx, Width, info);
        }
    }
}
