using System;
using System.Xml;

namespace Ralralin.WirelessSensor.Delsys
{
    /// <summary>
    /// Wireless EMG channel from Delsys sensor
    /// </summary>
    public class WlDelsysEMGChannel : WlDelsysChannel
    {
        /// <summary>
        /// Changing it through EmgMode marks the channel modified before the new mode is stored.
        /// </summary>
        private EmgModes emgMode;
        private float[] dataMin, dataMax;

        public const string XmlElem_WlDelsysEMGChannel = "WlDelsysEMGChannel";
        /// <summary>
        /// Empty constructor that can be used in WlDelsysChannel.TypeFromName
        /// </summary>
        public WlDelsysEMGChannel() { }

        /// <summary>
        /// Create EMG channel with default setting
        /// </summary>
        /// <param name="ownerSensor"></param>
        public WlDelsysEMGChannel(WlDelsysSensor ownerSensor) : this(ownerSensor, 0){ }
        
        /// <summary>
        /// Create EMG channel with different scales
        /// </summary>
        /// <param name="ownerSensor"></param>
        /// <param name="scales"></param>
        public WlDelsysEMGChannel(WlDelsysSensor ownerSensor, float[] scales) : this(ownerSensor, 0) {

        }

        /// <summary>
        /// Create EMG channel related to a Delsys sensor
        /// </summary>
        /// <param name="ownerSensor">Delsys sensor which owns this channel</param>
        public WlDelsysEMGChannel(WlDelsysSensor ownerSensor, int channelIndex, bool uniqueChannelInType = true, EmgModes emgMode = EmgModes.Raw)
            : base(ownerSensor, WlChannelTypes.EMG, channelIndex)
        {
            // Set after the base constructor, so any Init run from there sees the default mode and
            // not emgMode.
            this.uniqueChannelInType = uniqueChannelInType;
            this.EmgMode = emgMode;
        }

        /// <summary>
        /// Each mode sets the same two-element array on both min and max; modes outside the list
        /// get { 0, 0 }.
        /// </summary>
        private void UpdateScales(EmgModes a)
        {
            switch (a) {
                case EmgModes.Raw:
                    // The setters below throw if a new array has a length different from the
                    // current one, so every case keeps two elements.
                    ScaleMaxValues = new float[] { 0,10 };
                    ScaleMinValues = new float[] { 0,10 };
                        break;
                case EmgModes.AbsWithEnv:
                    ScaleMaxValues = new float[] { 0, 10 };
                    ScaleMinValues = new float[] { 0, 10 };
                    break;
                case EmgModes.AvgRectified:
                    ScaleMaxValues = new float[] { 0, 10 };
                    ScaleMinValues = new float[] { 0, 10 };
                    break;
                case EmgModes.BandpassFilter:
                    ScaleMaxValues = new float[] {0,800};
                    ScaleMinValues = new float[] {0,800};
                        break;
                case EmgModes.RawWithEnv:
                    ScaleMaxValues = new float[] { 0,0.1f };
                    ScaleMinValues = new float[] { 0,0.1f };
                        break;
                case EmgModes.Rms:
                    ScaleMaxValues = new float[] { 0,100 };
                    ScaleMinValues = new float[] { 0,100 };
                        break;
                case EmgModes.SquareWithEnv:
                    ScaleMaxValues = new float[] { 0,10 };
                    ScaleMinValues = new float[] { 0,10 };
                        break;
                default:
                    ScaleMinValues = new float[] { 0,0};
                    ScaleMaxValues = new float[] { 0,0 };
                    break;

                
            }
                
        }

        protected override void Init()
        {
            // Scales are set before base.Init so the base sees them already in place.
            this.UpdateScales(EmgMode);
            base.Init();
        }

        public override WlChannel Copy()
        {
            WlDelsysEMGChannel channel = new WlDelsysEMGChannel();
            channel.Copy(this);
            return channel;
        }

        public override void Copy(WlChannel channel, ChannelDataCopyModes channelDataCopyMode = ChannelDataCopyModes.copyReference)
        {
            // A channel of another type is ignored and nothing is copied, including the base
            // state.
            if (!(channel is WlDelsysEMGChannel))
                return;
            WlDelsysEMGChannel WlDelsysEMGChannel = (WlDelsysEMGChannel)channel;
            // The scale arrays are shared with the source, not copied, so changes to one show in
            // both.
            EmgMode = WlDelsysEMGChannel.EmgMode;
            ScaleMaxValues = WlDelsysEMGChannel.ScaleMaxValues;
            ScaleMinValues = WlDelsysEMGChannel.ScaleMinValues;
            base.Copy(channel, channelDataCopyMode);
        }

