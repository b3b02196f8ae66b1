/*
 * Registers a simulated acquisition device with the DAQmx local system, makes it the global analog
 * device, and opens the analog setup of a new document in the main window. The grid must list one
 * row per physical input and offer the device's ranges. Edits on row 1, applied with the action
 * button, must reach the document's channel table and show again when the setup reopens. The
 * window is closed and the global device and the registration are undone in finally.
 */
using System.Linq;
using System.Windows.Forms;
using NationalInstruments.DAQmx;
using Ralralin.Application_classes;
using Ralralin.Application_classes.HDevices;
using Ralralin.DocClasses;
using Ralralin.DocClasses.AD_Classes;
using Ralralin.Document_Forms;
using Xunit;
using static Ralralin.Tests.Start.MainWindowTests;

namespace Ralralin.Tests.Forms
{
    public class AnalogChannelsSetupTests
    {
        [Fact]
        public void TheSetupShowsTheChannelsOnTheDeviceAndTheDocumentKeepsTheirEdits()
        {
            var board = new Device("Dev1", "USB-6009", 4, 4, new[] { -10.0, 10.0, -5.0, 5.0 });
            DaqSystem.Local.AddDevice(board);
            // The global device is kept so that finally can put it back for other code that reads
            // it.
            CAD_Device previous = BioConfig.gAD_Device;
            // as at the program's start
            BioConfig.gAD_Device = DAQmx_AD_Device.CreateADDevice(0);
            MoviaForm moviaForm = StartMainWindow();
            try
            {
                var document = new CDocument("walk");
                DocumentForm documentForm = moviaForm.OpenDocument(document);
                Item(documentForm.MainMenuStrip, "adSetupMenuItem").PerformClick();
                DataGridView grid = (DataGridView)documentForm.ADSetupForm.Controls.Find("doc_editor", true).Single();
                Assert.Equal(new[] { "Dev1/ai0", "Dev1/ai1", "Dev1/ai2", "Dev1/ai3" }, grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells["Physical"].Value));
                // The device's -5 to 5 range is offered to the Range column as the text -5 V .. 5
                // V.
                Assert.Contains("-5 V .. 5 V", ((DataGridViewComboBoxColumn)grid.Columns["Range"]).Items.Cast<string>());

                DataGridViewRow row = grid.Rows[1];
                row.Cells["Acquire"].Value = true;
                row.Cells["ChannelName"].Value = "EMG";
                row.Cells["Unit"].Value = "mV";
                row.Cells["Sensitivity"].Value = 2.5;
                row.Cells["Range"].Value = "-5 V .. 5 V";
                ((Button)documentForm.ADSetupForm.Controls.Find("action_button1", true).Single()).PerformClick();

                // Applying keeps all four channels. Row 1 holds the edits, with the range text
                // turned into VoltageMin -5 and VoltageMax 5, and row 0 stays not acquired.
                Assert.Equal(4, document.ChanelTab.Count);
                CADChannel channel = document.ChanelTab[1];
                Assert.Equal((true, "EMG", "mV", 2.5, -5.0, 5.0), (channel.Acquire, channel.Name, channel.Unit, channel.Sensitivity, channel.VoltageMin, channel.VoltageMax));
                Assert.False(document.ChanelTab[0].Acquire);

                // opened again, the setup shows what the document kept
                Item(documentForm.MainMenuStrip, "adSetupMenuItem").PerformClick();
                grid = (DataGridView)documentForm.ADSetupForm.Controls.Find("doc_editor", true).Single();
                Assert.Equal("EMG", grid.Rows[1].Cells["ChannelName"].Value);
            }
            finally
            {
                moviaForm.Close();
                moviaForm.Dispose();
                BioConfig.gAD_Device = previous;
                DaqSystem.Local.RemoveDevice(board);
            }
        }
    }
}
