/*
 * Holds the settings and image pointers for writing a sequence of frames to an AVI file, along
 * with pointers to the graph filters that build it. Frames arrive as a native array of image
 * addresses, given either through PrepareImagPtrArray or through SetImagPtrArray, with an optional
 * array of per-image byte sizes. The static GetImagePtr turns a GCHandle back into the writer and
 * reports each frame's address and size through GetImagePtrAt. Every disposal path releases the
 * arrays through FreeImagPtrArray.
 */
namespace BioGenICam;

using System;
using System.Collections.Generic; //for List
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices; //for Marshal

public partial class AviFileWriter: IDisposable
{
    /// <summary>
    /// Native array of image addresses, one nint per image. FreeImagPtrArray frees it with
    /// FreeCoTaskMem only while rtCompressorType is none.
    /// </summary>
    private nint imagPtrArray;
    private nint localCompImagSizeArray;
    /// <summary>
    /// One int byte size per image; when zero, GetImagePtrAt computes each size with FrameSize
    /// instead.
    /// </summary>
    private nint compImagSizeArray;
    private int imagesCount;
    private int width;
    private int height;
    private int quality;
    private B264Parameters b624params;
    private float frameRate;
    private PixelFormatGenICam pixelFormat;
    private BayerCompressors rtCompressorType;
    private BayerCompressors bayerCompressor;
    private string compressorName;
    private bool flipVertically;
    private bool bgrPixel;
    private bool mjpegCompatible;
    /// <summary>
    /// CancelWriting sets this to true and Cancelled reports it.
    /// </summary>
    private bool cancelPending;
    private bool showError;
    private unsafe IGraphBuilder* pGraph;
    private unsafe ICaptureGraphBuilder2* pCGBuilder;
    private unsafe IBaseFilter* pBBaySrcFilter;
    private unsafe IBaseFilter* pBmisSrcFilter;
    private unsafe IBaseFilter* pBicxFilter;
    private unsafe IBaseFilter* pAVIMuxFilter;
    private unsafe IBaseFilter* pFileWriterFilter;
    private unsafe IFileSinkFilter* pIFileSinkFilter;

    public AviFileWriter(int width, int height)
    {
        // The HQ preset constructor also sets highLevelControlWithPreset to true, along with fixed
        // rate-control defaults.
        this.b624params = new B264Parameters(0, NvCodec.H264, EncoderPreset.HQ);
        this.width = width;
        this.height = height;
        this.Init();
    }

    /// <summary>
    /// Width and height stay 0 until the Width and Height properties are set.
    /// </summary>
    public AviFileWriter()
    {
        this.b624params = new B264Parameters(0, NvCodec.H264, EncoderPreset.HQ);
        this.Init();
    }

    private void DisposeManaged() => FreeImagPtrArray();

    private void DisposeUnmanaged() => FreeImagPtrArray();

    public void PrepareImagPtrArray(List<nint> bufferList)
    {
        this.PrepareImagPtrArray(bufferList, bufferList.Count);
        // Keeps the writer reachable until the counted overload has returned.
        GC.KeepAlive(obj: this);
    }

    /// <summary>
    /// Takes the caller's arrays as they are. A zero compImagSizeArray makes sizes come from
    /// FrameSize.
    /// </summary>
    public void SetImagPtrArray(nint compImagPtrArray, nint compImagSizeArray, int imagesCount)
    {
        this.imagPtrArray = compImagPtrArray;
        this.compImagSizeArray = compImagSizeArray;
        this.imagesCount = imagesCount;
    }

    public void FreeImagPtrArray()
    {
        // When a compressor type is set, the pointer array is not freed here.
        if (this.rtCompressorType == BayerCompressors.none && this.imagPtrArray != IntPtr.Zero)
        {
            Marshal.FreeCoTaskMem(this.imagPtrArray);
            // Each pointer is zeroed after it is freed, so a second call releases nothing twice.
            this.imagPtrArray = IntPtr.Zero;
        }

        if (this.localCompImagSizeArray != IntPtr.Zero)
        {
            Marshal.FreeCoTaskMem(this.localCompImagSizeArray);
            this.localCompImagSizeArray = IntPtr.Zero;
        }
    }

    /// <summary>
    /// Passes null as the second argument of the two-argument overload.
    /// </summary>
    public int WriteToAviFile(string fileName) => this.WriteToAviFile(fileName, null);

