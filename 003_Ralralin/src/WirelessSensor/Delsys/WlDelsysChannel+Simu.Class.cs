using System.Linq;
using Instruments.Sensors;
using Shimmer.Basic;
using DelsysAPI.Channels;
using DelsysAPI.Configuration.Sensors.Trignos;

namespace Ralralin.WirelessSensor.Delsys
{
    /// <summary>
    /// Simulated wireless sensor channel from Delsys sensor
    /// </summary>
    public class WlDelsysSimuChannel : WlDelsysChannel
    {
        /// <summary>
        /// Simulated channel: type Simu, no display scales and a programmable frequency.
        /// </summary>
        private readonly int imgCh;
        private float[] values;
        private float[] initValues;

        #region Constructors

        /// <summary>
        /// Don't use this constructor, use other Constructors, it's only for method Copy
        /// </summary>
        protected WlDelsysSimuChannel()
        {
        }

        /// <summary>
        /// Create a WlDelsysSimuChannel
        /// </summary>
        /// <param name="ownerSensor">Owner Delsys sensor</param>
        public WlDelsysSimuChannel(WlDelsysSensor ownerSensor) : base(ownerSensor, WlChannelTypes.Simu)
        { }

        /// <summary>
        /// Create a WlDelsysSimuChannel
        /// </summary>
        /// <param name="ownerSensor">Owner Delsys sensor</param>
        /// <param name="channelIndex">This channel index in same type on same sensor</param>
        public WlDelsysSimuChannel(WlDelsysSensor ownerSensor, int channelIndex) : base(ownerSensor, WlChannelTypes.Simu, channelIndex)
        { }
        #endregion Constructors

        public override WlChannel Copy()
        {
            // Created empty, then filled from this instance by Copy.
            WlDelsysSimuChannel channel = new WlDelsysSimuChannel();
            channel.Copy(this);
            return channel;
        }

        public override void Copy(WlChannel channel, ChannelDataCopyModes channelDataCopyMode = ChannelDataCopyModes.copyReference)
        {
            base.Copy(channel, channelDataCopyMode);
        }

        public override bool FrequencyIsProgrammable
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// No scales: ScalesCount is zero and both scale arrays read back null; assigned values are
        /// dropped.
        /// </summary>
        public override int ScalesCount { get { return 0; } }

        public override float[] ScaleMinValues { get { return null; } set { } }

        public override float[] ScaleMaxValues { get { return null; } set { } }


    }
}
