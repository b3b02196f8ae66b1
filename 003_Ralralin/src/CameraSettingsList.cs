using System.Runtime.CompilerServices;
using System.Xml;
using BioGenICam;
using System;
using System.Collections.Generic;

namespace Ralralin
{
    public class CameraSettingsList : List<CameraSettings>
    {
        public static readonly string XmlElm_GenICameraSettingsList = "GenICameraSettingsList";
        /// <summary>
        /// These are list-wide attributes that apply to all cameras. UseExternTrigger4Live also
        /// exists per camera in CameraSettings.
        /// </summary>
        private static readonly string XmlAttr_FrameRate = "FrameRate";
        private static readonly string XmlAttr_ExternalTrigger = "ExternalTrigger";
        private static readonly string XmlAttr_TriggerEdgeMode = "EdgeMode";
        private static readonly string XmlAttr_MasterCameraIdx = "MasterCameraIdx";
        private static readonly string XmlAttr_UseExternTrigger4Live = "UseExternTrigger4Live";
        private static readonly string XmlAttr_UseBaslerColorConverter = "UseBaslerColorConverter";
        private static readonly string XmlAttr_RTCompType = "RTCompressorType";

        public float FrameRate;
        public TriggerActivations EdgeMode;
        /// <summary>
        /// MasterCameraIdx is an index into this list. Reordering or removing entries changes which
        /// camera it means.
        /// </summary>
        public Int32 MasterCameraIdx;
        public Boolean ExternalTrigger;
        public Boolean UseExternTrigger4Live;
        public Boolean UseBaslerColorConverter;
        public BayerCompressors RTCompressorType;

        /// <summary>
        /// The method looks up settings by camera identity and returns a list index.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int FindMatch(CameraInfo cameraInfo)
        {
            return default;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Exchange(CameraInfo cameraInfo1, CameraInfo cameraInfo2)
        {
            return true;
        }

        /// <summary>
        /// This static factory builds a new list from a file path. SaveXml writes the matching
        /// format.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static CameraSettingsList CreateFromXml(string fileName)
        {
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SaveXml(string fileName)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void writeXml(XmlWriter writer)
        {
        }
    }
}
