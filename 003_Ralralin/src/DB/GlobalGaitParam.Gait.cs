namespace Ralralin.DB
{
    /// <summary>
    /// Conversion between the stored global gait parameters and the gait analysis ones.
    /// </summary>
    public partial class GlobalGaitParam
    {
        /// <summary>
        /// Records results for both sides
        /// </summary>
        public static void RecordGlobalGaitParameters(Test test, Ralralin.DocClasses.Gait.GlobalGaitParam lggp, Ralralin.DocClasses.Gait.GlobalGaitParam rggp)
        {
            foreach (Ralralin.DocClasses.Gait.GlobalGaitParam ggp in new[] { lggp, rggp })
            {
                if (ggp != null)
                    Create((Side)(int)ggp.Side, ggp.StepsCount, test).Copy(ggp);
            }
        }
        /// <summary>
        /// The parameter is the document-side GlobalGaitParam of the same name. The full namespace
        /// is written out because both classes share the simple name.
        /// </summary>
        void Copy(Ralralin.DocClasses.Gait.GlobalGaitParam a)
        {
            Side = (Side)(int)a.Side;
            StepsCount = a.StepsCount;
            Traveling = a.Traveling;
            TravelDuration = a.TravelDuration;
            Speed = a.Speed;
            SpeedN = a.SpeedN;
            Cadence = a.Cadence;
            FAPS = a.FAPS;
        }
        /// <summary>
        /// Returns the test results, single one per side - all null if not present
        /// </summary>
        public Ralralin.DocClasses.Gait.GlobalGaitParam GetGlobalGaitParameters()
        {
            return new Ralralin.DocClasses.Gait.GlobalGaitParam
            {
                Side = (Ralralin.DocClasses.Gait.Side)(int)Side,
                StepsCount = StepsCount,
                Traveling = Traveling ?? 0,
                TravelDuration = TravelDuration ?? 0,
                Speed = Speed ?? 0,
                SpeedN = SpeedN ?? 0,
                Cadence = Cadence ?? 0,
                FAPS = FAPS ?? 0,
            };
        }
    }
}
