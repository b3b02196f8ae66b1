namespace BioGenICam;

/// <summary>
/// Base of the decompressors of the Bicx streams: Decompress reads one compressed image at
/// srcImage and writes the image at dstImage.
/// </summary>
public abstract class BicxDecompressor
{
    public abstract void Clean();

    public abstract unsafe bool Decompress(byte* srcImage, byte* dstImage);
}
