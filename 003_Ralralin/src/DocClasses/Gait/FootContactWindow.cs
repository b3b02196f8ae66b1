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
        public GaitType heelStrikeType;
        public GaitType toeOffType;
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
        public double TerminalStance => (heelStrikeType == GaitType.FirstContact && toeOffType == GaitType.ToeOff) ? (end - terminalStanceStart) : 0.0;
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
