/*
 * Gathers byte and ushort constants for talking to a base station and its nodes: command codes in
 * StationCommands and NodeCommands, EEPROM addresses in StationEEPROM_Maps and NodeEEPROM_Maps,
 * plus channel type and sampling rate ids. The using static directives let code in this file name
 * these constants unqualified. A name declared in two imported structs, such as ReadEEPROM,
 * WriteEEPROM, FWVersion, ModelNumber or SerialID, is ambiguous and still needs its struct name.
 * Constants in a struct are static, so reading them needs no instance.
 */
using Ralralin.DocClasses.Variable_Classes;
using Ralralin.Utility_classes;
using Ralralin.WirelessSensor;
using System.Windows.Forms;
using static Ralralin.Document_Forms.Microstrain.NodeCommands;
using static Ralralin.Document_Forms.Microstrain.NodeEEPROM_Maps;
using static Ralralin.Document_Forms.Microstrain.StationCommands;
using static Ralralin.Document_Forms.Microstrain.StationEEPROM_Maps;



namespace Ralralin.Document_Forms.Microstrain
{
    /// <summary>
    /// Unknown is 0 and the default value; Bits is 8.
    /// </summary>
    public enum ChannelTypes
    {
        Unknown,
        Accelerometer,
        Temperature,
        Tilt,
        GyroX,
        GyroY,
        AccelerationX,
        AccelerationY,
        /// <summary>
        /// First of the unit kinds named by MicrostrainChannel.ChannelTypeName; keep it last.
        /// </summary>
        Bits
    }

    /// <summary>
    /// Sampling rate ids a channel's unitId is compared with.
    /// </summary>
    public enum ADDataSamplingRate
    {
        /// <summary>
        /// MEDIUM_RATE is the only member, so a default value of 0 has no name.
        /// </summary>
        MEDIUM_RATE = 1
    }

    public struct StationCommands
    {
        public const byte Ping = 0x01;
        public const byte ReadEEPROM_2400 = 0x72;
        public const byte WriteEEPROM_2400 = 0x77;
        public const byte ReadEEPROM = 0x73;
        public const byte WriteEEPROM = 0x78;
        public const byte EnableBeacon = 0xBE;
        public const byte EnableBeacon2 = 0xAC;
        public const byte DisableBeacon = 0xBE;
        public const byte DisableBeacon2 = 0xAC;
        public const byte ErrorCode = 0x21;
    }

    public struct NodeCommands
    {
        public const byte SOP = 0xAA;
        public const byte ShortPing = 0x02;
        public const byte LongPing = 0x02;
        public const byte ReadEEPROM = 0x03;
        public const byte WriteEEPROM = 0x04;
        public const byte InitiateSleepMode = 0x32;
        public const byte StopNode = 0x90;
        /// <summary>
        /// Some node commands are written in decimal: ArmNode 13 is 0x0D, DownloadPage 5 is 0x05,
        /// InitiateStreaming 56 is 0x38 and AutoBalanceChannel 98 is 0x62.
        /// </summary>
        public const byte ArmNode = 13;
        public const byte TriggerArmed = 14;
        public const byte DownloadPage = 5;
        public const byte EraseSessionData = 6;
        public const byte InitiateStreaming = 56;
        public const byte InitiateLDC = 56;
        public const byte IntiateSyncSampling = 59;
        public const byte ReadSingleSensor = 0x03;
        public const byte AutoBalanceChannel = 98;
    }

    public struct StationEEPROM_Maps
    {
        public const ushort BaseStationaddress = 50;
        public const ushort FWVersion = 108;
        public const ushort ModelNumber = 112;
        public const ushort SerialID = 114;
        public const ushort RadioID = 118;
        public const ushort MicrocontrollerID = 120;
    }

    /// <summary>
    /// FWVersion, ModelNumber and SerialID sit at the same addresses, 108, 112 and 114, as in
    /// StationEEPROM_Maps.
    /// </summary>
    public struct NodeEEPROM_Maps
    {
        public const ushort ActiveChannelMask = 12;
        public const ushort SamplesPerDataSet = 16;
        public const ushort TDMASlotAddress = 36;
        public const ushort LDCSampleRate = 72;
        public const ushort ContinousStreamingLDC = 100;
        public const ushort FWVersion = 108; // 2 bytes, major and minor version.
        public const ushort ModelNumber = 112; // 2 bytes
        public const ushort SerialID = 114; // 2 bytes
    }
}
