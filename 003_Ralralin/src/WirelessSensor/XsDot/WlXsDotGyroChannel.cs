using System.Xml;

namespace Ralralin.WirelessSensor.XsDot
{
    /// <summary>
    /// Gyroscope channel; the type is fixed to gyroChannelType, and the index and axis default to 0
    /// and X.
    /// </summary>
    public class WlXsDotGyroChannel : WlXsDotChannel
    {
        /// <summary>
        /// These fields hide the base class's scale fields and are not read by the overrides here.
        /// </summary>
        private float[] scaleMinValues;
        private float[] scaleMaxValues;
        public const string XmlElem_WlXsDotGyroChannel = "WlXsDotGyroChannel";

        public WlXsDotGyroChannel() : base()
        {; }
        public WlXsDotGyroChannel(WlXsDotSensor ownerSensor) : this(ownerSensor, 0, WlSensorAxis.X) { }
        public WlXsDotGyroChannel(WlXsDotSensor ownerSensor, int channelIndex) : this(ownerSensor, channelIndex, WlSensorAxis.X) { }
        public WlXsDotGyroChannel(WlXsDotSensor ownerSensor, int channelIndex, WlSensorAxis axis)
            : base(ownerSensor, WlChannelTypes.gyroChannelType, channelIndex, axis)
        { }

        protected override void Init()
        {

        }

        public override WlChannel Copy()
        {
            return null;
        }

        public override void Copy(WlChannel channel, ChannelDataCopyModes channelDataCopyMode = ChannelDataCopyModes.copyReference)
        {
        }

        /// <summary>
        /// True means only one gyroscope channel is expected per sensor.
        /// </summary>
        public override bool UniqueChannelInType
        {
            get { return true; }
        }

        /// <summary>
        /// Always read as null; assigned scales are discarded.
        /// </summary>
        public override float[] ScaleMinValues
        {
            get { return null; }
            set { }
        }
        
        public override float[] ScaleMaxValues
        {
            get { return null; }
            set { }
        }
        /// <summary>
        /// Fixed at 0 for this channel.
        /// </summary>
        public override float NoiseLevel
        {
            get
            {
                const float noiseLevel = 0;
                return noiseLevel;
            }
        }

        public static new void CompleteDictionary(XmlDictionary dictionary)
        {
        }

        public override void GetSetupFrom(XmlReader reader)
        {
        }

        public override void PutSetupTo(XmlWriter writer)
        {
        }
    }
}
