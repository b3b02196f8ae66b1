/*
 * Adds a stick between a C3D document's two markers in the sticks editor, then checks that it is
 * listed by name and drawn by the kinegram. The editor is taken as the form the document window
 * owns last, the one the menu item just opened. The C3D file is temporary and is deleted in
 * finally along with the main window.
 */
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Ralralin.Application_Forms;
using Ralralin.Document_Forms;
using Xunit;
using static Ralralin.Tests.Forms.VariablesDefinitionTests;
using static Ralralin.Tests.Start.MainWindowTests;

namespace Ralralin.Tests.Forms
{
    public class SticksEditorTests
    {
        [Fact]
        public void AStickAddedBetweenTwoMarkersIsListedByTheirNames()
        {
            MoviaForm moviaForm = StartMainWindow();
            string path = Path.ChangeExtension(Path.GetTempFileName(), ".c3d");
            try
            {
                File.WriteAllBytes(path, C3DReaderTests.WriteC3D(false));
                DocumentForm documentForm = moviaForm.ImportDocFile(path);
                Item(documentForm.MainMenuStrip, "sticksMenuItem").PerformClick();
                Form sticks = documentForm.OwnedForms[documentForm.OwnedForms.Length - 1];
                // Indexes 0 and 1 choose HEEL and TOE, the file's two markers in order.
                Find<ComboBox>(sticks, "marker1ComboBox").SelectedIndex = 0;
                Find<ComboBox>(sticks, "marker2ComboBox").SelectedIndex = 1;
                Find<Button>(sticks, "addButton").PerformClick();

                ListBox list = Find<ListBox>(sticks, "sticksListBox");
                Assert.Equal("HEEL - TOE", list.GetItemText(list.Items[0]));

                // the kinegram draws it on its white background
                using (var image = new Bitmap(200, 100))
                using (Graphics g = Graphics.FromImage(image))
                {
                    g.Clear(Color.White);
                    // Drawing image 0 also fills in the new segment's screen ends read next.
                    documentForm.Document.Kinegram.Draw(g, new Rectangle(0, 0, 200, 100), 0);
                    PointF[] ends = documentForm.Document.Segments[0].ScreenSegment;
                    // The midpoint of the two ends must not be left white, so the stick was drawn
                    // there.
                    Assert.NotEqual(Color.White.ToArgb(), image.GetPixel((int)((ends[0].X + ends[1].X) / 2), (int)((ends[0].Y + ends[1].Y) / 2)).ToArgb());
                }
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
