namespace Ralralin.WirelessSensor
{
    /// <summary>
    /// What a line variable of a wireless sensor shows: the sensor (by number) and the pose component.
    /// </summary>
    public class WirelessLineProperties
    {
        public int WlSensorIOrigin { get; set; }
        public WlPoseComponents WlMeasureType { get; set; }

        public WirelessLineProperties(int wlSensorIOrigin, WlPoseComponents wlMeasureType)
        {
            WlSensorIOrigin = wlSensorIOrigin;
            WlMeasureType = wlMeasureType;
        }
    }
}
