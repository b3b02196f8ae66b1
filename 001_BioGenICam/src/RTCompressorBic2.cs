/*
 * Compresses each frame to one JPEG through System.Drawing. The raw image is converted to a 24-bit
 * BGR bitmap by ToBgr24, with Bayer mosaics demosaiced per 2×2 cell. The bitmap is encoded with
 * the GDI+ JPEG encoder at Quality clamped to 0–100. The bytes are then copied into a native
 * output buffer that grows when a frame is larger, and the caller gets a pointer to that buffer,
 * which is overwritten by the next call. Init allocates the buffers and Clean releases the HGlobal
 * ones; Bic2Decompressor reads the frames back.
 */
namespace BioGenICam;

using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices; //for Marshal

public class RTCompressorBic2 : RTCompressor
{
    /// <summary>
    /// Byte size of ippOutputBuffer; each new JPEG's length is compared against it.
    /// </summary>
    private int ippOutputBufferLength;
    private unsafe byte* ippOutputBuffer;
    private int quality;
    private nint yuv422IntPtr = IntPtr.Zero;
    private nint rgbBuffIntPtr = IntPtr.Zero;
    private unsafe byte* srcImage = null;
    private unsafe byte* sourceBuff = null;

    public RTCompressorBic2(int width, int height, PixelFormatGenICam pixelFormat) : base(width, height, pixelFormat)
    {
        try
        {
            this.rgbBuffIntPtr = IntPtr.Zero;
            this.yuv422IntPtr = IntPtr.Zero;
            this.bayerCompressor = BayerCompressors.Bic2;
            this.Init();
        }
        catch (Exception)
        {
            base.Dispose(true);
            throw;
        }
    }

    public override unsafe void Clean()
    {
        // HGlobal buffers are freed and zeroed, so a repeat call skips them.
        if (this.rgbBuffIntPtr != IntPtr.Zero)
        {
            Marshal.FreeHGlobal(this.rgbBuffIntPtr);
            this.rgbBuffIntPtr = IntPtr.Zero;
        }

        if (this.yuv422IntPtr != IntPtr.Zero)
        {
            Marshal.FreeHGlobal(this.yuv422IntPtr);
            this.yuv422IntPtr = IntPtr.Zero;
        }

        FreeImageBuffer(this.ippOutputBuffer);
        GC.KeepAlive(obj: this);
    }

    public int Quality
    {
        get => this.quality;
        set => this.quality = value;
    }

    private unsafe void Init()
    {
        int count = this.height * this.width;
        this.ippOutputBufferLength = count;
        // The starting output holds width × height bytes, for example 307,200 at 640×480. Any
        // larger JPEG triggers a reallocation.
        this.ippOutputBuffer = AllocCompressedImageDest(count);
        if (this.pixelFormat != PixelFormatGenICam.RGB8Packed)
        {
            nint rgbBuff = Marshal.AllocHGlobal((this.height * this.width) * 3);
            this.rgbBuffIntPtr = rgbBuff;
        }

        this.quality = 75;
        nint yuv422Buff = Marshal.AllocHGlobal((this.height * this.width) * 2);
        this.yuv422IntPtr = yuv422Buff;
        GC.KeepAlive(obj: this);
    }

    /// <summary>
    /// Codes the image as one baseline JPEG (an MJPEG frame) at Quality. Bayer images are
    /// demosaiced first. Returns the JPEG's size; compImage points to the compressor's buffer.
    /// </summary>
    public override unsafe int CompressImage(byte* srcImage, byte** compImage)
    {
        this.srcImage = srcImage;
        byte[] jpeg;
        using (var bitmap = new Bitmap(this.width, this.height, System.Drawing.Imaging.PixelFormat.Format24bppRgb))
        {
            BitmapData data = bitmap.LockBits(new Rectangle(0, 0, this.width, this.height), ImageLockMode.WriteOnly,
                System.Drawing.Imaging.PixelFormat.Format24bppRgb);
            try
            {
                // Writes into the bitmap's own rows using its stride, so the source must be
                // tightly packed at width pixels per row.
                ToBgr24(srcImage, this.width, this.height, this.pixelFormat, (byte*)data.Scan0, data.Stride);
            }
            finally
            {
                bitmap.UnlockBits(data);
            }

            // Finds the installed encoder whose format GUID is JPEG.
            ImageCodecInfo codec = Array.Find(ImageCodecInfo.GetImageEncoders(), c => c.FormatID == ImageFormat.Jpeg.Guid);
            using var parameters = new EncoderParameters(1);
            // Clamped before use: 150 becomes 100 and −5 becomes 0.
            parameters.Param[0] = new EncoderParameter(System.Drawing.Imaging.Encoder.Quality, (long)Math.Max(0, Math.Min(100, this.quality)));
            using var stream = new MemoryStream();
            bitmap.Save(stream, codec, parameters);
            jpeg = stream.ToArray();
        }

        if (jpeg.Length > this.ippOutputBufferLength)
        {
            // The old buffer is freed before a buffer exactly the JPEG's size replaces it.
            FreeImageBuffer(this.ippOutputBuffer);
            this.ippOutputBuffer = AllocCompressedImageDest(jpeg.Length);
            this.ippOutputBufferLength = jpeg.Length;
        }

        Marshal.Copy(jpeg, 0, (IntPtr)this.ippOutputBuffer, jpeg.Length);
        *compImage = this.ippOutputBuffer;
        GC.KeepAlive(obj: this);
        return jpeg.Length;
    }

