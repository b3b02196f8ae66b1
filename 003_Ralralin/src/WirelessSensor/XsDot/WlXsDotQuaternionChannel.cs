using System.Xml;
using Ralralin.WirelessSensor;

namespace Ralralin.WirelessSensor.XsDot
{
    /// <summary>
    /// Quaternion channel. Each instance stands for one component, picked by
    /// WlSensorQuaternionComp, and the base axis is always W.
    /// </summary>
    public class WlXsDotQuaternionChannel : WlXsDotChannel, IQuaternionChannel
    {

        // Contants for XsDot managment
        public const string XmlElem_WlXsDotQuaternionChannel = "WlXsDotQuaternionChannel";

        /// <summary>
        /// This field is not read; the QuaternionComponent property below returns a fixed default.
        /// </summary>
        private WlSensorQuaternionComp quaternionComponent;
        private float[] scaleMinValues;
        private float[] scaleMaxValues;

        // Constructors
        public WlXsDotQuaternionChannel(WlXsDotSensor ownerSensor) : this(ownerSensor, 0, WlSensorQuaternionComp.w) { }
        /// <summary>
        /// Parameterless form for deserialization; the component is left at its default.
        /// </summary>
        public WlXsDotQuaternionChannel() : base() { }
        /// <summary>
        /// The component is passed through the QuaternionComponent property, so whatever that
        /// setter keeps applies here too.
        /// </summary>
        public WlXsDotQuaternionChannel(WlXsDotSensor ownerSensor, int channelIndex, WlSensorQuaternionComp quaternionComponent) :
            base(ownerSensor, WlChannelTypes.quaternionChannelType, channelIndex, WlSensorAxis.W)
        { QuaternionComponent = quaternionComponent; }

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
        /// True means only one quaternion channel is expected per sensor, even though each instance
        /// names a single component.
        /// </summary>
        public override bool UniqueChannelInType
        {
            get { return true; }
        }

        /// <summary>
        /// Retourne la composant du quaternion
        /// </summary>
        public WlSensorQuaternionComp QuaternionComponent
        {
            // Always returns default(WlSensorQuaternionComp), whatever was assigned.
            get { return default(WlSensorQuaternionComp); }
            set {
            }
        }

        /// <summary>
        /// Null suffix: code that builds names from it must allow for null.
        /// </summary>
        public override string Suffix
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// Read as null; assignments are ignored.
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

        public static new void CompleteDictionary(XmlDictionary dictionary)
        {
        
        }

        public override void GetSetupFrom(XmlReader reader)
        {
        }

        public override void PutSetupTo(XmlWriter writer)
        {
        }
    }
}
