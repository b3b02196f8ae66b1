/*
 * Round-trips a recorded WlWitSensor through its binary document form and through its XML setup
 * form, then compares the result with the original. RecordedSensor builds the shared sensor, and
 * each test serializes it and reads it into a new instance. AssertSameChannels compares the
 * channel layout by type, name, axis and display flag. Only the binary test also compares the
 * recorded samples, because the XML setup carries no samples.
 */
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using Ralralin.WirelessSensor;
using Ralralin.WirelessSensor.Wit;
using Xunit;

namespace Ralralin.Tests.Wireless
{
    public class SensorPersistenceTests
    {
        /// <summary>
        /// Calls PrepareToRecord before any PushData, then gives every channel c three samples
        /// c·0.5 − k for k = 0..2, so channel 2 holds 1.0, 0.0, −1.0; channel 4 is hidden and must
        /// still be hidden after each round trip.
        /// </summary>
        static WlWitSensor RecordedSensor()
        {
            var sensor = WlWitSensor.CreateFrom("ttyUSB3");
            sensor.Name = "Left foot";
            sensor.Tag = WlSensorTags.LowerBody | WlSensorTags.Left;
            sensor.ReturnRate = WlWitSensor.ReturnRates.r50;
            sensor.Channels[4].IsDisplayed = false;
            sensor.PrepareToRecord(1.0);
            for (int c = 0; c < sensor.Count; c++)
                for (int k = 0; k < 3; k++)
                    ((WlWitChannel)sensor[c]).PushData(c * 0.5 - k);
            return sensor;
        }

        static void AssertSameChannels(WlSensor expected, WlSensor actual)
        {
            Assert.Equal(expected.Select(c => (c.GetType(), c.Name, c.Axis, c.IsDisplayed)),
                         actual.Select(c => (c.GetType(), c.Name, c.Axis, c.IsDisplayed)));
        }

        [Fact]
        public void SensorAndRecordedChannelsComeBackFromTheDocument()
        {
            var sensor = RecordedSensor();
            var stream = new MemoryStream();
            sensor.PutTo(new BinaryWriter(stream));
            // Rewinds the stream that was just written; otherwise the reader would start at its
            // end and find nothing.
            stream.Position = 0;
            // CreateFrom receives the file version and sensor model as arguments, here the current
            // WlSensor.FileVersion and the original sensor's model.
            var loaded = WlWitSensor.CreateFrom(new BinaryReader(stream), WlSensor.FileVersion, sensor.SensorModel);

            Assert.Equal((sensor.Name, sensor.Tag, sensor.ReturnRate, sensor.PortName), (loaded.Name, loaded.Tag, loaded.ReturnRate, loaded.PortName));
            AssertSameChannels(sensor, loaded);
            // Each channel must return its three samples in order, e.g. channel 1 gives 0.5, −0.5,
            // −1.5.
            for (int c = 0; c < sensor.Count; c++)
                Assert.Equal(new[] { c * 0.5, c * 0.5 - 1, c * 0.5 - 2 }, Enumerable.Range(0, 3).Select(k => loaded[c][k]));
        }

        [Fact]
        public void SensorSetupComesBackFromXml()
        {
            var sensor = RecordedSensor();
            var text = new StringBuilder();
            using (var writer = XmlWriter.Create(text, new XmlWriterSettings { Indent = true }))
                sensor.PutSetupTo(writer);

            // The setup is read into a fresh sensor of model WtGyro, so only name, tag, rate, port
            // and channel layout can match, not samples.
            var loaded = new WlWitSensor(WlSensorModels.WtGyro);
            // IgnoreWhitespace drops the indentation the writer added, and MoveToContent places
            // the reader on the root element before GetSetupFrom reads it.
            using (var reader = XmlReader.Create(new StringReader(text.ToString()), new XmlReaderSettings { IgnoreWhitespace = true }))
            {
                reader.MoveToContent();
                loaded.GetSetupFrom(reader);
            }

            Assert.Equal((sensor.Name, sensor.Tag, sensor.ReturnRate, sensor.PortName), (loaded.Name, loaded.Tag, loaded.ReturnRate, loaded.PortName));
            AssertSameChannels(sensor, loaded);
        }
    }
}
