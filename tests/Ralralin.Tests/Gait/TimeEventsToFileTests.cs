/*
 * Exports a document's time events to XML and their images to GIF through the document window's
 * menu. It then imports the XML into a second document, checks the names and times, and shows that
 * exporting images from the imported events is refused. Answering runs a menu click with the given
 * path as the dialog's answer, and everything is written to a fresh directory that is deleted in
 * finally.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using Ralralin.DocClasses;
using Ralralin.DocClasses.TimeEventClasses;
using Ralralin.Document_Forms;
using Xunit;
using static Ralralin.Tests.Start.Dialogs;
using static Ralralin.Tests.Start.MainWindowTests;

namespace Ralralin.Tests.Gait
{
    public class TimeEventsToFileTests
    {
        [Fact]
        public void TheDocumentWindowExportsItsTimeEventsAndTheirImagesToFiles()
        {
            string dir = Path.Combine(Path.GetTempPath(), "events-" + System.Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            MoviaForm moviaForm = StartMainWindow();
            try
            {
                var document = new CDocument("walk");
                // Two events, 100 apart, each with one 8 by 6 clip of a single colour at camera
                // index 0.
                foreach (var (name, time, color) in new[] { ("Strike", 0f, Color.Red), ("Lift", 100f, Color.Blue) })
                {
                    var te = new TimeEvent(name, name.Substring(0, 1), time, "Gait");
                    using (var bitmap = new Bitmap(8, 6))
                    using (var stream = new MemoryStream())
                    {
                        Graphics.FromImage(bitmap).Clear(color);
                        bitmap.Save(stream, ImageFormat.Png);
                        te.Clips[0] = new TimeEventClip(stream.ToArray(), bitmap.Size);
                    }
                    document.TimeEvents.Add(te);
                }
                DocumentForm documentForm = moviaForm.OpenDocument(document);

                // The GIF is asked for as events.gif; with the clips at camera 0, the file opened
                // below is events#0.gif.
                string xml = Path.Combine(dir, "events.xml"), gif = Path.Combine(dir, "events.gif");
                Answering(xml, Item(documentForm.MainMenuStrip, "exportTimeEventsMenuItem").PerformClick);
                Answering(gif, Item(documentForm.MainMenuStrip, "exportTEImagesMenuItem").PerformClick, 1);

                // the file reads back into another document through Import time events
                DocumentForm other = moviaForm.OpenDocument(new CDocument("other"));
                Answering(xml, Item(other.MainMenuStrip, "importTimeEventsMenuItem").PerformClick);
                // Only names and times are compared.
                Assert.Equal(new[] { ("Strike", 0f), ("Lift", 100f) }, other.Document.TimeEvents.Select(te => (te.Name, te.Time)));
                // the events read back have no images: there is nothing to export, and the window says so
                Assert.Equal("No time event of the document has images.", MessageShownBy(Item(other.MainMenuStrip, "exportTEImagesMenuItem").PerformClick));
                // The GIF written by the first document keeps the clip size of 8 by 6.
                using (Image image = Image.FromFile(Path.Combine(dir, "events#0.gif")))
                    Assert.Equal(new Size(8, 6), image.Size);
            }
            finally
            {
                moviaForm.Close();
                moviaForm.Dispose();
                // Deleted after the window is disposed; passing true removes the XML and GIF files
                // along with the directory.
                Directory.Delete(dir, true);
            }
        }
    }
}
