/*
 * Drives the real-time tracker over one empty frame with no targets. Frame 0 is an empty
 * DocumentFrames, and frames 1 to 3 are file-backed frames that receive the sum, max and min
 * panels. The test checks that the panels take the InitPannels size, and that DoEndTracking writes
 * the panels so they can be loaded back from their files.
 */
using System.IO;
using System.Linq;
using BioGenICam;
using Ralralin.DocClasses.DataAccess;
using Ralralin.DocClasses.Markers_Classes;
using Xunit;

namespace Ralralin.Tests.Cameras
{
    public class Tracker2DRTTests
    {
        [Fact]
        public void TheLiveTrackerWritesItsSumMaxAndMinImagesIntoTheLastThreeFramesAndSavesThemAtTheEnd()
        {
            var data = new CData2DAccess();
            // Index 0 is a plain frame; the three file-backed frames follow it, with files[0]
            // holding the sum and files[2] the min.
            data.persistantImages.Add(new DocumentFrames());
            string[] files = Enumerable.Range(0, 3).Select(i => Path.GetTempFileName()).ToArray();
            foreach (string file in files)
                data.persistantImages.Add(new DocumentFrames(file));
            try
            {
                var tracker = new Tracker2DRT(1, data);
                // A 4 by 3 panel gives 4 × 3 = 12 pixels, which is the length checked on the last
                // frame.
                tracker.InitPannels(4, 3);
                tracker.ProcessImageRT(0, new Target[0]);
                // The tracker leaves the first frame without pixels and writes only into the panel
                // frames.
                Assert.Null(data.persistantImages[0].Pixels);
                Assert.Equal(12, data.persistantImages[3].Pixels.Length);

                // The panels exist in their files only after DoEndTracking, so they are loaded
                // back after this call.
                tracker.DoEndTracking();
                var min = new DocumentFrames(files[2]);
                var sum = new DocumentFrames(files[0]);
                Assert.True(min.loadData() && sum.loadData());
                Assert.Equal(4, min.Width);
                Assert.Equal(3, min.Height);
                // No target was processed, so the min panel stays at 255 in every cell and the sum
                // panel stays at 0.
                Assert.All(min.Pixels, p => Assert.Equal(255, p));
                Assert.All(sum.Pixels, p => Assert.Equal(0, p));
            }
            finally
            {
                foreach (string file in files)
                    File.Delete(file);
            }
        }
    }
}
