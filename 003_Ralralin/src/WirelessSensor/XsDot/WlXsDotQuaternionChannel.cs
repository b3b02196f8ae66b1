/*
 * A channel holding one component of an XsDot sensor's orientation quaternion, on the base sample
 * store with the quaternion channel type and axis W. The component names the channel through
 * Suffix and travels with it. It is copied from channels of the same kind, written after the base
 * data in the binary form, and added as an element after the base setup.
 */
using System.Xml;
using Ralralin.WirelessSensor;

namespace Ralralin.WirelessSensor.XsDot
{
    public class WlXsDotQuaternionChannel : WlXsDotChannel, IQuaternionChannel
    {

        // Contants for XsDot managment
        public const string XmlElem_WlXsDotQuaternionChannel = "WlXsDotQuaternionChannel";

        /// <summary>
        /// The component this channel carries; Suffix returns its enum name, so that name is also
        /// the channel's suffix.
        /// </summary>
        private WlSensorQuaternionComp quaternionComponent;
        private float[] scaleMinValues;
        private float[] scaleMaxValues;

        // Constructors
        public WlXsDotQuaternionChannel(WlXsDotSensor ownerSensor) : this(ownerSensor, 0, WlSensorQuaternionComp.w) { }
        public WlXsDotQuaternionChannel() : base() { }
        /// <summary>
        /// The channel of one component of the orientation quaternion.
        /// </summary>
        public WlXsDotQuaternionChannel(WlXsDotSensor ownerSensor, int channelIndex, WlSensorQuaternionComp quaternionComponent) :
            base(ownerSensor, WlChannelTypes.quaternionChannelType, channelIndex, WlSensorAxis.W)
        { QuaternionComponent = quaternionComponent; }

        protected override void Init()
        {
            base.Init();
        }

        public override WlChannel Copy()
        {
            WlXsDotQuaternionChannel channel = new WlXsDotQuaternionChannel();
            channel.Copy(this);
            return channel;
        }

        public override void Copy(WlChannel channel, ChannelDataCopyModes channelDataCopyMode = ChannelDataCopyModes.copyReference)
        {
            base.Copy(channel, channelDataCopyMode);
            // Only a quaternion channel passes its component on; from any other kind this channel
            // keeps its own.
            if (channel is WlXsDotQuaternionChannel c)
                quaternionComponent = c.quaternionComponent;
        }


        public override bool UniqueChannelInType
        {
            get { return true; }
        }

        /// <summary>
        /// Retourne la composant du quaternion
        /// </summary>
        public WlSensorQuaternionComp QuaternionComponent
        {
            get { return quaternionComponent; }
            set { quaternionComponent = value; }
        }

        /// <summary>
        /// The component, which names the channel.
        /// </summary>
        public override string Suffix
        {
            get { return quaternionComponent.ToString(); }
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

        public static new void CompleteDictionary(XmlDictionary dictionary)
        {
            AddStringToDictionary(dictionary, XmlElem_WlXsDotQuaternionChannel);
        }

        /// <summary>
        /// Parses the component element's text ignoring case, so "W" and "w" both match; a name not
        /// in the enum makes Enum.Parse throw. Any other element goes to the base, which skips it.
        /// </summary>
        protected override void ReadSetupElement(XmlReader reader)
        {
            if (reader.Name == XmlElem_QuaternionComponent)
                quaternionComponent = (WlSensorQuaternionComp)System.Enum.Parse(typeof(WlSensorQuaternionComp), reader.ReadElementContentAsString(), true);
            else
                base.ReadSetupElement(reader);
        }

        public override void PutTo(System.IO.BinaryWriter writer)
        {
            base.PutTo(writer);
            writer.Write((int)quaternionComponent);
        }

        public override void GetFrom(System.IO.BinaryReader reader, int version)
        {
            base.GetFrom(reader, version);
            // The integer is cast straight back to the enum, so the value written by PutTo is
            // restored as it was.
            quaternionComponent = (WlSensorQuaternionComp)reader.ReadInt32();
        }

        public override void GetSetupFrom(XmlReader reader)
        {
            base.GetSetupFrom(reader);
        }

        public override void PutSetupTo(XmlWriter writer)
        {
            base.PutSetupTo(writer);
            // ReadSetupElement picks this element out by its name when the setup is read back.
            writer.WriteElementString(XmlElem_QuaternionComponent, quaternionComponent.ToString());
        }
    }
}
