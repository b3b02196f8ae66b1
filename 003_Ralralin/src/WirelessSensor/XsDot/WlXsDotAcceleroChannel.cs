/*
 * An accelerometer channel of an XsDot sensor. It keeps the base channel's sample store and adds
 * one flag saying whether the samples are free acceleration; that flag is read from the owner
 * sensor when the channel is built. The flag follows the samples through Copy and through the
 * binary PutTo/GetFrom pair, which must read it back in the order it was written, after the base
 * data. Scales set on the channel override those its type gives.
 */
using System.Xml;
using System.IO;

namespace Ralralin.WirelessSensor.XsDot
{
    public class WlXsDotAcceleroChannel : WlXsDotChannel
    {
        /// <summary>
        /// The scales set for this channel, else those of its type.
        /// </summary>
        private float[] scaleMinValues;
        /// <summary>
        /// Null until set; the getter then falls back to the base channel's scales.
        /// </summary>
        private float[] scaleMaxValues;
        private bool freeAcceleration;

        // Contants for archiving & setup managment
        public const string XmlElem_WlXsDotAcceleroChannel = "WlXsDotAcceleroChannel";

        public WlXsDotAcceleroChannel() : base()
               {; }
        public WlXsDotAcceleroChannel(WlXsDotSensor ownerSensor) : this(ownerSensor, 0, WlSensorAxis.X) {; }
        public WlXsDotAcceleroChannel(WlXsDotSensor ownerSensor, int channelIndex) : this(ownerSensor, channelIndex, WlSensorAxis.X) { ; }
        /// <summary>
        /// The owner sensor must not be null, since its FreeAccelerationsUsed setting is read here;
        /// the shorter constructors default to index 0 and axis X.
        /// </summary>
        public WlXsDotAcceleroChannel(WlXsDotSensor ownerSensor, int channelIndex, WlSensorAxis axis)
            : base(ownerSensor, WlChannelTypes.acceleroChannelType, channelIndex, axis)
        { freeAcceleration = ownerSensor.FreeAccelerationsUsed; }

        protected override void Init()
        {
            base.Init();
        }

        public override WlChannel Copy()
        {
            WlXsDotAcceleroChannel channel = new WlXsDotAcceleroChannel();
            channel.Copy(this);
            return channel;
        }

        /// <summary>
        /// The flag is copied only from another accelerometer channel; from any other kind this
        /// channel keeps its own value, while the samples are shared or not as the base copy mode
        /// decides.
        /// </summary>
        public override void Copy(WlChannel channel, ChannelDataCopyModes channelDataCopyMode = ChannelDataCopyModes.copyReference)
        {
            base.Copy(channel, channelDataCopyMode);
            if (channel is WlXsDotAcceleroChannel c)
                freeAcceleration = c.freeAcceleration;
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
        /// Whether the channel holds the acceleration less gravity the sensor computes.</summary>
        public virtual bool FreeAcceleration
        {
            get { return freeAcceleration; }
            set { freeAcceleration = value; }
        }

        public override bool UniqueChannelInType
        {
            get { return true; }
        } 

        public override void PutTo(BinaryWriter writer)
        {
            base.PutTo(writer);
            // Written after the base data, so GetFrom must read it back at the same place.
            writer.Write(freeAcceleration);
        }

        public override void GetFrom(BinaryReader reader, int version)
        {
            base.GetFrom(reader, version);
            freeAcceleration = reader.ReadBoolean();
        }

        /// <summary>
        /// Hides the base method rather than calling it, so only this element name is added; the
        /// base name needs its own call.
        /// </summary>
        public static new void CompleteDictionary(XmlDictionary dictionary)
        {
            AddStringToDictionary(dictionary, XmlElem_WlXsDotAcceleroChannel);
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
            get { return scaleMaxValues ?? base.ScaleMaxValues; }
            set { scaleMaxValues = value; }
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
