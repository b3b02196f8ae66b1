/*
 * Plays a Yost dongle by hand on a PtyPair. Await reads a command that the program writes, and
 * Reply and Sample build the dongle's framed answers. RecordedSensor runs WlYost.Init's detection:
 * one serial-number query, then one query per logical id. It then records four samples of the
 * single detected sensor, mixed with another id's samples and a corrupt frame. The tests check
 * channel scaling, a binary document round trip and an XML setup round trip of that sensor.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using Ralralin.WirelessSensor;
using Ralralin.WirelessSensor.Yost;
using Xunit;

namespace Ralralin.Tests.Wireless
{
    public class YostSensorTests
    {
        /// <summary>A dongle reply: 250, the command, the payload length, the payload and the sum of the bytes from the command on.</summary>
        internal static byte[] Reply(byte command, IEnumerable<byte> payload)
        {
            // The frame starts with 250; the checksum is taken over the command, the length byte
            // and the payload, and the byte cast keeps its low 8 bits.
            var reply = new List<byte> { 250, command };
            reply.Add((byte)payload.Count());
            reply.AddRange(payload);
            reply.Add((byte)reply.Skip(1).Sum(b => b));
            return reply.ToArray();
        }

        /// <summary>A streamed sample: success, timestamp, command echo, logical id and length, then the floats.</summary>
        internal static byte[] Sample(int logicalId, uint timestamp, params float[] values)
        {
            // With 16 floats the payload is 11 + 64 = 75 bytes, and the whole frame is 79 bytes.
            var payload = new List<byte> { 0 };
            payload.AddRange(BitConverter.GetBytes(timestamp));
            payload.Add(0xFF);
            payload.AddRange(BitConverter.GetBytes(logicalId));
            payload.Add((byte)(values.Length * 4));
            foreach (float v in values)
                payload.AddRange(BitConverter.GetBytes(v));
            return Reply(0xFF, payload);
        }

        /// <summary>Waits for a dongle command (250, command, payload, checksum) from the program; its payload.</summary>
        internal static byte[] Await(PtyPair pty, byte command, int payloadLength)
        {
            var received = new List<byte>();
            var watch = Stopwatch.StartNew();
            while (watch.ElapsedMilliseconds < 5000)
            {
                // Appends whatever is waiting, then looks for 250 followed by the command with at
                // least payloadLength + 1 bytes after them, so the checksum has arrived too, and
                // returns just the payload.
                int available = pty.Sensor.BytesToRead;
                var chunk = new byte[available];
                received.AddRange(chunk.Take(pty.Sensor.Read(chunk, 0, available)));
                for (int i = 0; i + payloadLength + 2 < received.Count; i++)
                    if (received[i] == 250 && received[i + 1] == command)
                        return received.Skip(i + 2).Take(payloadLength).ToArray();
                System.Threading.Thread.Sleep(10);
            }
            // After 5 s without a match it throws, and the player threads catch this.
            throw new TimeoutException("no command " + command);
        }

        /// <summary>
        /// Sixteen floats per sample k; only the third quaternion value, the first Euler angle, the
        /// second gyroscope value and the first accelerometer value depend on k.
        /// </summary>
        static float[] Values(int k) => new[]
        {
            0.5f, -0.5f, 0.5f * k, 0.25f,           // quaternion X Y Z W
            0.1f * k, -0.2f, 0.3f,                  // pitch, yaw, roll (rad)
            0.5f, -0.25f * k, 0f,                   // gyroscope, normalized
            0.5f * k / 4, 0f, -1f,                  // accelerometer, normalized
            1f, 0f, -0.5f                           // compass, normalized
        };

        static double Value<T>(WlYostSensor sensor, int component, int sample) where T : WlYostChannel
        {
            Assert.True(sensor.Channels.OfType<T>().ElementAt(component).GetData(sample, out double value));
            return value;
        }

        /// <summary>
        /// Plays a dongle on a pseudo-terminal: it tells its serial number and that of its sensor at logical id 0, then
        /// streams four samples of that sensor, mixed with samples of another sensor and a corrupt one.
        /// </summary>
        static WlYostSensor RecordedSensor()
        {
            // YostPort.Baudrate is static: it is set to the pty's rate here and restored in the
            // finally.
            int baudrate = YostPort.Baudrate;
            YostPort.Baudrate = 115200;
            using (var pty = new PtyPair(115200))
            {
                YostPort port = YostPort.Open(pty.ProgramSide);
                var yost = new WlYost();
                var sensors = new WlSensorList();
                bool detected = false;
                try
                {
                    // Init starts detection and calls the callback once it finds a sensor; the
                    // test then answers each command it awaits, in order.
                    Assert.True(yost.Init(sensors, () => detected = true));
                    Await(pty, 0xED, 0);
                    pty.Send(Reply(0xED, BitConverter.GetBytes(4242)));
                    Assert.Equal(new byte[] { 0 }, Await(pty, 0xD0, 1));
                    pty.Send(Reply(0xD0, BitConverter.GetBytes(777)));
                    Assert.Equal(new byte[] { 1 }, Await(pty, 0xD0, 1));
                    // Four zero bytes answer id 1, and afterwards exactly one sensor, SID 777, is
                    // listed.
                    pty.Send(Reply(0xD0, new byte[4])); // no sensor at logical id 1
                    Assert.True(PtyPair.WaitFor(() => detected));
                    var sensor = (WlYostSensor)Assert.Single(sensors);
                    Assert.Equal(777UL, sensor.SID);

                    yost.PrepareToRecord(1.0);
                    yost.Start();
                    // Index 20 lies inside the second quaternion float, so the checksum no longer
                    // matches and the frame must be dropped.
                    var corrupt = Sample(0, 2500, Values(9));
                    corrupt[20]++;
                    for (int k = 1; k <= 4; k++)
                    {
                        pty.Send(Sample(0, (uint)(1000 * k), Values(k)));
                        // No sensor was detected at id 1, so these samples must not reach the
                        // recorded sensor.
                        pty.Send(Sample(1, (uint)(1000 * k + 1), Values(7))); // another sensor's
                        if (k == 2)
                            pty.Send(corrupt);
                    }
                    // Stops only after sample 4's timestamp, 4000, has arrived.
                    Assert.True(PtyPair.WaitFor(() => sensor.LastTimestamp == 4000));
                    yost.Stop();
                    return sensor;
                }
                finally
                {
                    port.Close();
                    YostPort.Baudrate = baudrate;
                }
            }
        }

        [Fact]
        public void DetectedSensorStreamsSamplesIntoItsChannels()
        {
            var sensor = RecordedSensor();

            // Sample 4's timestamp, 4000, reads as 4.0 on channel 0.
            Assert.Equal(4.0, sensor.Channels[0].GetData(3, out double time) ? time : 0, 6); // ms
            Assert.Equal(-0.5, Value<WlYostQuaternionChannel>(sensor, 1, 0), 6);
            // Index 2 holds k = 3, 0.5·3 = 1.5, so the corrupt frame sent after k = 2 took no
            // slot.
            Assert.Equal(1.5, Value<WlYostQuaternionChannel>(sensor, 2, 2), 6);
            // 0.1·4 = 0.4 rad in degrees; below, the gyroscope gives −0.25·3 times 250 and the
            // accelerometer 0.5·4/4 times 2 g.
            Assert.Equal(0.4 * 180 / Math.PI, Value<WlYostAngleChannel>(sensor, 0, 3), 3);
            Assert.Equal(-0.75 * 250, Value<WlYostGyroChannel>(sensor, 1, 2), 3);    // ±250 °/s
            Assert.Equal(0.5 * 2, Value<WlYostAcceleroChannel>(sensor, 0, 3), 6);    // ±2 g
            Assert.Equal(-0.5 * 1.3e-4, Value<WlYostMagnetoChannel>(sensor, 2, 1), 9); // 1300 mG in T
            // Index 4 received no sample and reads as NaN.
            Assert.True(double.IsNaN(Value<WlYostAcceleroChannel>(sensor, 0, 4)));   // not received
        }

        [Fact]
        public void RecordedSensorComesBackFromTheDocumentAndItsSetupFromXml()
        {
            var sensor = RecordedSensor();
            // Channel 5 is hidden so the display flag can be checked after both round trips.
            sensor.Channels[5].IsDisplayed = false;

            var stream = new MemoryStream();
            sensor.PutTo(new BinaryWriter(stream));
            stream.Position = 0;
            // The binary form keeps the dongle serial number, the channel layout and the samples,
            // e.g. 1.5 at index 2 of quaternion channel 2.
            var loaded = WlYostSensor.CreateFrom(new BinaryReader(stream), WlSensor.FileVersion, sensor.SensorModel);
            Assert.Equal(sensor.DongleSN, loaded.DongleSN);
            Assert.Equal(sensor.Select(c => (c.GetType(), c.Name, c.IsDisplayed)), loaded.Select(c => (c.GetType(), c.Name, c.IsDisplayed)));
            Assert.Equal(1.5, Value<WlYostQuaternionChannel>(loaded, 2, 2), 6);

            var text = new StringBuilder();
            using (var writer = XmlWriter.Create(text))
                sensor.PutSetupTo(writer);
            // The XML setup must restore name, SID and each channel's type, kind, name, axis and
            // display flag.
            var fromXml = new WlYostSensor(WlSensorModels.YOST_WIRELESS);
            using (var reader = XmlReader.Create(new StringReader(text.ToString())))
            {
                reader.MoveToContent();
                fromXml.GetSetupFrom(reader);
            }
            Assert.Equal((sensor.Name, sensor.SID), (fromXml.Name, fromXml.SID));
            Assert.Equal(sensor.Select(c => (c.GetType(), c.ChannelType, c.Name, c.Axis, c.IsDisplayed)),
                         fromXml.Select(c => (c.GetType(), c.ChannelType, c.Name, c.Axis, c.IsDisplayed)));
        }
    }
}
