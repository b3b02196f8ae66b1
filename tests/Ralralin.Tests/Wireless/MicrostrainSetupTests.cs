/*
 * Drives MicrostrainSetupForm against a played base station on a pseudo-terminal pair, and checks
 * a time beacon's decoding and a node's stop. Station reads commands from the sensor side of the
 * pair on its own thread and answers them, while the tests use the program side through the setup
 * form or a MicrostrainStation. An Application.Idle handler answers the modal add-node dialog, and
 * streamed samples are compared with the counters the station recorded under a lock.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Ralralin.DocClasses;
using Ralralin.Document_Forms;
using Ralralin.Document_Forms.Microstrain;
using Xunit;
using static Ralralin.Tests.Start.MainWindowTests;

namespace Ralralin.Tests.Wireless
{
    public class MicrostrainSetupTests
    {
        /// <summary>
        /// Plays a base station and its node 5 (two accelerometer channels at 32 Hz): it answers pings and EEPROM
        /// reads, and once asked to stream sends a sample every 10 ms, counting up on X and down on Y, until stopped,
        /// which the node acknowledges.
        /// </summary>
        sealed class Station : IDisposable
        {
            readonly PtyPair pty;
            readonly Thread thread;
            volatile bool running = true;
            public volatile bool Streaming;
            public readonly List<short> Sent = new List<short>();
            /// <summary>
            /// EEPROM words returned by address. An address missing from a table is answered with
            /// 0, since TryGetValue leaves the default.
            /// </summary>
            static readonly Dictionary<int, ushort> stationEeprom = new Dictionary<int, ushort> { { 108, 0x0205 }, { 112, 0x0D01 }, { 114, 0x0042 } };
            static readonly Dictionary<int, ushort> nodeEeprom = new Dictionary<int, ushort> { { 112, 0x47 }, { 114, 0x0123 }, { 12, 0x10 }, { 72, 108 } };

            public Station(PtyPair pty)
            {
                this.pty = pty;
                thread = new Thread(Play) { IsBackground = true };
                thread.Start();
            }

            void Reply(int address, params byte[] payload)
            {
                // Layout: a fixed header, the node address high byte first, the payload length,
                // the payload, two fixed bytes, then a 16-bit sum of every byte after the first,
                // high byte first.
                var packet = new List<byte> { 0xAA, 0x07, 0x07, (byte)(address >> 8), (byte)address, (byte)payload.Length };
                packet.AddRange(payload);
                packet.AddRange(new byte[] { 0x10, 0x10 });
                // Example: address 5 with no payload sums 0x07 + 0x07 + 0x00 + 0x05 + 0x00 + 0x10
                // + 0x10 = 0x33, sent as 0x00 0x33.
                int sum = packet.Skip(1).Sum(b => b);
                packet.AddRange(new[] { (byte)(sum >> 8), (byte)sum });
                pty.Send(packet.ToArray());
            }

            void Play()
            {
                var received = new List<byte>();
                var clock = Stopwatch.StartNew();
                short k = 0;
                while (running)
                {
                    int available = pty.Sensor.BytesToRead;
                    var chunk = new byte[available];
                    if (available > 0)
                        received.AddRange(chunk.Take(pty.Sensor.Read(chunk, 0, available)));
                    while (received.Count > 0)
                    {
                        byte command = received[0];
                        // Each command's length decides how many bytes it takes. For 0x00, the 9
                        // only waits for byte 8; after that the length is 12 plus two bytes per
                        // count in byte 8. Unknown bytes are dropped one at a time, and 0xBE is
                        // consumed without an answer.
                        int length = command == 0x01 ? 1 : command == 0x73 ? 3 : command == 0xBE ? 5 : command == 0x00 ? (received.Count > 8 ? 12 + 2 * received[8] : 9) : 1;
                        // An incomplete command stays buffered until more bytes arrive.
                        if (received.Count < length)
                            break;
                        if (command == 0x01)
                            pty.Send(new byte[] { 0x01 });
                        else if (command == 0x73)
                        {
                            stationEeprom.TryGetValue((received[1] << 8) | received[2], out ushort value);
                            pty.Send(new byte[] { 0x73, (byte)(value >> 8), (byte)value, (byte)(value >> 8), (byte)value });
                        }
                        else if (command == 0x00 && length > 9)
                        {
                            // The node address is little-endian in bytes 5 and 6. An EEPROM
                            // address is read from bytes 10 and 11 only when the command is longer
                            // than 12 bytes.
                            int node = received[5] | (received[6] << 8), eeprom = length > 12 ? received[10] | (received[11] << 8) : -1;
                            if (received[9] == 0xFA)
                            {
                                Streaming = false;
                                Reply(node);
                            }
                            else if (eeprom > 0)
                            {
                                nodeEeprom.TryGetValue(eeprom, out ushort value);
                                Reply(node, (byte)(value >> 8), (byte)value);
                            }
                            else if (node == 5)
                            {
                                Reply(node);
                                // With byte 8 at 0 the command is 12 bytes and eeprom is -1, so
                                // node 5 is acknowledged without streaming. Streaming starts only
                                // for a longer command whose address bytes are zero.
                                Streaming = eeprom == 0;
                            }
                        }
                        received.RemoveRange(0, length);
                    }
                    // About one sample every 10 ms. Each counter is recorded before it is sent, so
                    // every value the program receives is already in Sent.
                    if (Streaming && clock.ElapsedMilliseconds >= 10)
                    {
                        clock.Restart();
                        k++;
                        lock (Sent)
                            Sent.Add(k);
                        // X carries k and Y carries -k, each high byte first.
                        Reply(5, (byte)(k >> 8), (byte)k, (byte)(-k >> 8), (byte)-k);
                    }
                    // The short sleep keeps the loop from spinning while it waits for bytes.
                    Thread.Sleep(1);
                }
            }

            public void Dispose()
            {
                running = false;
                // Waits at most a second for the thread; as a background thread, it cannot keep
                // the process alive.
                thread.Join(1000);
            }
        }

        [Fact]
        public void AStationFoundOnItsPortGivesTheNodesAddedTheirChannelsWhichStreamAndTheSetupComesBack()
        {
            MoviaForm moviaForm = StartMainWindow();
            // AddNodeForm is shown modally, so the add-node click blocks until the dialog closes.
            // Idle fires in the dialog's message loop, where this handler sets the node number and
            // presses OK.
            EventHandler addNode = (s, e) =>
            {
                if (Application.OpenForms.OfType<AddNodeForm>().FirstOrDefault(f => f.Modal) is AddNodeForm form)
                {
                    ((NumericUpDown)form.Controls.Find("nodeCountUpDown", true).Single()).Value = 5;
                    ((Button)form.Controls.Find("okButton", true).Single()).PerformClick();
                }
            };
            Application.Idle += addNode;
            using (var pty = new PtyPair(921600))
            using (var station = new Station(pty))
            try
            {
                var document = new CDocument("walk");
                DocumentForm documentForm = moviaForm.OpenDocument(document);
                Item(documentForm.MainMenuStrip, "microstrainMenuItem").PerformClick();
                MicrostrainSetupForm setup = documentForm.GetMicrostrainSetupForm();
                Control Find(string name) => setup.Controls.Find(name, true).Single();

                Find("portComboBox").Text = pty.ProgramSide;
                ((Button)Find("findStationButton")).PerformClick();
                Assert.True(setup.Station.Connected);
                // The expected values are those the played station returns from its EEPROM table.
                Assert.Equal((0x0D01, 0x42u, "2.5.\0"), ((int)setup.Station.ModelNumber, setup.Station.SerialNumber, setup.Station.FirmwareVersion));

                ((Button)Find("addNodeButton")).PerformClick();
                MicrostrainNode node = Assert.Single(setup.Station.Nodes);
                Assert.Equal((5, "G-Link-LXRS", 0x0123), ((int)node.Address, node.Name, (int)node.SerialID));
                Assert.Equal(new[] { ("Accel_X", 32f), ("Accel_Y", 32f) }, document.MicrostrainChannels.Select(c => (c.Name, c.Frequency)));

                ((Button)Find("streamButton")).PerformClick();
                MicrostrainRTStreamingForm streaming = setup.OwnedForms.OfType<MicrostrainRTStreamingForm>().Single();
                var watch = Stopwatch.StartNew();
                // Pumps messages for up to 5 seconds until ten X samples arrive.
                while (streaming.Data[0].Count < 10 && watch.ElapsedMilliseconds < 5000)
                {
                    Application.DoEvents();
                    Thread.Sleep(10);
                }
                streaming.Close();
                // The played station takes the stop command on its own thread.
                watch.Restart();
                // Waits up to 2 seconds, since the flag changes only when the station's thread
                // reads the stop command.
                while (station.Streaming && watch.ElapsedMilliseconds < 2000)
                    Thread.Sleep(10);
                Assert.False(station.Streaming);
                float[] x = streaming.Data[0].ToArray(), y = streaming.Data[1].ToArray();
                Assert.True(x.Length >= 10);
                lock (station.Sent)
                    Assert.All(x, v => Assert.Contains((short)v, station.Sent));
                Assert.All(x.Zip(x.Skip(1), (a, b) => b - a), d => Assert.True(d > 0));
                Assert.Equal(x.Select(v => -v), y);

                string file = System.IO.Path.GetTempFileName();
                // Saving and reloading the setup must reconnect the station and bring back node 5
                // and its two channels.
                setup.SaveSetup(file);
                setup.LoadSetup(file);
                System.IO.File.Delete(file);
                Assert.True(setup.Station.Connected);
                Assert.Equal(5, (int)Assert.Single(setup.Station.Nodes).Address);
                Assert.Equal(new[] { ("Accel_X", 32f), ("Accel_Y", 32f) }, document.MicrostrainChannels.Select(c => (c.Name, c.Frequency)));
            }
            finally
            {
                Application.Idle -= addNode;
                moviaForm.Close();
                moviaForm.Dispose();
            }
        }

        /// <summary>
        /// The expected value is 1 day plus 2 h and 3 min, 86400 + 7200 + 180 = 93780 s, plus
        /// 1,000,000,000 / 65535 ≈ 15259 ns.
        /// </summary>
        [Fact]
        public void ATimeBeaconGivesItsSubSecondFractionInNanoseconds()
        {
            // 2 h, 3 min, a fraction of 1/65535 s, 1 day
            Assert.Equal(93780000000000ul + 15259ul, Document_Forms.Microstrain.Utilities.GetUtcTimeInNsec(new byte[] { 2, 3, 1, 1 }, 0));
        }

        [Fact]
        public void ANodeStoppedWaitingForItsAcknowledgmentSeesIt()
        {
            using (var pty = new PtyPair(921600))
            using (new Station(pty))
            using (var station = new MicrostrainStation(pty.ProgramSide))
            {
                station.CreateSerialPort();
                // Passes if StopNode returns once the played station has acknowledged the stop
                // command.
                new MicrostrainNode(5).StopNode(station, true);
            }
        }
    }
}
