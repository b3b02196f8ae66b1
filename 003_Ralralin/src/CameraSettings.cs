/*
 * Holds the acquisition settings of one camera (pixel format, size, AOI, exposure, gain, white
 * balance, frame rate and trigger lines) together with the CameraInfo they belong to, and stores
 * them as a GenICameraSettings XML element. Values are written as attributes using invariant
 * culture, enum names and round-trip float text, and the camera information is written as a nested
 * child. ReadOtherElement and SaveOtherElements are hooks through which a derived class can add
 * its own child elements. The Copy methods carry every value field across, with copying the camera
 * information optional.
 */
using BioGenICam;
using System;
using System.Drawing;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Xml;
using Ralralin.Application_Forms;

namespace Ralralin
{
    public class CameraSettings
    {
        public static readonly string XmlElm_GenICameraSettings = "GenICameraSettings";

        // XmlAttr may not be same as the PropertyName
        private static readonly string XmlAttr_PixelFormat = "PixelFormat";
        private static readonly string XmlAttr_Width = "Width";
        private static readonly string XmlAttr_Height = "Height";
        private static readonly string XmlAttr_AOI = "AOI";
        private static readonly string XmlAttr_ExposureTime = "Exposure";

        /// <summary>
        /// The constant names and the attribute text differ here: XmlAttr_Gain writes
        /// "GainAutoMode" for GainAutoMode, XmlAttr_GainAutoOn writes "GainAuto" for GainAuto, and
        /// XmlAttr_GainAutoMode writes "SpotMode" for SpotMode. In each case the written text
        /// follows the field name.
        /// </summary>
        private static readonly string XmlAttr_Gain = "GainAutoMode";
        private static readonly string XmlAttr_GainAutoOn = "GainAuto";
        private static readonly string XmlAttr_GainAutoMode = "SpotMode";
        private static readonly string XmlAttr_WhiteBalance = "WhiteBalanceMode";
        private static readonly string XmlAttr_WhiteBalanceAuto = "WhiteBalanceAuto";

        private static readonly string XmlAttr_FrameRate = "FrameRate";

        private static readonly string XmlAttr_TriggerInOn = "TriggerInOn";
        private static readonly string XmlAttr_TriggerInSource = "TriggerInSource";
        private static readonly string XmlAttr_TriggerInActivation = "TriggerInActivation";

        private static readonly string XmlAttr_TriggerOutOn = "TriggerOutOn";
        private static readonly string XmlAttr_TriggerOutLine = "TriggerOutLine";
        private static readonly string XmlAttr_TriggerOutPolarity = "TriggerOutPolarity";
        private static readonly string XmlAttr_UseExternTrigger4Live = "UseExternTrigger4Live";

        /// <summary>
        /// This is shared with whatever it was copied from, and it is replaced when ReadFrom meets
        /// a nested GenICameraInfo element.
        /// </summary>
        public CameraInfo cameraInfo;
        public Rectangle AOI;
        public PixelFormatGenICam PixelFormat;
        public float FrameRate;
        public float Exposure;
        public Int32 Width;
        public Int32 Height;
        public GainAutoModes GainAutoMode;
        public Boolean GainAuto;
        public SpotModes SpotMode;
        public WhiteBalanceModes WhiteBalanceMode;
        public Boolean WhiteBalanceAuto;
        public Boolean TriggerInOn;
        public TriggerSources TriggerInSource;
        public TriggerActivations TriggerInActivation;
        public Boolean TriggerOutOn;
        public Int32 TriggerOutLine;
        public Int32 TriggerOutPolarity;
        public Boolean UseExternTrigger4Live;

        private CameraAttribute attribute_;

        public CameraAttribute Attribute
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get;
            [MethodImpl(MethodImplOptions.NoInlining)] set;
        }

        /// <summary>
        /// Locks a group of values while they are changed or saved.
        /// </summary>
        protected readonly object LockObject = new object();

