/*
 * Camera pixel formats with explicit, non-contiguous int values, so only the listed numbers name a
 * format.
 */
namespace Ralralin
{
    public enum GenICameraColorMode  : int
    {
        BGRA8Packed = 0,
        BGR8Packed = 1,
        BGR565Packed = 2,
        BGR5Packed = 3,
        Mono8 = 6,
        SensorRaw8 = 11,
        UYVYPacked = 12,
        UYVYMonoPacked = 13,
        UYVYBayerPacked = 14,
        CBYCRYPacked = 23,
        BGRY8Packed = 24,
        BGR10Packed = 25,
        Mono12 = 26,
        SensorRaw12 = 27,
        Mono16 = 28,
        SensorRaw16 = 29,
        BGR12Unpacked = 30,
        BGRA12Unpacked = 31,
        Jpeg = 32,
        SensorRaw10 = 33,
        Mono10 = 34,
        BGR10Unpacked = 35,
        /// <summary>
        /// Each RGB format here is its BGR counterpart plus 128, e.g. BGR8Packed 1 and RGB8Packed
        /// 129, or BGR10Unpacked 35 and RGB10Unpacked 163.
        /// </summary>
        RGBA8Packed = 128,
        RGB8Packed = 129,
        RGBY8Packed = 152,
        RGB10Packed = 153,
        RGB12Unpacked = 158,
        RGBA12Unpacked = 159,
        RGB10Unpacked = 163,
        RGB8Planar = 8321,
        /// <summary>
        /// 16384 is a single bit above every format value listed.
        /// </summary>
        PreferPackedSourceFormat = 16384
    }
}
