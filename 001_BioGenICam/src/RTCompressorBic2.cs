namespace BioGenICam;

using System;
using System.Runtime.InteropServices; //for Marshal

public class RTCompressorBic2 : RTCompressor
{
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

        // The compressed output buffer is released through the base helper that allocated it.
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
        this.ippOutputBuffer = AllocCompressedImageDest(count);
        // RGB8Packed input needs no conversion buffer, so rgbBuffIntPtr stays zero for it; Clean
        // checks for zero.
        if (this.pixelFormat != PixelFormatGenICam.RGB8Packed)
        {
            nint rgbBuff = Marshal.AllocHGlobal((this.height * this.width) * 3);
            this.rgbBuffIntPtr = rgbBuff;
        }

        this.quality = 75;
        // YUV 4:2:2 takes 2 bytes per pixel.
        nint yuv422Buff = Marshal.AllocHGlobal((this.height * this.width) * 2);
        this.yuv422IntPtr = yuv422Buff;
        GC.KeepAlive(obj: this);
    }
}
