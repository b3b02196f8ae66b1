/*
 * Keeps an ordered list of camera information, with lookups by identity, name and model, a swap of
 * two entries, creation of default settings, and writing and reading of a GenICameraInfoList XML
 * element. Every lookup returns the first matching index or -1. CreateSettingsList keeps the
 * list's order, so each settings entry lines up with its camera.
 */
using Basler.Pylon;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Xml;

namespace Ralralin
{
    public class CameraInfoList : List<CameraInfo>
    {
        private static readonly string XmlElm_GenICameraInfoList = "GenICameraInfoList";

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual int FindMatch(CameraInfo cameraInfo)
        {
            // Matches by model and serial number; a null argument matches nothing and gives -1.
            return FindIndex(c => c.Equals(cameraInfo));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual int FindMatch(string name)
        {
            return FindIndex(c => c.Name == name);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual int FindSameModel(CameraInfo cameraInfo)
        {
            return FindIndex(c => c.SameModel(cameraInfo));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual int FindSameModel(string model)
        {
            return FindIndex(c => c.Model == model);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual bool Exchange(CameraInfo cameraInfo1, CameraInfo cameraInfo2)
        {
            // If both arguments identify the same entry, the swap changes nothing and true is
            // still returned; with duplicates, only the first match of each is swapped.
            int index1 = FindMatch(cameraInfo1);
            int index2 = FindMatch(cameraInfo2);
            if (index1 < 0 || index2 < 0)
                return false;
            CameraInfo cameraInfo = this[index1];
            this[index1] = this[index2];
            this[index2] = cameraInfo;
            return true;
        }

        /// <summary>
        /// The capture buffer guide of the first camera; null for an empty list.
        /// </summary>
        public CaptureBufferGuide guidS => Count == 0 ? null : this[0].guidS;

        /// <summary>
        /// Default settings for each camera of the list, in the same order: the full sensor, free
        /// running, no trigger.
        /// </summary>
        public CameraSettingsList CreateSettingsList()
        {
            CameraSettingsList cameraSettingsList = new CameraSettingsList();
            foreach (CameraInfo cameraInfo in this)
            {
                // Each settings entry refers to the same CameraInfo object rather than a copy, and
                // every field not set here keeps its default.
                System.Drawing.Size maxSize = cameraInfo.AOI.MaxSize;
                cameraSettingsList.Add(new CameraSettings()
                {
                    cameraInfo = cameraInfo,
                    Width = maxSize.Width,
                    Height = maxSize.Height,
                    AOI = new System.Drawing.Rectangle(System.Drawing.Point.Empty, maxSize),
                });
            }
            return cameraSettingsList;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void writeXml(XmlWriter writer)
        {
            writer.WriteStartElement(XmlElm_GenICameraInfoList);
            foreach (CameraInfo cameraInfo in this)
                cameraInfo.Save(writer);
            writer.WriteEndElement();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static CameraInfoList readXml(XmlReader reader)
        {
            if (!reader.IsStartElement(XmlElm_GenICameraInfoList))
                return null;
            CameraInfoList cameraInfoList = new CameraInfoList();
            // An empty list is written as a self-closing tag, which has no end tag to read past,
            // so it is returned here before ReadStartElement.
            if (reader.IsEmptyElement)
                return cameraInfoList;
            reader.ReadStartElement();
            // Each camera element is added and then skipped, because CreateFrom leaves the reader
            // on its start tag. The loop ends at the first node that is not a GenICameraInfo
            // element and leaves the reader there.
            for (CameraInfo cameraInfo; (cameraInfo = CameraInfo.CreateFrom(reader)) != null; reader.Skip())
                cameraInfoList.Add(cameraInfo);
            return cameraInfoList;
        }
    }
}
