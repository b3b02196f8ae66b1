using System.Collections.Generic;

namespace Ralralin.DocClasses.Gait
{
    /// <summary>
    /// Line of progression of one walk: the straight line (y = Slope x + Intercept, in the floor plane) fitted
    /// through the positions of its supports, by least squares.
    /// </summary>
    public class Gaitline
    {
        public uint TravelIdx { get; private set; }
        public double Slope { get; private set; }
        public double Intercept { get; private set; }
        /// <summary>
        /// Mean length the walk was analysed with.
        /// </summary>
        public float StepLength { get; private set; }

        /// <summary>
        /// Fits the line through the supports of walk travelIdx and gives them that walk index.
        /// </summary>
        public void CalculFromSupport(uint travelIdx, List<FootSupport> supports, float stepLength)
        {
            TravelIdx = travelIdx;
            StepLength = stepLength;
            int n = supports.Count;
            double sx = 0, sy = 0, sxx = 0, sxy = 0;
            foreach (FootSupport support in supports)
            {
                support.TravelIdx = (int)travelIdx;
                double x = support.P.X, y = support.P.Y;
                sx += x; sy += y; sxx += x * x; sxy += x * y;
            }
            double d = n * sxx - sx * sx;
            Slope = n > 1 && d != 0 ? (n * sxy - sx * sy) / d : 0.0;
            Intercept = n > 0 ? (sy - Slope * sx) / n : 0.0;
        }

        /// <summary>
        /// Signed distance of a point of the floor from the line.
        /// </summary>
        public double Deviation(double x, double y) => (y - (Slope * x + Intercept)) / System.Math.Sqrt(1 + Slope * Slope);
    }

    /// <summary>
    /// Masks the supports whose stride is farther than MaxDeviation from the walk's mean stride.
    /// </summary>
    public class MaskingLine
    {
        public MaskingLine(float maxDeviation)
        {
            MaxDeviation = maxDeviation;
        }

        public float MaxDeviation { get; }

        public List<FootSupport> Supports { get; set; }

        /// <summary>
        /// The supports kept (those without a stride are kept).
        /// </summary>
        public List<FootSupport> GetMaskedBySupport()
        {
            var strides = Supports.FindAll(s => s.Stride.HasValue);
            if (strides.Count == 0)
                return new List<FootSupport>(Supports);
            double mean = 0;
            foreach (FootSupport s in strides)
                mean += s.Stride.Value;
            mean /= strides.Count;
            return Supports.FindAll(s => !s.Stride.HasValue || System.Math.Abs(s.Stride.Value - mean) <= MaxDeviation);
        }
    }

    /// <summary>
    /// Constants of the analysis along the progression axis.
    /// </summary>
    public static class YAxeANA
    {
        /// <summary>
        /// Reference figure of the progression (m): strides farther than PassingFigureZ - 0.5 from their walk's
        /// mean stride are masked.
        /// </summary>
        public const float PassingFigureZ = 1.0f;
    }
}
