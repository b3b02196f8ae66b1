/*
 * Builds a document with two foot sensors and a pelvis sensor, all made by the same walking-foot
 * generator, and hands it to GaitDocument with the pelvis as reference. The first test reads the
 * contacts that GetHSTS finds for the chosen side. The second checks that the same call rewrites
 * the pelvis gyroscope samples in place, according to the vertical axis the sensor declares.
 */
using System.Linq;
using Ralralin.DocClasses;
using Ralralin.DocClasses.Gait;
using Ralralin.Documents.Gait;
using Ralralin.WirelessSensor;
using Xunit;

namespace Ralralin.Tests.Gait
{
    public class GaitDocumentTests
    {
        [Fact]
        public void FootSensorsGiveTheHeelStrikesAndToeOffsOfTheSide()
        {
            var doc = new CDocument("walk");
            // The right foot comes from WalkingFoot(0.5); apart from that and the names set below,
            // the three sensors are built the same way.
            WlSensor left = ImuContactsTests.WalkingFoot(), right = ImuContactsTests.WalkingFoot(0.5), pelvis = ImuContactsTests.WalkingFoot();
            left.Name = "LF";
            right.Name = "RF";
            pelvis.Name = "Pelvis";
            doc.WirelessSensors.AddRange(new[] { left, right, pelvis });

            var gait = new GaitDocument(doc, pelvis) { Side = Side.Right };
            // Single asserts that exactly one contact sequence comes back for the one side asked
            // for.
            var contacts = gait.GetHSTS().Single();

            // Times are rounded to one decimal, so each contact is only checked to the nearest
            // tenth of a second.
            Assert.Equal(new[] { 1.2, 2.2, 3.2 }, contacts.Select(c => System.Math.Round(c.start, 1)).ToArray());
            Assert.Equal(new[] { 1.8, 2.8, 3.8 }, contacts.Select(c => System.Math.Round(c.end, 1)).ToArray());
            Assert.All(contacts, c => Assert.Equal(Side.Right, c.Side));
        }

        [Fact]
        public void PelvisDataIsTurnedOnceToHeadingXAndVerticalZ()
        {
            var doc = new CDocument("walk");
            WlSensor left = ImuContactsTests.WalkingFoot(), right = ImuContactsTests.WalkingFoot(0.5), pelvis = ImuContactsTests.WalkingFoot();
            left.Name = "LF";
            right.Name = "RF";
            pelvis.Name = "Pelvis";
            // Declaring y as vertical makes the pelvis frame differ from z up, so the rotation has
            // to change the samples.
            pelvis.VerticalAxis = new[] { 0f, 1f, 0f };
            doc.WirelessSensors.AddRange(new[] { left, right, pelvis });

            var gait = new GaitDocument(doc, pelvis);
            // The result is ignored: the call is made for its effect on the pelvis data.
            gait.GetHSTS();

            // (x, y, z) of the sensor becomes (x, -z, y): right-handed with y up turned to z up
            Assert.Equal(new[] { 0.02, 0.0, 0.01 }, pelvis.GyroscopeData.Record(0));
        }
    }
}
