namespace Ralralin.MathLib1
{
	/// <summary>
	/// The filter that smooths marker trajectories, as its FilterSpecs describe it.
	/// </summary>
	public partial class CMkFilter
	{
		public FilterSpecs Specs;

		/// <summary>The filter used until the user picks another: a 2nd order Butterworth low-pass at 6 Hz.</summary>
		public static FilterSpecs GetDefaultFilter()
		{
			return new FilterSpecs
			{
				filterID = DataStructuresMath.FilterMemberID.Butterworth,
				typeFilterID = DataStructuresMath.FilterTypeID.lowpass,
				rectifyTypeID = DataStructuresMath.FilterRectifyTypeID.none,
				hzC = 6,
				order = 2
			};
		}
	}

	/// <summary>A finite impulse response filter: its coefficients, applied as a sliding mask.</summary>
	public partial class FIRfilter
	{
		public double[] Coefficients = new double[0];
	}
}
