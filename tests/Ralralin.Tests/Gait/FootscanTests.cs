/*
 * Records two overlapping steps, writes them through PutTo into a memory stream and reads them
 * back with GetFrom. The test checks the steps, their images, the duration and the centres of
 * pressure at a time. It then runs event detection, which must raise FeetDataEvent with the events
 * reason.
 */
using System.Drawing;
using System.IO;
using System.Linq;
using Ralralin.DocClasses.Pressures;
using Xunit;

namespace Ralralin.Tests.Gait
{
    public class FootscanTests
    {
        // A step of frames 4x3 pressures, the pressure moving forward one row a frame.
        static FootscanStep Step(bool left, int startFrame, int frames)
        {
            var step = new FootscanStep
            {
                Descriptor = new StepDescriptor { LeftRight = left, StartFrame = startFrame, frameNo = frames, FrameRate = 100, xDim = 3, yDim = 4 },
                pressures = new short[frames][,],
                CoP = new Point[frames],
                maxPressures = new short[frames],
                pressuresSum = new int[frames],
            };
            for (int f = 0; f < frames; f++)
            {
                step.pressures[f] = new short[4, 3];
                // Frame f puts 100 in row f % 4, column 1, and the centre of pressure follows it
                // at (1, f % 4).
                step.pressures[f][f % 4, 1] = 100;
                step.CoP[f] = new Point(1, f % 4);
                step.maxPressures[f] = 100;
                step.pressuresSum[f] = 100;
            }
            return step;
        }

        [Fact]
        public void RecordingReadBackShowsItsStepsCentresOfPressureAndEvents()
        {
            var recorded = new Footscan();
            recorded.Steps.Add(Step(true, 10, 4));
            recorded.Steps.Add(Step(false, 12, 4));
            var stream = new MemoryStream();
            recorded.PutTo(new BinaryWriter(stream));
            // The stream is rewound so GetFrom reads from the first byte.
            stream.Position = 0;

            var footscan = new Footscan();
            FootscanReasons? raised = null;
            // Subscribed before reading, so raised keeps the last reason raised by either GetFrom
            // or DetectEvents.
            footscan.FeetDataEvent += (s, e) => raised = e.Reason;
            footscan.GetFrom(new BinaryReader(stream));

            Assert.Equal(2, footscan.Steps.Count);
            // The right step ends at frame 12 + 4 = 16, which at 100 frames a second is 0.16 s,
            // matching 160.
            Assert.Equal(160.0, footscan.Handler.Duration, 3);
            Assert.Equal(new Size(3, 4), footscan.Steps[0].Images[2].Size);
            // at 0.13 s the left foot is at its 4th frame, the right one at its 2nd
            Assert.Equal(new[] { new Point(1, 3), new Point(1, 1) }, footscan.Handler.CentresOfPressureAt(0.13).ToArray());
            Assert.Equal(4, footscan.Steps[1].CoPGraphicsPath.PointCount);

            Assert.True(footscan.CanDetectEvents());
            footscan.DetectEvents();
            Assert.Equal(FootscanReasons.mEvents, raised);
            // The events come in time order: left start 10, right start 12, left end 14, right end
            // 16.
            Assert.Equal(new[] { TimeEventsStepTypes.leftStart, TimeEventsStepTypes.rightStart, TimeEventsStepTypes.leftEnd, TimeEventsStepTypes.rightEnd },
                footscan.Events.Select(e => e.type).ToArray());
        }
    }
}
