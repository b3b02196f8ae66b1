using System.Collections.Generic;

namespace Ralralin.WirelessSensor
{
    public partial class WlSensorList : List<WlSensor>
    {
        /// <summary>Sensors plugged in through USB (docked Movella DOTs).</summary>
        public List<WlUsbSensor> UsbSensors { get; } = new List<WlUsbSensor>();
    }

    /// <summary>
    /// A sensor found on a USB port.
    /// </summary>
    public class WlUsbSensor
    {
        public int PortNumber { get; set; }
        public string DeviceId { get; set; }
        public uint Progress { get; set; }
    }
}
