/*
 * A magnetometer channel of an XsDot sensor: the base sample store with the magneto channel type
 * and nothing stored of its own. Scales set on it override those of its type. Setup, binary and
 * copy behaviour are the base's, and Copy shares the source's samples under the default copy mode.
 */
using System.Xml;


namespace Ralralin.WirelessSensor.XsDot
{
    public class WlXsDotMagnetoChannel : WlXsDotChannel
    {

        /// <summary>
        /// The scales set for this channel, else those of its type.
        /// </summary>
        private float[] scaleMinValues;
        private float[] scaleMaxValues;

        // Contants for XsDot managment
        public const string XmlElem_WlXsDotMagnetoChannel = "WlXsDotMagnetoChannel";

        // Constructors
        public WlXsDotMagnetoChannel() : base() {; }
        public WlXsDotMagnetoChannel(WlXsDotSensor ownerSensor) : this(ownerSensor, 0, WlSensorAxis.X) { }
        public WlXsDotMagnetoChannel(WlXsDotSensor ownerSensor, int channelIndex) : this(ownerSensor, channelIndex, WlSensorAxis.X) { }
        /// <summary>
        /// The shorter constructors default the index to 0 and the axis to X.
        /// </summary>
        public WlXsDotMagnetoChannel(WlXsDotSensor ownerSensor, int channelIndex, WlSensorAxis axis)
            : base(ownerSensor, WlChannelTypes.magnetoChannelType, channelIndex, axis)
        { }

        protected override void Init()
        {
            base.Init();
        }

        public override WlChannel Copy()
        {
            WlXsDotMagnetoChannel channel = new WlXsDotMagnetoChannel();
            channel.Copy(this);
            return channel;
        }

        public override void Copy(WlChannel channel, ChannelDataCopyModes channelDataCopyMode = ChannelDataCopyModes.copyReference)
        {
            base.Copy(channel, channelDataCopyMode);
        }

        public override bool UniqueChannelInType
        {
            get { return true; }
        }

        /// <summary>
        /// The scales set, else those of the channel type.
        /// </summary>
        public override float[] ScaleMinValues
        {
            // While unset, the base getter answers, giving its own set scales or the channel
            // type's for the owner's sensor model, or for the XsDot model when there is no owner.
            get { return scaleMinValues ?? base.ScaleMinValues; }
            set { scaleMinValues = value; }
        }

        public override float[] ScaleMaxValues
        {
            get { return scaleMaxValues ?? base.ScaleMaxValues; }
            set { scaleMaxValues = value; }
        }

        /// <summary>
        /// Adds only this element name, as it hides rather than calls the base method.
        /// </summary>
        public static new void CompleteDictionary(XmlDictionary dictionary)
        {
            AddStringToDictionary(dictionary, XmlElem_WlXsDotMagnetoChannel);
        }


        public override void GetSetupFrom(XmlReader reader)
        {
            base.GetSetupFrom(reader);
        }

        public override void PutSetupTo(XmlWriter writer)
        {
            base.PutSetupTo(writer);
        }

    }
}
