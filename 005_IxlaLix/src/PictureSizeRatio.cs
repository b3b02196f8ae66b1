/*
 * Lists six picture size ratios in order, from full at 0 through r1over32 at 5.
 */
namespace IxlaLix
{
    public enum PictureSizeRatio
    {
        full = 0,
        r1over2 = 1,
        r1over4 = 2,
        r1over8 = 3,
        r1over16 = 4,
        r1over32 = 5,
    }
}
