namespace BioGenICam;

using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

public class Bic2Decompressor : BicxDecompressor
{
    private int quality;

    /// <summary>
    /// Quality defaults to 75, matching the writer and the compressors.
    /// </summary>
    private void Init() => quality = 75;

    /// <summary>
    /// Decodes one JPEG frame (as RTCompressorBic2 writes it) into dstImage as 24-bit BGR rows of
    /// width x 3 bytes, top row first. The frame's length is found from its markers.
    /// </summary>
    public override unsafe bool Decompress(byte* srcImage, byte* dstImage)
    {
        long length = JpegLength(srcImage);
        if (length <= 0)
            return false;
        try
        {
            using var stream = new UnmanagedMemoryStream(srcImage, length);
            using var image = new Bitmap(stream);
            int width = image.Width;
            BitmapData data = image.LockBits(new Rectangle(0, 0, width, image.Height), ImageLockMode.ReadOnly, PixelFormat.Format24bppRgb);
            try
            {
                for (int y = 0; y < image.Height; y++)
                    Buffer.MemoryCopy((byte*)data.Scan0 + (long)y * data.Stride, dstImage + (long)y * width * 3, width * 3, width * 3);
            }
            finally
            {
                image.UnlockBits(data);
            }
            return true;
        }
        catch (ArgumentException)
        {
            return false;
        }
    }

    /// <summary>
    /// Walks the JPEG's marker segments up to the scan, then the coded data up to the end marker;
    /// 0 when the bytes are not a JPEG.
    /// </summary>
    internal static unsafe long JpegLength(byte* jpeg)
    {
        if (jpeg[0] != 0xFF || jpeg[1] != 0xD8)
            return 0;
        long i = 2;
        while (true)
        {
            if (jpeg[i] != 0xFF)
                return 0;
            byte marker = jpeg[i + 1];
            if (marker == 0xD9)
                return i + 2;
            int segment = (jpeg[i + 2] << 8) | jpeg[i + 3];
            i += 2 + segment;
            if (marker == 0xDA)
                break;
        }

        // Coded data: 0xFF is followed by 0x00 (stuffing) or a restart marker until the end marker.
        while (!(jpeg[i] == 0xFF && jpeg[i + 1] != 0x00 && (jpeg[i + 1] < 0xD0 || jpeg[i + 1] > 0xD7)))
            i++;
        return jpeg[i + 1] == 0xD9 ? i + 2 : 0;
    }

    /// <summary>
    /// Holds no native buffers, so there is nothing to free.
    /// </summary>
    public override void Clean()
    {
    }
}
