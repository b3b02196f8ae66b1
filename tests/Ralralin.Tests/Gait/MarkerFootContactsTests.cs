using System.Linq;
using Ralralin.DocClasses;
using Ralralin.DocClasses.DataAccess;
using Ralralin.DocClasses.Gait;
using Ralralin.DocClasses.Markers_Classes;
using Xunit;

namespace Ralralin.Tests.Gait
{
    public class MarkerFootContactsTests
    {
        // Two strides at 100 Hz, shifted by shift frames: the heel is down at frames 20-60 and 120-160, the toe at
        // 30-75 and 130-175; in swing both are 10 cm up. The foot moves 1.4 m per stride.
        static MarkerWorkingObjects Walk(int shift)
        {
            bool Down(int i, int from, int to) => (i >= from + shift && i <= to + shift) || (i >= from + shift + 100 && i <= to + shift + 100);
            var doc = new CDocument("walk") { VideoFrameRate = 100.0 };
            Marker heel = new Marker(1, "LHEE") { Index = 0 }, toe = new Marker(2, "LTOE") { Index = 1 };
            doc.MarkersDef.Add(heel);
            doc.MarkersDef.Add(toe);
            var data = new CData3DAccess(doc, 200, 2, 0);
            for (int i = 0; i < 200; i++)
            {
                float x = i < 100 + shift ? 0f : 1.4f;
                data.Set3DCoordinatesAtIm(i, 0, new SPoint3D(x, 0.1f, Down(i, 20, 60) ? 0.02f : 0.12f));
                data.Set3DCoordinatesAtIm(i, 1, new SPoint3D(x + 0.2f, 0.1f, Down(i, 30, 75) ? 0.01f : 0.11f));
            }
            doc.SetData3D(data, 2, 0);
            return new MarkerWorkingObjects(doc, heel, toe) { Side = Side.Left };
        }

        [Fact]
        public void HeelAndToeTrajectoriesGiveTheContactFrames()
        {
            var contacts = Walk(0).FindFootContactsWindows();

            Assert.Equal(new[] { (20, 75, 60), (120, 175, 160) }, contacts.Select(c => (c.startIdx, c.endIdx, c.terminalStanceStartIdx)).ToArray());
            Assert.Equal(0.2, contacts[0].start, 6);
            Assert.Equal(0.75, contacts[0].end, 6);
            Assert.Equal(Event.GaitType.FirstContact, contacts[0].heelStrikeType);
            Assert.Same(contacts[1], contacts[0].Next);
            Assert.Equal(1.4f, contacts[1].PositionAtMidTime.X - contacts[0].PositionAtMidTime.X, 5);
        }

        [Fact]
        public void ContactCutByTheStartOfTheRecordingIsLeftOut()
        {
            var contacts = Walk(-25).FindFootContactsWindows(0.05f);

            // the first contact (frames -5 to 50) began before the recording; the margin widens the second by 5 frames
            Assert.Equal(new[] { (90, 155) }, contacts.Select(c => (c.startIdx, c.endIdx)).ToArray());
        }
    }
}
