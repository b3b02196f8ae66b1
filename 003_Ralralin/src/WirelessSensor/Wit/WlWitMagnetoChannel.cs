/*
 * Magnetometer channel of a wireless sensor. Recording, sample storage and binary save and load
 * come unchanged from WlWitChannel, and the constructors that take an owner fix the channel type
 * to sensorMagneto. Scale bounds come from the channel type, looked up for the owning sensor's
 * type and configuration. The XML setup carries nothing beyond the base fields, so reading it lets
 * the base consume the start tag and content and then closes the element.
 */
using System.Xml;

namespace Ralralin.WirelessSensor.Wit
{
    public class WlWitMagnetoChannel : WlWitChannel
    {
        private float[] scaleMinValues;
        private float[] scaleMaxValues;
        public const string XmlElem_WlWitMagnetoChannel = "WlWitMagnetoChannel";
        /// <summary>
        /// Used by Copy(), which fills the new instance from a source afterwards, so no owner or
        /// channel type is set here.
        /// </summary>
        public WlWitMagnetoChannel()
            : base()
        {

        }

        public WlWitMagnetoChannel(WlWitSensor ownerSensor)
            : base(ownerSensor, WlChannelTypes.sensorMagneto)
        {
        }

        public WlWitMagnetoChannel(WlWitSensor ownerSensor, int channelIndex)
            : base(ownerSensor, WlChannelTypes.sensorMagneto, channelIndex)
        {
        }

        /// <summary>
        /// The axis says which magnetometer axis this channel carries; the shorter constructors go
        /// through WlWitChannel, which passes WlSensorAxis.unspecified.
        /// </summary>
        public WlWitMagnetoChannel(WlWitSensor ownerSensor, int channelIndex, WlSensorAxis axis)
            : base(ownerSensor, WlChannelTypes.sensorMagneto, channelIndex, axis)
        {
        }

        protected override void Init()
        {
            base.Init();
            scaleMinValues = new float[3] { -1.1f, -1.1f, -1.1f };
            scaleMaxValues = new float[3] { 1.1f, 1.1f, 1.1f };
        }

        /// <summary>
        /// Copies in the default copyReference mode, so the clone shares the source's sample list
        /// instead of holding a duplicate.
        /// </summary>
        public override WlChannel Copy()
        {
            WlWitMagnetoChannel newone = new WlWitMagnetoChannel();
            newone.Copy(this);
            return newone;
        }

        public override void Copy(WlChannel channel, ChannelDataCopyModes channelDataCopyMode = ChannelDataCopyModes.copyReference)
        {
            base.Copy(channel, channelDataCopyMode);
            // channelType (axis) already set in WlChannel.Init called by base.Copy
            scaleMinValues = new float[3] { -channelType.Range * 1.1f, -channelType.Range * 1.1f, -channelType.Range * 1.1f };
            scaleMaxValues = new float[3] { channelType.Range * 1.1f, channelType.Range * 1.1f, channelType.Range * 1.1f };
        }

        public override bool UniqueChannelInType // for round robbing sensors like mti 6
        {
            get { return true; }
        }

        public override float[] ScaleMinValues
        {
            // The lookup needs ownerSensor set, since the bounds depend on the owner's sensor type
            // and configuration.
            get { return channelType.GetMinScaleValue(ownerSensor.SensorType, SensorConfiguration); }
            set
            {
            }
        }

        public override float[] ScaleMaxValues
        {
            get { return channelType.GetMaxScaleValue(ownerSensor.SensorType, SensorConfiguration); }
            set { }
        }

        public static void CompleteDictionary(XmlDictionary dictionary)
        {
        }

        // expect reader initialized to the beginning of label XmlElem_WlWitMagnetoChannel
        public override void GetSetupFrom(XmlReader reader)
        {
            base.GetSetupFrom(reader); // skip past StartElement
            // ReadEndElement throws XmlException unless the base call has left the reader on this
            // element's closing tag.
            reader.ReadEndElement(); // skip past EndElement
        }

        // expect writer with Start tag of label XmlElem_WlWitMagnetoChannel
        public override void PutSetupTo(XmlWriter writer)
        {
            base.PutSetupTo(writer);
            scaleMinValues = amplitude.MagnetMin;
            scaleMaxValues = amplitude.MagnetMax;
        }

    }
}
