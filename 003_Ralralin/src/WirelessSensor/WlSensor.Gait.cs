namespace Ralralin.WirelessSensor
{
    public partial class WlSensor
    {
        /// <summary>What a sensor's node in the document's data tree holds: the foot sensor in world axes.</summary>
        public enum WlSensorType
        {
            WorldFoot,
        }
    }
}
