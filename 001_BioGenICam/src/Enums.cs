namespace BioGenICam;

/// <summary>
/// Bayer image compressors. none (the default) means no Bayer compressor (a standard compressor, or raw images);
/// None is the answer for a compressor name that is not a Bayer one; Unknown is never offered.
/// </summary>
public enum BayerCompressors
{
    none,
    Bic0,
    Bic1,
    Bic2,
    Bic3,
    B264,
    None,
    NoCompressor2,
    Unknown
}

/// <summary>
/// Camera pixel formats. The order matters: RTCompressorBic0 tests ranges of it.
/// </summary>
public enum PixelFormatGenICam
{
    Mono8,
    BayerGR8,
    BayerRG8,
    BayerGB8,
    RGB8Packed,
    RGB10V1Packed,
    BGR16
}

/// <summary>
/// Bayer to BGR conversion codes, named from the second row's first two pixels.
/// </summary>
public enum CV_Bayer
{
    RG2BGR,
    GB2BGR,
    BG2BGR,
    GR2BGR
}

/// <summary>
/// One colour plane of an image as the compressors walk it: first byte, step between two pixels
/// of the plane, and the plane's size.
/// </summary>
public struct Component
{
    public int offset;
    public int step;
    public int width;
    public int height;
}

/// <summary>
/// Gives the real-time compressor of the camera numbered videoNum (from 1) and its quality.
/// </summary>
public delegate BayerCompressors CompressorTypeProviderDlg(int videoNum, out int quality);

/// <summary>
/// Gives the name of the final compressor of the camera numbered videoNum (from 1) and its quality.
/// </summary>
public delegate string CompressorNameProviderDlg(int videoNum, out int quality);

/// <summary>
/// Gives the temporary AVI file name of the camera numbered videoNum (from 1).
/// </summary>
public delegate string TemporaryAviFileNameProviderDlg(int videoNum);
