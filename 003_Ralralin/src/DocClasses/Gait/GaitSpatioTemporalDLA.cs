namespace Ralralin.DocClasses.Gait
{
    /// <summary>Patterns the IMU gait view can show.</summary>
    public static class GaitSpatioTemporalDLA
    {
        public enum kID
        {
            PARAMETER_VEL_ABS_PATTERN,
        }
    }
}
