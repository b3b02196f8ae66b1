using Ralralin.WirelessSensor.Yost.API;

namespace Ralralin.WirelessSensor.Yost
{
    /// <summary>
    /// Dongle report for one sensor: its logical id on the dongle and its serial number. CreateFrom
    /// matches it to a pooled sensor through Sid, compared against the sensor's SID.
    /// </summary>
    public class YostSensorInfoChecked
    { 
        public byte Id;
        public int Sid;
        public bool Present;
        public float BatteryPercent;
        public float BatteryVoltage;
        public byte BatteryStatus;
        public int DongleSN;
        /// <summary>Data packets received for this sensor since the last count was cleared.</summary>
        public int dataCount;

        public YostSensorInfoChecked(byte id, int sid, int dongleSN)
        {
            Id = id;
            Sid = sid;
            DongleSN = dongleSN;
        }
    }
}
