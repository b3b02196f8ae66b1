/*
 * Draws three bright round spots on a dark Mono8 image with a faint pattern. BlobsFinderClr picks
 * a threshold and finds the blobs, and the test checks for one target per spot. Each target must
 * lie within a tenth of a pixel of its spot centre once divided by BlobsMagnification. Its first
 * centre-of-intensity and bounding-box values are checked too.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using BioGenICam;
using Xunit;

namespace Ralralin.Tests.Video
{
    public unsafe class BlobsFinderTests
    {
        [Fact]
        public void FindsTheCentresOfBrightSpots()
        {
            const int w = 120, h = 90;
            var img = new byte[w * h];
            for (int i = 0; i < img.Length; i++)
                img[i] = (byte)(20 + i % 7);
            var spots = new[] { (x: 20.0, y: 30.0), (x: 70.5, y: 20.5), (x: 95.0, y: 70.0) };
            foreach (var (cx, cy) in spots)
                for (int y = 0; y < h; y++)
                    for (int x = 0; x < w; x++)
                    {
                        double d = Math.Sqrt((x - cx) * (x - cx) + (y - cy) * (y - cy));
                        if (d < 4)
                            img[y * w + x] = (byte)(250 - 20 * d);
                    }

            using var finder = new BlobsFinderClr(w, h);
            Target[] targets;
            fixed (byte* p = img)
            {
                // ThresholdAuto must return 0 before the blobs are searched with that threshold.
                Assert.Equal(0, finder.ThresholdAuto((nint)p, PixelFormatGenICam.Mono8, null));
                targets = finder.FindBlobs((nint)p, PixelFormatGenICam.Mono8);
            }

            Assert.Equal(3, targets.Length);
            foreach (var (cx, cy) in spots)
            {
                // Picks the target whose coordinates, divided by 16, lie nearest the spot.
                Target t = targets.OrderBy(g => Math.Abs(g.x / 16.0 - cx) + Math.Abs(g.y / 16.0 - cy)).First();
                Assert.InRange(t.x / (double)BlobsFinderClr.BlobsMagnification, cx - 0.1, cx + 0.1);
                Assert.InRange(t.y / (double)BlobsFinderClr.BlobsMagnification, cy - 0.1, cy + 0.1);
                // The first centre-of-intensity value must equal the spot's x truncated to an
                // integer, for example 70 for the spot at 70.5.
                Assert.Equal((int)cx, t.CenterOfIntensity.GetValue(0));
                // The first bounding-box value must be between 6 and 8 for a spot of radius under
                // four.
                Assert.InRange(t.BoundingBox.GetValue(0), 6, 8);
            }
        }
    }
}
