/*
 * Channel that carries one angle component from a wireless sensor, named by a WlSensorAngleComp
 * value. Sample storage and recording come from WlWitChannel. This type adds the component: it
 * exposes the component's name as the channel suffix, keeps it across Copy, and saves it in the
 * XML setup. PutSetupTo writes the component element after the base setup, and GetSetupFrom
 * expects to find it there once the base call has consumed its own part.
 */
using System;
using System.Xml;

namespace Ralralin.WirelessSensor.Wit
{
    public class WlWitAngleChannel : WlWitChannel
    {
        public const string XmlElem_WlWitAngleChannel = "WlWitAngleChannel";
        WlSensorAngleComp angleComponent;
        private float[] scaleMinValues;
        private float[] scaleMaxValues;
        public WlWitAngleChannel()
            : base()
        {
        }

        public WlWitAngleChannel(WlWitSensor ownerSensor)
            : base(ownerSensor, WlChannelTypes.sensorAngle)
        {
        }

        /// <summary>
        /// The component is what tells several angle channels of one sensor apart; the other
        /// constructors leave the enum's default value.
        /// </summary>
        public WlWitAngleChannel(WlWitSensor ownerSensor, int channelIndex, WlSensorAngleComp angleComponent)
            : base(ownerSensor, WlChannelTypes.sensorAngle, channelIndex)
        {
            this.angleComponent = angleComponent;
        }

        protected override void Init()
        {
            base.Init();
            scaleMinValues = new float[3] { -200.1f, -200.1f, -200.1f };
            scaleMaxValues = new float[3] { 200.1f, 200.1f, 200.1f };
        }

        /// <summary>
        /// Uses the default copyReference mode, so the clone shares the source's sample list; the
        /// component is carried over by the Copy overload below.
        /// </summary>
        public override WlChannel Copy()
        {
            WlWitAngleChannel newone = new WlWitAngleChannel();
            newone.Copy(this);
            return newone;
        }

        public override void Copy(WlChannel channel, ChannelDataCopyModes channelDataCopyMode = ChannelDataCopyModes.copyReference)
        {
            base.Copy(channel, channelDataCopyMode);
            // channelType (axis) already set in WlChannel.Init called by base.Copy
            WlWitAngleChannel c = channel as WlWitAngleChannel;
            if (c != null)
            {
                angleComponent = c.angleComponent;
                scaleMinValues = new float[3] { -c.channelType.Range * 200.1f, -c.channelType.Range * 200.1f, -c.channelType.Range * 200.1f };
                scaleMaxValues = new float[3] { c.channelType.Range * 200.1f, c.channelType.Range * 200.1f, c.channelType.Range * 200.1f };
            }
        }

        public override bool UniqueChannelInType // for round robbing sensors like mti 6
        {
            get { return true; }
        }

        public WlSensorAngleComp AngleComponent
        {
            get { return angleComponent; }
            set { angleComponent = value; }
        }

        public override string Suffix
        {
            // ToString gives the enum member name, so channels of the same type get distinct
            // suffixes, one per component.
            get { return angleComponent.ToString(); }
        }

        public override float[] ScaleMinValues
        {
            // Bounds come from the channel type for the owning sensor's type and configuration, so
            // ownerSensor must be set first.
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

        // expect reader initialized to the beginning of label XmlElem_WlWitAngleChannel
        public override void GetSetupFrom(XmlReader reader)
        {
            base.GetSetupFrom(reader); // skip past StartElement
            // A do-while runs the switch at least once, so a closing tag the reader already sits
            // on is still examined.
            do
            {
                string label = reader.Name;
                switch (label)
                {
                    // Enum.Parse ignores case here and throws ArgumentException on a name that is
                    // not a WlSensorAngleComp member; ReadElementContentAsString also moves the
                    // reader past the element.
                    case XmlElem_AngleComponent:
                        {
                            angleComponent = (WlSensorAngleComp)Enum.Parse(typeof(WlSensorAngleComp), reader.ReadElementContentAsString(), true);
                            break;
                        }
                    // When no child elements are left, the reader sits on this channel's own
                    // closing tag, whose name matches here. Skip then reads past it, and the
                    // method returns without reaching ReadEndElement below.
                    case XmlElem_WlWitAngleChannel:
                        {
                            reader.Skip(); // skip past EndElement
                            return; // we aren't expecting an element with this label, so return
                        }
                    default:
                        {
                            // Unknown children and their content are passed over, so extra
                            // elements in the setup do not stop the read.
                            reader.Skip(); // skip past unexpected element and EndElement
                            break;
                        }
                }
            } while (!(reader.NodeType == XmlNodeType.EndElement && reader.Name == XmlElem_WlWitAngleChannel)); // skip past remaining elements until EndElement (if any)
            // Reached only after at least one child was read and the closing tag followed it; the
            // case with no children has already returned inside the switch.
            reader.ReadEndElement(); // skip past EndElement
        }

        // expect writer with Start tag of label XmlElem_WlWitAngleChannel
        public override void PutSetupTo(XmlWriter writer)
        {
            base.PutSetupTo(writer);
            scaleMinValues = amplitude.AngleMin;
            scaleMaxValues = amplitude.AngleMax;
            // Written after the base setup, matching the order GetSetupFrom expects; the enum name
            // written here is what Enum.Parse reads back.
            writer.WriteElementString(XmlElem_AngleComponent, angleComponent.ToString());
        }
    }
}
