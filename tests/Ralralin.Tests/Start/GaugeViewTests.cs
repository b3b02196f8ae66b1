/*
 * Drives the document window's View menu end to end. It builds a document whose two
 * wireless-sensor variables read channels of a sensor fed through a pseudo-terminal pair. It then
 * opens a gauge, a Y(t) and a Y(X) oscilloscope, changes each one's settings through its editor
 * form, and streams packets in to check the samples each view shows. The display editors are
 * separate forms, and the variables go into a shared static list, so the finally block disposes
 * and removes them.
 */
using System.Drawing;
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
        /// <summary>
        /// Searches nested child controls too. Single fails when the name is missing or repeated.
        /// </summary>
        static T Field<T>(Form editor, string name) where T : Control => (T)editor.Controls.Find(name, true).Single();

        /// <summary>Opens the display's editor from its right-click menu.</summary>
        static Form Edit(GaugeControl display)
        {
            // The properties item of the display's context menu shows its editor, which this
            // helper returns for the caller to fill in.
            display.ContextMenuStrip.Items["propertiesMenuItem"].PerformClick();
            Assert.True(display.Editor.Visible);
            return display.Editor;
        }

        [Fact]
        public void TheViewMenuHostsAGaugeAndOscilloscopesThatTakeTheSettingsOfTheirEditorsAndFollowTheSamplesSensorsStreamIntoTheirVariables()
        {
            // The sensor reads the program side of the pair, and the test writes packets through
            // pty.Send.
            var pty = new Wireless.PtyPair(115200);
            var sensor = WlWitSensor.CreateFrom(pty.ProgramSide);
            sensor.PrepareToRecord(1.0);
            var channel = (WlWitChannel)sensor[1];
            var accChannel = (WlWitChannel)sensor[2];
            // One sample, 0.5, is pushed before any view opens. This is why the gauge starts at
            // 0.5 and why the channel later counts 3 samples.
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
                // The Y(X) item of Foot gyro opens a submenu of X variables, where Foot acc is
                // picked.
                ViewMenuItem(documentForm, "oscilloYXMenuItem", "Foot gyro").DropDownItems.OfType<ToolStripMenuItem>().Single(i => i.Text == "Foot acc").PerformClick();
                // Oscilloscopes are GaugeControls too, so they are excluded to find the gauge
                // itself.
                GaugeControl gauge = Hosted<GaugeControl>(moviaForm).Single(c => !(c is OscilloControl));
                OscilloYtControl yt = Hosted<OscilloYtControl>(moviaForm).Single();
                OscilloYXControl yx = Hosted<OscilloYXControl>(moviaForm).Single();
                // the range the gauge shows starts at the first sample scanned
                Assert.Equal((0.5, 0.5, 0.5), (gauge.Value, gauge.MinAccessibleRange, gauge.MaxAccessibleRange));

                // the editors show the displays' settings and OK applies them; the Y(t) keeps the samples of its time
                // window, here a sample and a half at the sensor's rate
                gauge.Refresh();
                Form editor = Edit(gauge);
                Assert.Equal("Foot gyro", Field<ComboBox>(editor, "VarYComboBox").Text);
                Field<TextBox>(editor, "NameTextBox").Text = "Left foot";
                ((IxlaLix.ColorSelector)Field<ComboBox>(editor, "curveColorSelector")).Color = Color.Blue;
                Field<ComboBox>(editor, "borderStyleComboBox").SelectedItem = BorderTypes.None;
                Field<ComboBox>(editor, "VarYComboBox").Text = "Foot acc";
                Field<Button>(editor, "OkBut").PerformClick();
                Assert.False(editor.Visible);
                // OK must apply the name, colour, border and Y variable all at once.
                Assert.Equal(("Left foot", Color.Blue.ToArgb(), BorderTypes.None, "Foot acc"), (gauge.Name, gauge.CurveColor.ToArgb(), gauge.BorderType, gauge.VarName));
                gauge.Refresh();
                editor = Edit(yt);
                // Before any change, the Y(t) editor shows a 10 time window and a single border.
                Assert.Equal((10.0, BorderTypes.Single), (((IxlaLix.FloatTextBox)Field<TextBox>(editor, "tMaxFloatTextBox")).Value, Field<ComboBox>(editor, "borderStyleComboBox").SelectedItem));
                double period = 1 / (double)channel.Frequency;
                ((IxlaLix.FloatTextBox)Field<TextBox>(editor, "tMaxFloatTextBox")).Value = 1.5 * period;
                Field<TextBox>(editor, "maxFloatTextBox").Text = "250";
                ((IxlaLix.ColorSelector)Field<ComboBox>(editor, "curveColorSelector")).Color = Color.Red;
                Field<Button>(editor, "OkBut").PerformClick();
                Assert.Equal((250.0, Color.Red.ToArgb()), (yt.MaxAccessibleRange, yt.CurveColor.ToArgb()));
                editor = Edit(yx);
                Assert.Equal("Foot acc", Field<ComboBox>(editor, "VarXComboBox").Text);
                // X is set to Foot gyro, the same variable as Y, so every Y(X) point later lies on
                // the diagonal.
                Field<ComboBox>(editor, "VarXComboBox").Text = "Foot gyro";
                Field<Button>(editor, "OkBut").PerformClick();

                // the sensor streams into its channels from its reader's thread: the views take the samples of the
                // variables their editors set on their window's; Y(X) pairs the samples both channels have
                sensor.OpenPort();
                sensor.Listening = true;
                pty.Send(Wireless.WitSensorTests.Packet(0x51, 0, -2560, 4096, 0));
                pty.Send(Wireless.WitSensorTests.Packet(0x51, 0, 6144, -8192, 0));
                // The test waits for the reader thread: the gyro channel must have its first
                // sample plus two, and the acc channel two.
                Assert.True(Wireless.PtyPair.WaitFor(() => channel.DataCount == 3 && accChannel.DataCount == 2));
                // Until the UI thread runs its queued work, Y(X) still holds only its first pair.
                // DoEvents then lets the views take the streamed samples.
                Assert.Single(yx.Points);
                Application.DoEvents();
                // The gauge now follows Foot acc, the variable its editor chose, and shows that
                // channel's latest sample.
                Assert.Equal(-4.0, gauge.Value);
                Assert.Equal(new[] { ((float)period, -1.25f), ((float)(2 * period), 3.0f) }, yt.Points.Select(p => (p.X, p.Y)));
                Assert.Equal(new[] { (0.5f, 0.5f), (-1.25f, -1.25f), (3.0f, 3.0f) }, yx.Points.Select(p => (p.X, p.Y)));

                // the Y(t) curve is drawn in its colour
                using (var bitmap = new System.Drawing.Bitmap(yt.Width, yt.Height))
                using (var graphics = System.Drawing.Graphics.FromImage(bitmap))
                {
                    yt.Draw(graphics);
                    int curve = yt.CurveColor.ToArgb();
                    // The Y(t) is drawn into an off-screen bitmap, and every pixel is searched for
                    // the exact curve colour, red.
                    Assert.Contains(Enumerable.Range(0, bitmap.Width).SelectMany(x => Enumerable.Range(0, bitmap.Height).Select(y => bitmap.GetPixel(x, y).ToArgb())), argb => argb == curve);
                }
            }
            finally
            {
                foreach (var display in Hosted<GaugeControl>(moviaForm))
                    display.Editor?.Dispose();
                moviaForm.Close();
                moviaForm.Dispose();
                sensor.DisposePort();
                pty.Dispose();
                // RegisterOrReplaceVariable left the two variables in VarDefinitions._Vars. They
                // are removed so other tests don't see them.
                VarDefinitions._Vars.Remove(gyro);
                VarDefinitions._Vars.Remove(acc);
            }
        }
    }
}
