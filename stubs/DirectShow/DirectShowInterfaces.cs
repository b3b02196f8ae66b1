// Stands in for the DirectShow COM interfaces (strmif.h) that the AVI code holds as native
// pointers, and for the host's system device enumerator. The stand-in host builds no graph (the
// interfaces carry no members) and lists no device or compressor.
public struct IGraphBuilder { }

public struct ICaptureGraphBuilder2 { }

public struct IBaseFilter { }

public struct IFileSinkFilter { }

/// <summary>
/// The system device enumerator of the DirectShow host: filters by category. The stand-in host
/// has no device and no compressor in any category.
/// </summary>
public static unsafe class SystemDeviceEnum
{
    public const string VideoCompressorCategory = "VideoCompressorCategory";
    public const string IcmCompressorCategory = "ICMCompressorCategory";

    public static string[] GetFriendlyNames(string category) => new string[0];

    /// <summary>
    /// The filter of that name in the category, or null.
    /// </summary>
    public static IBaseFilter* CreateFilter(string category, string friendlyName) => null;
}
