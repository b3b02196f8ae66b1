/*
 * Reverses RTCompressorBic0's coding. It reads the 16-byte header, then for each block of 16
 * samples it reads a 4-bit width followed by that many bits per sample. Each sample is rebuilt as
 * its residual plus the prediction from bytes already decoded, so samples must be decoded in
 * order. dstImage must hold width × bytes-per-pixel × height bytes.
 */
namespace BioGenICam;

public class Bic0Decompressor : BicxDecompressor
{
    private unsafe byte* nativeImage = null;
    private int interleaved = 0;

    /// <summary>
    /// Decodes an image coded by RTCompressorBic0 (its header gives the size and pixel format)
    /// into dstImage, byte for byte the image that was compressed.
    /// </summary>
    public override unsafe bool Decompress(byte* srcImage, byte* dstImage)
    {
        // srcImage must start with the header: width, height, pixel format and coded length.
        int* header = (int*)srcImage;
        int width = header[0];
        int height = header[1];
        var pixelFormat = (PixelFormatGenICam)header[2];
        if (width <= 0 || height <= 0 || !System.Enum.IsDefined(typeof(PixelFormatGenICam), pixelFormat))
            return false;

        // Every pixel format counts as interleaved for the compressor (see RTCompressorBic0.Init).
        this.interleaved = 1;
        int rowBytes = width * RTCompressor.BytesPerPixel(pixelFormat);
        long count = (long)rowBytes * height;
        int step = RTCompressorBic0.SampleStep(pixelFormat, this.interleaved != 0);
        int rowsUp = RTCompressorBic0.RowsUp(pixelFormat, this.interleaved != 0);
        byte* inp = srcImage + RTCompressorBic0.HeaderSize;
        // header[3] counts only the coded bytes after the header. The refill loops never read
        // beyond this bound.
        byte* end = inp + header[3];
        ulong bits = 0;
        int nbits = 0;
        for (long start = 0; start < count; start += RTCompressorBic0.BlockSize)
        {
            int n = (int)System.Math.Min(RTCompressorBic0.BlockSize, count - start);
            // Fill, then read the block's bit count and its samples.
            while (nbits < 4 && inp < end)
            {
                bits |= (ulong)*inp++ << nbits;
                nbits += 8;
            }
            int nb = (int)(bits & 0xF);
            bits >>= 4;
            nbits -= 4;
            // The coder never writes more than 8 bits per sample, because zig-zag values are at
            // most 255. A 4-bit field can hold up to 15, so larger widths mark corrupt data.
            if (nb > 8)
                return false;
            for (int k = 0; k < n; k++)
            {
                while (nbits < nb && inp < end)
                {
                    bits |= (ulong)*inp++ << nbits;
                    nbits += 8;
                }
                // The data ran out before the sample was complete.
                if (nbits < nb)
                    return false;
                int u = (int)(bits & ((1UL << nb) - 1));
                bits >>= nb;
                nbits -= nb;
                long i = start + k;
                // Example: u = 3 unzigzags to 254 (−2); with a prediction of 100, the byte is (254
                // + 100) & 255 = 98.
                dstImage[i] = (byte)(RTCompressorBic0.UnZigZag(u) + RTCompressorBic0.Predict(dstImage, i, rowBytes, step, rowsUp));
            }
        }

        return true;
    }

    public override unsafe void Clean()
    {
        byte* nativeImage_ = this.nativeImage;
        if (nativeImage_ != null)
        {
            NativeMethods.Delete((void*)nativeImage_);
            nativeImage = null;
        }
    }
}
