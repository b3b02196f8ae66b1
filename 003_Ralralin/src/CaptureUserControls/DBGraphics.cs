using System;
using System.Drawing;
using System.Drawing.Imaging;

namespace Ralralin.CaptureUserControls
{
    /// <summary>
    /// An off-screen bitmap: a gauge draws its background and its needle there, then copies the
    /// bitmaps to the screen.
    /// </summary>
    public class DBGraphics : IDisposable
    {
        public Bitmap bitmap;

        /// <summary>A new Graphics drawing into the bitmap, which the caller disposes once drawn.</summary>
        public Graphics g => Graphics.FromImage(bitmap);

        /// <param name="dpi">resolution given to the bitmap</param>
        /// <param name="opaque">true for a 24-bit bitmap, false for one with an alpha channel</param>
        public DBGraphics(int width, int height, float dpi, bool opaque)
        {
            bitmap = new Bitmap(Math.Max(1, width), Math.Max(1, height), opaque ? PixelFormat.Format24bppRgb : PixelFormat.Format32bppArgb);
            bitmap.SetResolution(dpi, dpi);
        }

        public int Width => bitmap.Width;
        public int Height => bitmap.Height;

        public void Dispose()
        {
            bitmap?.Dispose();
            bitmap = null;
        }
    }
}

namespace Ralralin.Utility_functions
{
    public static class Utility
    {
        public static void DisposeGraphics(ref CaptureUserControls.DBGraphics graphics)
        {
            graphics?.Dispose();
            graphics = null;
        }

        public static void DisposeGraphics(ref Graphics graphics)
        {
            graphics?.Dispose();
            graphics = null;
        }
    }
}
