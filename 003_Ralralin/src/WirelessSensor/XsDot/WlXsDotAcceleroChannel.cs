using System.Xml;
using System.IO;

namespace Ralralin.WirelessSensor.XsDot
{
    /// <summary>
    /// Accelerometer channel; it fixes the channel type to acceleroChannelType, and the caller
    /// gives only the index and axis.
    /// </summary>
    public class WlXsDotAcceleroChannel : WlXsDotChannel
    {
        /// <summary>
        /// These fields hide the base class's private scale fields, but the overrides below do not
        /// read them.
        /// </summary>
        private float[] scaleMinValues;
        private float[] scaleMaxValues;
        private bool freeAcceleration;

        // Contants for archiving & setup managment
        public const string XmlElem_WlXsDotAcceleroChannel = "WlXsDotAcceleroChannel";

        /// <summary>
        /// Parameterless form for deserialization.
        /// </summary>
        public WlXsDotAcceleroChannel() : base()
               {; }
        public WlXsDotAcceleroChannel(WlXsDotSensor ownerSensor) : this(ownerSensor, 0, WlSensorAxis.X) {; }
        public WlXsDotAcceleroChannel(WlXsDotSensor ownerSensor, int channelIndex) : this(ownerSensor, channelIndex, WlSensorAxis.X) { ; }
        public WlXsDotAcceleroChannel(WlXsDotSensor ownerSensor, int channelIndex, WlSensorAxis axis)
            : base(ownerSensor, WlChannelTypes.acceleroChannelType, channelIndex, axis)
        { ; }

        /// <summary>
        /// Overrides the base Init and also does nothing.
        /// </summary>
        protected override void Init()
        {
           
        }

        public override WlChannel Copy()
        {
            return null;
        }

        public override void Copy(WlChannel channel, ChannelDataCopyModes channelDataCopyMode = ChannelDataCopyModes.copyReference)
        {
        }

        /// <summary>
        /// Always 0, so no sample is treated as noise by level.
        /// </summary>
        public override float NoiseLevel
        {
            get
            {
                const float noiseLevel = 0;
                return noiseLevel;
            }
        }

        /// <summary>
        /// Always reads true; assigning false has no effect.
        /// </summary>
        public virtual bool FreeAcceleration
        {
            get { return true; }
            set
            {
            }
        }

        /// <summary>
        /// True means only one accelerometer channel is expected per sensor.
        /// </summary>
        public override bool UniqueChannelInType
        {
            get { return true; }
        } 

        public override void PutTo(BinaryWriter writer)
        {
        }

        public override void GetFrom(BinaryReader reader, int version)
        {
        }

        public static new void CompleteDictionary(XmlDictionary dictionary)
        {
        }

        /// <summary>
        /// Read as null; assignments are dropped.
        /// </summary>
        public override float[] ScaleMinValues
        {
            get { return null; }
            set { }
        }
        
        public override float[] ScaleMaxValues
        {
            get { return null; }
            set { }
        }

        public override void GetSetupFrom(XmlReader reader)
        {
        }

        public override void PutSetupTo(XmlWriter writer)
        {
        }
    }
}
