/*
 * Small helpers for gait statistics: the label of a gait type, the minimum and maximum of an int
 * list, and the mean and sample standard deviation of a list. The statistics are computed in one
 * pass with a running-mean update.
 */
using System.Collections.Generic;
using static Ralralin.DocClasses.Event;

namespace Ralralin.DocClasses.Gait
{
    public static class GaitLocalExtensions
    {
        public static string GaitTypeString(this Event.GaitType gaitType)
        {
            // Any value other than FirstContact gives "T.O.".
            return gaitType == Event.GaitType.FirstContact ? "FC" : "T.O.";
        }

        /// <summary>
        /// An empty list leaves minimum at int.MaxValue and maximum at int.MinValue.
        /// </summary>
        public static void GetMiniMaxi(this List<int> values, out int minimum, out int maximum)
        {
            maximum = int.MinValue;
            minimum = int.MaxValue;

            foreach (var value in values)
            {
                if (value > maximum)
                {
                    maximum = value;
                }
                if (value < minimum)
                {
                    minimum = value;
                }
            }
        }

        /// <summary>
        /// Nulls are skipped. No values gives null for both, and one value gives a mean with a null
        /// SD. For [2, 4, null], m goes 2 then 3 and s goes 0 then 2, so SD = sqrt(2 / 1) ≈ 1.41.
        /// </summary>
        public static void GetMeanAndStdDeviation(this List<double?> values, out double? mean, out double? stdDeviation)
        {
            var xx = new List<double?>();
            foreach (var v in values)
            {
                if (v != null) xx.Add(v);
            }

            int n = xx.Count;

            if (n < 1)
            {
                mean = null;
                stdDeviation = null;
                return;
            }

            double m = 0.0;
            double s = 0.0;
            double delta;
            for (int i = 0; i < n; i++)
            {
                delta = (double)xx[i] - m;
                m = m + (delta / (i + 1));
                s = s + (delta * ((double)xx[i] - m));
            }

            mean = m;
            stdDeviation = n <= 1 ? null : (double?)System.Math.Sqrt(s / (n - 1));
        }

        /// <summary>
        /// Fewer than two values give NaN for both, even the mean of a single value.
        /// </summary>
        public static void GetMeanAndStdDeviation(this List<int> values, out double mean, out double stdDeviation)
        {
            int n = values.Count;
            if (n <= 1)
            {
                mean = double.NaN;
                stdDeviation = double.NaN;
                return;
            }

            double m = 0.0;
            double s = 0.0;
            double delta;
            for (int i = 0; i < n; i++)
            {
                delta = values[i] - m;
                m = m + (delta / (i + 1));
                s = s + (delta * (values[i] - m));
            }

            mean = m;
            stdDeviation = System.Math.Sqrt(s / (n - 1));
        }
    }
}
