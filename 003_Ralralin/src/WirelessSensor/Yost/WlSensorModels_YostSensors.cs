/*
 * Holds byte codes and option values for a sensor protocol. YostDataCmds, YostDongleCmds and
 * YostSensorCmds give command bytes for data reads, for the dongle and for the sensors; each has a
 * byte base, so a member casts to a command byte with no loss. ResponseHeaderOptions gives header
 * option bits, and the other enums name axis systems, compass, gyro and accelerometer ranges,
 * filter and output modes, and battery states. Nothing here holds state or runs.
 */
namespace Ralralin.WirelessSensor.Yost
{
    /// <summary>
    /// Valid values are restricted to 0, 5, 6, 255
    /// </summary>
    public enum ResponseHeaderOptions : uint
    {
        /// <summary>
        /// Each option is its own bit, so options combine by OR: the valid value 5 is
        /// SuccessFailure plus CommandEcho, 6 is Timestamp plus CommandEcho. With no Flags
        /// attribute, ToString prints such sums as numbers.
        /// </summary>
        SuccessFailure = 0x1,
        Timestamp = 0x2,
        CommandEcho = 0x4,
        AddChecksum = 0x8,

        // Following values are used in wireless commands
        LogicalID = 0x10,
        SN = 0x20,
        DataLength = 0x40,

        /// <summary>
        /// These names alias the bits above; ResponseHeader_NoOptions is 0 and the default.
        /// </summary>
        LogicalId = LogicalID,
        ResponseHeader_NoOptions = 0,
        ResponseHeader_Byte1_SuccessFailure = SuccessFailure,
        ResponseHeader_Byte4_Timestamp = Timestamp,
        ResponseHeader_Byte1_CommandEcho = CommandEcho,
        ResponseHeader_Byte1_AddChecksum = AddChecksum,
        ResponseHeader_Byte4_LogicalID = LogicalID,
        ResponseHeader_Byte4_SN = SN,
        ResponseHeader_Byte1_DataLength = DataLength
    }

    public enum WlAxisSystems
    {
        /// <summary>
        /// Axis systems take values 0 to 7 in declaration order; LH_XrightYupZforward is the
        /// default.
        /// </summary>
        LH_XrightYupZforward, RH_XrightYforwardZup, RH_XupYrightZforward,
        LH_XforwardYrightZup, LH_XupYforwardZright, RH_XforwardYupZright, RH_XforwardYleftZup, RH_XforwardZdownYleft
    }

    public enum YostCompassRanges
    {
        /// <summary>
        /// Values are positions 0 to 7, not field strengths: _8100mGauss is 7.
        /// </summary>
        _880mGauss, _1300mGauss, _1900mGauss, _2500mGauss, _4000mGauss, _4700mGauss, _5600mGauss, _8100mGauss
    }

    /// <summary>
    /// Data a sensor streams: calibrated (normalized) vectors, orientation.
    /// </summary>
    [System.Flags]
    public enum YostOutputModes : uint
    {
        /// <summary>
        /// Being Flags, CAL with ORIENT is 0x3 and prints as "CAL, ORIENT".
        /// </summary>
        CAL = 0x1, ORIENT = 0x2
    }

    /// <summary>
    /// Messages of a wireless master the driver logs. No reply of the Yost dongle carries one.
    /// </summary>
    public enum GenuineXbusMessage : byte
    {
        /// <summary>
        /// YostDongleCmds.Unkown is 0x00, so this sole member is 0 and equals the default value.
        /// </summary>
        WIRELESS_MASTER_READ_IRAT_COMMAND = YostDongleCmds.Unkown
    }

    public enum YostFilterMode
    {
        /// <summary>
        /// Filter modes from IMU 0 to Q_GRAD2 4.
        /// </summary>
        IMU, KALMAN, Q_COMP, Q_GRAD, Q_GRAD2
    }

    public enum YostDataCmds : byte
    {
        /// <summary>
        /// Tared orientation reads are 0x00 to 0x05, untared 0x06 to 0x0A.
        /// </summary>
        GetTaredOrientAsQuat = 0x00,
        GetTaredOrientAsEuler = 0x01,
        GetTaredOrientAsMatrix = 0x02,
        GetTaredOrientAsAxis = 0x03,
        GetTaredOrientAs2Vectors = 0x04,
        GetDifferenceQuat = 0x05,

