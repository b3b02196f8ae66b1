using Ralralin.DocClasses;
using System.Collections.Generic;
using static Ralralin.DocClasses.Event;
using static Ralralin.DocClasses.Mathematics;

namespace Ralralin.DocClasses.Gait
{
    /// <summary>
    /// Overall walking measures for one side: number of steps, distance travelled and its duration,
    /// speed, normalised speed and cadence.
    /// </summary>
    public class GlobalGaitParam
    {
        public Side Side;
        public double FAPS { get; set; }
        public int StepsCount;
        public double Traveling;
        public double TravelDuration;
        public double Speed;
        public double SpeedN;
        public double Cadence;
        private double noLoss;
        /// <summary>
        /// Contacts seen, kept or not.
        /// </summary>
        public int PossibleSteps;
        /// <summary>
        /// Running mean of the contacts' lateral deviations from the line of progression.
        /// </summary>
        public double GaitLineDeltas;
        /// <summary>
        /// Sum of the distances between consecutive contacts of the side.
        /// </summary>
        public double StrideLength;
        /// <summary>
        /// Contacts removed from the analysis.
        /// </summary>
        public int NoteRemovedSteps;
        public GlobalGaitParam()
        {
        }

        public GlobalGaitParam(List<FootSupport> footSupports, int first, float legLength)
        {
            computeGlobalParams1(footSupports, first, legLength);
        }
        public GlobalGaitParam(List<FootSupport> footSupports, float legLength)
        {
            computeGlobalParams2(footSupports, legLength);
        }
        public GlobalGaitParam(List<List<FootSupport>> footSupportsList, float legLength)
        {
            computeGlobalParams3(footSupportsList, legLength);
        }

        /// <summary>
        /// From the supports of one side, starting at index first: the distance between the first and last contact
        /// centres, the time between them, the speed, and the cadence (each same-side interval is a stride, two
        /// steps), in steps per minute.
        /// </summary>
        private void computeGlobalParams1(List<FootSupport> footSupports, int first, float legLength)
        {
            StepsCount = footSupports.Count - first;
            if (StepsCount <= 0)
                return;
            FootSupport firstSupport = footSupports[first];
            FootSupport lastSupport = footSupports[footSupports.Count - 1];
            Side = firstSupport.Side;
            double t0 = (firstSupport.FootContact.start + firstSupport.FootContact.end) / 2.0;
            double t1 = (lastSupport.FootContact.start + lastSupport.FootContact.end) / 2.0;
            Traveling = Distance(firstSupport.P, lastSupport.P);
            TravelDuration = t1 - t0;
            PossibleSteps = StepsCount;
            for (int i = first; i + 1 < footSupports.Count; i++)
                StrideLength += Distance(footSupports[i].P, footSupports[i + 1].P);
            if (TravelDuration <= 0)
                return;
            Speed = Traveling / TravelDuration;
            SpeedN = legLength > 0 ? Speed / (legLength / 1000.0) : 0.0;
            Cadence = 60.0 * 2 * (StepsCount - 1) / TravelDuration;
            // share of the travel really covered by the supports (1 when nothing is lost between contacts)
            noLoss = StrideLength > 0 ? Traveling / StrideLength : 0.0;
        }

        private void computeGlobalParams2(List<FootSupport> footSupports, float legLength)
        {
            computeGlobalParams1(footSupports, 0, legLength);
        }

        /// <summary>
        /// Several walks of one side: steps, distances and durations add up, speed and cadence come from the totals.
        /// </summary>
        private void computeGlobalParams3(List<List<FootSupport>> footSupportsList, float legLength)
        {
            int steps = 0, strides = 0;
            double traveling = 0, duration = 0, strideLength = 0;
            foreach (List<FootSupport> footSupports in footSupportsList)
            {
                if (footSupports.Count == 0)
                    continue;
                var one = new GlobalGaitParam(footSupports, legLength);
                Side = one.Side;
                steps += one.StepsCount;
                strides += one.StepsCount - 1;
                traveling += one.Traveling;
                duration += one.TravelDuration;
                strideLength += one.StrideLength;
            }
            StepsCount = steps;
            PossibleSteps = steps;
            Traveling = traveling;
            TravelDuration = duration;
            StrideLength = strideLength;
            if (duration <= 0)
                return;
            Speed = traveling / duration;
            SpeedN = legLength > 0 ? Speed / (legLength / 1000.0) : 0.0;
            Cadence = 60.0 * 2 * strides / duration;
            noLoss = strideLength > 0 ? traveling / strideLength : 0.0;
        }

        /// <summary>
        /// The labels give distance in m, duration in s, speed in m/s and cadence in steps per
        /// minute.
        /// </summary>
        public override string ToString()
        {
            string p = "\nStep count = " + StepsCount;
            p += "\nTraveling = " + Traveling + "m, TravelDuration = " + TravelDuration + 's';
            p += "\nSpeed = " + Speed + "m/s, SpeedN = " + SpeedN;
            p += "\nCadence = " + Cadence + " step/min";
            return p;
        }
    }
}
