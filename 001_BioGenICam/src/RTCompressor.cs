namespace BioGenICam;

using System;
using System.Runtime.InteropServices;

/// <summary>
/// Base of the real-time compressors: one compressor for one image size and pixel format.
/// CompressImage returns the compressed size and points comp at the compressor's own buffer,
/// which stays valid until the next call.
/// </summary>
public abstract class RTCompressor : IDisposable
{
    protected int width;
    protected int height;
    protected PixelFormatGenICam pixelFormat;
    protected BayerCompressors bayerCompressor;
    private bool disposed;

    protected RTCompressor(int width, int height, PixelFormatGenICam pixelFormat)
    {
        this.width = width;
        this.height = height;
        this.pixelFormat = pixelFormat;
        this.bayerCompressor = BayerCompressors.none;
    }

    ~RTCompressor()
    {
        this.Dispose(false);
    }

    public int Width => this.width;

    public int Height => this.height;

    public PixelFormatGenICam PixelFormat => this.pixelFormat;

    public BayerCompressors BayerCompressor => this.bayerCompressor;

    /// <summary>
    /// Bytes of one pixel in the camera's format.
    /// </summary>
    public static int BytesPerPixel(PixelFormatGenICam pixelFormat)
        => pixelFormat switch
        {
            PixelFormatGenICam.RGB8Packed => 3,
            PixelFormatGenICam.RGB10V1Packed => 4,
            PixelFormatGenICam.BGR16 => 6,
            _ => 1
        };

    public abstract void Clean();

    public virtual unsafe int CompressImage(byte* srcImage, byte** compImage) => 0;

    protected unsafe byte* AllocCompressedImageDest(int size) => (byte*)Marshal.AllocHGlobal(size);

    protected unsafe void FreeImageBuffer(byte* buffer)
    {
        if (buffer != null)
            Marshal.FreeHGlobal((IntPtr)buffer);
    }

    protected virtual void Dispose(bool disposing)
    {
        if (!this.disposed)
        {
            this.disposed = true;
            this.Clean();
        }
    }

    public void Dispose()
    {
        this.Dispose(true);
        GC.SuppressFinalize(this);
    }
}
