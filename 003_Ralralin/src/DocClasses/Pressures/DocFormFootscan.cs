namespace Ralralin.DocClasses.Pressures
{
    /// <summary>
    /// Display settings of the pressure plate views.
    /// </summary>
    public class DocFormFootscan
    {
        /// <summary>
        /// Analysis parameters of the display.
        /// </summary>
        public class AnalysisParameters
        {
            /// <summary>
            /// Pressures under this percentage of the maximum are not shown.
            /// </summary>
            public double threshold_in_percent = 5.0;
        }

        public class Session
        {
            public AnalysisParameters ParamAna { get; } = new AnalysisParameters();
        }

        public Session DisplaySession { get; } = new Session();
    }
}
