/*
 * Lossless compressor. Each byte is predicted from earlier bytes of the same image, and the
 * residual (mod 256) is zig-zag mapped. Blocks of 16 residuals are packed after a 16-byte header,
 * each block with its own 4-bit width. Init allocates scratch buffers and a starting output
 * buffer, and CompressImage grows the output only when the worst case would not fit. The returned
 * pointer is the compressor's own buffer, overwritten by the next call. Bic0Decompressor shares
 * Predict, ZigZag, UnZigZag, SampleStep, RowsUp, HeaderSize and BlockSize, so any change to them
 * changes the stored format.
 */
namespace BioGenICam;

using System;

public class RTCompressorBic0 : RTCompressor
{
    private unsafe byte* srcImage = null;
    private bool interleavedPixels;
    private int imHalfWidth;
    private int imWidthx2;
    private Component comp;
    private unsafe byte* DIFF = null;
    private unsafe byte* SDIFF = null;
    private unsafe byte* compressedImage = null;
    private unsafe byte* CL = null;
    /// <summary>
    /// Number of blocks coded by the last CompressImage call.
    /// </summary>
    private int CLidx;
    /// <summary>
    /// Bytes written after the header; it becomes header[3].
    /// </summary>
    private int CompImagIdx;
    private int NbBitsChoices;
    /// <summary>
    /// Current size of compressedImage, checked before every compression.
    /// </summary>
    private int compressedCapacity;

    /// <summary>
    /// Bytes before the coded samples: width, height, pixel format and coded length, 4 bytes each.
    /// </summary>
    internal const int HeaderSize = 16;

    /// <summary>
    /// Samples coded together with one bit count.
    /// </summary>
    internal const int BlockSize = 16;

    public RTCompressorBic0(int width, int height, PixelFormatGenICam pixelFormat) : base(width, height, pixelFormat)
    {
        try
        {
            this.bayerCompressor = BayerCompressors.Bic0;
            this.Init();
        }
        catch (Exception)
        {
            // Releases what the base already holds, then rethrows the Init failure.
            base.Dispose(true);
            throw;
        }
    }

    public override unsafe void Clean()
    {
        byte* DIFF_ = this.DIFF;
        if (DIFF_ != null)
        {
            // Each buffer is freed and its pointer zeroed, so calling Clean again is harmless.
            NativeMethods.Delete(DIFF_);
            this.DIFF = null;
        }

        byte* SDIFF_ = this.SDIFF;
        if (SDIFF_ != null)
        {
            NativeMethods.Delete(SDIFF_);
            this.SDIFF = null;
        }

        byte* compressedImage_ = this.compressedImage;
        if (compressedImage_ != null)
        {
            NativeMethods.Delete(compressedImage_);
            this.compressedImage = null;
        }
    }

    private unsafe void Init()
    {
        // Rows rounded down to a multiple of 16 plus 32 bytes. Example: width 100 gives (96 + 32)
        // × height bytes.
        ulong count = (ulong)((((this.width & -16) + 32) * this.height));
        this.DIFF = (byte*)NativeMethods.New(count);
        this.SDIFF = (byte*)NativeMethods.New(count);

        int width = this.width;
        this.imHalfWidth = width >> 1;
        this.imWidthx2 = width << 1;
        // Decides SampleStep and RowsUp, and so which earlier byte predicts each sample.
        this.interleavedPixels = this.pixelFormat switch
        {
            >= PixelFormatGenICam.Mono8 and <= PixelFormatGenICam.RGB8Packed    => true,
            >= PixelFormatGenICam.RGB10V1Packed and <= PixelFormatGenICam.BGR16 => true,
            _                                                                   => false
        };

        // Starting output size per row. Width 100 gives 13 + 100 = 113 bytes; CompressImage
        // enlarges the buffer when its worst case exceeds this.
        int rowLen = (width + 4) / 8 + width;
        int BITLength = this.height * rowLen;
        this.compressedImage = (byte*)NativeMethods.New((ulong)BITLength);
        this.compressedCapacity = BITLength;
        this.NbBitsChoices = 9;
        GC.KeepAlive(obj: this);
    }

