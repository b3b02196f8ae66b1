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
        public void TheViewMenuHostsAGaugeThatFollowsTheSamplesASensorStreamsIntoTheVariable()
        {
            var pty = new Wireless.PtyPair(115200);
            var sensor = WlWitSensor.CreateFrom(pty.ProgramSide);
            sensor.PrepareToRecord(1.0);
            var channel = (WlWitChannel)sensor[1];
            channel.PushData(0.5);
            var document = new CDocument("walk");
            document.WirelessSensors.Add(sensor);
            var gyro = new CWlChannelVar { Document = document };
            gyro.Init("Foot gyro", sensor[0], channel, 0);
            document.RegisterOrReplaceVariable(gyro);

            MoviaForm moviaForm = StartMainWindow();
            try
            {
                DocumentForm documentForm = moviaForm.OpenDocument(document);
                ViewMenuItem(documentForm, "gaugeMenuItem", "Foot gyro").PerformClick();
                GaugeControl gauge = Hosted<GaugeControl>(moviaForm).Single();
                Assert.Equal(0.5, gauge.Value);

                // the sensor streams into its channel from its reader's thread: the gauge takes the samples on its window's
                sensor.OpenPort();
                sensor.Listening = true;
                pty.Send(Wireless.WitSensorTests.Packet(0x51, 0, -2560, 0, 0));
                pty.Send(Wireless.WitSensorTests.Packet(0x51, 0, 6144, 0, 0));
                Assert.True(Wireless.PtyPair.WaitFor(() => channel.DataCount == 3));
                Assert.Equal(0.5, gauge.Value);
                Application.DoEvents();
                Assert.Equal((3.0, -1.25, 3.0), (gauge.Value, gauge.MinAccessibleRange, gauge.MaxAccessibleRange));
            }
            finally
            {
                moviaForm.Close();
                moviaForm.Dispose();
                sensor.DisposePort();
                pty.Dispose();
                VarDefinitions._Vars.Remove(gyro);
            }
        }
    }
}
