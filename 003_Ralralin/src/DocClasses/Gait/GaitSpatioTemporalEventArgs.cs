using Ralralin.DocClasses.Gait;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Ralralin.DocClasses.Gait
{
    /// <summary>
    /// Event contains step duration, length, width, speed and cadence
    /// </summary>
    public partial class GaitSpatioTemporalEventArgs : EventArgs
    {

        /// <summary>
        /// Gets or sets the foot supports.
        /// </summary>
        /// <value>
        /// The foot supports.
        /// </value>
        public List<FootSupport>? FootSupports { get; set; }

        /// <summary>
        /// Gets or sets the left average support.
        /// </summary>
        /// <value>
        /// The left average support.
        /// </value>
        public AverageSupport? LeftAverageSupport { get; set; }

        /// <summary>
        /// Gets or sets the right average support.
        /// </summary>
        /// <value>
        /// The right average support.
        /// </value>
        public AverageSupport? RightAverageSupport { get; set; }

        /// <summary>
        /// Gets or sets the left global gait parameter.
        /// </summary>
        /// <value>
        /// The left global gait parameter.
        /// </value>
        public GlobalGaitParam? LeftGlobalGaitParam { get; set; }

        /// <summary>
        /// Gets or sets the right global gait parameter.
        /// </summary>
        /// <value>
        /// The right global gait parameter.
        /// </value>
        public GlobalGaitParam? RightGlobalGaitParam { get; set; }

        /// <summary>
        /// Gets or sets the gait analysis technic.
        /// </summary>
        /// <value>
        /// The gait analysis technic.
        /// </value>
        public GaitAnalysisTechnics GaitAnalysisTechnic { get; set; }

        public GaitSpatioTemporalEventArgs()
        {
        }

        /// <summary>
        /// Gait analysis of the left and right foot contacts of one walk: the supports with their spatio-temporal
        /// parameters, their averages per side and the global parameters per side. Contacts that carry no position
        /// (contacts from time events) are placed along the travel axis as if the walk of travelLength (mm, as
        /// CTimeEventArray.AnalyseGait gives it) were done at constant speed from the first contact's start to the
        /// last one's end; the supports are computed in m.
        /// </summary>
        public static GaitSpatioTemporalEventArgs Create(List<FootContactWindow> leftContacts, List<FootContactWindow> rightContacts, float travelLength, float legLength = 0f)
        {
            var all = new List<FootContactWindow>();
            foreach (var (contacts, side) in new[] { (leftContacts, Side.Left), (rightContacts, Side.Right) })
            {
                contacts.Sort((a, b) => a.start.CompareTo(b.start));
                for (int i = 0; i < contacts.Count; i++)
                {
                    contacts[i].Side = side;
                    contacts[i].Next = i + 1 < contacts.Count ? contacts[i + 1] : null;
                }
                all.AddRange(contacts);
            }
            if (all.Count == 0)
                return new GaitSpatioTemporalEventArgs();

            bool noPosition = all.TrueForAll(c => c.StartPosition.X == 0 && c.StartPosition.Y == 0 && c.StartPosition.Z == 0
                && c.PositionAtMidTime.X == 0 && c.PositionAtMidTime.Y == 0 && c.PositionAtMidTime.Z == 0);
            if (noPosition && travelLength > 0)
            {
                double t0 = all.Min(c => c.start), t1 = all.Max(c => c.end);
                double speed = t1 > t0 ? travelLength / 1000.0 / (t1 - t0) : 0.0;
                foreach (var c in all)
                {
                    // a foot in stance does not move: the whole contact stands where the walk is at mid-contact
                    var p = new DataAccess.SPoint3D((float)(speed * ((c.start + c.end) / 2.0 - t0)), 0f, 0f);
                    c.StartPosition = c.EndPosition = c.PositionAtMidTime = p;
                }
            }

            var left = leftContacts.Select(c => new FootSupport(c)).ToList();
            var right = rightContacts.Select(c => new FootSupport(c)).ToList();
            var supports = left.Concat(right).ToList();
            supports.Sort();
            for (int i = 0; i + 1 < supports.Count; i++)
                supports[i].Next = supports[i + 1];

            foreach (var (same, opposite) in new[] { (left, right), (right, left) })
            {
                for (int i = 0; i < same.Count; i++)
                {
                    FootSupport support = same[i];
                    FootSupport nextSame = i + 1 < same.Count ? same[i + 1] : null;
                    FootSupport previousOpp = opposite.LastOrDefault(o => o.S < support.S);
                    FootSupport nextOpp = opposite.FirstOrDefault(o => o.S > support.S);
                    support.ComputeSpatioTemporalParameters(nextSame, previousOpp, nextOpp, legLength, true, true, 1);
                }
            }

            return new GaitSpatioTemporalEventArgs(supports,
                left.Count > 0 ? new AverageSupport(left, Side.Left) : null,
                right.Count > 0 ? new AverageSupport(right, Side.Right) : null,
                left.Count > 0 ? new GlobalGaitParam(left, legLength) : null,
                right.Count > 0 ? new GlobalGaitParam(right, legLength) : null);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="GaitSpatioTemporalEventArgs"/> class.
        /// </summary>
        /// <param name="footSupports">The foot supports.</param>
        /// <param name="leftAverageSupport">The left average support.</param>
        /// <param name="rightAverageSupport">The right average support.</param>
        /// <param name="leftGlobalGaitParam">The left global gait parameter.</param>
        /// <param name="rightGlobalGaitParam">The right global gait parameter.</param>
        public GaitSpatioTemporalEventArgs(List<FootSupport> footSupports, AverageSupport leftAverageSupport,
            AverageSupport rightAverageSupport, GlobalGaitParam leftGlobalGaitParam,
            GlobalGaitParam rightGlobalGaitParam,
            GaitAnalysisTechnics gaitAnalysisTechnic = GaitAnalysisTechnics.IMU)

        {
            // The lists and parameter objects are stored as the same references the caller passed,
            // so later changes by the caller show through to listeners.
            this.FootSupports = footSupports;
            this.LeftGlobalGaitParam = leftGlobalGaitParam;
            this.RightGlobalGaitParam = rightGlobalGaitParam;
            this.LeftAverageSupport = leftAverageSupport;
            this.RightAverageSupport = rightAverageSupport;
            // Callers that omit the technic get IMU, so sensor-based analysis is assumed unless
            // the caller states otherwise.
            this.GaitAnalysisTechnic = gaitAnalysisTechnic;
        }
    }
}
