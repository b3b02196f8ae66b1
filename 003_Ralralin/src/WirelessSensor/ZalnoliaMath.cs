using System.Linq;

namespace ZalnoliaMath
{
    /// <summary>
    /// Numeric helpers of the program.
    /// </summary>
    public static class Utility
    {
        public static readonly SampleFrequencies sf = new SampleFrequencies();
    }

    /// <summary>
    /// Sample rates a device may be set to.
    /// </summary>
    public class SampleFrequencies
    {
        /// <summary>
        /// The candidate rates within [min, max], in increasing order; with includeLimits, min and max themselves
        /// are offered too.
        /// </summary>
        public float[] GetAllowedSampleRates(float min, float max, bool includeLimits, params float[] candidates)
        {
            var rates = candidates.Where(r => r >= min && r <= max);
            if (includeLimits)
                rates = rates.Concat(new[] { min, max });
            return rates.Distinct().OrderBy(r => r).ToArray();
        }
    }
}
