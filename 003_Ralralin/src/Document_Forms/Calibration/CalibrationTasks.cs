namespace Ralralin.Document_Forms.Calibration
{
    /// <summary>
    /// The tasks of a camera calibration and what one of them gave.
    /// </summary>
    public static class CalibrationTasks
    {
        public class CalibTaskResult
        {
            /// <summary>Index of the camera the task ran on.</summary>
            public int CamIndex { get; set; }
            public bool Succeeded { get; set; }
            /// <summary>Mean reprojection error of the calibration points, in pixels.</summary>
            public double ResidualError { get; set; }
            public string Message { get; set; }
        }
    }
}
