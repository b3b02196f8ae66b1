using System;
using System.Xml;
using Ralralin.WirelessSensor.Delsys;
using System.Runtime.Versioning;

/// <summary>
/// WlDelsysFSRChannel.cs: WlChannel specific to Delsys' FSR channels
/// </summary>
namespace Ralralin.WirelessSensor.Delsys
{
    /// @brief A Delsys FSR Channel
    public class WlDelsysFSRChannel : WlDelsysChannel
    {
        /// <summary>
        /// @var public const string XmlElem_WlDelsysFSRChannel
        /// @brief XML element name for the WlDelsysFSRChannel class
        /// </summary>
        public const string XmlElem_WlDelsysFSRChannel = "WlDelsysFSRChannel";

        /// <summary>
        /// @fn public WlDelsysFSRChannel()
        /// @brief Constructor of the class
        /// </summary>
        public WlDelsysFSRChannel() : base() { }

        /// <summary>
        /// @fn public WlDelsysFSRChannel(WlDelsysSensor ownerSensor)
        /// @brief Constructor of the class
        /// @param ownerSensor The instance of the sensor which the channel belongs to
        /// </summary>
        public WlDelsysFSRChannel(WlDelsysSensor ownerSensor) : base(ownerSensor) { }

        /// <summary>
        /// @fn public WlDelsysFSRChannel(WlDelsysSensor ownerSensor, int channelIndex)
        /// @brief Constructor of the class
        /// @param ownerSensor The instance of the sensor which the channel belongs to
        /// @param channelIndex Index of the channel in the sensor
        /// </summary>
        public WlDelsysFSRChannel(WlDelsysSensor ownerSensor, int channelIndex) : base(ownerSensor, channelIndex) { }

        protected override void Init()
        {
            base.Init();

            ChannelType = WlChannelTypes.DelsysFSR;

            // One scale minimum per displayed component; the FSR channel has a single component.
            ScaleMinValues = new float[1] { 0.0f };

            ScaleMaxValues = new float[1] { 8.0f };

            // Min/max pairs laid out as min then max per component, so the length is twice the
            // component count.
            MinMaxValues = new float[2] { 0.0f, 8.0f };

            // The rates are passed as candidates and filtered against the sensor's minimum and
            // maximum data frequency.
            AllowedSampleRates = ZalnoliaMath.Utility.sf.GetAllowedSampleRates(WlSensor.MinDelsysDataFrequency, WlSensor.MaxMinDataFrequency, false,
                                                                               250f, 500f, 600f, 750f, 1000f, 1500f, 2000f);
        }

        public override WlChannel Copy()
        {
            // A new instance is created and its settings are filled through the Copy(WlChannel,
            // ...) overload.
            WlDelsysFSRChannel newChannel = new WlDelsysFSRChannel();
            newChannel.Copy(this);
            return newChannel;
        }

        public override void Copy(WlChannel channel, ChannelDataCopyModes channelDataCopyMode = ChannelDataCopyModes.copyReference)
        {
            base.Copy(channel, channelDataCopyMode);
        }

        /// <summary>
        /// True marks this channel type as appearing at most once on a sensor of this type.
        /// </summary>
        public override bool UniqueChannelInType => true;

        public override float[] ScaleMinValues { get; set; }

        public override float[] ScaleMaxValues { get; set; }

        public override float Frequency { get; set; }

        public static void CompleteDictionary(XmlDictionary dictionary)
        {
            // The element name is added before the base names so the dictionary covers every
            // element this class reads or writes.
            dictionary.Add(XmlElem_WlDelsysFSRChannel);
            WlDelsysChannel.CompleteDictionary(dictionary);
        }

        public override void GetSetupFrom(XmlReader reader)
        {
            // Setup must sit inside this class's own element; any other element makes the XML
            // invalid.
            if (!reader.IsStartElement(XmlElem_WlDelsysFSRChannel))
                throw new WlException(WlException.WL_XMLInvalid);

            // The wrapper is consumed around the base setup so reader and writer stay in step with
            // PutSetupTo.
            reader.ReadStartElement();
            base.GetSetupFrom(reader);
            reader.ReadEndElement();

        }

        public override void PutSetupTo(XmlWriter writer)
        {
            // Writes the wrapper element that GetSetupFrom requires before the base setup.
            writer.WriteStartElement(XmlElem_WlDelsysFSRChannel);

            base.PutSetupTo(writer);

            writer.WriteEndElement();
        }
    }
}
