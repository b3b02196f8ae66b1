/*
 * Export formats for time event images, numbered from 1, with GIF following AnimatedGif as 3.
 */
namespace Ralralin.DocClasses.TimeEventClasses
{
    public enum ExportTEImagesFormat
    {
        Jpeg = 1,
        AnimatedGif = 2,
        GIF,
        JPEG,
        PNG,
        TIFF,
        PDF,
    }
}
