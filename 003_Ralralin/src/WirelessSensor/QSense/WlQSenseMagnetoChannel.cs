/*
 * Defines WlQSenseMagnetoChannel, a WlQSenseChannel that can be built bare, from an owning
 * WlQSenseSensor, from that sensor plus a channel index, or from those plus a WlSensorAxis. It
 * overrides copying, uniqueness and the two scale arrays. Scale and NoiseLevel are not overridden,
 * so both come from the base channel. XML setup goes through GetSetupFrom and PutSetupTo, and the
 * static CompleteDictionary takes an XmlDictionary.
 */
namespace Ralralin.WirelessSensor.QSense {
    using System.Xml;
    using System.Xml.Serialization;
    using System.Runtime.CompilerServices;

    public class WlQSenseMagnetoChannel : WlQSenseChannel {
        private float[] scaleMinValues;

        private float[] scaleMaxValues;

        /// <summary>
        /// XML element name for this channel type; being const, its text is compiled into
        /// referencing assemblies.
        /// </summary>
        public const string XmlElem_WlQSenseMagnetoChannel = "WlQSenseMagnetoChannel";

        [MethodImpl(MethodImplOptions.NoInlining)]
        public WlQSenseMagnetoChannel() {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public WlQSenseMagnetoChannel(WlQSenseSensor ownerSensor) {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public WlQSenseMagnetoChannel(WlQSenseSensor ownerSensor, int channelIndex) {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public WlQSenseMagnetoChannel(WlQSenseSensor ownerSensor, int channelIndex, WlSensorAxis axis) {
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
            // Reports true for every instance of this type.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return true;
            }
        }

        public override float[] ScaleMinValues {
            // The getter yields null, so callers that index the array must check it first.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return null;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
            }
        }

        public override float[] ScaleMaxValues {
            // Like ScaleMinValues, the getter yields null and callers must check for it.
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
