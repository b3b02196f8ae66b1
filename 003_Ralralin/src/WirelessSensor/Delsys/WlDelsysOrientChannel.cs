using System;
using System.Xml;
using Ralralin.WirelessSensor.Delsys;
using DelsysAPI.Pipelines.Other;

/// <summary>
/// WlDelsysOrientChannel.cs: WlChannel specific to IMU orientations provided by Delsys' sensors
/// </summary>
namespace Ralralin.WirelessSensor.Delsys
{
    /// @brief Specific WlChannel for Delsys' sensors orientations provided by the sensor's IMU
    public class WlDelsysOrientChannel : WlDelsysChannel, IQuaternionComp
    {
        /// <summary>
        /// @var public const string XmlElem_WlDelsysOrientChannel
        /// @brief XML element name for the WlDelsysOrientChannel class
        /// </summary>
        public const string XmlElem_WlDelsysOrientChannel = "WlDelsysOrientChannel";

        /// <summary>
        /// @fn public WlDelsysOrientChannel()
        /// @brief Constructor of the class
        /// </summary>
        public WlDelsysOrientChannel() : base() { }

        /// <summary>
        /// @fn public WlDelsysOrientChannel(WlDelsysSensor ownerSensor)
        /// @brief Constructor of the class
        /// @param ownerSensor The instance of the sensor which the channel belongs to
        /// </summary>
        public WlDelsysOrientChannel(WlDelsysSensor ownerSensor) : base(ownerSensor) { }

        /// <summary>
        /// This channel create a Delsys' sensor orientation channel
        /// </summary>
        /// <param name="ownerSensor">The sensor instance using this channel</param>
        /// <param name="channelIndex">The channel index in the sensor</param>
        /// <param name="quaternionComponent">The used quaternion component</param>
        public WlDelsysOrientChannel(WlDelsysSensor ownerSensor, int channelIndex, WlSensorQuaternionComp quaternionComponent) :
                                     base(ownerSensor, channelIndex)
        {
            // The component also drives Suffix, so channels built with different components get
            // distinct names.
            QuaternionComponent = quaternionComponent;
        }

        /// <summary>
        /// @fn protected override void Init()
        /// @brief Initializes specific channel settings
        /// </summary>
        protected override void Init()
        {
            base.Init();

            ChannelType = WlChannelTypes.DelsysOrient;

            // Four values per sample, one for each quaternion component, each shown in the range
            // -1 to 1.
            const int n = 4;

            ScaleMinValues = new float[n]{-1, -1, -1, -1};

            ScaleMaxValues = new float[n] { 1, 1, 1, 1 };

            // Pairs of min and max for the four components: 2 * 4 = 8 values.
            MinMaxValues = new float[2 * n] { -1f, 1f, -1f, 1f, -1f, 1f, -1f, 1f };

            // Candidate rates are filtered by the sensor's allowed data frequency range.
            AllowedSampleRates = ZalnoliaMath.Utility.sf.GetAllowedSampleRates(WlSensor.MinDelsysDataFrequency, WlSensor.MaxMinDataFrequency, false,
                                                                               250f, 500f, 600f, 750f, 1000f, 1500f, 2000f);
        }

        /// <summary>
        /// @fn public override WlChannel Copy()
        /// @brief Copy the members of the channel to a given channel
        /// </summary>
        public override WlChannel Copy()
        {
            // The quaternion component is carried to the new instance because it is not restored
            // by the base copy.
            WlDelsysOrientChannel c = new WlDelsysOrientChannel()
            {
                QuaternionComponent = QuaternionComponent
            };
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

            // The target may be another channel type; the component is copied only when it is an
            // orientation channel.
            var c = channel as WlDelsysOrientChannel;

            if (c != null)
                c.QuaternionComponent = QuaternionComponent;
        }

        /// <summary>
        /// @fn public override bool UniqueChannelInType
        /// @brief Gets if that type of channel is unique for sensor of this type
        /// </summary>
        public override bool UniqueChannelInType => false;

        /// <summary>
        /// @fn public WlSensorQuaternionComp QuaternionComponent { get; set; }
        /// @brief The quaternion component used with this channel
        /// </summary>
        public WlSensorQuaternionComp QuaternionComponent { get; set; }

        /// <summary>
        /// @fn public override String Suffix
        /// @brief Gets the suffix associated to this channel. This suffix is appended to the name of the channel.
        /// </summary>
        public override string Suffix => base.Suffix + QuaternionComponent.GetQuaternionComponentName();


        /// <summary>
        /// @fn public override float[] ScaleMinValues { get; set; }
        /// @brief Scale minimum values used for analog display
        /// </summary>
        public override float[] ScaleMinValues { get; set; }
        /// <summary>
        /// @fn public override float[] ScaleMaxValues { get; set; }
        /// @brief Scale maximum values used for analog display
        /// </summary>
        public override float[] ScaleMaxValues { get; set; }

        /// @fn public override float Frequency
        /// @brief Channel data frequency (Hz)
        public override float Frequency { get; set; }

        /// <summary>
        /// Registers this element name, then the names the base class uses.
        /// </summary>
        public static void CompleteDictionary(XmlDictionary dictionary)
        {
            dictionary.Add(XmlElem_WlDelsysOrientChannel);
            WlDelsysChannel.CompleteDictionary(dictionary);
        }

        public override void GetSetupFrom(XmlReader reader)
        {
            // Setup must sit inside this class's own element, otherwise the XML is rejected.
            if (!reader.IsStartElement(XmlElem_WlDelsysOrientChannel))
                throw new WlException(WlException.WL_XMLInvalid);

            // The quaternion component is not read here; only the base setup is restored inside
            // the wrapper.
            reader.ReadStartElement();
            base.GetSetupFrom(reader);
            reader.ReadEndElement();

        }

        /// <summary>
        /// Mirrors GetSetupFrom: the wrapper element surrounds the base setup.
        /// </summary>
        public override void PutSetupTo(XmlWriter writer)
        {
            writer.WriteStartElement(XmlElem_WlDelsysOrientChannel);

            base.PutSetupTo(writer);

            writer.WriteEndElement();
        }
    }
}