    /// <summary>
    /// Only sets the flag that Cancelled reads.
    /// </summary>
    public void CancelWriting() => this.cancelPending = true;

    public bool ShowError
    {
        get => this.showError;
        set => this.showError = value;
    }

    public int Width
    {
        get => this.width;
        set => this.width = value;
    }

    public int Height
    {
        get => this.height;
        set => this.height = value;
    }

    public PixelFormatGenICam PixelFormat
    {
        get => this.pixelFormat;
        set => this.pixelFormat = value;
    }

    public float FrameRate
    {
        get => this.frameRate;
        set => this.frameRate = value;
    }

    public BayerCompressors RTCompressorType
    {
        get => this.rtCompressorType;
        set => this.rtCompressorType = value;
    }

    public BayerCompressors BayerCompressor
    {
        get => this.bayerCompressor;
        set => this.bayerCompressor = value;
    }

    public string CompressorName
    {
        get => this.compressorName;
        set => this.compressorName = value;
    }

    public int Quality
    {
        get => this.quality;
        set => this.quality = value;
    }

    public bool FlipVertically
    {
        get => this.flipVertically;
        set => this.flipVertically = value;
    }

    public bool BgrPixel
    {
        get => this.bgrPixel;
        set => this.bgrPixel = value;
    }

    public bool MjpegCompatible
    {
        get => this.mjpegCompatible;
        set => this.mjpegCompatible = value;
    }

    public B264Parameters B264Params
    {
        get => this.b624params;
        set => this.b624params = value;
    }

    /// <summary>
    /// Returns the pending flag, so it is true once CancelWriting is called.
    /// </summary>
    public bool Cancelled => this.cancelPending;

    private unsafe void Init()
    {
        // Sets defaults: quality 75, no compressor, errors shown, no flip, RGB order. It leaves
        // width, height and frame rate untouched.
        this.Quality = 75;
        this.rtCompressorType = BayerCompressors.none;
        this.compImagSizeArray = IntPtr.Zero;
        this.localCompImagSizeArray = IntPtr.Zero;
        this.pBicxFilter = null;
        this.pBBaySrcFilter = null;
        this.flipVertically = false;
        this.bgrPixel = false;
        this.mjpegCompatible = false;
        this.showError = true;
    }

    /// <summary>
    /// Static entry point. obj carries the IntPtr of a GCHandle whose target must be an
    /// AviFileWriter, and that handle must still be allocated when the call runs.
    /// </summary>
    private static unsafe int GetImagePtr(int imageIdx, byte** imagePtr, long obj)
    {
        var gcHandle = GCHandle.FromIntPtr((IntPtr)obj);
        return ((AviFileWriter)gcHandle.Target).GetImagePtrAt(imageIdx, imagePtr);
    }

    /// <summary>
    /// Gives the image's address and returns its size in bytes.
    /// </summary>
    private unsafe int GetImagePtrAt(int imageIdx, byte** imagePtr)
    {
        *imagePtr = (byte*)((nint*)this.imagPtrArray)[imageIdx];
        // The image address is written first, so FrameSize can read the frame when no size array
        // was supplied.
        return this.compImagSizeArray != IntPtr.Zero ? ((int*)this.compImagSizeArray)[imageIdx] : this.FrameSize(*imagePtr);
    }

    /// <summary>
    /// Picks the filter builder for bayerCompressor; none and any unlisted value return 1 without
    /// adding a filter.
    /// </summary>
    private int AddBayerCompressorFilter()
        =>
            this.bayerCompressor switch
            {
                BayerCompressors.none => 1,
                BayerCompressors.Bic0 => this.AddBic0CompressorFilter(),
                BayerCompressors.Bic1 => this.AddBic1CompressorFilter(),
                BayerCompressors.Bic2 => this.AddBic2CompressorFilter(),
                BayerCompressors.Bic3 => this.AddBic3CompressorFilter(),
                BayerCompressors.B264 => this.AddB264CompressorFilter(),
                _ => 1
            };

    [HandleProcessCorruptedStateExceptions]
    protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
        if (disposing)
        {
            this.FreeImagPtrArray();
        }
        else
        {
            this.FreeImagPtrArray();
        }
    }

    public void Dispose()
    {
        // Frees the arrays, then suppresses finalization so they are not released again from the
        // finalizer.
        this.Dispose(disposing: true);
        GC.SuppressFinalize(obj: this);
        GC.KeepAlive(obj: this);
    }
}