        GetUntaredOrientAsQuat = 0x06,
        GetUntaredOrientAsEuler = 0x07,
        GetUntaredOrientAsMatrix = 0x08,
        GetUntaredOrientAsAxis = 0x09,
        GetUntaredOrientAs2Vectors = 0x0A,

        GetTared2VectorsInSensorFrame = 0x0B,
        GetUntared2VectorsInSensorFrame = 0x0C,

        GetAllNormComponents = 0x20,
        /// <summary>
        /// 0x021 and 0x022 equal 0x21 and 0x22; a leading zero changes nothing.
        /// </summary>
        GetNormGyro = 0x021,
        GetNormAccelero = 0x022,
        GetNormCompass = 0x23,

        GetAllCorrectedComponents = 0x25,
        GetCorrectedGyro = 0x26,
        GetCorrectedAccelero = 0x27,
        GetCorrectedCompass = 0x28,
        GetCorrectedLinearAcc = 0x29,
        /// <summary>
        /// The raw corrected reads are 0x30 to 0x32, after the temperature and confidence reads at
        /// 0x2B to 0x2D.
        /// </summary>
        GetCorrectedRawGyro = 0x30,
        GetCorrectedRawAccelero = 0x31,
        GetCorrectedRawCompass = 0x32,

        GetTemperatureC = 0x2B,
        GetTemperatureF = 0x2C,
        GetConfidenceFactor = 0x2D,

        GetAllRawComponents = 0x40,
        GetRawGyro = 0x41,
        GetRawAccelero = 0x42,
        GetRawCompass = 0x43,

        /// <summary>
        /// YostDongleCmds.YostDongleStreamingData also holds 0xFF, but the types differ, so
        /// comparing the two needs a cast.
        /// </summary>
        StreamedData = 0xFF   // This is used in response streamed.
    }

    public enum YostDongleCmds : byte
    {
        /// <summary>
        /// Unkown is 0x00 and the default value.
        /// </summary>
        Unkown = 0x00,

        BroadcastSyncPulse = 0xB6,

        GetSNatID = 0xD0,
        SetSNatID = 0xD1,
        SetWirelessResponseHeader = 0xDB, //(Only valid values are 0, 5, 6, or 255)
        GetWirelessResponseHeader = 0xDC,
        SetWireResponseHeader = 0xDD, //(Only valid values are 0, 5, 6, or 255)
        GetWireResponseHeader = 0xDE,
        CommitSettings = 0xE1,
        SoftwareReset = 0xE2,
        SetBaudRate = 0xE7,
        GetBaudRate = 0xE8,
        GetSN = 0xED,

        /// <summary>
        /// Dongle commands fill 0xC0 to 0xCE without gaps.
        /// </summary>
        YostDongleSetPanid = 0xC0,
        YostDongleGetPanid = 0xC1,
        YostDongleSetAddress = 0xC2,
        YostDongleGetAddress = 0xC3,
        YostDongleGetWirelessVersion = 0xC4,
        YostDongleTransmitData = 0xC5,
        YostDongleGetDeviceState = 0xC6,
        YostDongleSetActiveSensors = 0xC7,
        YostDongleGetActiveSensors = 0xC8,
        YostDongleStartWirelessStreaming = 0xC9,
        YostDongleHeartbeat = 0xCA,
        YostDongleSetOperationMode = 0xCB,
        YostDongleGetOperationMode = 0xCC,
        YostDongleGetWirelessStreamingData = 0xCD,
        YostDongleGetWirelessStreamingDataSlim = 0xCE,
        /// <summary>
        /// These three alias SetBaudRate 0xE7, GetBaudRate 0xE8 and SoftwareReset 0xE2, so each
        /// pair is one value.
        /// </summary>
        YostDongleSetBaudRate = SetBaudRate,
        YostDongleGetBaudRate = GetBaudRate,
        YostResetDongle = SoftwareReset,
        YostDongleStreamingData = 0xFF
    }

