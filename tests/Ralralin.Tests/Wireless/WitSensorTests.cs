/*
 * Drives the Wit sensor parser end to end. Packet builds framed packets, PtyPair feeds them
 * through a pseudo-terminal to a sensor listening on the other side, and Value reads decoded
 * samples back by channel type. The streaming test mixes in noise bytes and a packet with a bad
 * checksum to show both are skipped, then checks the scaled values. The copy test checks that
 * duplicated channel data stays independent of its source.
 */
using System.Collections.Generic;
using System.Linq;
using Ralralin.WirelessSensor;
using Ralralin.WirelessSensor.Wit;
using Xunit;

namespace Ralralin.Tests.Wireless
{
    public class WitSensorTests
    {
        /// <summary>A Wit packet: 0x55, its type, four little-endian values and the sum of the first ten bytes.</summary>
        internal static byte[] Packet(byte type, params short[] values)
        {
            // Eleven bytes in all: header, type, eight value bytes and the checksum. The byte cast
            // keeps only the low byte of the sum, so a sum of 0x1A3 is sent as 0xA3.
            var packet = new List<byte> { 0x55, type };
            foreach (short v in values)
                packet.AddRange(new[] { (byte)(v & 0xFF), (byte)((v >> 8) & 0xFF) });
            packet.Add((byte)packet.Sum(b => b));
            return packet.ToArray();
        }

        static double Value<T>(WlWitSensor sensor, int component, int sample) where T : WlWitChannel
        {
            // component picks the n-th channel of type T in the sensor's order, and the assert
            // fails the test if that sample is missing.
            Assert.True(sensor.Channels.OfType<T>().ElementAt(component).GetData(sample, out double value));
            return value;
        }

        [Fact]
        public void StreamedPacketsArriveInTheirChannels()
        {
            using (var pty = new PtyPair(115200))
            {
                var sensor = WlWitSensor.CreateFrom(pty.ProgramSide);
                sensor.PrepareToRecord(1.0);
                sensor.OpenPort();
                sensor.Listening = true;
                try
                {
                    for (short k = 0; k < 5; k++)
                    {
                        pty.Send(new byte[] { 0x00, 0x13 }); // noise before a header
                        pty.Send(Packet(0x51, (short)(2048 * k), -4096, 16384, 2500));
                        pty.Send(Packet(0x52, 1638, (short)(-1638 * k), 0, 0));
                        var corrupt = Packet(0x53, 100, 100, 100, 0);
                        // Bumping the checksum byte invalidates this packet, so each round should
                        // add only one angle sample, from the next packet.
                        corrupt[10]++;
                        pty.Send(corrupt);
                        pty.Send(Packet(0x53, 16384, -8192, (short)(4096 * k), 0));
                        pty.Send(Packet(0x59, 32767, 0, 0, -16384));
                    }
                    // The quaternion packet is sent last in each round, so waiting for its fifth
                    // sample waits for the last packet sent.
                    Assert.True(PtyPair.WaitFor(() => sensor.Channels.OfType<WlWitQuaternionChannel>().First().DataCount == 5));
                }
                finally
                {
                    // The port is released even when the wait fails, and the recorded samples are
                    // still read afterwards by the checks below.
                    sensor.DisposePort();
                }

                // Five, not ten, because the five corrupt angle packets were rejected.
                Assert.Equal(5, sensor.Channels.OfType<WlWitAngleChannel>().First().DataCount);
                Assert.Equal(3.0, Value<WlWitAcceleroChannel>(sensor, 0, 3), 6);   // 2048 * 3 / 32768 * 16 g
                Assert.Equal(-2.0, Value<WlWitAcceleroChannel>(sensor, 1, 0), 6);
                Assert.Equal(8.0, Value<WlWitAcceleroChannel>(sensor, 2, 4), 6);
                Assert.Equal(-1638 * 4 / 32768.0 * 2000, Value<WlWitGyroChannel>(sensor, 1, 4), 6);
                // Angles scale so that 16384 gives 90, a full range of 180 degrees. By the same
                // scale, -8192 gives -45 and 4096 * 2 gives 45.
                Assert.Equal(90.0, Value<WlWitAngleChannel>(sensor, 0, 2), 6);
                Assert.Equal(-45.0, Value<WlWitAngleChannel>(sensor, 1, 2), 6);
                Assert.Equal(22.5 * 2, Value<WlWitAngleChannel>(sensor, 2, 2), 6);
                // Quaternion components scale by 1/32768, so the fourth value, -16384, gives -0.5.
                Assert.Equal(-0.5, Value<WlWitQuaternionChannel>(sensor, 3, 1), 6);
            }
        }

        [Fact]
        public void ASensorCopiedWithItsDataDuplicatedKeepsItsOwnSamples()
        {
            var sensor = WlWitSensor.CreateFrom("ttyUSB3");
            sensor.PrepareToRecord(1.0);
            ((WlWitChannel)sensor[0]).PushData(1.5);
            var copy = new WlWitSensor(sensor.SensorModel);
            // After the copy, a second sample is pushed to the source only. The copy must still
            // hold just its single 1.5, so duplicated samples are not shared.
            copy.Copy(sensor, true, ChannelDataCopyModes.duplicate);
            ((WlWitChannel)sensor[0]).PushData(2.5);

            Assert.Equal((2, 1), (sensor[0].DataCount, copy[0].DataCount));
            Assert.Equal(1.5, copy[0][0]);
        }
    }
}
