/*
 * Pixel sizes in bits per pixel; Unkown is 0, so default(PixelSizeBpp) means unknown.
 */
namespace Ralralin
{
    public enum PixelSizeBpp
    {
        Unkown,
        Bpp8,
        Bpp10,
        Bpp12,
        Bpp16,
        Bpp24,
        Bpp32
    }
}
