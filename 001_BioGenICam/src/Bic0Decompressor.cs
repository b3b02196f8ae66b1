namespace BioGenICam;

public class Bic0Decompressor : BicxDecompressor
{
    private unsafe byte* nativeImage = null;
    private int interleaved = 0;

    public override unsafe void Clean()
    {
        // Nulling the field after Delete makes repeated Clean calls harmless.
        byte* nativeImage_ = this.nativeImage;
        if (nativeImage_ != null)
        {
            NativeMethods.Delete((void*)nativeImage_);
            nativeImage = null;
        }
    }
}
