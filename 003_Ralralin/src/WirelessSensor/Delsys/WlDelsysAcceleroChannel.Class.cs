using System;
using System.Windows.Forms;
using System.Xml;
using System.Linq;

namespace Ralralin.WirelessSensor.Delsys
{
    /// <summary>
    /// Wireless AccelerationMagnitude channel from Delsys sensor
    /// </summary>
    public class WlDelsysAcceleroChannel : WlDelsysChannel
    {
        public const string XmlElem_WlDelsysAcceleroChannel = "WlDelsysAcceleroChannel";
        /// <summary>
        /// Scales hold three ranges, the same length for min and max, with no length check in the
        /// setters.
        /// </summary>
        private float[] dataMin, dataMax;

        /// <summary>
        /// Empty constructor that can be used in WlDelsysChannel.TypeFromName
        /// </summary>
        public WlDelsysAcceleroChannel() { }
        
        /// <summary>
        /// Create X Accelerometer channel with default setting
        /// </summary>
        /// <param name="ownerSensor">Delsys sensor</param>
        public WlDelsysAcceleroChannel(WlDelsysSensor ownerSensor) : this(ownerSensor, 0) { }

        /// <summary>
        /// Create AccelerationMagnitude channel with default setting
        /// </summary>
        /// <param name="ownerSensor">Delsys sensor</param>
        /// <param name="channelIndex">Index of this channel in other AccelerationMagnitude channels of the Delsys sensor</param>
        public WlDelsysAcceleroChannel(WlDelsysSensor ownerSensor, int channelIndex) : this(ownerSensor, channelIndex, WlSensorAxis.X) { }

        /// <summary>
        /// Create AccelerationMagnitude channel with default setting
        /// </summary>
        /// <param name="ownerSensor">Delsys sensor</param>
        /// <param name="channelIndex">Index of this channel in other AccelerationMagnitude channels of the Delsys sensor</param>
        /// <param name="axis">Axis of the AccelerationMagnitude</param>
        public WlDelsysAcceleroChannel(WlDelsysSensor ownerSensor, int channelIndex, WlSensorAxis axis)
            : base(ownerSensor, WlChannelTypes.Accelero, channelIndex, axis)
        { uniqueChannelInType = true; }

        /// <summary>
        /// Three symmetric ranges, ±50, ±20 and ±4, are set before base.Init.
        /// </summary>
        protected override void Init()
        {
            this.ScaleMaxValues = new float[] { 50, 20, 4 };
            this.ScaleMinValues = new float[] { -50, -20, -4 };
            base.Init();
        }

        public override WlChannel Copy()
        {
            WlDelsysAcceleroChannel channel = new WlDelsysAcceleroChannel();
            channel.Copy(this);
            return channel;
        }

        public override void Copy(WlChannel channel, ChannelDataCopyModes channelDataCopyMode = ChannelDataCopyModes.copyReference)
        {
            // Another channel type is ignored and nothing is copied.
            if (!(channel is WlDelsysAcceleroChannel))
                return;
            WlDelsysAcceleroChannel WlDelsysAcceleroChannel = (WlDelsysAcceleroChannel)channel;
            // The arrays are shared with the source, not copied.
            ScaleMaxValues = WlDelsysAcceleroChannel.ScaleMaxValues;
            ScaleMinValues = WlDelsysAcceleroChannel.ScaleMinValues;
            base.Copy(channel, channelDataCopyMode);
        }

        /// <summary>
        /// Always true, whatever uniqueChannelInType holds.
        /// </summary>
        public override bool UniqueChannelInType { get { return true; } }
        public override float[] ScaleMinValues
        {
            get { return dataMin; }
            set { dataMin = value; }
        }

        public override float[] ScaleMaxValues
        {
            get { return dataMax; }
            set { dataMax = value; }
        }

        /// <summary>
        /// Shared by the motion channels; emulation rates differ from SDK rates, and unknown
        /// combinations give -1. Setting throws.
        /// </summary>
        public override float Frequency
        {
            get
            {
                switch (OwnerSensor.Mode)
                {
                    case OperationModes.SDK_MODE:
                        switch (OwnerSensor.SubMode)
                        {
                            case SubOperationModes.SAMPLING:
                                switch (OwnerSensor.SamplingMode)
                                {
                                    case SamplingModes.HiFi: return 148.148f;
                                    case SamplingModes.PowerSave: return 370f;
                                    // 1555.5555555555555 is stored as the nearest float.
                                    case SamplingModes.UltraStreaming: return 1555.5555555555555f;
                                    default: return -1;
                                }
                            case SubOperationModes.CONFIGURE:
                                switch (OwnerSensor.SamplingMode)
                                {
                                    case SamplingModes.HiFi: return 148.148f;
                                    case SamplingModes.PowerSave: return 370f;
                                    case SamplingModes.UltraStreaming: return 1555.5555555555555f;
                                    default: return -1;
                                }
                            default: return -1;
                        }
                    case OperationModes.EMULATE_MODE:
                        switch (OwnerSensor.SubMode)
                        {
                            case SubOperationModes.SAMPLING:
                                switch (OwnerSensor.SamplingMode)
                                {
                                    case SamplingModes.HiFi: return 296.0f;
                                    case SamplingModes.PowerSave: return 296f;
                                    case SamplingModes.UltraStreaming: return 1481.5f;
                                    default: return -1;
                                }
                            case SubOperationModes.CONFIGURE:
                                switch (OwnerSensor.SamplingMode)
                                {
                                    case SamplingModes.HiFi: return 296.2f;
                                    case SamplingModes.PowerSave: return 296.296f;
                                    case SamplingModes.UltraStreaming: return 1481.48f;
                                    default: return -1;
                                }
                            default: return -1;
                        }
                    default: return -1;
                }
            }

            set { throw new ArgumentOutOfRangeException(); }
        }

        /// <summary>
        /// Constant 1; the argument is not used.
        /// </summary>
        private float GetScalePowerOfTen(int a)
        {
            return 1;
        }

        /// <summary>
        /// Complete dictionary for serialization 
        /// </summary>
        /// <param name="dictionary">dictionary to complete</param>
        public static void CompleteDictionary(XmlDictionary dictionary)
        {
        }

        /// <summary>
        ///  Read channel setup from an XmlReader, inverse of PutSetupTo()
        /// </summary>
        /// <param name="reader">XmlReader to set setup from, set correctly its position at the beginning !</param>
        public override void GetSetupFrom(XmlReader reader)
        {
            // If WlDelsysAcceleroChannel change, codes here should be adapted according to the previous version of channel setup
            base.GetSetupFrom(reader);
        }

        /// <summary>
        /// Write channel setup to an XmlWriter, inverse of GetSetupFrom()
        /// </summary>
        /// <param name="writer">XmlWriter to get setup to</param>
        public override void PutSetupTo(XmlWriter writer)
        {
            // If WlDelsysAcceleroChannel change, codes here should be adapted according to the previous version of channel setup, and a new previous version should be created to
            // distinguish the new version and the previous version, simply read directly from reader(which will be in a loop that read all the channels), read till element 
            // name is WlDelsysAcceleroChannel, make a test to read or not, read other data, move the reader to the next position, the loop will finally meet the first element 
            // of the new version and the channel can then be read.
            base.PutSetupTo(writer);
        }
    }
}
