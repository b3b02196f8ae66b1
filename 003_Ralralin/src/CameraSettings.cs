using BioGenICam;
using System;
using System.Drawing;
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
        /// GainAutoMode is written under "GainAutoMode", so this entry and XmlAttr_GainAutoMode
        /// cannot both be named after their fields.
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
        /// This is a public reference, so two settings objects can share one CameraInfo. CopyTo
        /// takes a flag that chooses whether it is copied.
        /// </summary>
        public CameraInfo cameraInfo;
        /// <summary>
        /// The AOI is stored as one attribute, separate from Width and Height.
        /// </summary>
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

        /// <summary>
        /// The Attribute property below is auto-implemented, so it does not read or write this
        /// field.
        /// </summary>
        private CameraAttribute attribute_;

        public CameraAttribute Attribute
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get;
            [MethodImpl(MethodImplOptions.NoInlining)] set;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual CameraSettings Copy()
        {
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void CopyTo(CameraSettings cameraSettings)
        {
        }

        /// <summary>
        /// Set copyCameraInfo to false to keep the target's camera identity while taking over the
        /// capture values.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void CopyTo(CameraSettings cameraSettings, bool copyCameraInfo)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static CameraSettings CreateFrom(XmlReader reader)
        {
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void ReadFrom(XmlReader reader)
        {
        }

        /// <summary>
        /// This is a hook for subclasses to read elements they add. The returned bool tells the
        /// caller whether the element was consumed.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual bool ReadOtherElement(XmlReader reader)
        {
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Save(XmlWriter writer)
        {
        }

        /// <summary>
        /// This is the matching write hook for the elements handled by ReadOtherElement.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void SaveOtherElements(XmlWriter writer)
        {
        }
    }
}
