/*
 * Feeds GaitSpatioTemporalEventArgs.Create two lists of foot contacts built by Contacts, one per
 * side. It then checks the per-side averages and the global parameters against numbers worked out
 * by hand from the synthetic walk.
 */
using System.Collections.Generic;
using System.Linq;
using Ralralin.DocClasses.DataAccess;
using Ralralin.DocClasses.Gait;
using Xunit;

namespace Ralralin.Tests.Gait
{
    public class GaitSpatioTemporalTests
    {
        // A walk at 1.4 m per stride: a contact of 0.7 s every 0.6 s, alternating left and right, 0.7 m apart.
        static List<FootContactWindow> Contacts(double firstStart, double firstX, float y = 0f)
        {
            var list = new List<FootContactWindow>();
            for (int i = 0; i < 3; i++)
            {
                // Each foot lands every 1.2 s for 0.7 s; with the other side 0.6 s later, that
                // gives one contact every 0.6 s overall.
                var c = new FootContactWindow(firstStart + 1.2 * i, firstStart + 1.2 * i + 0.7, null);
                var p = new SPoint3D((float)(firstX + 1.4 * i), y, 0f);
                // The start, end and mid-time positions are the same point, so the foot does not
                // slide during its contact.
                c.StartPosition = c.EndPosition = c.PositionAtMidTime = p;
                list.Add(c);
            }
            return list;
        }

        [Fact]
        public void SyntheticWalkGivesStepAndStrideTimesLengthsCadenceAndSpeed()
        {
            // Left contacts start at 0 s and 0 m, right ones at 0.6 s and 0.7 m.
            var gait = GaitSpatioTemporalEventArgs.Create(Contacts(0.0, 0.0), Contacts(0.6, 0.7), 0);

            Assert.Equal(6, gait.FootSupports.Count);
            Assert.Equal(new[] { Side.Left, Side.Right, Side.Left, Side.Right, Side.Left, Side.Right }, gait.FootSupports.Select(s => s.Side).ToArray());
            var left = gait.LeftAverageSupport;
            // Stride 1.2 s and step 0.6 s follow from the start times; stride length 1.4 m and
            // step length 0.7 m follow from the x positions.
            Assert.Equal(1.2, left.Stride.Value, 6);
            Assert.Equal(0.6, left.Step.Value, 6);
            Assert.Equal(1.4, left.StrideLength.Value, 5);
            Assert.Equal(0.7, left.StepLength.Value, 5);
            Assert.Equal(0.7, left.Stance.Value, 6);
            Assert.Equal(3, gait.LeftGlobalGaitParam.StepsCount);
            // Travel runs from the first to the last left contact, 0 to 2.8 m over 0 to 2.4 s;
            // cadence is 60 / 0.6 s a step, which is 100.
            Assert.Equal(2.8, gait.LeftGlobalGaitParam.Traveling, 5);
            Assert.Equal(2.8 / 2.4, gait.LeftGlobalGaitParam.Speed, 5);
            Assert.Equal(100.0, gait.LeftGlobalGaitParam.Cadence, 5);
        }

        [Fact]
        public void StepLengthIsMeasuredAlongTheTravelAxisWhateverTheStepWidth()
        {
            // The right foot is 0.2 m to the side, so the straight-line step would be about 0.728
            // m, yet 0.7 is expected.
            var gait = GaitSpatioTemporalEventArgs.Create(Contacts(0.0, 0.0), Contacts(0.6, 0.7, 0.2f), 0);

            Assert.Equal(0.7, gait.LeftAverageSupport.StepLength.Value, 5);
            Assert.Equal(0.7, gait.RightAverageSupport.StepLength.Value, 5);
        }
    }
}
