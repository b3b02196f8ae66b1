/*
 * Constants and enums for analog acquisition cover the sample data format, the lines of one force
 * plate kind, plate type codes, a channel flag, channel and axis indices, and sensor type codes.
 * The holder structs have only const members, so an instance of one carries no data and the values
 * are read through the type name.
 */
namespace Ralralin.DocClasses.AD_Classes
{
    public enum ADDataFormat
    {
        Short,
        Float,
    }

    public enum KistlerAA_Line
    {
        Operate,
        FxyLSB,
        FxyMSB,
        FzLSB,
        FzMSB,
        ioCount,
    }

    /// <summary>
    /// Values are explicit and not consecutive (1, 2, 8), so casting a stored integer that is none
    /// of these gives an unnamed enum value rather than an error.
    /// </summary>
    public enum StdForcePlateTypes
    {
        GxM = 1,
        GxSxM = 2,
        SfptStd8 = 8,
    }

    public struct kADFlags
    {
        /// <summary>
        /// A bit flag, tested with a bitwise AND such as (flags &amp; ChannelSelected) != 0 so that
        /// other bits in the same word stay untouched.
        /// </summary>
        public const uint ChannelSelected = 1u;
    }

    public struct kChannelFPKAA
    {
        /// <summary>
        /// Indices 0 to 7, one for each of the eight channels of this plate kind.
        /// </summary>
        public const short Fx12 = 0;
        public const short Fx34 = 1;
        public const short Fy14 = 2;
        public const short Fy23 = 3;
        public const short Fz1 = 4;
        public const short Fz2 = 5;
        public const short Fz3 = 6;
        public const short Fz4 = 7;
    }

    public struct kFP
    {
        /// <summary>
        /// Axis indices and quantity indices both use 0 to 2, so an index alone does not tell which
        /// of the two sets it comes from.
        /// </summary>
        public const int axeX = 0;
        public const int axeY = 1;
        public const int axeZ = 2;
        public const int force = 0;
        public const int moment = 1;
        public const int cof = 2;
    }

    public struct kFPType
    {
        public const int kGENERIC_FP = 0;
        public const int kLOGABEX = 1;
        public const int kAMTI = 2;
        public const int kKISTLER = 3;
        public const int kKISTLERAA = 4;
        public const int kStandardFP = 5;
    }

    public struct kSensorType
    {
        public const int Voltage = 0;
        public const int ForcePlate = 1;
        public const int EMG = 2;
        public const int GONIO = 3;
    }
}
