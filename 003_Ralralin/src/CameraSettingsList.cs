/*
 * Holds the settings of several cameras together with the values they all share, and saves or
 * loads the whole set as one XML file. The shared values are frame rate, external trigger, trigger
 * edge, master index, live-trigger use, color converter choice and compressor type. The root
 * GenICameraSettingsList element carries these shared values as attributes and has one
 * GenICameraSettings child per camera, in list order. CreateFromXml reads back what SaveXml
 * writes.
 */
using System.Runtime.CompilerServices;
using System.Xml;
using BioGenICam;
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Ralralin
{
    public class CameraSettingsList : List<CameraSettings>
    {
        public static readonly string XmlElm_GenICameraSettingsList = "GenICameraSettingsList";
        private static readonly string XmlAttr_FrameRate = "FrameRate";
        private static readonly string XmlAttr_ExternalTrigger = "ExternalTrigger";
        private static readonly string XmlAttr_TriggerEdgeMode = "EdgeMode";
        private static readonly string XmlAttr_MasterCameraIdx = "MasterCameraIdx";
        private static readonly string XmlAttr_UseExternTrigger4Live = "UseExternTrigger4Live";
        private static readonly string XmlAttr_UseBaslerColorConverter = "UseBaslerColorConverter";
        private static readonly string XmlAttr_RTCompType = "RTCompressorType";

        public float FrameRate;
        public TriggerActivations EdgeMode;
        public Int32 MasterCameraIdx;
        public Boolean ExternalTrigger;
        public Boolean UseExternTrigger4Live;
        public Boolean UseBaslerColorConverter;
        public BayerCompressors RTCompressorType;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public int FindMatch(CameraInfo cameraInfo)
        {
            // Entries without camera information are passed over, and matching is by model and
            // serial number, so a null argument gives -1.
            return FindIndex(s => s.cameraInfo != null && s.cameraInfo.Equals(cameraInfo));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Exchange(CameraInfo cameraInfo1, CameraInfo cameraInfo2)
        {
            // If both arguments identify the same entry, the list is unchanged and true is
            // returned; with duplicates, only the first match of each is swapped.
            int index1 = FindMatch(cameraInfo1);
            int index2 = FindMatch(cameraInfo2);
            if (index1 < 0 || index2 < 0)
                return false;
            CameraSettings cameraSettings = this[index1];
            this[index1] = this[index2];
            this[index2] = cameraSettings;
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static CameraSettingsList CreateFromXml(string fileName)
        {
            CultureInfo inv = CultureInfo.InvariantCulture;
            // The using block disposes the reader on every path, including the early null return
            // and exceptions.
            using (XmlReader reader = XmlReader.Create(fileName))
            {
                // Moves past the XML declaration, whitespace and comments to the root element, so
                // the name check below sees the root.
                reader.MoveToContent();
                if (!reader.IsStartElement(XmlElm_GenICameraSettingsList))
                    return null;
                CameraSettingsList list = new CameraSettingsList();
                // All seven attributes are required; a missing one throws ArgumentNullException
                // before any camera is read.
                list.FrameRate = float.Parse(reader.GetAttribute(XmlAttr_FrameRate), inv);
                list.ExternalTrigger = bool.Parse(reader.GetAttribute(XmlAttr_ExternalTrigger));
                list.EdgeMode = (TriggerActivations)Enum.Parse(typeof(TriggerActivations), reader.GetAttribute(XmlAttr_TriggerEdgeMode));
                list.MasterCameraIdx = int.Parse(reader.GetAttribute(XmlAttr_MasterCameraIdx), inv);
                list.UseExternTrigger4Live = bool.Parse(reader.GetAttribute(XmlAttr_UseExternTrigger4Live));
                list.UseBaslerColorConverter = bool.Parse(reader.GetAttribute(XmlAttr_UseBaslerColorConverter));
                list.RTCompressorType = (BayerCompressors)Enum.Parse(typeof(BayerCompressors), reader.GetAttribute(XmlAttr_RTCompType));
                // A self-closing root gives a list that has the shared values but no camera
                // settings.
                if (reader.IsEmptyElement)
                    return list;
                reader.ReadStartElement();
                // Each CreateFrom call reads a whole settings element and leaves the reader after
                // it. The loop stops at the closing tag or at the first child that is not a
                // GenICameraSettings element, and anything after that is ignored.
                for (CameraSettings settings; reader.MoveToContent() == XmlNodeType.Element && (settings = CameraSettings.CreateFrom(reader)) != null; )
                    list.Add(settings);
                return list;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SaveXml(string fileName)
        {
            // An existing file is overwritten, and disposing the writer flushes and closes it, so
            // the file is complete only once this statement has finished.
            using (XmlWriter writer = XmlWriter.Create(fileName, new XmlWriterSettings { Indent = true }))
                writeXml(writer);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void writeXml(XmlWriter writer)
        {
            CultureInfo inv = CultureInfo.InvariantCulture;
            writer.WriteStartElement(XmlElm_GenICameraSettingsList);
            // These use the same names and formats that CreateFromXml parses: round-trip float
            // text, bool and enum names, and invariant integers.
            writer.WriteAttributeString(XmlAttr_FrameRate, FrameRate.ToString("R", inv));
            writer.WriteAttributeString(XmlAttr_ExternalTrigger, ExternalTrigger.ToString());
            writer.WriteAttributeString(XmlAttr_TriggerEdgeMode, EdgeMode.ToString());
            writer.WriteAttributeString(XmlAttr_MasterCameraIdx, MasterCameraIdx.ToString(inv));
            writer.WriteAttributeString(XmlAttr_UseExternTrigger4Live, UseExternTrigger4Live.ToString());
            writer.WriteAttributeString(XmlAttr_UseBaslerColorConverter, UseBaslerColorConverter.ToString());
            writer.WriteAttributeString(XmlAttr_RTCompType, RTCompressorType.ToString());
            // Settings are written in list order, so loading restores that order; the
            // UseExternTrigger4Live written here is separate from the value each camera's settings
            // write.
            foreach (CameraSettings cameraSettings in this)
                cameraSettings.Save(writer);
            writer.WriteEndElement();
        }
    }
}
