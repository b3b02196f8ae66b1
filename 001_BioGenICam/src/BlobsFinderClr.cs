/*
 * Wraps a native blob finder together with native grey and RGB24 buffers. ThresholdAuto first
 * builds the grey buffer from a camera image, then runs the bitmap overload only if that step
 * returned 0. FreeAllocations destroys and deletes the finder and deletes both buffers, zeroing
 * each pointer so repeated calls do nothing. Dispose and DisposeManaged both release through it.
 */
namespace BioGenICam;

using System;
using System.Drawing;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

public partial class BlobsFinderClr : IDisposable
{
    private unsafe BlobsFinder* blobsFinder;
    private unsafe byte* greyBuff;      //cleaned in Dispose
    private unsafe byte* rgb24Pixels;   //cleaned in Dispose
    private int imWidth;
    private int imHeight;
    private TimeSpan elapsed;

    public int ThresholdAuto(nint image, PixelFormatGenICam pixelFormat, Bitmap bm)
    {
        int rc = this.MakeGreyBuff(image, pixelFormat);
        // 0 means the grey buffer was built; any other code from MakeGreyBuff is returned
        // unchanged.
        if (rc == 0)
            rc = this.ThresholdAuto(bm);
        return rc;
    }

    private void DisposeManaged() => this.FreeAllocations();

    private unsafe void FreeAllocations()
    {
        BlobsFinder* blobsFinder_ = this.blobsFinder;
        if (blobsFinder_ != null)
        {
            // The finder is torn down before its memory is deleted.
            NativeMethods.DestroyBlobsFinder(blobsFinder_);
            NativeMethods.Delete((void*)blobsFinder_);
            this.blobsFinder = null;
        }

        byte* greyBuff_ = this.greyBuff;
        if (greyBuff_ != null)
        {
            NativeMethods.Delete((void*)greyBuff_);
            this.greyBuff = null;
        }

        byte* rgb24Pixels_ = this.rgb24Pixels;
        if (rgb24Pixels_ != null)
        {
            NativeMethods.Delete((void*)rgb24Pixels_);
            this.rgb24Pixels = null;
        }
    }

    /// <summary>
    /// Target stores blob positions scaled by 16, and CenterOfIntensity divides by this value. For
    /// example, x = 160 gives pixel 10.
    /// </summary>
    public static int BlobsMagnification => 16;

    public TimeSpan Elapsed => this.elapsed;

    [HandleProcessCorruptedStateExceptions]
    protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
        if (disposing)
        {
            this.FreeAllocations();
        }
        else
        {
            this.FreeAllocations();
        }
    }

    public void Dispose()
    {
        this.Dispose(disposing: true);
        GC.SuppressFinalize(obj: this);
        GC.KeepAlive(obj: this);
    }
}
