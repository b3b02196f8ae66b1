/*
 * Defines WlQSenseGyroChannel, a WlQSenseChannel that can be built bare, from an owning
 * WlQSenseSensor, from that sensor plus a channel index, or from those plus a WlSensorAxis. It
 * overrides the base channel's copy, scale, noise level and uniqueness members. It has no binary
 * stream overrides of its own, so that form of persistence is left to the base class. XML setup
 * goes through GetSetupFrom and PutSetupTo, and the static CompleteDictionary takes an
 * XmlDictionary.
 */
namespace Ralralin.WirelessSensor.QSense {
    using System.Xml;
    using System.Xml.Serialization;
    using System.Runtime.CompilerServices;

    public class WlQSenseGyroChannel : WlQSenseChannel {
        private float[] scaleMinValues;

        private float[] scaleMaxValues;

        /// <summary>
        /// XML element name for this channel type; being const, its text is copied into referencing
        /// assemblies when they are built.
        /// </summary>
        public const string XmlElem_WlQSenseGyroChannel = "WlQSenseGyroChannel";

        [MethodImpl(MethodImplOptions.NoInlining)]
        public WlQSenseGyroChannel() {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public WlQSenseGyroChannel(WlQSenseSensor ownerSensor) {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public WlQSenseGyroChannel(WlQSenseSensor ownerSensor, int channelIndex) {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public WlQSenseGyroChannel(WlQSenseSensor ownerSensor, int channelIndex, WlSensorAxis axis) {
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
            // Reports true for every instance, regardless of the axis or index given at
            // construction.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return true;
            }
        }

        public override float[] ScaleMinValues {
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

        public override int Scale {
            // As shown, the getter yields 0 and the setter takes no action on the value it
            // receives.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return 0;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
            }
        }

        public override float NoiseLevel {
            // Read-only here, with no setter to override; the getter yields 0f.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return 0f;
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
