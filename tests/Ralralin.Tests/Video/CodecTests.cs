/*
 * Round-trips images through the real-time compressors and their decompressors. Bic0 must give a
 * Bayer image back byte for byte. Bic2 must produce a JPEG stream whose decoded pixels stay within
 * a small mean error. Constructing Bic3 must throw with a message saying it is not usable on this
 * computer. CompressImage hands the coded data back through a pointer, and the source and target
 * arrays stay pinned while it is used.
 */
using System;
using System.Runtime.InteropServices;
using BioGenICam;
using Xunit;

namespace Ralralin.Tests.Video
{
    public unsafe class CodecTests
    {
        internal static byte[] Bayer(int w, int h)
        {
            var img = new byte[w * h];
            var rnd = new Random(7);
            for (int y = 0; y < h; y++)
                for (int x = 0; x < w; x++)
                    img[y * w + x] = (byte)(x * 3 + y * 2 + ((x + y) % 2) * 40 + rnd.Next(9));
            return img;
        }

        [Fact]
        public void Bic0RoundTripGivesTheImageBackExactly()
        {
            const int w = 64, h = 48;
            byte[] img = Bayer(w, h);
            using var compressor = new RTCompressorBic0(w, h, PixelFormatGenICam.BayerRG8);
            var back = new byte[w * h];
            fixed (byte* src = img)
            fixed (byte* dst = back)
            {
                byte* coded;
                int size = compressor.CompressImage(src, &coded);
                // The coded size must be positive and smaller than the raw image, which is 3072
                // bytes for 64 by 48.
                Assert.InRange(size, 1, w * h - 1);
                Assert.True(new Bic0Decompressor().Decompress(coded, dst));
            }
            Assert.Equal(img, back);
        }

        [Fact]
        public void Bic2RoundTripStaysWithinJpegError()
        {
            const int w = 64, h = 48;
            var rgb = new byte[w * h * 3];
            for (int i = 0; i < w * h; i++)
            {
                rgb[i * 3] = (byte)(i % w * 4);
                rgb[i * 3 + 1] = (byte)(i / w * 5);
                rgb[i * 3 + 2] = 128;
            }
            using var compressor = new RTCompressorBic2(w, h, PixelFormatGenICam.RGB8Packed) { Quality = 90 };
            var bgr = new byte[w * h * 3];
            fixed (byte* src = rgb)
            fixed (byte* dst = bgr)
            {
                byte* coded;
                int size = compressor.CompressImage(src, &coded);
                // A JPEG stream always begins with the bytes FF D8.
                Assert.True(size > 0 && coded[0] == 0xFF && coded[1] == 0xD8);
                Assert.True(new Bic2Decompressor().Decompress(coded, dst));
            }
            double error = 0;
            for (int i = 0; i < w * h; i++)
                for (int c = 0; c < 3; c++)
                    error += Math.Abs(rgb[i * 3 + c] - bgr[i * 3 + 2 - c]);
            // The mean absolute error per channel must stay under 4 levels, and the failure
            // message reports the value reached.
            Assert.True(error / (w * h * 3) < 4, "mean error " + error / (w * h * 3));
        }

        [Fact]
        public void Bic3RefusesWithoutAGpu()
        {
            var ex = Assert.Throws<Exception>(() => new RTCompressorBic3(64, 48, PixelFormatGenICam.BayerRG8));
            Assert.Contains("not usable on this computer", ex.Message);
        }
    }
}
