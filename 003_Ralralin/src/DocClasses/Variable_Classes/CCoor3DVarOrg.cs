using System;
using Ralralin.DocClasses.Variable_Classes;

namespace Ralralin.DocClasses
{
	/// <summary>
	/// Sampled 3D coordinates of a marker (x, y, z per frame), as collected from a document.
	/// A missing sample is NaN.
	/// </summary>
	public class CCoor3DVarOrg : CCoor3DVar
	{
		/// <summary>
		/// x, y and z series, one value per frame.
		/// </summary>
		public double[][] Values;

		/// <summary>
		/// Frames per second.
		/// </summary>
		public double Rate;

		public CCoor3DVarOrg(double[] x, double[] y, double[] z, double rate)
		{
			Values = new[] { x, y, z };
			Rate = rate;
		}

		public int Count => Values[0].Length;

		/// <summary>
		/// The sample of the axis at the frame; the axis default value where the marker is missing.
		/// </summary>
		public double this[int axis, int index] => double.IsNaN(Values[axis][index]) ? AxisDefaultValues[axis] : Values[axis][index];
	}

	/// <summary>
	/// A value of a variable that is the same for all samples.
	/// </summary>
	public class CDoubleVar
	{
		public double DefaultValue;

		public CDoubleVar()
		{
		}

		public CDoubleVar(double value)
		{
			DefaultValue = value;
		}
	}

	/// <summary>
	/// One sampled series (NaN where the sample is missing).
	/// </summary>
	public class CDoubleVarOrg : CDoubleVar
	{
		public double[] Values;
		public double Rate;

		public CDoubleVarOrg(double[] values, double rate) : base(double.NaN)
		{
			Values = values;
			Rate = rate;
		}
	}

	/// <summary>
	/// Filtering and cleaning of sampled marker coordinates.
	/// </summary>
	public static class CVariablesUtils
	{
		/// <summary>
		/// The coordinates smoothed by a Savitzky-Golay filter: each sample is replaced by the value
		/// at its centre of the polynomial of the degree fitted by least squares over the window of
		/// width samples around it (width is made odd). Samples closer to an end than half a window,
		/// or whose window holds a missing sample, are kept. Coordinates that are not sampled are
		/// returned as they are.
		/// </summary>
		public static CCoor3DVar ConvertToSavitskyGolayFilterValues(int width, int degree, CCoor3DVar coordinates)
		{
			if (!(coordinates is CCoor3DVarOrg org))
				return coordinates;
			int h = width / 2;
			degree = Math.Min(degree, 2 * h);
			double[] c = SavitzkyGolayCoefficients(h, degree);
			var filtered = new double[3][];
			for (int axis = 0; axis < 3; axis++)
			{
				double[] v = org.Values[axis];
				filtered[axis] = (double[])v.Clone();
				for (int i = h; i < v.Length - h; i++)
				{
					double sum = 0.0;
					for (int m = -h; m <= h; m++)
						sum += c[m + h] * v[i + m];
					if (!double.IsNaN(sum))
						filtered[axis][i] = sum;
				}
			}
			return new CCoor3DVarOrg(filtered[0], filtered[1], filtered[2], org.Rate) { MarkerName = org.MarkerName, Document = org.Document };
		}

		/// <summary>
		/// Weights of the samples -h..h giving the centre value of the least-squares polynomial.
		/// </summary>
		private static double[] SavitzkyGolayCoefficients(int h, int degree)
		{
			int n = degree + 1;
			// normal equations (A'A) x = e0, A[m][k] = m^k; the weight of m is sum over k of x[k] m^k
			var a = new double[n, n + 1];
			for (int r = 0; r < n; r++)
			{
				for (int k = 0; k < n; k++)
					for (int m = -h; m <= h; m++)
						a[r, k] += Math.Pow(m, r + k);
				a[r, n] = r == 0 ? 1.0 : 0.0;
			}
			for (int col = 0; col < n; col++)
			{
				int pivot = col;
				for (int r = col + 1; r < n; r++)
					if (Math.Abs(a[r, col]) > Math.Abs(a[pivot, col]))
						pivot = r;
				for (int k = 0; k <= n; k++)
				{
					double t = a[col, k]; a[col, k] = a[pivot, k]; a[pivot, k] = t;
				}
				for (int r = 0; r < n; r++)
				{
					if (r == col)
						continue;
					double f = a[r, col] / a[col, col];
					for (int k = col; k <= n; k++)
						a[r, k] -= f * a[col, k];
				}
			}
			var c = new double[2 * h + 1];
			for (int m = -h; m <= h; m++)
				for (int k = 0; k < n; k++)
					c[m + h] += a[k, n] / a[k, k] * Math.Pow(m, k);
			return c;
		}

		/// <summary>
		/// Finds the zones of consecutive samples whose raw position (x, y, z) lies away from the
		/// filtered one by more than threshold and more than factor times the mean distance, and
		/// gives their first and last indices. When replace is set, the samples of each zone in
		/// target are replaced by a linear interpolation between the samples just around the zone.
		/// </summary>
		public static void FindOutliersZones(CCoor3DVarOrg filtered, CDoubleVarOrg x, CDoubleVarOrg y, CDoubleVarOrg z, CCoor3DVarOrg target,
			ref int[] starts, ref int[] ends, double threshold, float factor, bool replace)
		{
			var zoneStarts = new System.Collections.Generic.List<int>();
			var zoneEnds = new System.Collections.Generic.List<int>();
			if (filtered == null || x == null || y == null || z == null)
			{
				starts = zoneStarts.ToArray();
				ends = zoneEnds.ToArray();
				return;
			}
			int n = Math.Min(filtered.Count, x.Values.Length);
			var distance = new double[n];
			double sum = 0.0;
			int count = 0;
			for (int i = 0; i < n; i++)
			{
				double dx = x.Values[i] - filtered.Values[0][i], dy = y.Values[i] - filtered.Values[1][i], dz = z.Values[i] - filtered.Values[2][i];
				distance[i] = Math.Sqrt(dx * dx + dy * dy + dz * dz);
				if (!double.IsNaN(distance[i]))
				{
					sum += distance[i];
					count++;
				}
			}
			double limit = Math.Max(threshold, count > 0 ? factor * sum / count : threshold);
			for (int i = 0; i < n; i++)
			{
				if (!(distance[i] > limit))
					continue;
				int first = i;
				while (i + 1 < n && distance[i + 1] > limit)
					i++;
				zoneStarts.Add(first);
				zoneEnds.Add(i);
				if (replace && target != null && first > 0 && i + 1 < n)
				{
					for (int axis = 0; axis < 3; axis++)
					{
						double v0 = target.Values[axis][first - 1], v1 = target.Values[axis][i + 1];
						for (int k = first; k <= i; k++)
							target.Values[axis][k] = v0 + (v1 - v0) * (k - first + 1) / (i - first + 2);
					}
				}
			}
			starts = zoneStarts.ToArray();
			ends = zoneEnds.ToArray();
		}
	}
}
