using System;
using System.Collections.Generic;

namespace Ralralin.WirelessSensor
{
    public partial class WlSensorList : List<WlSensor>
    {
        /// <summary>Sensors plugged in through USB (docked Movella DOTs).</summary>
        public List<WlUsbSensor> UsbSensors { get; } = new List<WlUsbSensor>();

        /// <summary>Runs the action on every channel of every sensor that the filter accepts.</summary>
        public void ForEachChannel(Action<WlChannel> action, Func<WlChannel, bool> filter)
        {
            foreach (WlSensor sensor in this)
                foreach (WlChannel channel in sensor)
                    if (filter(channel))
                        action(channel);
        }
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
