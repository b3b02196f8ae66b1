/*
 * Defines WlQSenseAcceleroChannel, a WlQSenseChannel that can be built bare, from an owning
 * WlQSenseSensor, from that sensor plus a channel index, or from those plus a WlSensorAxis. It
 * overrides the base channel's copy, scale, noise level and uniqueness members and adds a virtual
 * FreeAcceleration flag. State is kept in two forms: a binary one through PutTo and GetFrom, where
 * GetFrom also receives a format version, and an XML setup through PutSetupTo and GetSetupFrom.
 * The static CompleteDictionary takes an XmlDictionary for the XML side.
 */
namespace Ralralin.WirelessSensor.QSense {
    using System.IO;
    using System.Xml;
    using System.Xml.Serialization;
    using System.Runtime.CompilerServices;

    public class WlQSenseAcceleroChannel : WlQSenseChannel {
        private float[] scaleMinValues;

        private float[] scaleMaxValues;

        private bool freeAcceleration;

        /// <summary>
        /// XML element name for this channel type; being const, its text is copied into every
        /// referencing assembly at build time, so a change reaches those assemblies only after they
        /// are rebuilt.
        /// </summary>
        public const string XmlElem_WlQSenseAcceleroChannel = "WlQSenseAcceleroChannel";

        /// <summary>
        /// NoInlining keeps each marked member as its own call frame, so it shows up separately in
        /// stack traces and profilers.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public WlQSenseAcceleroChannel() {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public WlQSenseAcceleroChannel(WlQSenseSensor ownerSensor) {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public WlQSenseAcceleroChannel(WlQSenseSensor ownerSensor, int channelIndex) {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public WlQSenseAcceleroChannel(WlQSenseSensor ownerSensor, int channelIndex, WlSensorAxis axis) {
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
            // Reports true for every instance, whatever its sensor, index or axis.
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
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return 0;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
            }
        }

        public override float NoiseLevel {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return 0f;
            }
        }

        /// <summary>
        /// Virtual, so a subclass can replace both accessors; as shown, the getter yields true for
        /// every instance.
        /// </summary>
        public virtual bool FreeAcceleration {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return true;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void PutTo(BinaryWriter writer) {
        }

        /// <summary>
        /// Unlike PutTo, the read side also receives the stream's format version alongside the
        /// reader.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void GetFrom(BinaryReader reader, int version) {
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
