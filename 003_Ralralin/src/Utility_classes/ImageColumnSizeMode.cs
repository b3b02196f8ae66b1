/*
 * Image fit modes; OriginalSize aliases Normal, which is 0.
 */
namespace Ralralin.Utility_classes
{
    public enum ImageColumnSizeMode { Normal, CenterImage, StrechImage, Zoom, OriginalSize = Normal }
}
