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
    private int CLidx;
    private int CompImagIdx;
    private int NbBitsChoices;

    public RTCompressorBic0(int width, int height, PixelFormatGenICam pixelFormat) : base(width, height, pixelFormat)
    {
        try
        {
            this.bayerCompressor = BayerCompressors.Bic0;
            this.Init();
        }
        catch (Exception)
        {
            // Releases what the base class allocated before rethrowing, since a failed constructor
            // is never disposed.
            base.Dispose(true);
            throw;
        }
    }

    public override unsafe void Clean()
    {
        byte* DIFF_ = this.DIFF;
        if (DIFF_ != null)
        {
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
        // Rounds the width down to a multiple of 16, adds 32 bytes of slack, then multiplies by
        // the height. For 1000×10: (992+32)*10 = 10240 bytes.
        ulong count = (ulong)((((this.width & -16) + 32) * this.height));
        this.DIFF = (byte*)NativeMethods.New(count);
        this.SDIFF = (byte*)NativeMethods.New(count);

        int width = this.width;
        this.imHalfWidth = width >> 1;
        this.imWidthx2 = width << 1;
        // These pixel-format ranges depend on the enum's declared order; reordering the enum
        // changes which formats count as interleaved.
        this.interleavedPixels = this.pixelFormat switch
        {
            >= PixelFormatGenICam.Mono8 and <= PixelFormatGenICam.RGB8Packed    => true,
            >= PixelFormatGenICam.RGB10V1Packed and <= PixelFormatGenICam.BGR16 => true,
            _                                                                   => false
        };

        // Row budget is the width plus about one extra bit per pixel. For 1000 wide: 1004/8+1000 =
        // 1125 bytes.
        int rowLen = (width + 4) / 8 + width;
        int BITLength = this.height * rowLen;
        this.compressedImage = (byte*)NativeMethods.New((ulong)BITLength);
        GC.KeepAlive(obj: this);
    }
}
