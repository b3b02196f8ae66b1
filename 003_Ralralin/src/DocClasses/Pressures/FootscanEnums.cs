/*
 * Types for pressure plate data: processing states and change flags, plate kinds and lengths, step
 * sides, and a 32-bit pixel stored blue first.
 */
namespace Ralralin.DocClasses.Pressures
{
    public enum FootscanReasons
    {
        /// <summary>
        /// The four states take 0 to 3, which is below the flag bits 0x10 to 0x80, so one value can
        /// combine a state with flags, e.g. ready | mEvents = 2 | 0x20 = 0x22.
        /// </summary>
        loading,
        processing,
        ready,
        newImageCalculated,
        // what changed, as flags over the states above
        mVisibility = 0x10,
        mEvents = 0x20,
        mEventsVisibility = 0x40,
        mEventsLayout = 0x80,
    }

    public enum FootscanType
    {
        RSScanPlate,
    }

    public enum PlateLength
    {
        unknown,
        halfMeter,
        oneMeter,
        twoMeter,
    }

    public enum StepKind
    {
        Global,
        Left,
        Right,
    }

    public enum TimeEventsStepTypes
    {
        leftStart,
        leftEnd,
        rightStart,
        rightEnd,
    }

    public struct rgb32Pixel
    {
        /// <summary>
        /// Field order fixes the byte order in memory as blue, green, red, alpha under the default
        /// sequential struct layout.
        /// </summary>
        public byte blue;
        public byte green;
        public byte red;
        public byte alpha;
    }
}