        /// <summary>
        /// Takes over the values of source, camera information included.
        /// </summary>
        public void CopyFrom(CameraSettings source)
        {
            // This runs the source's CopyTo, so the source's own type decides what gets copied,
            // camera information included; a null source throws NullReferenceException.
            source.CopyTo(this);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual CameraSettings Copy()
        {
            // The copy is always a base CameraSettings, so a derived type keeps its extra state in
            // a copy only if it overrides this method.
            CameraSettings copy = new CameraSettings();
            CopyTo(copy);
            return copy;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void CopyTo(CameraSettings cameraSettings)
        {
            CopyTo(cameraSettings, true);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void CopyTo(CameraSettings cameraSettings, bool copyCameraInfo)
        {
            // When copyCameraInfo is false, the target keeps its own camera information, so the
            // values can be applied to another camera's settings.
            if (copyCameraInfo)
                cameraSettings.cameraInfo = cameraInfo;
            // AOI is a Rectangle struct, so the target gets its own copy of it, whereas cameraInfo
            // and Attribute are assigned as they are; Attribute is copied even when copyCameraInfo
            // is false.
            cameraSettings.AOI = AOI;
            cameraSettings.PixelFormat = PixelFormat;
            cameraSettings.FrameRate = FrameRate;
            cameraSettings.Exposure = Exposure;
            cameraSettings.Width = Width;
            cameraSettings.Height = Height;
            cameraSettings.GainAutoMode = GainAutoMode;
            cameraSettings.GainAuto = GainAuto;
            cameraSettings.SpotMode = SpotMode;
            cameraSettings.WhiteBalanceMode = WhiteBalanceMode;
            cameraSettings.WhiteBalanceAuto = WhiteBalanceAuto;
            cameraSettings.TriggerInOn = TriggerInOn;
            cameraSettings.TriggerInSource = TriggerInSource;
            cameraSettings.TriggerInActivation = TriggerInActivation;
            cameraSettings.TriggerOutOn = TriggerOutOn;
            cameraSettings.TriggerOutLine = TriggerOutLine;
            cameraSettings.TriggerOutPolarity = TriggerOutPolarity;
            cameraSettings.UseExternTrigger4Live = UseExternTrigger4Live;
            cameraSettings.Attribute = Attribute;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static CameraSettings CreateFrom(XmlReader reader)
        {
            // On any other element this returns null without moving the reader, which ends the
            // reading loop in CameraSettingsList.CreateFromXml.
            if (!reader.IsStartElement(XmlElm_GenICameraSettings))
                return null;
            CameraSettings cameraSettings = new CameraSettings();
            cameraSettings.ReadFrom(reader);
            return cameraSettings;
        }

        /// <summary>
        /// Reads the settings element the reader is on, and leaves the reader after it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void ReadFrom(XmlReader reader)
        {
            // Every attribute is required. GetAttribute returns null for a missing one, the Parse
            // call then throws ArgumentNullException, and the fields assigned before that point
            // keep their new values. Enum names are matched case-sensitively.
            CultureInfo inv = CultureInfo.InvariantCulture;
            PixelFormat = (PixelFormatGenICam)Enum.Parse(typeof(PixelFormatGenICam), reader.GetAttribute(XmlAttr_PixelFormat));
            Width = int.Parse(reader.GetAttribute(XmlAttr_Width), inv);
            Height = int.Parse(reader.GetAttribute(XmlAttr_Height), inv);
            // The text is X,Y,Width,Height; for example, "0,0,1280,1024" gives a rectangle at the
            // origin that is 1280 wide and 1024 high. Fewer than four numbers throw
            // IndexOutOfRangeException.
            int[] aoi = Array.ConvertAll(reader.GetAttribute(XmlAttr_AOI).Split(','), v => int.Parse(v, inv));
            AOI = new Rectangle(aoi[0], aoi[1], aoi[2], aoi[3]);
            Exposure = float.Parse(reader.GetAttribute(XmlAttr_ExposureTime), inv);
            GainAutoMode = (GainAutoModes)Enum.Parse(typeof(GainAutoModes), reader.GetAttribute(XmlAttr_Gain));
            GainAuto = bool.Parse(reader.GetAttribute(XmlAttr_GainAutoOn));
            SpotMode = (SpotModes)Enum.Parse(typeof(SpotModes), reader.GetAttribute(XmlAttr_GainAutoMode));
            WhiteBalanceMode = (WhiteBalanceModes)Enum.Parse(typeof(WhiteBalanceModes), reader.GetAttribute(XmlAttr_WhiteBalance));
            WhiteBalanceAuto = bool.Parse(reader.GetAttribute(XmlAttr_WhiteBalanceAuto));
            FrameRate = float.Parse(reader.GetAttribute(XmlAttr_FrameRate), inv);
            TriggerInOn = bool.Parse(reader.GetAttribute(XmlAttr_TriggerInOn));
            TriggerInSource = (TriggerSources)Enum.Parse(typeof(TriggerSources), reader.GetAttribute(XmlAttr_TriggerInSource));
            TriggerInActivation = (TriggerActivations)Enum.Parse(typeof(TriggerActivations), reader.GetAttribute(XmlAttr_TriggerInActivation));
            TriggerOutOn = bool.Parse(reader.GetAttribute(XmlAttr_TriggerOutOn));
            TriggerOutLine = int.Parse(reader.GetAttribute(XmlAttr_TriggerOutLine), inv);
            TriggerOutPolarity = int.Parse(reader.GetAttribute(XmlAttr_TriggerOutPolarity), inv);
            UseExternTrigger4Live = bool.Parse(reader.GetAttribute(XmlAttr_UseExternTrigger4Live));

            // A self-closing element has no children and no end tag, so a single Read moves past
            // it.
            if (reader.IsEmptyElement)
            {
                reader.Read();
                return;
            }
            reader.ReadStartElement();
            // MoveToContent skips whitespace and comments, and the loop ends at the closing tag,
            // which ReadEndElement then consumes, so the reader finishes after the element.
            while (reader.MoveToContent() == XmlNodeType.Element)
            {
                CameraInfo info = CameraInfo.CreateFrom(reader);
                if (info != null)
                {
                    // A later GenICameraInfo child replaces an earlier one, and the information
                    // read carries only the five saved attributes and no device description.
                    cameraInfo = info;
                    reader.Skip();
                }
                else if (!ReadOtherElement(reader))
                    reader.Skip();
            }
            reader.ReadEndElement();
        }

        /// <summary>
        /// This hook is called with the reader on a child element that was not recognised. An
        /// override that returns true must itself move the reader past that element; otherwise the
        /// loop in ReadFrom keeps finding the same element.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual bool ReadOtherElement(XmlReader reader)
        {
            return false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Save(XmlWriter writer)
        {
            CultureInfo inv = CultureInfo.InvariantCulture;
            writer.WriteStartElement(XmlElm_GenICameraSettings);
            // XmlWriter accepts attributes only before element content, so every attribute is
            // written before any child. Bools and enums use their ToString names, which ReadFrom
            // parses back.
            writer.WriteAttributeString(XmlAttr_PixelFormat, PixelFormat.ToString());
            writer.WriteAttributeString(XmlAttr_Width, Width.ToString(inv));
            writer.WriteAttributeString(XmlAttr_Height, Height.ToString(inv));
            writer.WriteAttributeString(XmlAttr_AOI, string.Join(",", AOI.X, AOI.Y, AOI.Width, AOI.Height));
            // The "R" format writes text that parses back to the same float, so Exposure and
            // FrameRate survive a save and load unchanged.
            writer.WriteAttributeString(XmlAttr_ExposureTime, Exposure.ToString("R", inv));
            writer.WriteAttributeString(XmlAttr_Gain, GainAutoMode.ToString());
            writer.WriteAttributeString(XmlAttr_GainAutoOn, GainAuto.ToString());
            writer.WriteAttributeString(XmlAttr_GainAutoMode, SpotMode.ToString());
            writer.WriteAttributeString(XmlAttr_WhiteBalance, WhiteBalanceMode.ToString());
            writer.WriteAttributeString(XmlAttr_WhiteBalanceAuto, WhiteBalanceAuto.ToString());
            writer.WriteAttributeString(XmlAttr_FrameRate, FrameRate.ToString("R", inv));
            writer.WriteAttributeString(XmlAttr_TriggerInOn, TriggerInOn.ToString());
            writer.WriteAttributeString(XmlAttr_TriggerInSource, TriggerInSource.ToString());
            writer.WriteAttributeString(XmlAttr_TriggerInActivation, TriggerInActivation.ToString());
            writer.WriteAttributeString(XmlAttr_TriggerOutOn, TriggerOutOn.ToString());
            writer.WriteAttributeString(XmlAttr_TriggerOutLine, TriggerOutLine.ToString(inv));
            writer.WriteAttributeString(XmlAttr_TriggerOutPolarity, TriggerOutPolarity.ToString(inv));
            writer.WriteAttributeString(XmlAttr_UseExternTrigger4Live, UseExternTrigger4Live.ToString());
            // The child is written only when camera information is set; with none, ReadFrom leaves
            // cameraInfo as it was.
            cameraInfo?.Save(writer);
            SaveOtherElements(writer);
            writer.WriteEndElement();
        }

        /// <summary>
        /// This hook lets a derived class write extra child elements for ReadOtherElement to read
        /// back. It runs after every attribute has been written, so it may write only elements or
        /// content.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void SaveOtherElements(XmlWriter writer)
        {
        }
    }
}
