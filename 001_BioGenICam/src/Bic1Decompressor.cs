/*
 * Decompress returns false without reading either buffer, and Clean has nothing to release.
 */
namespace BioGenICam;

public class Bic1Decompressor : BicxDecompressor
{
    public override unsafe bool Decompress(byte* srcImage, byte* dstImage) => false;

    public override void Clean()
    {
    }
}
