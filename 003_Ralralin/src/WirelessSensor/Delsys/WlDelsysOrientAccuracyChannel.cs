using System.Xml;
using Ralralin.WirelessSensor.Delsys;
using DelsysAPI.Pipelines.Other;

/// <summary>
/// WlDelsysOrientAccuracyChannel.cs: WlChannel specific to IMU orientations accuracy provided by Delsys' sensors
/// </summary>
namespace Ralralin.WirelessSensor.Delsys
{
    /// @brief Specific WlChannel for Delsys' sensors orientations accuracy provided by the sensor's IMU
    public class WlDelsysOrientAccuracyChannel : WlDelsysChannel
    {
        /// <summary>
        /// @var public const string XmlElem_WlDelsysOrientAccuracyChannel
        /// @brief XML element name for the WlDelsysOrientAccuracyChannel class
        /// </summary>
        public const string XmlElem_WlDelsysOrientAccuracyChannel = "WlDelsysOrientAccuracyChannel";

        /// <summary>
        /// @fn public WlDelsysOrientAccuracyChannel()
        /// @brief Constructor of the class
        /// </summary>
        public WlDelsysOrientAccuracyChannel() : base() { }

        /// <summary>
        /// @fn public WlDelsysOrientAccuracyChannel(WlDelsysSensor ownerSensor)
        /// @brief Constructor of the class
        /// @param ownerSensor The instance of the sensor which the channel belongs to
        /// </summary>
        public WlDelsysOrientAccuracyChannel(WlDelsysSensor ownerSensor) : base(ownerSensor) { }

        /// <summary>
        /// This channel create a Delsys' sensor orientation accuracy channel
        /// </summary>
        /// <param name="ownerSensor">The sensor instance using this channel</param>
        /// <param name="channelIndex">The channel index in the sensor</param>
        public WlDelsysOrientAccuracyChannel(WlDelsysSensor ownerSensor, int channelIndex) :
                                     base(ownerSensor, channelIndex)
        {
        }

        /// <summary>
        /// @fn protected override void Init()
        /// @brief Initializes specific channel settings
        /// </summary>
        protected override void Init()
        {
            base.Init();

            ChannelType = WlChannelTypes.DelsysOrientAccuracy;

            // A single accuracy value per sample, shown in the range 0 to 1.
            const int n = 1;

            ScaleMinValues = new float[n] { 0f };

            ScaleMaxValues = new float[n] { 1f};

            // One min and max pair: 2 * 1 = 2 values.
            MinMaxValues = new float[2 * n] { 0f, 1f };

            // Same candidate rates as the other channels, filtered by the sensor frequency limits.
            AllowedSampleRates = ZalnoliaMath.Utility.sf.GetAllowedSampleRates(WlSensor.MinDelsysDataFrequency, WlSensor.MaxMinDataFrequency, false,
                                                                               250f, 500f, 600f, 750f, 1000f, 1500f, 2000f);
        }

        /// <summary>
        /// @fn public override WlChannel Copy()
        /// @brief Copy the members of the channel to a given channel
        /// </summary>
        public override WlChannel Copy()
        {
            // A blank instance; the settings are applied through the Copy(WlChannel, ...)
            // overload.
            var c = new WlDelsysOrientAccuracyChannel();
            return c;
        }

        /// <summary>
        /// @fn public override void Copy(WlChannel channel, ChannelDataCopyModes channelDataCopyMode = ChannelDataCopyModes.copyReference)
        /// @brief Copies the settings of this channel to a given channel
        /// @param channel The targeted channel
        /// @param channelDataCopyMode The mode used to cpy channel data fields
        /// </summary>
        public override void Copy(WlChannel channel, ChannelDataCopyModes channelDataCopyMode = ChannelDataCopyModes.copyReference)
        {
            base.Copy(channel, channelDataCopyMode);
        }

        /// <summary>
        /// The accuracy channel holds one component, so these arrays carry one value each.
        /// </summary>
        public override float[] ScaleMinValues { get; set; }

        public override float[] ScaleMaxValues { get; set; }

        /// @fn public override float Frequency
        /// @brief Channel data frequency (Hz)
        public override float Frequency { get; set; }

        public static void CompleteDictionary(XmlDictionary dictionary)
        {
            // Registers this element name, then the names the base class uses.
            dictionary.Add(XmlElem_WlDelsysOrientAccuracyChannel);
            WlDelsysChannel.CompleteDictionary(dictionary);
        }

        public override void GetSetupFrom(XmlReader reader)
        {
            // Setup must sit inside this class's own element, otherwise the XML is rejected.
            if (!reader.IsStartElement(XmlElem_WlDelsysOrientAccuracyChannel))
                throw new WlException(WlException.WL_XMLInvalid);

            // Consumes the wrapper around the base setup so it matches PutSetupTo.
            reader.ReadStartElement();
            base.GetSetupFrom(reader);
            reader.ReadEndElement();

        }

        public override void PutSetupTo(XmlWriter writer)
        {
            // Writes the wrapper element that GetSetupFrom requires.
            writer.WriteStartElement(XmlElem_WlDelsysOrientAccuracyChannel);

            base.PutSetupTo(writer);

            writer.WriteEndElement();
        }
    }
}
