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
    public class FeedbackEditorTests
    {
        static T Field<T>(Form editor, string name) where T : Control => (T)editor.Controls.Find(name, true).Single();

        /// <summary>Opens the display's editor from its right-click menu.</summary>
        static Form Edit(GaugeControl display)
        {
            display.ContextMenuStrip.Items["propertiesMenuItem"].PerformClick();
            Assert.True(display.Editor.Visible);
            return display.Editor;
        }

        [Fact]
        public void TheEditorsOfTheHostedDisplaysShowTheirSettingsAndOkAppliesThem()
        {
            var pty = new Wireless.PtyPair(115200);
            var sensor = WlWitSensor.CreateFrom(pty.ProgramSide);
            sensor.PrepareToRecord(1.0);
            var document = new CDocument("walk");
            document.WirelessSensors.Add(sensor);
            var gyro = new CWlChannelVar { Document = document };
            gyro.Init("Foot gyro", sensor[0], sensor[3], 0);
            document.RegisterOrReplaceVariable(gyro);
            var acc = new CWlChannelVar { Document = document };
            acc.Init("Foot acc", sensor[0], sensor[0], 0);
            document.RegisterOrReplaceVariable(acc);
            MoviaForm moviaForm = StartMainWindow();
            try
            {
                DocumentForm documentForm = moviaForm.OpenDocument(document);
                // a Y(X) display on both variables puts them among the capture's variables
                documentForm.ShowOscilloYX(gyro, acc);
                ViewMenuItem(documentForm, "gaugeMenuItem", "Foot gyro").PerformClick();
                GaugeControl gauge = Hosted<GaugeControl>(moviaForm).Single(g => g.GetType() == typeof(GaugeControl));
                gauge.Refresh();
                Form editor = Edit(gauge);
                Assert.Equal("Foot gyro", Field<ComboBox>(editor, "VarYComboBox").Text);
                Field<TextBox>(editor, "NameTextBox").Text = "Left foot";
                ((IxlaLix.ColorSelector)Field<ComboBox>(editor, "curveColorSelector")).Color = Color.Blue;
                Field<ComboBox>(editor, "borderStyleComboBox").SelectedItem = BorderTypes.None;
                Field<ComboBox>(editor, "VarYComboBox").Text = "Foot acc";
                Field<Button>(editor, "OkBut").PerformClick();
                Assert.False(editor.Visible);
                Assert.Equal(("Left foot", Color.Blue.ToArgb(), BorderTypes.None, "Foot acc"), (gauge.Name, gauge.CurveColor.ToArgb(), gauge.BorderType, gauge.VarName));
                Assert.Same(acc, gauge.Variable);
                gauge.Refresh();

                documentForm.ShowOscilloYt(gyro);
                OscilloYtControl yt = Hosted<OscilloYtControl>(moviaForm).Single();
                editor = Edit(yt);
                Assert.Equal(10.0, ((IxlaLix.FloatTextBox)Field<TextBox>(editor, "tMaxFloatTextBox")).Value);
                Assert.Equal(BorderTypes.Single, Field<ComboBox>(editor, "borderStyleComboBox").SelectedItem);
                Field<TextBox>(editor, "tMaxFloatTextBox").Text = "4";
                Field<TextBox>(editor, "maxFloatTextBox").Text = "250";
                ((IxlaLix.ColorSelector)Field<ComboBox>(editor, "curveColorSelector")).Color = Color.Red;
                Field<Button>(editor, "OkBut").PerformClick();
                Assert.Equal((4.0, 250.0, Color.Red.ToArgb()), (yt.TimeWindow, yt.MaxAccessibleRange, yt.CurveColor.ToArgb()));

                OscilloYXControl yx = Hosted<OscilloYXControl>(moviaForm).Single();
                editor = Edit(yx);
                Assert.Equal("Foot acc", Field<ComboBox>(editor, "VarXComboBox").Text);
                Field<ComboBox>(editor, "VarXComboBox").Text = "Foot gyro";
                Field<Button>(editor, "OkBut").PerformClick();
                Assert.Same(gyro, yx.VariableX);

                // the sensor streams: the displays take the variables their editors set
                sensor.OpenPort();
                sensor.Listening = true;
                pty.Send(Wireless.WitSensorTests.Packet(0x51, 2048, 0, 0, 0));
                Assert.True(Wireless.PtyPair.WaitFor(() => sensor[0].DataCount == 1));
                Application.DoEvents();
                Assert.Equal(1.0, gauge.Value);
                pty.Send(Wireless.WitSensorTests.Packet(0x52, 1638, 0, 0, 0));
                pty.Send(Wireless.WitSensorTests.Packet(0x52, -3276, 0, 0, 0));
                Assert.True(Wireless.PtyPair.WaitFor(() => sensor[3].DataCount == 2));
                Application.DoEvents();
                float rate = 1638 / 32768f * 2000;
                Assert.Equal(new[] { (rate, rate), (-2 * rate, -2 * rate) }, yx.Points.Select(p => (p.X, p.Y)));
            }
            finally
            {
                foreach (var display in Hosted<GaugeControl>(moviaForm))
                    display.Editor?.Dispose();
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
