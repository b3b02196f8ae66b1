namespace Ralralin.WirelessSensor.QSense
{
    /// <summary>
    /// A QSense USB dongle: the hub it is plugged in and the serial port it opens.
    /// </summary>
    public class WlQSenseDongle
    {
        public WlQSenseDongle(string hubPath, string comPortName)
        {
            HubPath = hubPath;
            COMportName = comPortName;
        }

        public string HubPath { get; }
        public string COMportName { get; }
    }
}
