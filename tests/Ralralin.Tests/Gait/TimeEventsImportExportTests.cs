/*
 * Checks how time events are built from C3D event parameters and how their per-camera image clips
 * are exported. Each test fills a CTimeEventArray, either through AddC3DEvents or by adding events
 * and setting clips by camera index, then calls SaveImages and reads back the files written.
 * Output names built from a fresh GUID in the temp folder keep runs apart, and each finally block
 * deletes what was written.
 */
using System.Collections.Specialized;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using Ralralin.DocClasses.TimeEventClasses;
using Ralralin.Document_Forms.ImportExport;
using Xunit;

namespace Ralralin.Tests.Gait
{
    public class TimeEventsImportExportTests
    {
        [Fact]
        public void C3DEventLabelGivesDescriptionShapeAndCategory()
        {
            // One event. The asserted time, 1.5, is the second entry of the times array, and a
            // display format of 128 is expected to give a grey of 128 on each colour component.
            var c3d = new EVENT_PARAMS
            {
                labels = new StringCollection { "~76~72~83~13~~Gait~2" },
                times = new float[,] { { 0f }, { 1.5f } },
                displayFormats = new short[,] { { 128 } },
                Used = 1,
            };
            var events = new CTimeEventArray();
            events.AddC3DEvents(c3d);

            // Assert.Single fails unless the label produced exactly one event.
            TimeEvent te = Assert.Single(events);
            Assert.Equal(("LHS", TimeEvent.Shapes.FootStrike, "Gait", 1.5f, Color.FromArgb(128, 128, 128).ToArgb(), false),
                (te.Description, te.Shape, te.Category, te.Time, te.Color.ToArgb(), te.IsNew));
        }

        /// <summary>
        /// Builds a clip from an 8x8 bitmap filled with one colour and saved as PNG, so a test can
        /// tell frames apart by colour and check the exported size.
        /// </summary>
        static TimeEventClip Clip(Color color)
        {
            using (var bitmap = new Bitmap(8, 8))
            using (var g = Graphics.FromImage(bitmap))
            using (var stream = new MemoryStream())
            {
                g.Clear(color);
                bitmap.Save(stream, ImageFormat.Png);
                // The bytes are taken inside the using block, before the stream and bitmap are
                // disposed.
                return new TimeEventClip(stream.ToArray(), bitmap.Size);
            }
        }

        [Fact]
        public void EventImagesMakeAnAnimatedGifPerCamera()
        {
            var events = new CTimeEventArray();
            events.Add(new TimeEvent("a", "a", 0f));
            events.Add(new TimeEvent("b", "b", 100f));
            events.Add(new TimeEvent("c", "c", 200f));
            // Only camera index 1 gets clips, so one GIF is expected, suffixed #1, and none for
            // camera 0.
            events[0].Clips[1] = Clip(Color.Red);
            events[1].Clips[1] = Clip(Color.Blue);
            events[2].Clips[1] = Clip(Color.Lime);
            string file = Path.Combine(Path.GetTempPath(), "events" + System.Guid.NewGuid().ToString("N"));
            try
            {
                events.SaveImages(file, ExportTEImagesFormat.GIF, 1f);

                using (Image gif = Image.FromFile(file + "#1.gif"))
                {
                    // At least one frame per event image; more are allowed.
                    Assert.True(gif.GetFrameCount(FrameDimension.Time) >= 3);
                    Assert.Equal(new Size(8, 8), gif.Size);
                }
                Assert.False(File.Exists(file + "#0.gif"));
            }
            finally
            {
                File.Delete(file + "#1.gif");
            }
        }

        [Fact]
        public void TheOnlyEventImageIsSavedUnderTheChosenName()
        {
            var events = new CTimeEventArray();
            events.Add(new TimeEvent("a", "a", 0f));
            events[0].Clips[1] = Clip(Color.Red);
            string folder = Path.Combine(Path.GetTempPath(), "events" + System.Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            try
            {
                events.SaveImages(Path.Combine(folder, "chosen.jpg"), ExportTEImagesFormat.JPEG, 1f);

                string saved = Assert.Single(Directory.GetFiles(folder));
                Assert.StartsWith("chosen", Path.GetFileName(saved));
                // The saved file must hold the clip's bytes unchanged, and a single saved image
                // must keep the chosen name as its prefix.
                Assert.Equal(events[0].Clips[1].GetBytes(), File.ReadAllBytes(saved));
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void EachCameraAnimatedGifRunsFromTheFirstEventImageToTheLast()
        {
            var events = new CTimeEventArray();
            events.Add(new TimeEvent("a", "a", 0f));
            events.Add(new TimeEvent("b", "b", 0.5f));
            events.Add(new TimeEvent("c", "c", 1f));
            // Both cameras get the same three colours in event order: red, blue, then lime.
            events[0].Clips[0] = events[0].Clips[1] = Clip(Color.Red);
            events[1].Clips[0] = events[1].Clips[1] = Clip(Color.Blue);
            events[2].Clips[0] = events[2].Clips[1] = Clip(Color.Lime);
            string file = Path.Combine(Path.GetTempPath(), "events" + System.Guid.NewGuid().ToString("N"));
            try
            {
                events.SaveImages(file, ExportTEImagesFormat.GIF, 1f);

                using (var gif = (Bitmap)Image.FromFile(file + "#0.gif"))
                {
                    var frames = new FrameDimension(gif.FrameDimensionsList[0]);
                    // Selects the last frame along the GIF's time dimension; its centre pixel must
                    // be lime, the last event's colour.
                    gif.SelectActiveFrame(frames, gif.GetFrameCount(frames) - 1);
                    Color last = gif.GetPixel(4, 4);
                    // Comparing each component against 128, rather than exact values, leaves room
                    // for the colours the GIF palette can hold.
                    Assert.Equal((false, true, false), (last.R > 128, last.G > 128, last.B > 128));
                }
                using (var gif = (Bitmap)Image.FromFile(file + "#1.gif"))
                {
                    // A freshly loaded image shows its first frame, so this pixel must be red,
                    // from the first event.
                    Color first = gif.GetPixel(4, 4);
                    Assert.Equal((true, false, false), (first.R > 128, first.G > 128, first.B > 128));
                }
            }
            finally
            {
                File.Delete(file + "#0.gif");
                File.Delete(file + "#1.gif");
            }
        }
    }
}
