using System;
using System.Collections.Generic;

namespace Ralralin.MathLib1
{
    /// <summary>Response of the trajectory filter: APTChebychev is a Chebyshev (type I) low-pass of the given ripple.</summary>
    public enum MkFilterType
    {
        APTChebychev,
    }

    public enum MkFilterMode
    {
        LowPass,
    }

    /// <summary>How a filtered stretch joins the signal around it: weighted by a Hamming window.</summary>
    public enum FilterWindowMode
    {
        Hamming,
    }

    public partial struct FilterSpecs
    {
        public FilterWindowMode windowMode;
        /// <summary>Sampling rate of the signal, Hz.</summary>
        public double sampleRate;
        /// <summary>Pass-band ripple of a Chebyshev filter, dB.</summary>
        public double rippleDb;
        /// <summary>Number of samples filtered around a position.</summary>
        public int windowLength;

        public FilterSpecs(MkFilterType type, MkFilterMode mode, FilterWindowMode windowMode, int order, double hzC, double sampleRate, double rippleDb, int windowLength)
        {
            this = default(FilterSpecs);
            filterID = type == MkFilterType.APTChebychev ? DataStructuresMath.FilterMemberID.Chebyshev : DataStructuresMath.FilterMemberID.Butterworth;
            typeFilterID = mode == MkFilterMode.LowPass ? DataStructuresMath.FilterTypeID.lowpass : DataStructuresMath.FilterTypeID.none;
            this.windowMode = windowMode;
            this.order = order;
            this.hzC = hzC;
            this.sampleRate = sampleRate;
            this.rippleDb = rippleDb;
            this.windowLength = windowLength;
        }
    }

    /// <summary>A filtered sample: its index in the signal and its new value.</summary>
    public struct FilterBtnB0
    {
        public int idx;
        public double nav;
    }

    /// <summary>Reads the sample at index of data into value (component: the centre of the filtered stretch); false past the signal's ends.</summary>
    public delegate bool FilterSampleReader(int index, ref double value, object data, int component);

    public partial class CMkFilter
    {
        public CMkFilter() { }

        public CMkFilter(FilterSpecs specs)
        {
            Specs = specs;
        }

        /// <summary>
        /// The samples of the stretch of windowLength samples around centre (shorter where the signal ends) filtered
        /// forward and backward (no delay) by the low-pass of Specs (Butterworth or Chebyshev, unit gain at 0 Hz), each
        /// weighted against its raw value by a Hamming window so the stretch joins the signal around it.
        /// </summary>
        public FilterBtnB0[] DoFiltrAround(int centre, FilterSampleReader reader, object data)
        {
            int first, count;
            double[] x = FilterUtil.ReadAround(centre, Specs.windowLength, reader, data, out first, out count);
            double[] y = (double[])x.Clone();
            foreach (double[] section in Sections())
            {
                FilterUtil.Run(section, y, false);
                FilterUtil.Run(section, y, true);
            }
            return FilterUtil.Blend(x, y, first);
        }

        /// <summary>Second-order sections (b0, b1, b2, a1, a2) of the low-pass: bilinear transform of the analog prototype's poles.</summary>
        List<double[]> Sections()
        {
            int n = Math.Max(1, Specs.order);
            double fs = Specs.sampleRate, wc = 2 * fs * Math.Tan(Math.PI * Specs.hzC / fs);
            double v = 0;
            if (Specs.filterID == DataStructuresMath.FilterMemberID.Chebyshev)
                v = FilterUtil.Asinh(1.0 / Math.Sqrt(Math.Pow(10, Specs.rippleDb / 10) - 1)) / n;
            var sections = new List<double[]>();
            for (int k = 0; k < (n + 1) / 2; k++)
            {
                double theta = Math.PI * (2 * k + 1) / (2.0 * n);
                // analog pole (unit cut-off) of the upper half plane
                double re = -Math.Sin(theta), im = Math.Cos(theta);
                if (v != 0)
                {
                    re *= Math.Sinh(v);
                    im *= Math.Cosh(v);
                }
                re *= wc;
                im *= wc;
                // z = (2fs + p) / (2fs - p)
                double dr = 2 * fs - re, di = -im, nr = 2 * fs + re, ni = im, d2 = dr * dr + di * di;
                double zr = (nr * dr + ni * di) / d2, zi = (ni * dr - nr * di) / d2;
                if (2 * k + 1 == n)
                {
                    double g = (1 - zr) / 2;
                    sections.Add(new[] { g, g, 0, -zr, 0 });
                }
                else
                {
                    double a1 = -2 * zr, a2 = zr * zr + zi * zi, g = (1 + a1 + a2) / 4;
                    sections.Add(new[] { g, 2 * g, g, a1, a2 });
                }
            }
            return sections;
        }
    }

    public partial class FIRfilter
    {
        /// <summary>The stretch as long as the mask around centre convolved with the coefficients (centred), joined by a Hamming window.</summary>
        public FilterBtnB0[] DoFiltrAround(int centre, FilterSampleReader reader, object data)
        {
            int first, count;
            double[] x = FilterUtil.ReadAround(centre, Coefficients.Length, reader, data, out first, out count);
            var y = new double[count];
            int half = Coefficients.Length / 2;
            for (int i = 0; i < count; i++)
                for (int k = 0; k < Coefficients.Length; k++)
                    y[i] += Coefficients[k] * x[Math.Min(count - 1, Math.Max(0, i + k - half))];
            return FilterUtil.Blend(x, y, first);
        }
    }

    static class FilterUtil
    {
        public static double Asinh(double x) => Math.Log(x + Math.Sqrt(x * x + 1));

        /// <summary>The readable samples of the stretch around centre, from first on.</summary>
        public static double[] ReadAround(int centre, int length, FilterSampleReader reader, object data, out int first, out int count)
        {
            int half = Math.Max(1, length / 2);
            double value = 0;
            first = centre;
            while (first > centre - half && reader(first - 1, ref value, data, centre))
                first--;
            var x = new List<double>();
            for (int i = first; i <= centre + half && reader(i, ref value, data, centre); i++)
                x.Add(value);
            count = x.Count;
            return x.ToArray();
        }

        /// <summary>One pass of a second-order section over y (backward: from the end), starting settled on the first sample.</summary>
        public static void Run(double[] s, double[] y, bool backward)
        {
            int n = y.Length;
            if (n == 0)
                return;
            double u = y[backward ? n - 1 : 0];
            double s2 = (s[2] - s[4]) * u, s1 = (s[1] - s[3]) * u + s2;
            for (int j = 0; j < n; j++)
            {
                int i = backward ? n - 1 - j : j;
                double x = y[i], o = s[0] * x + s1;
                s1 = s[1] * x - s[3] * o + s2;
                s2 = s[2] * x - s[4] * o;
                y[i] = o;
            }
        }

        public static FilterBtnB0[] Blend(double[] x, double[] y, int first)
        {
            int n = x.Length;
            var result = new FilterBtnB0[n];
            for (int i = 0; i < n; i++)
            {
                double w = n < 2 ? 1 : 0.54 - 0.46 * Math.Cos(2 * Math.PI * i / (n - 1));
                result[i] = new FilterBtnB0 { idx = first + i, nav = w * y[i] + (1 - w) * x[i] };
            }
            return result;
        }
    }
}
