using System.Xml;


namespace Ralralin.WirelessSensor.XsDot
{
    /// <summary>
    /// Magnetometer channel; the type is fixed to magnetoChannelType, and the index and axis
    /// default to 0 and X.
    /// </summary>
    public class WlXsDotMagnetoChannel : WlXsDotChannel
    {

        /// <summary>
        /// These fields hide the base class's scale fields and are not read here.
        /// </summary>
        private float[] scaleMinValues;
        private float[] scaleMaxValues;

        // Contants for XsDot managment
        public const string XmlElem_WlXsDotMagnetoChannel = "WlXsDotMagnetoChannel";

        // Constructors
        public WlXsDotMagnetoChannel() : base() {; }
        public WlXsDotMagnetoChannel(WlXsDotSensor ownerSensor) : this(ownerSensor, 0, WlSensorAxis.X) { }
        public WlXsDotMagnetoChannel(WlXsDotSensor ownerSensor, int channelIndex) : this(ownerSensor, channelIndex, WlSensorAxis.X) { }
        public WlXsDotMagnetoChannel(WlXsDotSensor ownerSensor, int channelIndex, WlSensorAxis axis)
            : base(ownerSensor, WlChannelTypes.magnetoChannelType, channelIndex, axis)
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
        /// True means only one magnetometer channel is expected per sensor.
        /// </summary>
        public override bool UniqueChannelInType
        {
            get { return true; }
        }

        /// <summary>
        /// Reading gives null, and setting has no lasting effect.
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