    /// <summary>
    /// Writes the image as 24-bit BGR rows of dstStride bytes. Bayer mosaics take each pixel's
    /// colours from its 2x2 cell; deeper formats keep their high 8 bits.
    /// </summary>
    internal static unsafe void ToBgr24(byte* src, int width, int height, PixelFormatGenICam pixelFormat, byte* dst, int dstStride)
    {
        for (int y = 0; y < height; y++)
        {
            // Destination rows step by dstStride, while the source index i counts pixels across a
            // row of exactly width pixels.
            byte* d = dst + (long)y * dstStride;
            for (int x = 0; x < width; x++, d += 3)
            {
                long i = (long)y * width + x;
                switch (pixelFormat)
                {
                    case PixelFormatGenICam.RGB8Packed:
                        // Source order R, G, B is reversed into BGR.
                        d[0] = src[i * 3 + 2]; d[1] = src[i * 3 + 1]; d[2] = src[i * 3];
                        break;
                    case PixelFormatGenICam.RGB10V1Packed:
                        // Reads bytes 3, 2 and 1 of each 4-byte pixel as B, G and R, and skips
                        // byte 0.
                        d[0] = src[i * 4 + 3]; d[1] = src[i * 4 + 2]; d[2] = src[i * 4 + 1];
                        break;
                    case PixelFormatGenICam.BGR16:
                        // Takes the odd byte of each 2-byte channel, e.g. bytes 0x34 0x12 give
                        // 0x12.
                        d[0] = src[i * 6 + 1]; d[1] = src[i * 6 + 3]; d[2] = src[i * 6 + 5];
                        break;
                    case PixelFormatGenICam.Mono8:
                        d[0] = d[1] = d[2] = src[i];
                        break;
                    default:
                        // Any other format, Bayer included, is read as one byte per pixel and
                        // demosaiced.
                        Demosaic(src, width, height, pixelFormat, x, y, d);
                        break;
                }
            }
        }
    }

    private static unsafe void Demosaic(byte* src, int width, int height, PixelFormatGenICam pixelFormat, int x, int y, byte* bgr)
    {
        // (x0, y0) is the top-left of the pixel's 2×2 cell, held inside the image. Example: x = 3
        // gives x0 = 2.
        int x0 = Math.Min(x & ~1, width - 2), y0 = Math.Min(y & ~1, height - 2);
        if (x0 < 0 || y0 < 0)
        {
            // An image less than 2 pixels wide or high has no full cell, so the pixel is copied as
            // grey.
            bgr[0] = bgr[1] = bgr[2] = src[(long)y * width + x];
            return;
        }

        byte p00 = src[(long)y0 * width + x0], p01 = src[(long)y0 * width + x0 + 1];
        byte p10 = src[(long)(y0 + 1) * width + x0], p11 = src[(long)(y0 + 1) * width + x0 + 1];
        // Cell layouts: GR8 = G R / B G, RG8 = R G / G B, GB8 = G B / R G.
        (byte r, int g2, byte b) = pixelFormat switch
        {
            PixelFormatGenICam.BayerGR8 => (p01, p00 + p11, p10),
            PixelFormatGenICam.BayerRG8 => (p00, p01 + p10, p11),
            _ => (p10, p00 + p11, p01)
        };
        bgr[0] = b;
        // Green is summed as an int, so 200 + 180 = 380 halves to 190 without wrapping.
        bgr[1] = (byte)(g2 / 2);
        bgr[2] = r;
    }
}
