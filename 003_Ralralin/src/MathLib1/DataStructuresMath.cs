namespace Ralralin.MathLib1
{
    /// <summary>
    /// Identifiers of the signal filters the filter editor offers.
    /// </summary>
    public static class DataStructuresMath
    {
        /// <summary>Filter family.</summary>
        public enum FilterMemberID
        {
            Butterworth,
            Chebyshev,
            Bessel,
            MovingAverage,
            Median
        }

        /// <summary>Band the filter keeps.</summary>
        public enum FilterTypeID
        {
            none,
            lowpass,
            highpass,
            bandpass,
            bandstop
        }

        /// <summary>Rectification applied before filtering.</summary>
        public enum FilterRectifyTypeID
        {
            none,
            fullWave,
            halfWave
        }
    }

    /// <summary>
    /// Settings of a signal filter: family, band, cut-off frequencies (centre, high, low, in Hz), order,
    /// taper width, and whether it is bypassed.
    /// </summary>
    public partial struct FilterSpecs
    {
        public DataStructuresMath.FilterMemberID filterID;
        public DataStructuresMath.FilterTypeID typeFilterID;
        public DataStructuresMath.FilterRectifyTypeID rectifyTypeID;
        public double hzC;
        public double hzH;
        public double hzL;
        public bool isBypass;
        public int order;
        public int taperWidth;
    }
}
