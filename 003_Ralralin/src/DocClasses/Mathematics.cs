using System;
using System.Collections.Generic;
using System.Linq;
using Ralralin.DocClasses.DataAccess;
using Ralralin.DocClasses.Gait;

namespace Ralralin.DocClasses
{
    /// <summary>
    /// Distances and statistics over nullable series, as used by the gait computations.
    /// </summary>
    public static class Mathematics
    {
        /// <summary>
        /// Euclidean distance between two points.
        /// </summary>
        /// <summary>The angle (radians) brought into ]-pi, pi].</summary>
        public static double NormalizeAngle(double angle)
        {
            angle = Math.IEEERemainder(angle, 2 * Math.PI);
            return angle <= -Math.PI ? angle + 2 * Math.PI : angle;
        }

        public static double Distance(SPoint3D? p0, SPoint3D? p1)
        {
            SPoint3D a = p0.Value, b = p1.Value;
            double dx = b.X - a.X, dy = b.Y - a.Y, dz = b.Z - a.Z;
            return Math.Sqrt(dx * dx + dy * dy + dz * dz);
        }

        /// <summary>
        /// Rows become columns: from one array of parameters per support to one row of supports per parameter.
        /// Every row must have the length of the first.
        /// </summary>
        public static List<double?[]> Transpose(this IEnumerable<double?[]> rows)
        {
            var list = rows.ToList();
            var result = new List<double?[]>();
            if (list.Count == 0)
                return result;
            for (int j = 0; j < list[0].Length; j++)
                result.Add(list.Select(r => r[j]).ToArray());
            return result;
        }

        /// <summary>
        /// Mean and sample standard deviation of the non-null values (null when there are none; the deviation is
        /// null for a single value).
        /// </summary>
        public static (double? mean, double? sd) GetMeanAndStdDeviation(this IEnumerable<double?> values)
        {
            values.ToList().GetMeanAndStdDeviation(out double? mean, out double? sd);
            return (mean, sd);
        }

        /// <summary>
        /// Smallest and largest non-null values (null when there are none).
        /// </summary>
        public static (double? min, double? max) GetMiniMaxi(this IEnumerable<double?> values)
        {
            var v = values.Where(x => x.HasValue).ToList();
            if (v.Count == 0)
                return (null, null);
            return (v.Min(), v.Max());
        }
    }
}
