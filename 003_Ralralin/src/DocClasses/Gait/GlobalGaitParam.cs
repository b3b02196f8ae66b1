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

        private void computeGlobalParams1(List<FootSupport> footSupports, int first, float legLength)
        {

        }

        private void computeGlobalParams2(List<FootSupport> footSupports, float legLength)
        {

        }

        private void computeGlobalParams3(List<List<FootSupport>> footSupportsList, float legLength)
        {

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
