namespace BioGenICam;

public class Bic2Decompressor : BicxDecompressor
{
    private int quality;

    /// <summary>
    /// Quality defaults to 75, matching the writer and the compressors.
    /// </summary>
    private void Init() => quality = 75;

    /// <summary>
    /// Holds no native buffers, so there is nothing to free.
    /// </summary>
    public override void Clean()
    {
    }
}
