/*
 * Gives GaitAnalyser three contacts per side, 1.2 s apart and 0.7 s long, positioned 1.4 apart in
 * X and Z, with the side lists passed in swapped order. It checks that the supports alternate left
 * and right in time, are linked by Next, and yield the expected step, count of possible steps and
 * stride.
 */
using System.Collections.Generic;
using System.Linq;
using Ralralin.DocClasses.DataAccess;
using Ralralin.DocClasses.Gait;
using Xunit;

namespace Ralralin.Tests.Gait
{
    public class GaitAnalyserTests
    {
        static List<FootContactWindow> Contacts(Side side, double firstStart, float firstZ, DB.Test test)
        {
            var list = new List<FootContactWindow>();
            for (int i = 0; i < 3; i++)
            {
                var c = new FootContactWindow(firstStart + 1.2 * i, firstStart + 1.2 * i + 0.7, null) { Side = side, Test = test };
                // Contact i sits at firstZ + 1.4·i in X and Z, the same point at start, end and
                // mid-time: left at 0, 1.4, 2.8 and right at 0.7, 2.1, 3.5.
                c.StartPosition = c.EndPosition = c.PositionAtMidTime = new SPoint3D(firstZ + 1.4f * i, 0f, firstZ + 1.4f * i);
                list.Add(c);
            }
            // Next links each contact to the following one of the same side; the last keeps none.
            for (int i = 0; i + 1 < list.Count; i++)
                list[i].Next = list[i + 1];
            return list;
        }

        [Fact]
        public void SupportsOfAWalkAreOrderedLinkedAndCounted()
        {
            var test = DB.Test.CreateTestUnsafe();
            test.Duration = 10;
            var analyser = new GaitAnalyser(new List<List<FootContactWindow>> { Contacts(Side.Right, 0.6, 0.7f, test) },
                                            new List<List<FootContactWindow>> { Contacts(Side.Left, 0.0, 0f, test) });

            List<List<FootSupport>> supports = analyser.ComputeFootSupports();

            // the lists were given the other way round: the one starting with a left contact is the left one
            Assert.Equal(new[] { Side.Left, Side.Right, Side.Left, Side.Right, Side.Left }, supports[0].Select(s => s.Side).ToArray());
            Assert.Same(supports[0][1], supports[0][0].Next);
            // 0.7 is the gap along one axis from the left contact at 0 to the right one at 0.7.
            Assert.Equal(0.7, supports[0][1].Step.Value, 5);
            Assert.Equal(3, analyser.LeftGlobalGaitParam.PossibleSteps);
            Assert.Equal(2.8, analyser.LeftGlobalGaitParam.StrideLength, 5);
        }
    }
}
