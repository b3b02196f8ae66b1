/*
 * Gyroscope channel of a wireless sensor. Recording, sample storage and binary save and load come
 * unchanged from WlWitChannel, and the constructors that take an owner fix the channel type to
 * sensorGyro. Scale bounds are looked up from the channel type for the owning sensor's type and
 * configuration. The XML setup holds only the base fields, so reading lets the base consume the
 * start tag and content and then closes the element.
 */
using System.Xml;

namespace Ralralin.WirelessSensor.Wit
{
    public class WlWitGyroChannel : WlWitChannel
    {
        private float[] scaleMinValues;
        private float[] scaleMaxValues;
        public const string XmlElem_WlWitGyroChannel = "WlWitGyroChannel";
        /// <summary>
        /// Used by Copy(), which fills the new instance from a source afterwards, so no owner or
        /// channel type is set here.
        /// </summary>
        public WlWitGyroChannel()
            : base()
        {

        }

        public WlWitGyroChannel(WlWitSensor ownerSensor)
            : base(ownerSensor, WlChannelTypes.sensorGyro)
        {
        }

        public WlWitGyroChannel(WlWitSensor ownerSensor, int channelIndex)
            : base(ownerSensor, WlChannelTypes.sensorGyro, channelIndex)
        {
        }

        /// <summary>
        /// The axis says which gyroscope axis this channel carries; the shorter constructors go
        /// through WlWitChannel, which passes WlSensorAxis.unspecified.
        /// </summary>
        public WlWitGyroChannel(WlWitSensor ownerSensor, int channelIndex, WlSensorAxis axis)
            : base(ownerSensor, WlChannelTypes.sensorGyro, channelIndex, axis)
        {
        }

        protected override void Init()
        {
            base.Init();
            scaleMinValues = new float[3] { -100, -100, -100 };
            scaleMaxValues = new float[3] { 100, 100, 100 };
        }

        /// <summary>
        /// Copies in the default copyReference mode, so the clone shares the source's sample list
        /// instead of holding a duplicate.
        /// </summary>
        public override WlChannel Copy()
        {
            WlWitGyroChannel newone = new WlWitGyroChannel();
            newone.Copy(this);
            return newone;
        }

        public override void Copy(WlChannel channel, ChannelDataCopyModes channelDataCopyMode = ChannelDataCopyModes.copyReference)
        {
            base.Copy(channel, channelDataCopyMode);
            // channelType (axis) already set in WlChannel.Init called by base.Copy

            scaleMinValues = new float[3] { -channelType.Range, -channelType.Range, -channelType.Range };
            scaleMaxValues = new float[3] { channelType.Range, channelType.Range, channelType.Range };
        }

        public override bool UniqueChannelInType // for round robbing sensors like mti 6
        {
            get { return true; }
        }

        public override float[] ScaleMinValues
        {
            // Bounds depend on the owning sensor's type and configuration, so ownerSensor must be
            // set before this is read.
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

        // expect reader initialized to the beginning of label XmlElem_WlWitGyroChannel
        public override void GetSetupFrom(XmlReader reader)
        {
            base.GetSetupFrom(reader); // skip past StartElement
            // ReadEndElement throws XmlException unless the base call has left the reader on this
            // element's closing tag.
            reader.ReadEndElement(); // skip past EndElement
        }

        // expect writer with Start tag of label XmlElem_WlWitGyroChannel
        public override void PutSetupTo(XmlWriter writer)
        {
            base.PutSetupTo(writer);
            scaleMinValues = amplitude.GyroMin;
            scaleMaxValues = amplitude.GyroMax;
        }

    }
}
