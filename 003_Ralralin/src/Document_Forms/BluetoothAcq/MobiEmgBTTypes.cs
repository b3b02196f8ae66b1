/*
 * Bluetooth EMG acquisition types: action codes, SD card stop options, and a report pairing an SD
 * card file name with a start DateTime.
 */
using System;

namespace Ralralin.Document_Forms.BluetoothAcq
{
    public enum MobiEmgBT_Actions
    {
        /// <summary>
        /// NoAction is 0, the default value of the enum.
        /// </summary>
        NoAction,
        StartServer,
        StopServer,
        Synchronize,
        SetParameters,
        StartAcquisition,
        StartAcquisAfterDelay,
        StopAcquisition,
        SetNormalMode,
        SetAutonomousMode,
        CheckSDCard,
    }

    public enum SDCardStopOptions
    {
        None,
        IncreaseDelayToStop,
        StopAndFormat,
    }

    public struct StartAcquisAfterDelayReport
    {
        public string SDCardFileName;
        public DateTime blueStartTime;
    }
}
