/*
 * Checks the document's wireless variables. Each test builds a WlWitSensor without calling
 * OpenPort, calls PrepareToRecord and pushes samples straight into its channels, then registers it
 * in a CDocument. It then reads values through a variable, or round-trips the variable through XML
 * with PutTo and LoadFromXml. The first test shows that a reloaded variable resolves to the very
 * channel object registered in its document.
 */
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using Ralralin.DocClasses;
using Ralralin.DocClasses.Variable_Classes;
using Ralralin.WirelessSensor;
using Ralralin.WirelessSensor.Wit;
using Xunit;

namespace Ralralin.Tests.Wireless
{
    public class WirelessVariablesTests
    {
        [Fact]
        public void ChannelVariableReadsTheSensorsRecordedSamplesAfterReload()
        {
            var sensor = WlWitSensor.CreateFrom("ttyUSB3");
            sensor.PrepareToRecord(1.0);
            var channel = (WlWitChannel)sensor[1];
            // Four samples, so the valid sample indices are 0 to 3.
            foreach (double v in new[] { 0.5, -1.25, 3.0, 7.5 })
                channel.PushData(v);
            var doc = new CDocument();
            doc.WirelessSensors.Add(sensor);

            var saved = new CWlChannelVar { Document = doc };
            saved.Init("Foot gyro", sensor[0], channel, 0);
            var text = new StringBuilder();
            using (var writer = XmlWriter.Create(text))
                saved.PutTo(writer);
            var loaded = new CWlChannelVar { Document = doc };
            using (var reader = XmlReader.Create(new StringReader(text.ToString())))
                loaded.LoadFromXml(reader);

            // Reloading must yield the same channel instance registered in doc, not an equal copy.
            Assert.Same(channel, loaded.Channel);
            // Calvar(i) reads sample i of that channel, so index 1 gives -1.25 and index 3 gives
            // 7.5. A false result would show up as NaN and fail the comparison.
            Assert.Equal(new[] { -1.25, 7.5 }, new[] { 1, 3 }.Select(i => loaded.Calvar(i, out double value) ? value : double.NaN));
            // Index 4 is one past the four pushed samples, so Calvar reports false.
            Assert.False(loaded.Calvar(4, out _));
        }

        [Fact]
        public void VariablesOfASensorNoLongerPresentStillLoad()
        {
            var (doc, sensor) = DocumentWithQuarterTurnAboutZ();
            var inertial = new CWlInertialVar { Document = doc };
            inertial.Init("Yaw", sensor.GetDisplayStr(), "", true);
            var channel = new CWlChannelVar { Document = doc };
            channel.Init("Foot gyro", sensor[0], sensor[1], 0);
            var text = new StringBuilder();
            using (var writer = XmlWriter.Create(text))
            {
                // Wrapping both variables in one element lets the load side check, through
                // ReadEndElement, that each LoadFromXml consumes exactly its own element.
                writer.WriteStartElement("Variables");
                inertial.PutTo(writer);
                channel.PutTo(writer);
                writer.WriteEndElement();
            }

            // This document has no wireless sensors. The test passes as long as both loads and the
            // closing ReadEndElement complete without throwing.
            var empty = new CDocument();
            using (var reader = XmlReader.Create(new StringReader(text.ToString())))
            {
                reader.ReadStartElement("Variables");
                new CWlInertialVar { Document = empty }.LoadFromXml(reader);
                new CWlChannelVar { Document = empty }.LoadFromXml(reader);
                reader.ReadEndElement();
            }
        }

        [Fact]
        public void AChannelVariableWithoutAChannelLoadsBackAsSaved()
        {
            var doc = new CDocument();
            var text = new StringBuilder();
            using (var writer = XmlWriter.Create(text))
                new CWlChannelVar { Document = doc, NameFromSensorChannel = false }.PutTo(writer);
            var loaded = new CWlChannelVar { Document = doc };
            using (var reader = XmlReader.Create(new StringReader(text.ToString())))
                loaded.LoadFromXml(reader);

            Assert.Null(loaded.Channel);
            Assert.False(loaded.NameFromSensorChannel);
        }

        static (CDocument, WlWitSensor) DocumentWithQuarterTurnAboutZ()
        {
            var sensor = WlWitSensor.CreateFrom("ttyUSB4");
            sensor.PrepareToRecord(1.0);
            double h = System.Math.Sqrt(0.5);
            foreach (var channel in sensor.OfType<WlWitQuaternionChannel>())
                channel.PushData(new[] { h, 0.0, 0.0, h }[(int)channel.QuaternionComponent]);
            var doc = new CDocument();
            doc.WirelessSensors.Add(sensor);
            return (doc, sensor);
        }

        [Fact]
        public void InertialVariableGivesThePoseComponentInItsUnit()
        {
            var (doc, sensor) = DocumentWithQuarterTurnAboutZ();
            var variable = new CWlInertialVar { Document = doc };
            variable.Init("Yaw", sensor.GetDisplayStr(), "", true);
            variable.WlPoseComponent = WlPoseComponents.Yaw;

            // With one sample, index 0 is the only valid one. Yaw comes back as 90 in degrees,
            // rounded to three places to absorb floating error.
            Assert.True(variable.Calvar(0, out double yaw));
            Assert.Equal((90.0, "deg"), (System.Math.Round(yaw, 3), variable.Unit));
            Assert.False(variable.Calvar(1, out _));
        }

        [Fact]
        public void PartVariableGivesTheRotationAngleOfItsSensor()
        {
            var (doc, sensor) = DocumentWithQuarterTurnAboutZ();
            var variable = new CWl3DPartDataVar { Document = doc };
            variable.Init("Foot angle", "Quaternion", sensor.Name, "", false, true);

            // Expected π/2 radians, the same quarter turn the yaw test reads as 90 degrees,
            // compared to four decimal places.
            Assert.True(variable.Calvar(0, out double angle));
            Assert.Equal(System.Math.PI / 2, angle, 4);
        }
    }
}