    public enum YostSensorCmds : byte
    {
        /// <summary>
        /// Bytes repeat across the command enums: 0xC5 is CommitWirelessSettings here and
        /// YostDongleTransmitData in YostDongleCmds, so a raw byte needs its enum to be read.
        /// </summary>
        Unkown = 0x00,

        OffsetWithCurrOrient = 0x13,
        ResetBaseOffset = 0x14,
        OffsetWithQuat = 0x15,
        SetBaseOffsetWithCurrFilOrient = 0x16,

        /// <summary>
        /// Set and get streaming commands sit on consecutive bytes: 0x50 and 0x51 for slots, 0x52
        /// and 0x53 for timing.
        /// </summary>
        SetStreamingSlots = 0x50,
        GetStremingSlots = 0x51,
        SetStreamingTiming = 0x52,
        GetStremingTiming = 0x53,
        GetStremingBatch = 0x54,   //This command is unnecessary.  It does not do anything.  Use the Get Streaming Slots command or the Get Streaming Timing command instead.
        StartStreaming = 0x55,
        StopStreming = 0x56,
        UpdateCurrTimestamp = 0x5F,
        TareWithCurrOrient = 0x60,   // TareAsCurrentOrientationCmd
        TareWithQuat = 0x61,
        SetOversampleRate = 0x6A,
        SetGyroEnabled = 0x6B,
        SetAcceleroEnabled = 0x6C,
        SetCompassEnabled = 0x6D,
        SetAxisDirection = 0x74,
        ResetFilter = 0x78,
        SetAcceleroRange = 0x79,
        SetFilterMode = 0x7B,
        SetGyroRange = 0x7D,
        SetCompassRange = 0x7E,
        GetTareOrientQuat = 0x80,
        GetGyroEnabled = 0x8C,
        GetAcceleroEnabled = 0x8D,
        GetCompassEnabled = 0x8E,
        GetAxisDirection = 0x8F,
        GetOversampleRate = 0x90,
        GetAcceleroRange = 0x94,
        GetFilterMode = 0x98,
        GetGyroRange = 0x9A,
        GetCompassRange = 0x9B,
        GetOffsetOrientQuat = 0x9C,
        BeginGyroAutoCalib = 0xA5,
        SetCalibMode = 0xA9,
        GetCalibMode = 0xAA,

        CommitWirelessSettings = 0xC5,    // only for wireless mode
        GetBatteryVolt = 0xC9,
        GetBatteryPercent = 0xCA,
        GetBatterySatatus = 0xCB,

        SetWirelessResponseHeader = 0xDB,
        GetWirelessResponseHeader = 0xDC,

        RestoreDefaultSettings = 0xE0,
        GetSN = 0xED,
        SetLedColor = 0xEE,
        GetLedColor = 0xEF,

        /// <summary>
        /// Some of these repeat YostDataCmds bytes: 0x25 is GetAllCorrectedComponents there and
        /// 0x28 GetCorrectedCompass.
        /// </summary>
        YostGetQuaternionData = 0x01,
        YostGetAccelerometerAndGyroscopeData = 0x25,
        YostGetMagnetometerData = 0x28,
        YostGetData = 0x41,
        YostGetMultipurposeTimer = 0xC6,
        YostGetSensorConfigWireless = 0xC4,
        YostGetTimerAbsolute = 0xC7,
        YostSetTimerAbsolute = 0xC8
    }

    public enum YostGyroRanges
    {
        /// <summary>
        /// Values are positions 0 to 3: _2000dps and its alias _2000 are both 3.
        /// </summary>
        _250dps, _500dps, _1000dps, _2000dps,
        _250 = _250dps, _500 = _500dps, _1000 = _1000dps, _2000 = _2000dps
    }

    public enum YostAccelroRanges
    {
        /// <summary>
        /// Values are positions: _2g is 0 and _32g is 4.
        /// </summary>
        _2g, _4g, _8g, _16g, _32g
    }

    public enum YostBatteryStatus : byte
    {
        /// <summary>
        /// No member is 0, so the default has no name, and a byte cast from any value but 1, 2 or 3
        /// is one Enum.IsDefined rejects.
        /// </summary>
        Charged = 0x01, Charging = 0x02, Unplug = 0x03
    }
}
