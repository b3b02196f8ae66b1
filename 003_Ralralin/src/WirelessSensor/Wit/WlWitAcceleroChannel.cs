/*
 * Accelerometer channel of a wireless sensor. Recording, sample storage and binary save and load
 * all come unchanged from WlWitChannel, and every constructor that takes an owner fixes the
 * channel type to sensorAccelero. Its scale bounds are looked up from the channel type for the
 * owning sensor's type and configuration. Its XML setup adds no fields to the base ones, so
 * reading it only lets the base consume the start tag and content and then closes the element.
 */
using System.Xml;

namespace Ralralin.WirelessSensor.Wit
{
    public class WlWitAcceleroChannel : WlWitChannel
    {
        private float[] scaleMinValues;
        private float[] scaleMaxValues;
        public const string XmlElem_WlWitAcceleroChannel = "WlWitAcceleroChannel";
        /// <summary>
        /// Used by Copy(), which fills the new instance from a source afterwards, so no owner or
        /// channel type is set here.
        /// </summary>
        public WlWitAcceleroChannel()
            : base()
        {

        }

        public WlWitAcceleroChannel(WlWitSensor ownerSensor)
            : base(ownerSensor, WlChannelTypes.sensorAccelero)
        {
        }

        public WlWitAcceleroChannel(WlWitSensor ownerSensor, int channelIndex)
            : base(ownerSensor, WlChannelTypes.sensorAccelero, channelIndex)
        {
        }

        /// <summary>
        /// The axis says which accelerometer axis this channel carries; the shorter constructors go
        /// through WlWitChannel, which passes WlSensorAxis.unspecified.
        /// </summary>
        public WlWitAcceleroChannel(WlWitSensor ownerSensor, int channelIndex, WlSensorAxis axis)
            : base(ownerSensor, WlChannelTypes.sensorAccelero, channelIndex, axis)
        {
        }

        protected override void Init()
        {
            base.Init();
            scaleMinValues = new float[3] { -2, -2, -2 };
            scaleMaxValues = new float[3] { 2, 2, 2 };
        }

        /// <summary>
        /// Copies in the default copyReference mode, so the clone shares the source's sample list
        /// instead of holding a duplicate.
        /// </summary>
        public override WlChannel Copy()
        {
            WlWitAcceleroChannel newone = new WlWitAcceleroChannel();
            newone.Copy(this);
            return newone;
        }

        public override void Copy(WlChannel channel, ChannelDataCopyModes channelDataCopyMode = ChannelDataCopyModes.copyReference)
        {
            base.Copy(channel, channelDataCopyMode);
            // channelType (axis) already set in WlChannel.Init called by base.Copy

            scaleMinValues = new float[3] { -channelType.Range * 2f, -channelType.Range * 2f, -channelType.Range * 2f };
            scaleMaxValues = new float[3] { channelType.Range * 2f, channelType.Range * 2f, channelType.Range * 2f };
        }

        public override bool UniqueChannelInType // for round robbing sensors like mti 6
        {
            get { return true; }
        }

        public override float[] ScaleMinValues
        {
            // Bounds come from the channel type's table for the owning sensor's type and
            // configuration, so ownerSensor must be set before this is read.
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

        // expect reader initialized to the beginning of label XmlElem_WlWitAcceleroChannel
        public override void GetSetupFrom(XmlReader reader)
        {
            base.GetSetupFrom(reader); // skip past StartElement
            // ReadEndElement throws XmlException unless the base call has left the reader on this
            // element's closing tag.
            reader.ReadEndElement(); // skip past EndElement
        }

        // expect writer with Start tag of label XmlElem_WlWitAcceleroChannel
        public override void PutSetupTo(XmlWriter writer)
        {
            base.PutSetupTo(writer);
            scaleMinValues = amplitude.AccelMin;
            scaleMaxValues = amplitude.AccelMax;
        }

    }
}
