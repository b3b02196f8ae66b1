namespace Ralralin.DocClasses.Gait
{
    public partial class FootSupport
    {
        /// <summary>
        /// Pitch, yaw and roll (degrees) of the foot sensor around the support: GaitAnalyserIMU.AnglesBefore samples
        /// before its start, then GaitAnalyserIMU.AnglesDuring samples from its start (NaN where the sensor has no
        /// orientation).
        /// </summary>
        public double[] Pitch, Yaw, Roll;
    }
}
