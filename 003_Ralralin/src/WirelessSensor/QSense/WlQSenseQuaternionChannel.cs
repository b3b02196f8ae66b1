
/*
 * Defines WlQSenseQuaternionChannel, a WlQSenseChannel that also implements iCopyable. It is built
 * bare, from an owning WlQSenseSensor, or from that sensor, a channel index and a
 * WlSensorQuaternionComp, which takes the place of the axis the other channel types receive. The
 * component is exposed through QuaternionComponent, and Suffix is overridden alongside copying,
 * uniqueness and the scale arrays. XML setup goes through GetSetupFrom and PutSetupTo, and the
 * static CompleteDictionary takes an XmlDictionary.
 */
namespace Ralralin.WirelessSensor.QSense {
    using System.Xml;
    using System.Xml.Serialization;
    using System.Runtime.CompilerServices;

    public class WlQSenseQuaternionChannel : WlQSenseChannel, iCopyable {
        private WlSensorQuaternionComp quaternionComponent;

        private float[] scaleMinValues;

        private float[] scaleMaxValues;

        /// <summary>
        /// XML element name for this channel type; as a const, its text is compiled into
        /// referencing assemblies.
        /// </summary>
        public const string XmlElem_WlQSenseQuaternionChannel = "WlQSenseQuaternionChannel";

        [MethodImpl(MethodImplOptions.NoInlining)]
        public WlQSenseQuaternionChannel() {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public WlQSenseQuaternionChannel(WlQSenseSensor ownerSensor) {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public WlQSenseQuaternionChannel(WlQSenseSensor ownerSensor, int channelIndex, WlSensorQuaternionComp quaternionComponent) {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void Init() {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override WlChannel Copy() {
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Copy(WlChannel channel, ChannelDataCopyModes channelDataCopyMode = ChannelDataCopyModes.copyReference) {
        }

        public override bool UniqueChannelInType {
            // Reports true for every instance, whichever quaternion component it was built with.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return true;
            }
        }

        public WlSensorQuaternionComp QuaternionComponent {
            // The getter yields the default value of WlSensorQuaternionComp rather than a
            // constructor-supplied component.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return default(WlSensorQuaternionComp);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
            }
        }

        public override string Suffix {
            // Overrides the base Suffix; the getter yields null, so callers building names from it
            // must handle null.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return null;
            }
        }

        public override float[] ScaleMinValues {
            // The getter yields null, so callers need a null check before indexing.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return null;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
            }
        }

        public override float[] ScaleMaxValues {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return null;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void CompleteDictionary(XmlDictionary dictionary) {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void GetSetupFrom(XmlReader reader) {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void PutSetupTo(XmlWriter writer) {
        }
    }
}
