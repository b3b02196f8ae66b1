namespace Ralralin.Document_Forms.Calibration
{
    public partial class PreCalibForm
    {
        /// <summary>
        /// The steps of a pre-calibration, in order.
        /// </summary>
        public enum CalibProgress
        {
            Idle,
            Grabbing,
            PointsCollected,
            Computing,
            Done,
        }
    }
}
