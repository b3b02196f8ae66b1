using System.Linq;
using System.Windows.Forms;
using Ralralin.CaptureUserControls;
using Ralralin.DocClasses;
using Ralralin.DocClasses.Variable_Classes;
using Ralralin.Document_Forms;
using Ralralin.WirelessSensor.Wit;
using Xunit;
using static Ralralin.Tests.Start.MainWindowTests;

namespace Ralralin.Tests.Start
{
    public class GaugeViewTests
    {
        [Fact]
        public void TheViewMenuHostsAGaugeAndOscilloscopesThatFollowTheSamplesSensorsStreamIntoTheVariables()
        {
            var pty = new Wireless.PtyPair(115200);
            var sensor = WlWitSensor.CreateFrom(pty.ProgramSide);
            sensor.PrepareToRecord(1.0);
            var channel = (WlWitChannel)sensor[1];
            var accChannel = (WlWitChannel)sensor[2];
            channel.PushData(0.5);
            var document = new CDocument("walk");
            document.WirelessSensors.Add(sensor);
            var gyro = new CWlChannelVar { Document = document };
            gyro.Init("Foot gyro", sensor[0], channel, 0);
            document.RegisterOrReplaceVariable(gyro);
            var acc = new CWlChannelVar { Document = document };
            acc.Init("Foot acc", sensor[0], accChannel, 0);
            document.RegisterOrReplaceVariable(acc);

            MoviaForm moviaForm = StartMainWindow();
            try
            {
                DocumentForm documentForm = moviaForm.OpenDocument(document);
                ViewMenuItem(documentForm, "gaugeMenuItem", "Foot gyro").PerformClick();
                ViewMenuItem(documentForm, "oscilloYtMenuItem", "Foot gyro").PerformClick();
                ViewMenuItem(documentForm, "oscilloYXMenuItem", "Foot gyro").DropDownItems.OfType<ToolStripMenuItem>().Single(i => i.Text == "Foot acc").PerformClick();
                GaugeControl gauge = Hosted<GaugeControl>(moviaForm).Single(c => !(c is OscilloControl));
                OscilloYtControl yt = Hosted<OscilloYtControl>(moviaForm).Single();
                OscilloYXControl yx = Hosted<OscilloYXControl>(moviaForm).Single();
                // the range the gauge shows starts at the first sample scanned
                Assert.Equal((0.5, 0.5, 0.5), (gauge.Value, gauge.MinAccessibleRange, gauge.MaxAccessibleRange));

                // the Y(t) keeps the samples of its time window, here a sample and a half at the sensor's rate
                double period = 1 / (double)channel.Frequency;
                yt.TimeWindow = 1.5 * period;

                // the sensor streams into its channels from its reader's thread: the views take the samples on their
                // window's; Y(X) pairs the samples both channels have
                sensor.OpenPort();
                sensor.Listening = true;
                pty.Send(Wireless.WitSensorTests.Packet(0x51, 0, -2560, 4096, 0));
                pty.Send(Wireless.WitSensorTests.Packet(0x51, 0, 6144, -8192, 0));
                Assert.True(Wireless.PtyPair.WaitFor(() => channel.DataCount == 3 && accChannel.DataCount == 2));
                Assert.Equal(0.5, gauge.Value);
                Application.DoEvents();
                Assert.Equal((3.0, -1.25, 3.0), (gauge.Value, gauge.MinAccessibleRange, gauge.MaxAccessibleRange));
                Assert.Equal(new[] { ((float)period, -1.25f), ((float)(2 * period), 3.0f) }, yt.Points.Select(p => (p.X, p.Y)));
                Assert.Equal(new[] { (2.0f, 0.5f), (-4.0f, -1.25f) }, yx.Points.Select(p => (p.X, p.Y)));

                // the Y(t) curve is drawn in its colour
                using (var bitmap = new System.Drawing.Bitmap(yt.Width, yt.Height))
                using (var graphics = System.Drawing.Graphics.FromImage(bitmap))
                {
                    yt.Draw(graphics);
                    int curve = yt.CurveColor.ToArgb();
                    Assert.Contains(Enumerable.Range(0, bitmap.Width).SelectMany(x => Enumerable.Range(0, bitmap.Height).Select(y => bitmap.GetPixel(x, y).ToArgb())), argb => argb == curve);
                }
            }
            finally
            {
                moviaForm.Close();
                moviaForm.Dispose();
                sensor.DisposePort();
                pty.Dispose();
                VarDefinitions._Vars.Remove(gyro);
                VarDefinitions._Vars.Remove(acc);
            }
        }
    }
}
