using Basler.Pylon;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Xml;

namespace Ralralin
{
    public class CameraInfoList : List<CameraInfo>
    {
        /// <summary>
        /// This is the root element for a list of GenICameraInfo entries.
        /// </summary>
        private static readonly string XmlElm_GenICameraInfoList = "GenICameraInfoList";

        /// <summary>
        /// The method returns an index into this list. Callers work by position rather than by
        /// reference.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual int FindMatch(CameraInfo cameraInfo)
        {
            return default;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual int FindMatch(string name)
        {
            return default;
        }

        /// <summary>
        /// Matching by model is looser than FindMatch, so several cameras of one model can compete
        /// for the same index.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual int FindSameModel(CameraInfo cameraInfo)
        {
            return default;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual int FindSameModel(string model)
        {
            return default;
        }

        /// <summary>
        /// The method reports through its return value whether the exchange happened.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual bool Exchange(CameraInfo cameraInfo1, CameraInfo cameraInfo2)
        {
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void writeXml(XmlWriter writer)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static CameraInfoList readXml(XmlReader reader)
        {
            return null;
        }
    }
}
