using System.Drawing;
using Ralralin.Utility_classes;
using Xunit;

namespace Ralralin.Tests.Foundation
{
    public class RectTrackerTests
    {
        [Fact]
        public void TheGhostOfTheImageIsDrawnHalfSeenInTheSelectionRectangle()
        {
            // red on the left half, blue on the right; the ghost, moved half the image to the right, puts the
            // red half over the blue one
            using (var bm = new Bitmap(20, 10))
            {
                using (Graphics g = Graphics.FromImage(bm))
                {
                    g.Clear(Color.Red);
                    g.FillRectangle(Brushes.Blue, 10, 0, 10, 10);
                }
                new CRectTracker().DrawSelectionGhostRect(new Rectangle(10, 0, 20, 10), bm);

                Color ghost = bm.GetPixel(15, 5);
                Assert.InRange(ghost.R, 100, 155);
                Assert.InRange(ghost.B, 100, 155);
                Assert.Equal(Color.Red.ToArgb(), bm.GetPixel(5, 5).ToArgb());
            }
        }
    }
}
