/*
 * Holds one set of encoder settings: device, codec, preset, rate-control mode, bit rate, QP, GOP
 * length and B-frame count. Four constructors cover four ways of setting it up: full control, rate
 * control without a preset, preset only, and defaults for a device. Save writes the settings as a
 * single XML element, with comments that explain the allowed values.
 */
using System;
using System.Xml;

namespace BioGenICam
{
    public struct B264Parameters
    {
        public int DeviceId;
        public NvCodec Codec;
        public EncoderPreset encoderPreset;
        public bool highLevelControlWithPreset;
        public int BitRate;
        public RateControlMode RcMode;
        public int QP;
        public int GopLength;
        public int NumB;

        /// <summary>
        /// Every field is taken from the caller as given.
        /// </summary>
        public B264Parameters(int deviceId, NvCodec codec, EncoderPreset encoderPreset, bool highLevelControlWithPreset,
            int bitRate, RateControlMode rcMode, int qp, int gopLength, int numB)
        {
            this.DeviceId = deviceId;
            this.Codec = codec;
            this.encoderPreset = encoderPreset;
            this.highLevelControlWithPreset = highLevelControlWithPreset;
            this.BitRate = bitRate;
            this.RcMode = rcMode;
            this.QP = qp;
            this.GopLength = gopLength;
            this.NumB = numB;
        }

        /// <summary>
        /// Rate-control form: encoderPreset is Default and highLevelControlWithPreset is false, so
        /// the explicit bit rate, mode, QP, GOP and B-frame values apply.
        /// </summary>
        public B264Parameters(int deviceId, NvCodec codec, int bitRate, RateControlMode rcMode, int qp, int gopLength,
            int numB)
        {
            this.DeviceId = deviceId;
            this.Codec = codec;
            this.encoderPreset = EncoderPreset.Default;
            this.highLevelControlWithPreset = false;
            this.BitRate = bitRate;
            this.RcMode = rcMode;
            this.QP = qp;
            this.GopLength = gopLength;
            this.NumB = numB;
        }

        /// <summary>
        /// Preset form: highLevelControlWithPreset is true. Save's own comment notes that only
        /// Codec and EncoderPreset are then used. The other fields get fixed defaults.
        /// </summary>
        public B264Parameters(int deviceId, NvCodec codec, EncoderPreset encoderPreset)
        {
            this.DeviceId = deviceId;
            this.Codec = codec;
            this.encoderPreset = encoderPreset;
            this.highLevelControlWithPreset = true;
            this.BitRate = 5000000;
            this.RcMode = RateControlMode.CONSTQP;
            this.QP = 28;
            // -1 is the value the written comment describes as an infinite GOP.
            this.GopLength = -1;
            this.NumB = 0;
        }

        /// <summary>
        /// Same numeric defaults as the preset form, but with preset Default and
        /// highLevelControlWithPreset false, so the rate-control fields take effect.
        /// </summary>
        public B264Parameters(int deviceId)
        {
            this.DeviceId = deviceId;
            this.Codec = NvCodec.H264;
            this.encoderPreset = EncoderPreset.Default;
            this.highLevelControlWithPreset = false;
            this.BitRate = 5000000;
            this.RcMode = RateControlMode.CONSTQP;
            this.QP = 28;
            this.GopLength = -1;
            this.NumB = 0;
        }

        /// <summary>
        /// Public name of the root element; the child element names below are private.
        /// </summary>
        public static string XmlElm_B264Parameters = "GenICamB264Parameters";

        private static string XmlElm_DeviceId = "DeviceId";
        private static string XmlElm_Codec = "Codec";
        private static string XmlElm_EncoderPreset = "EncoderPreset";

        private static string XmlElm_highLevelControlWithPreset =
            "highLevelControlWithPreset";

        private static string XmlElm_BitRate = "BitRate";
        private static string XmlElm_RcMode = "RcMode";
        private static string XmlElm_QP = "QP";
        private static string XmlElm_GopLength = "GopLength";
        private static string XmlElm_NumB = "NumB";

        /// <summary>
        /// Writes the children in a fixed order: DeviceId, Codec, EncoderPreset,
        /// highLevelControlWithPreset, BitRate, RcMode, QP, GopLength, NumB. Enum values are
        /// written by name through ToString.
        /// </summary>
        public void Save(XmlWriter writer, string ofAttribute)
        {
            Exception alocEx = null;

            try
            {
                writer.WriteStartElement(XmlElm_B264Parameters);
                // A null ofAttribute leaves the "of" attribute out entirely.
                if (ofAttribute != null)
                    writer.WriteAttributeString("of", ofAttribute);
                Utilities.WriteElement(writer, XmlElm_DeviceId, this.DeviceId);
                writer.WriteComment("Codec: H264/HEVC, EncoderPreset: Default/HQ/LowLatencyHP/HP/LowLatencyHQ/Lossless");
                Utilities.WriteElement(writer, XmlElm_Codec, this.Codec.ToString());
                Utilities.WriteElement(writer, XmlElm_EncoderPreset, this.encoderPreset.ToString());
                writer.WriteComment("highLevelControlWithPreset: if true only Codec and EcoderPreset are used");
                Utilities.WriteElement(writer, XmlElm_highLevelControlWithPreset, this.highLevelControlWithPreset);
                // These comments are written before BitRate, so they sit just ahead of the
                // rate-control elements they describe.
                writer.WriteComment(
                    "RcMode: CONSTQP / VBR / CBR / VBR_MINQP / _2_PASS_QUALITY / _2_PASS_FRAMESIZE_CAP / _2_PASS_VBR");
                writer.WriteComment(
                    "QP (used w CONSTQP or as initial value): low: high quality & BitRate, high: low quality & BitRate, default=28(?)");
                writer.WriteComment(
                    "GopLength: -1 = infinite or 2 for seconds, NumB : 3(optimal)");
                Utilities.WriteElement(writer, XmlElm_BitRate, this.BitRate);
                Utilities.WriteElement(writer, XmlElm_RcMode, this.RcMode.ToString());
                Utilities.WriteElement(writer, XmlElm_QP, this.QP);
                Utilities.WriteElement(writer, XmlElm_GopLength, this.GopLength);
                Utilities.WriteElement(writer, XmlElm_NumB, this.NumB);
                writer.WriteEndElement();
            }
            catch (System.Exception ex)
            {
                // Any writer exception is passed on to the caller.
                alocEx = ex;
                throw alocEx;
            }
        }
    }
}
