namespace BioGenICam;

using System;

/// <summary>
/// Names of the Bayer compressors, as the compressor lists show them.
/// </summary>
public static class Compressor
{
    public static string GetCompressorName(BayerCompressors type) => type.ToString();

    /// <summary>
    /// The Bayer compressor of that name; None for any other name (a standard compressor).
    /// </summary>
    public static BayerCompressors GetBayerCompressorType(string name)
    {
        if (name != null && Enum.IsDefined(typeof(BayerCompressors), name))
        {
            var type = (BayerCompressors)Enum.Parse(typeof(BayerCompressors), name);
            if (type >= BayerCompressors.Bic0 && type <= BayerCompressors.B264)
                return type;
        }
        return BayerCompressors.None;
    }
}
