/*
 * A gyroscope channel of an XsDot sensor, built on the base sample store with the gyro channel
 * type and no state of its own. Copy gives a new channel of this kind that shares the source's
 * samples under the default copy mode. Scales set here override the type's, and the setup and
 * binary forms are the base's unchanged.
 */
using System.Xml;

namespace Ralralin.WirelessSensor.XsDot
{
    public class WlXsDotGyroChannel : WlXsDotChannel
    {
        /// <summary>
        /// The scales set for this channel, else those of its type.
        /// </summary>
        private float[] scaleMinValues;
        private float[] scaleMaxValues;
        public const string XmlElem_WlXsDotGyroChannel = "WlXsDotGyroChannel";

        public WlXsDotGyroChannel() : base()
        {; }
        public WlXsDotGyroChannel(WlXsDotSensor ownerSensor) : this(ownerSensor, 0, WlSensorAxis.X) { }
        public WlXsDotGyroChannel(WlXsDotSensor ownerSensor, int channelIndex) : this(ownerSensor, channelIndex, WlSensorAxis.X) { }
        /// <summary>
        /// The shorter constructors default to index 0 and axis X.
        /// </summary>
        public WlXsDotGyroChannel(WlXsDotSensor ownerSensor, int channelIndex, WlSensorAxis axis)
            : base(ownerSensor, WlChannelTypes.gyroChannelType, channelIndex, axis)
        { }

        protected override void Init()
        {
            base.Init();
        }

        public override WlChannel Copy()
        {
            WlXsDotGyroChannel channel = new WlXsDotGyroChannel();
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
            get { return scaleMinValues ?? base.ScaleMinValues; }
            set { scaleMinValues = value; }
        }
        
        public override float[] ScaleMaxValues
        {
            // While unset, the base getter answers, giving its own set values or the channel
            // type's scales for the sensor model.
            get { return scaleMaxValues ?? base.ScaleMaxValues; }
            set { scaleMaxValues = value; }
        }
        public override float NoiseLevel
        {
            get
            {
                const float noiseLevel = 0;
                return noiseLevel;
            }
        }

        /// <summary>
        /// Hides the base method, so only the gyro element name is added to the dictionary.
        /// </summary>
        public static new void CompleteDictionary(XmlDictionary dictionary)
        {
            AddStringToDictionary(dictionary, XmlElem_WlXsDotGyroChannel);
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
