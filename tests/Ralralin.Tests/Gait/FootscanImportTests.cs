/*
 * Writes a one-step Footscan recording to a temporary file and imports it through the document's
 * footscan menu item. The test then checks the loaded pressures, the colours drawn on the plate,
 * event detection from the context menu, and the gait report's footprints. Drawn renders a control
 * into a bitmap, and Shows scans that bitmap for an exact colour.
 */
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Ralralin.DocClasses;
using Ralralin.DocClasses.Pressures;
using Ralralin.DocClasses.TimeEventClasses;
using Ralralin.Document_Forms;
using Ralralin.UserControls;
using Xunit;
using static Ralralin.Tests.Start.Dialogs;
using static Ralralin.Tests.Start.MainWindowTests;

namespace Ralralin.Tests.Gait
{
    public class FootscanImportTests
    {
        static Bitmap Drawn(Control control)
        {
            // The bitmap has the control's own size, so the whole control is captured.
            var bitmap = new Bitmap(control.Width, control.Height);
            control.DrawToBitmap(bitmap, new Rectangle(Point.Empty, control.Size));
            return bitmap;
        }

        /// <summary>
        /// ToArgb compares alpha too, so the colour must match exactly. Any stops at the first
        /// matching pixel.
        /// </summary>
        static bool Shows(Bitmap bitmap, Color color) =>
            Enumerable.Range(0, bitmap.Width).Any(x => Enumerable.Range(0, bitmap.Height).Any(y => bitmap.GetPixel(x, y).ToArgb() == color.ToArgb()));

        [Fact]
        public void AFootscanFileIsReadAndShownAndTheGaitReportDrawsTheFootprints()
        {
            // one left step on a plate of 3 x 4 cells, its pressure at 200 on one cell for 2 frames
            var recorded = new Footscan();
            // Start frame 10 at 100 frames a second is 0.1 s, and 2 frames end at frame 12, 0.12
            // s: the two event times asserted below. Each pressure array is yDim rows by xDim
            // columns.
            var step = new FootscanStep
            {
                Descriptor = new StepDescriptor { LeftRight = true, StartFrame = 10, frameNo = 2, FrameRate = 100, xDim = 3, yDim = 4, Width = 3, Height = 4 },
                pressures = new[] { new short[4, 3], new short[4, 3] },
                CoP = new[] { new Point(1, 1), new Point(1, 2) },
                maxPressures = new short[] { 200, 100 },
                pressuresSum = new[] { 200, 100 },
            };
            // Frame 0 peaks at 200 in row 1, column 1; frame 1 holds 100 in row 2, column 1.
            step.pressures[0][1, 1] = 200;
            step.pressures[1][2, 1] = 100;
            recorded.Steps.Add(step);
            string path = Path.GetTempFileName();
            // Disposing the writer closes the file before the import opens it.
            using (var writer = new BinaryWriter(File.Create(path)))
                recorded.PutTo(writer);
            MoviaForm moviaForm = StartMainWindow();
            FootscanUserControl view = null;
            try
            {
                var document = new CDocument("walk");
                // Left zones start at 0 and 1.1 s, right ones at 0.55 and 1.65 s, each lasting
                // 0.62 s. At 0 s only the left foot is down.
                foreach (var (side, first) in new[] { ("Left", 0f), ("Right", 0.55f) })
                    for (int i = 0; i < 2; i++)
                    {
                        document.TimeEvents.Add(new TimeEvent("GaitTimeZoneStart" + side, "S", first + 1.1f * i, "Gait"));
                        document.TimeEvents.Add(new TimeEvent("GaitTimeZoneEnd" + side, "E", first + 1.1f * i + 0.62f, "Gait"));
                    }
                DocumentForm documentForm = moviaForm.OpenDocument(document);

                // Answering gives path to the file dialog that the menu click opens.
                Answering(path, Item(documentForm.MainMenuStrip, "footscanMenuItem").PerformClick);
                Assert.Equal(200, document.Footscan.Steps.Single().pressures[0][1, 1]);
                // The view is looked for in the forms the document window owns; Single requires
                // exactly one.
                view = documentForm.OwnedForms.SelectMany(f => Hosted<FootscanUserControl>(f)).Single();
                Control plate = view.Controls.Find("panel1", true).Single();
                // the heaviest frame's pressure is drawn at the top of the scale (red)
                using (Bitmap drawn = Drawn(plate))
                    Assert.True(Shows(drawn, Color.FromArgb(255, 0, 0)));
                // its toolbar shows, and Detect events of its context menu finds the step's start and end (frames 10 and 12)
                Assert.True(view.Controls.Find("toolStrip1", true).Single().Visible);
                plate.ContextMenuStrip.Items["toolStripMenuItem1"].PerformClick();
                // Times are rounded to 3 decimals so floating-point error does not fail the
                // comparison.
                Assert.Equal(new[] { 0.1, 0.12 }, document.Footscan.Events.Select(e => System.Math.Round(e.time, 3)));
                Assert.Equal("2 events", ((StatusStrip)view.Controls.Find("statusStrip1", true).Single()).Items["eventsStatusLabel"].Text);

                Item(documentForm.MainMenuStrip, "gaitFromTimeEventsMenuItem").PerformClick();
                // at 0 s the left foot is down: its footprint is filled
                using (Bitmap drawn = Drawn(Hosted<D2DWalkWayPanel>(moviaForm).Single()))
                    Assert.True(Shows(drawn, Color.SteelBlue));
            }
            finally
            {
                // the footscan window is closed, its toolbar and status strip with it
                view?.FindForm()?.Dispose();
                File.Delete(path);
                moviaForm.Close();
                moviaForm.Dispose();
            }
        }
    }
}
