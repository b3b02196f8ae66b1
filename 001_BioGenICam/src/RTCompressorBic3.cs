/*
 * The constructor checks NativeMethods.chklen(0) and fails construction when it returns false.
 * Init allocates a width × height-byte output buffer and sets quality to 75, and Clean frees that
 * buffer.
 */
namespace BioGenICam;

using System;

public class RTCompressorBic3 : RTCompressor
{
    private int nppOutputBufferLength;
    private unsafe byte* nppOutputBuffer;
    private int quality;

    public RTCompressorBic3(int width, int height, PixelFormatGenICam pixelFormat) : base(width, height, pixelFormat)
    {
        try
        {
            this.bayerCompressor = BayerCompressors.Bic2;
            if (!NativeMethods.chklen(0))
            {
                string error = "Bic3 encoder is not usable on this computer! Change your software settings.";
                // Caught by the handler below, which disposes the base before the exception
                // reaches the caller.
                throw new Exception(error);
            }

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
        FreeImageBuffer(this.nppOutputBuffer);
        GC.KeepAlive(obj: this);
    }

    public int Quality
    {
        get => this.quality;
        set => this.quality = value;
    }

    private unsafe void Init()
    {
        int width = this.width;
        int height = this.height;
        int count = height * width;
        this.nppOutputBufferLength = count;
        // Sized at one byte per pixel, e.g. 307,200 bytes at 640×480.
        this.nppOutputBuffer = AllocCompressedImageDest(count);
        this.quality = 75;
    }
}
