namespace BioGenICam;

using System.Collections.Generic;

/// <summary>
/// The video compressors the system offers: DirectShow's own category, then the Video for
/// Windows (ICM) codecs.
/// </summary>
public partial class Utilities
{
    private const int VFW_E_NOT_FOUND = unchecked((int)0x80040216);

    public static List<string> GetStdVideoCompressors()
        => new List<string>(SystemDeviceEnum.GetFriendlyNames(SystemDeviceEnum.VideoCompressorCategory));

    public static List<string> GetVfwVideoCompressors()
        => new List<string>(SystemDeviceEnum.GetFriendlyNames(SystemDeviceEnum.IcmCompressorCategory));

    public static unsafe int GetStdVideoCompressor(string compressorName, IBaseFilter** compressor)
        => GetCompressor(SystemDeviceEnum.VideoCompressorCategory, compressorName, compressor);

    public static unsafe int GetVfwVideoCompressor(string compressorName, IBaseFilter** compressor)
        => GetCompressor(SystemDeviceEnum.IcmCompressorCategory, compressorName, compressor);

    private static unsafe int GetCompressor(string category, string compressorName, IBaseFilter** compressor)
    {
        *compressor = compressorName == null ? null : SystemDeviceEnum.CreateFilter(category, compressorName);
        return *compressor == null ? VFW_E_NOT_FOUND : 0;
    }
}
