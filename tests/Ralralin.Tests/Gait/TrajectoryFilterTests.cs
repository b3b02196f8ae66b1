/*
 * Checks CMkFilter.DoFiltrAround, which filters a stretch of samples around a centre index and
 * pulls each sample through the Read callback. Read returns false outside the array, and the
 * second test shows the stretch stopping there at the start of the signal.
 */
using System;
using System.Linq;
using Ralralin.MathLib1;
using Xunit;

namespace Ralralin.Tests.Gait
{
    public class TrajectoryFilterTests
    {
        const double Fs = 500;

        /// <summary>
        /// The centre argument is not used; only the index decides the answer.
        /// </summary>
        static bool Read(int index, ref double value, object data, int centre)
        {
            var signal = (double[])data;
            if (index < 0 || index >= signal.Length)
                return false;
            value = signal[index];
            return true;
        }

        [Theory]
        [InlineData(MkFilterType.APTChebychev)]
        [InlineData(null)]
        public void LowPassKeepsTheSlowSineAndRemovesTheFastOne(MkFilterType? chebychev)
        {
            // 1 Hz kept, 80 Hz removed by a 10 Hz low-pass of order 4
            var signal = Enumerable.Range(0, 1000).Select(i => Math.Sin(2 * Math.PI * i / Fs) + Math.Sin(2 * Math.PI * 80 * i / Fs)).ToArray();
            // With this signal and a centre of 500, the stretch runs from 300 to 700, which is 401
            // samples, as asserted below.
            var specs = new FilterSpecs(MkFilterType.APTChebychev, MkFilterMode.LowPass, FilterWindowMode.Hamming, 4, 10, Fs, 0.5, 400);
            // The null case runs the same specs with the Butterworth filter instead.
            if (chebychev == null)
                specs.filterID = DataStructuresMath.FilterMemberID.Butterworth;

            FilterBtnB0[] result = new CMkFilter(specs).DoFiltrAround(500, Read, signal);

            Assert.Equal(300, result[0].idx);
            Assert.Equal(401, result.Length);
            // Only the 39 samples within 20 of the centre are checked, each within 0.05 of the 1
            // Hz sine alone.
            foreach (var r in result.Where(r => Math.Abs(r.idx - 500) < 20))
                Assert.InRange(r.nav, Math.Sin(2 * Math.PI * r.idx / Fs) - 0.05, Math.Sin(2 * Math.PI * r.idx / Fs) + 0.05);
        }

        [Fact]
        public void StretchStopsAtTheStartOfTheSignal()
        {
            var signal = Enumerable.Repeat(2.0, 100).ToArray();
            // A constant signal of 100 samples with the centre at 10; with these specs the
            // asserted stretch covers the whole signal.
            var specs = new FilterSpecs(MkFilterType.APTChebychev, MkFilterMode.LowPass, FilterWindowMode.Hamming, 8, 10, Fs, 3, 2000);

            FilterBtnB0[] result = new CMkFilter(specs).DoFiltrAround(10, Read, signal);

            Assert.Equal(0, result[0].idx);
            Assert.Equal(100, result.Length);
            // A low-pass leaves a constant unchanged, so every output must stay at 2.0 to six
            // decimals.
            Assert.All(result, r => Assert.Equal(2.0, r.nav, 6));
        }
    }
}
