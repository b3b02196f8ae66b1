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
        }
        /// <summary>
        /// The parameter is the document-side GlobalGaitParam of the same name. The full namespace
        /// is written out because both classes share the simple name.
        /// </summary>
        void Copy(Ralralin.DocClasses.Gait.GlobalGaitParam a)
        {
        }
        /// <summary>
        /// Returns the test results, single one per side - all null if not present
        /// </summary>
        public Ralralin.DocClasses.Gait.GlobalGaitParam GetGlobalGaitParameters()
        {
            return null;
        }
    }
}
