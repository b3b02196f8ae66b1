/*
 * Opens C3D files built by C3DReaderTests.WriteC3D in the main window and checks what the document
 * takes from them. It covers time events from the header and the EVENT group, and analog channels
 * from the ANALOG group with a variable drawn from one of them. It also covers header events alone
 * when the group is renamed, and markers and events when the file has no analog samples. Each test
 * writes a temporary .c3d file, then deletes it and closes the window in finally.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Ralralin.DocClasses.AD_Classes;
using Ralralin.DocClasses.Graph_Classes;
using Ralralin.DocClasses.Variable_Classes;
using Ralralin.DocClasses.TimeEventClasses;
using Ralralin.Document_Forms;
using Ralralin.Document_Forms.Graph_Forms;
using Ralralin.UserControls;
using Xunit;
using static Ralralin.Tests.Start.Dialogs;
using static Ralralin.Tests.Start.MainWindowTests;

namespace Ralralin.Tests.Forms
{
    public class C3DEventsTests
    {
        [Fact]
        public void TheHeaderAndEventGroupEventsOfAC3DFileAreTheDocumentsTimeEvents()
        {
            MoviaForm moviaForm = StartMainWindow();
            string path = Path.ChangeExtension(Path.GetTempFileName(), ".c3d");
            try
            {
                File.WriteAllBytes(path, C3DReaderTests.WriteC3D(false, true));
                DocumentForm documentForm = moviaForm.ImportDocFile(path);

                CTimeEventArray events = documentForm.Document.TimeEvents;
                // Header events come first in file order, then those of the EVENT group.
                Assert.Equal(new[] { "RHS", "LHS", "RTO", "Foot Strike", "Foot Off", "LHS" }, events.Select(te => te.Name));
                // Foot Off is stored as 1 minute and 1.1 seconds and read as 61.1 s.
                Assert.Equal(new[] { 0.5f, 1f, 1.5f, 0.62f, 61.1f, 2f }, events.Select(te => te.Time));
                // The last event's label is read back as a foot strike of the Gait category.
                Assert.Equal((TimeEvent.Shapes.FootStrike, "Gait"), (events[5].Shape, events[5].Category));

                Item(documentForm.MainMenuStrip, "timeEventsMenuItem").PerformClick();
                DataGridView grid = Hosted<TimeEventsUserControl>(moviaForm).Single().Controls.Find("dataGridView", true).OfType<DataGridView>().Single();
                // In the time events view each category is a column, so the first row of the Gait
                // column is that LHS.
                Assert.Equal("LHS", grid.Rows[0].Cells["Gait"].Value);
            }
            finally
            {
                File.Delete(path);
                moviaForm.Close();
                moviaForm.Dispose();
            }
        }

        [Fact]
        public void TheAnalogChannelsOfAC3DFileAreTheDocumentsChannels()
        {
            MoviaForm moviaForm = StartMainWindow();
            string path = Path.ChangeExtension(Path.GetTempFileName(), ".c3d");
            try
            {
                // EMG1 a foot switch: 0 then 5 mV at each of its samples, two an image over 30 images
                byte[] c3d = C3DReaderTests.WriteC3D(false, true, true, frames: 30);
                // Data start at byte 1536, and each frame holds 32 floats: 8 for the two points,
                // then two blocks of 12 channels. For sample s, s / 2 picks the frame, 8 skips the
                // points, s % 2 · 12 picks the block and 6 picks EMG1. EMG1 is stored as 1 or 2,
                // and with offset 1, scale 10 and general scale 0.5 that gives 0 then 5 mV.
                for (int sample = 0; sample < 60; sample++)
                    BitConverter.GetBytes(1f + sample % 2).CopyTo(c3d, 1536 + 4 * (sample / 2 * 32 + 8 + sample % 2 * 12 + 6));
                File.WriteAllBytes(path, c3d);
                Answering(path, Item(moviaForm.MainMenuStrip, "openDocMenuItem").PerformClick);
                DocumentForm documentForm = (DocumentForm)moviaForm.GetFrontIDocumentForm();

                CChannelArray channels = documentForm.Document.ChanelTab;
                Assert.Equal(12, channels.Count);
                // Channel 7 is EMG2, with its unit and the 200 Hz rate of the ANALOG group.
                Assert.Equal(("EMG2", "mV", 200), (channels[7].Name, channels[7].Unit, channels[7].Frequency));

                // its variable's curve takes the sample of each image, as its value does: 0 at every image, a flat trace
                CVariable footSwitch = VariablesDefinitionTests.NewVariable(documentForm, VariableTypes.kANALOG, "switch", editor => VariablesDefinitionTests.Find<ComboBox>(editor, "ChannelComboBox").SelectedIndex = 6);
                // The variable made just above uses channel index 6, EMG1, and is drawn alone in a
                // new graph.
                documentForm.Document.Graphs.Add(new CMultiVarGraph(documentForm.Document, new List<CVariable> { footSwitch }, "switch"));
                Item(documentForm.MainMenuStrip, "curvesMenuItem").PerformClick();
                CurvesUserControl view = Hosted<CurvesUserControl>(moviaForm).Single();
                var graph = (CGraphContainer)view.Controls.Find("MyTheGraph", true)[0];
                CCurve shown = graph.Graph.Curve;
                // The trace's pixel row is read at 0.005 s and 0.01 s; rows within one pixel of
                // each other mean a flat curve.
                int[] y = new[] { 0.005, 0.01 }.Select(t => CurvesViewTests.TraceAt((Bitmap)graph.BackgroundImage, shown.AbsoluteTimeToPosition(t), shown.DrawingRect.Top, shown.DrawingRect.Bottom)).ToArray();
                documentForm.Document.SetCurrentTime(0.01, null);
                // At 0.01 s the variable reads sample 2, an even sample stored as 1, which gives
                // 0.
                Assert.Equal(("EMG1", "0.00"), (footSwitch.VarName, view.Controls.Find("valueLabel0", true)[0].Text));
                // at 0.29 s, 58 samples of 200 Hz, its value is that of sample 58 too
                documentForm.Document.SetCurrentTime(0.29, null);
                Assert.Equal("0.00", view.Controls.Find("valueLabel0", true)[0].Text);
                Assert.NotEqual(-1, y[0]);
                Assert.InRange(y[1], y[0] - 1, y[0] + 1);
            }
            finally
            {
                File.Delete(path);
                moviaForm.Close();
                moviaForm.Dispose();
            }
        }

        [Fact]
        public void TheHeaderEventsAloneShowInTheTimeEventsViewWithNoCategory()
        {
            MoviaForm moviaForm = StartMainWindow();
            string path = Path.ChangeExtension(Path.GetTempFileName(), ".c3d");
            try
            {
                // the EVENT group renamed: only the header's plain labels are read
                byte[] c3d = C3DReaderTests.WriteC3D(false, true);
                // Reading the whole file as ASCII finds the group name EVENT first. Its fifth
                // letter is overwritten, so that group is no longer recognised.
                c3d[Encoding.ASCII.GetString(c3d).IndexOf("EVENT") + 4] = (byte)'X';
                File.WriteAllBytes(path, c3d);
                DocumentForm documentForm = moviaForm.ImportDocFile(path);

                Item(documentForm.MainMenuStrip, "timeEventsMenuItem").PerformClick();
                DataGridView grid = Hosted<TimeEventsUserControl>(moviaForm).Single().Controls.Find("dataGridView", true).OfType<DataGridView>().Single();
                // With no category, the header events fill the None column.
                Assert.Equal(new[] { "RHS", "LHS", "RTO" }, grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells["None"].Value));
            }
            finally
            {
                File.Delete(path);
                moviaForm.Close();
                moviaForm.Dispose();
            }
        }

        [Fact]
        public void AC3DFileWithNoAnalogChannelsOpensWithItsMarkersAndEvents()
        {
            MoviaForm moviaForm = StartMainWindow();
            string path = Path.ChangeExtension(Path.GetTempFileName(), ".c3d");
            try
            {
                // no analog sample a frame: no analog channel
                byte[] c3d = C3DReaderTests.WriteC3D(false, true);
                // Byte 4 is the low byte of word 3, the analog values per frame, which WriteC3D
                // sets to 2.
                c3d[4] = 0;
                File.WriteAllBytes(path, c3d);
                Answering(path, Item(moviaForm.MainMenuStrip, "openDocMenuItem").PerformClick);
                DocumentForm documentForm = (DocumentForm)moviaForm.GetFrontIDocumentForm();

                Assert.Equal(new[] { "HEEL", "TOE" }, documentForm.Document.MarkersDef.Select(m => m.Name));
                // All six events are still read, and no channel is made.
                Assert.Equal((6, 0), (documentForm.Document.TimeEvents.Count, documentForm.Document.ChanelTab.Count));
            }
            finally
            {
                File.Delete(path);
                moviaForm.Close();
                moviaForm.Dispose();
            }
        }
    }
}
