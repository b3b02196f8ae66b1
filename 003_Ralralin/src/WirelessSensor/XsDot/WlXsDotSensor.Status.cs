using MovellaDotPcSdk;

namespace Ralralin.WirelessSensor.XsDot
{
    public partial class WlXsDotSensor
    {
        /// <summary>What the DOT is doing.</summary>
        public enum RunningStatuses { Stopped, Running, Recording, Error }

        public RunningStatuses RunningStatus { get; set; }

        /// <summary>Port information the SDK gave for the DOT.</summary>
        public XsPortInfo DevicePortInfo { get; set; }

        /// <summary>Set when the DOT's button was pressed, and when it stopped recording.</summary>
        public bool ButtonPressed { get; set; }
        public bool StopRecording { get; set; }
    }
}
