using System.Linq;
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
            var sensor = WlWitSensor.CreateFrom("ttyUSB5");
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

                // the sensor streams into its channel
                channel.PushData(-1.25);
                channel.PushData(3.0);
                Assert.Equal((3.0, -1.25, 3.0), (gauge.Value, gauge.MinAccessibleRange, gauge.MaxAccessibleRange));
            }
            finally
            {
                moviaForm.Close();
                moviaForm.Dispose();
                VarDefinitions._Vars.Remove(gyro);
            }
        }
    }
}
