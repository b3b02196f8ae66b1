using System;

namespace Ralralin.WirelessSensor.Yost
{
    /// <summary>
    /// Command received event argument. Yost port and the command used are the event parameter.
    /// </summary>
    public class YostCommandReceivedEventArgs : EventArgs
    {
        /// <summary>
        /// Succeeded defaults to true. Replies that are checked overwrite it after construction.
        /// </summary>
        public YostCommandReceivedEventArgs(YostPort port, YostDongleCmds dongleCmd, bool succeeded = true)
        {
            Port = port;
            DongleCmd = dongleCmd;
            this.Succeeded = succeeded;
        }

        public YostCommandReceivedEventArgs(YostPort port, YostSensorCmds sensorCmd, bool succeeded = true)
        {
            Port = port;
            SensorCmd = sensorCmd;
            this.Succeeded = succeeded;
        }
        public YostPort Port { get; private set; }
        /// <summary>
        /// Only one of SensorCmd and DongleCmd is set by a given constructor. The other keeps its
        /// enum default.
        /// </summary>
        public YostSensorCmds SensorCmd;
        public YostDongleCmds DongleCmd;
        public bool Succeeded;

        /// <summary>Byte of the command replied to, and the reply's payload when it was kept.</summary>
        public byte Command => DongleCmd != YostDongleCmds.Unkown ? (byte)DongleCmd : (byte)SensorCmd;
        public byte[] Data;
    }
}
