/*
 * Reports itself as Bic1, but CompressImage returns 0 without setting compImage, and Clean has
 * nothing to free.
 */
namespace BioGenICam;

using System;

public class RTCompressorBic1 : RTCompressor
{
    public RTCompressorBic1(int width, int height, PixelFormatGenICam pixelFormat) : base(width, height, pixelFormat)
    {
        try
        {
            this.bayerCompressor = BayerCompressors.Bic1;
        }
        catch (Exception)
        {
            // On failure, the base is disposed before the exception is passed on.
            base.Dispose(true);
            throw;
        }
    }

    public override void Clean()
    {
    }

    public override unsafe int CompressImage(byte* srcImage, byte** compImage) => 0;
}