    /// <summary>
    /// Lossless: each sample is predicted by the previous sample of the same colour on its row
    /// (or by the one above it, at the row's start); the residuals, zig-zag mapped, are coded by
    /// blocks of 16 with the bit count of the block's largest (4 bits, then 16 x count bits).
    /// Returns the compressed size; compImage points to the compressor's buffer.
    /// </summary>
    public override unsafe int CompressImage(byte* srcImage, byte** compImage)
    {
        this.srcImage = srcImage;
        int rowBytes = this.width * BytesPerPixel(this.pixelFormat);
        long count = (long)rowBytes * this.height;
        // Worst case: up to 8 bits per sample, 4 bits per block rounded up to bytes, 8 bytes of
        // slack, plus the header. Example: 1,000,000 sample bytes need 16 + 1,000,000 + 31,250 + 8
        // = 1,031,274.
        long need = HeaderSize + count + (count / BlockSize + 1) / 2 + 8;
        if (need > this.compressedCapacity)
        {
            // The buffer only grows; the old contents are dropped, which is fine because each call
            // rewrites everything.
            NativeMethods.Delete(this.compressedImage);
            this.compressedImage = (byte*)NativeMethods.New((ulong)need);
            this.compressedCapacity = (int)need;
        }

        int step = SampleStep(this.pixelFormat, this.interleavedPixels);
        int rowsUp = RowsUp(this.pixelFormat, this.interleavedPixels);
        byte* outp = this.compressedImage + HeaderSize;
        ulong bits = 0;
        int nbits = 0;
        this.CompImagIdx = 0;
        byte* block = stackalloc byte[BlockSize];
        this.CLidx = 0;
        for (long start = 0; start < count; start += BlockSize)
        {
            int n = (int)Math.Min(BlockSize, count - start);
            int max = 0;
            for (int k = 0; k < n; k++)
            {
                long i = start + k;
                // The byte cast makes the residual wrap mod 256. Example: source 98 with
                // prediction 100 gives 254, which zig-zags to 3.
                int u = ZigZag((byte)(srcImage[i] - Predict(srcImage, i, rowBytes, step, rowsUp)));
                block[k] = (byte)u;
                if (u > max)
                    max = u;
            }

            int nb = 0;
            // nb is the bit length of the block's largest code: max 3 gives 2, max 255 gives 8. A
            // block of all zeros gives 0 and costs only its 4-bit width.
            while ((max >> nb) != 0)
                nb++;
            // Bits are packed least significant first into a 64-bit accumulator.
            bits |= (ulong)nb << nbits;
            nbits += 4;
            for (int k = 0; k < n; k++)
            {
                bits |= (ulong)block[k] << nbits;
                nbits += nb;
                // Flushing whole bytes after each sample keeps fewer than 8 bits pending, so the
                // accumulator never overflows.
                while (nbits >= 8)
                {
                    outp[this.CompImagIdx++] = (byte)bits;
                    bits >>= 8;
                    nbits -= 8;
                }
            }

            while (nbits >= 8)
            {
                outp[this.CompImagIdx++] = (byte)bits;
                bits >>= 8;
                nbits -= 8;
            }
            this.CLidx++;
        }

        // The last partial byte is zero-padded; the decoder stops after the expected number of
        // samples.
        if (nbits > 0)
            outp[this.CompImagIdx++] = (byte)bits;

        int* header = (int*)this.compressedImage;
        header[0] = this.width;
        header[1] = this.height;
        header[2] = (int)this.pixelFormat;
        header[3] = this.CompImagIdx;
        *compImage = this.compressedImage;
        GC.KeepAlive(obj: this);
        // The size covers the header plus the coded bytes.
        return HeaderSize + this.CompImagIdx;
    }

    /// <summary>
    /// Distance in bytes between two samples of the same colour on a row.
    /// </summary>
    internal static int SampleStep(PixelFormatGenICam pixelFormat, bool interleaved)
        => interleaved ? Math.Max(2, BytesPerPixel(pixelFormat)) : BytesPerPixel(pixelFormat);

    /// <summary>
    /// Rows between two samples of the same colour in a column: two for a Bayer mosaic.
    /// </summary>
    internal static int RowsUp(PixelFormatGenICam pixelFormat, bool interleaved)
        => interleaved && pixelFormat >= PixelFormatGenICam.BayerGR8 && pixelFormat <= PixelFormatGenICam.BayerGB8 ? 2 : 1;

    /// <summary>
    /// Uses the previous same-colour sample on the row; failing that, the same column rowsUp rows
    /// higher; failing that, the row above; and 0 for the very first sample. Example with rowBytes
    /// 8, step 2, rowsUp 2: i = 5 uses 3, i = 17 uses 1, i = 9 uses 1, i = 0 uses 0.
    /// </summary>
    internal static unsafe byte Predict(byte* image, long i, int rowBytes, int step, int rowsUp)
    {
        long x = i % rowBytes;
        if (x >= step)
            return image[i - step];
        long row = i / rowBytes;
        if (row >= rowsUp)
            return image[i - (long)rowsUp * rowBytes];
        return row >= 1 ? image[i - rowBytes] : (byte)0;
    }

    /// <summary>
    /// Treats the residual as signed so small magnitudes get small codes: 0→0, 1→2, 255 (−1)→1,
    /// 128→255. The mapping is one-to-one on 0–255.
    /// </summary>
    internal static int ZigZag(byte residual) => residual < 128 ? residual * 2 : (256 - residual) * 2 - 1;

    internal static byte UnZigZag(int u) => (byte)((u & 1) == 0 ? u >> 1 : 256 - ((u + 1) >> 1));
}