        public EmgModes EmgMode
        {
            get { return emgMode; }
            set
            {
                // Modified is called before the field changes, so it still sees the old mode.
                Modified();
                emgMode = value;
                UpdateScales(emgMode);
            }
        }

        /// <summary>In the envelope modes: whether the signal is rectified before the envelope is taken, and the
        /// envelope's cut-off frequency, Hz.</summary>
        public bool RectifySignal { get; set; } = true;
        public double EnvelopeCutOff { get; set; } = 6.0;

        public override string ChannelTypeName { get { return "EMG" + (UniqueChannelInType? "" : ChannelIndex.ToString()) + " [" + Utils.WlBiosignalUnits[(int)WlBiosignalTypes.EMG] + "]"; } }

        public override float[] ScaleMinValues
        {
            get { return dataMin; } 
            // The first assignment may have any length; after that only null or an array of the
            // same length is accepted.
            set { if (dataMin != null && value != null && value.Length != dataMin.Length) throw new ArgumentOutOfRangeException(); dataMin = value; }
        }

        public override float[] ScaleMaxValues
        {
            get { return dataMax; }
            set { if (dataMax != null && value != null && value.Length != dataMax.Length) throw new ArgumentOutOfRangeException(); dataMax = value; }
        }

        /// <summary>
        /// The rate follows the owner's mode, sub-mode and sampling mode; any other combination
        /// gives -1, which PrepareToRecord would turn into a negative capacity. It cannot be set.
        /// </summary>
        public override float Frequency
        {
            get{ 
                switch (OwnerSensor.Mode)
                {
                    case OperationModes.SDK_MODE:
                        switch (OwnerSensor.SubMode) { 
                            case SubOperationModes.SAMPLING:
                                switch (OwnerSensor.SamplingMode) {
                                    case SamplingModes.HiFi: return 2160f;
                                    case SamplingModes.PowerSave: return 370f;
                                    case SamplingModes.UltraStreaming: return 4350;
                                    default: return -1;
                                }                                
                            case SubOperationModes.CONFIGURE:
                                switch (OwnerSensor.SamplingMode)
                                {
                                    case SamplingModes.HiFi: return 2160f;
                                    case SamplingModes.PowerSave: return 370f;
                                    case SamplingModes.UltraStreaming: return 4355f;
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
                                    case SamplingModes.HiFi: return 2160f;
                                    case SamplingModes.PowerSave: return 370f;
                                    case SamplingModes.UltraStreaming: return 4350f;
                                    default: return -1;
                                }
                            case SubOperationModes.CONFIGURE:
                                switch (OwnerSensor.SamplingMode)
                                {
                                    // In emulation while configuring the rates are not round
                                    // numbers, unlike the sampling sub-mode.
                                    case SamplingModes.HiFi: return 2148.148f;
                                    case SamplingModes.PowerSave: return 370.370f;
                                    case SamplingModes.UltraStreaming: return 4351.7f;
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
        /// Raw mode gives 3, every other mode 1; the argument is not used.
        /// </summary>
        private float GetScalePowerOfTen(int a) {
            switch (EmgMode)
            {
                case EmgModes.Raw:
                    return 3;
                default:
                    return 1;
            }
        }

        #region Preferences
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
            // If WlDelsysEMGChannel change, codes here should be adapted according to the previous version of channel setup
            base.GetSetupFrom(reader);
        }

        /// <summary>
        /// Write channel setup to an XmlWriter, inverse of GetSetupFrom()
        /// </summary>
        /// <param name="writer">XmlWriter to get setup to</param>
        public override void PutSetupTo(XmlWriter writer)
        {
            // If WlDelsysEMGChannel change, codes here should be adapted according to the previous version of channel setup, and a new previous version should be created to
            // distinguish the new version and the previous version, simply read directly from reader(which will be in a loop that read all the channels), read till element 
            // name is WlDelsysEMGChannel, make a test to read or not, read other data, move the reader to the next position, the loop will finally meet the first element 
            // of the new version and the channel can then be read.
            base.PutSetupTo(writer);
        }
        #endregion Preferences

    }
}
