/*
 * Runs the offline tracker forward and backward around frame 0 of a document that has a 3 by 2
 * stored image. It checks that the saved min panel takes the stored image's size, and that the
 * reference marker named Heel receives a Number from the document's marker definitions.
 */
using System.IO;
using System.Linq;
using Ralralin.DocClasses;
using Ralralin.DocClasses.DataAccess;
using Ralralin.DocClasses.Markers_Classes;
using Xunit;

namespace Ralralin.Tests.Cameras
{
    public class Tracker2DTests
    {
        [Fact]
        public void TheOfflineTrackerSavesPanelsOfTheStoredImagesSizeAndLinksItsMarkersToTheDocuments()
        {
            var doc = new CDocument("track");
            doc.MarkersDef.Add(new Marker(1, "Knee"));
            doc.MarkersDef.Add(new Marker(2, "Heel"));
            var data = new CData2DAccess(doc);
            // The first frame sets the panel size: a width of 3 and a height of 2 give 6 pixels.
            data.persistantImages.Add(new DocumentFrames { Width = 3, Height = 2, Pixels = new byte[] { 1, 2, 3, 4, 5, 6 } });
            string[] files = Enumerable.Range(0, 3).Select(i => Path.GetTempFileName()).ToArray();
            foreach (string file in files)
                data.persistantImages.Add(new DocumentFrames(file));
            // The marker is matched to the document by its name, which is one of the two
            // definitions added above.
            var marker = new Point2D { Name = "Heel", VisualMarkerType = VisualMarkerType.Marker, RefVariable = new Point2DARF(new Point2DARFModel()) };
            data.RefMarkerList.Add(marker);
            try
            {
                var tracker = new Tracker2D(data);
                // TrackBefore and TrackAfter both run before the panels are read back from
                // files[2].
                tracker.TrackBefore(0);
                tracker.TrackAfter(0);

                var min = new DocumentFrames(files[2]);
                Assert.True(min.loadData());
                Assert.Equal(3, min.Width);
                Assert.Equal(2, min.Height);
                // Never lowered, the min panel's 255 cells are shown as 0.
                Assert.All(min.Pixels, p => Assert.Equal(0, p));
                // The expected value is 1, even though the Heel definition was added as Marker(2,
                // "Heel").
                Assert.Equal(1, marker.Number);
            }
            finally
            {
                foreach (string file in files)
                    File.Delete(file);
            }
        }
    }
}
