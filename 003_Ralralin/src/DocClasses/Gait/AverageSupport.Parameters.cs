/*
 * Gives AverageSupport a factory that builds one from a database side, and one settable Parameter
 * per inertial measure kept for the support.
 */
namespace Ralralin.DocClasses.Gait
{
    /// <summary>
    /// The inertial (IMU) spatio-temporal parameters of an average support, as stored by
    /// DB.SpatioTempParam.
    /// </summary>
    public partial class AverageSupport
    {
        public static AverageSupport Create(DB.Side side)
        {
            // The side is cast through its integer value, so DB.Side and Side must list their
            // sides in the same numeric order; a value with no match still converts without error.
            return new AverageSupport((Side)(int)side);
        }

        public Parameter ShortMinAccX { get; set; }
        public Parameter PreImpactPeakAccZ { get; set; }
        public Parameter ImpactPeakAccZ { get; set; }
        public Parameter MaxAccX { get; set; }
        public Parameter GaitCycle { get; set; }
        public Parameter MidSwingTime { get; set; }
        public Parameter TangTime { get; set; }
        public Parameter HeelOffTime { get; set; }
        public Parameter FootFlatTime { get; set; }
        public Parameter Impact { get; set; }
        public Parameter Landing { get; set; }
        public Parameter CarryOver { get; set; }
        public Parameter Braking { get; set; }
        public Parameter Slapping { get; set; }
        public Parameter Supination { get; set; }
        public Parameter Daction { get; set; }
        public Parameter Push { get; set; }
        public Parameter NegativePeakPower { get; set; }
    }
}
