using BioGenICam;
using System;
using System.Runtime.CompilerServices;
using System.Xml;

namespace Ralralin
{
    public class CameraInfo
    {
        /// <summary>
        /// This is the element name for one camera entry. CameraInfoList and CameraSettings XML
        /// refer to it by this name.
        /// </summary>
        public static readonly string XmlElm_GenICameraInfo = "GenICameraInfo";
        private static readonly string XmlAttr_Name = "Name";
        private static readonly string XmlAttr_Model = "Model";
        private static readonly string XmlAttr_SerialNumber = "SerialNumber";
        private static readonly string XmlAttr_Version = "Version";
        /// <summary>
        /// Unlike the other attribute names, this one starts with a lower-case letter. Readers and
        /// writers must match it exactly, because XML names are case-sensitive.
        /// </summary>
        private static readonly string XmlAttr_VendorName = "vendorName";

        private string name_;
        private string model_;
        private string serialNumber_;
        private string version_;
        private string friendlyName_;
        private string fullName_;
        private string vendorName_;
        private string deviceClass_;
        /// <summary>
        /// The Id is an Int32 rather than a string, so it is not among the attributes listed above.
        /// </summary>
        private Int32 id_;

        /// <summary>
        /// The private parameterless constructor forces callers to use a copy, a full field list or
        /// CreateFrom.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private CameraInfo()
        {
        }

        /// <summary>
        /// Every backing field is copied, including Id and the two display names. Adding a field
        /// means adding it here too, or copies will silently drop it. Passing a null argument
        /// throws NullReferenceException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CameraInfo(CameraInfo cameraInfo)
        {
            this.name_ = cameraInfo.Name;
            this.model_ = cameraInfo.Model;
            this.serialNumber_ = cameraInfo.SerialNumber;
            this.version_ = cameraInfo.Version;
            this.friendlyName_ = cameraInfo.FriendlyName;
            this.fullName_ = cameraInfo.FullName;
            this.vendorName_ = cameraInfo.VendorName;
            this.deviceClass_ = cameraInfo.DeviceClass;
            this.id_ = cameraInfo.Id;
        }

        /// <summary>
        /// There are no parameters for the friendly name, the full name or the Id.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CameraInfo(string name, string model, string serialNumber, string version, string vendorName, string deviceClass)
        {
        }

        public string Name
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get;
            [MethodImpl(MethodImplOptions.NoInlining)] set;
        }

        public string Model
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return null;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
            }
        }

        public string SerialNumber
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return null;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
            }
        }

        public string Version
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return null;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
            }
        }

        public string FriendlyName
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return null;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
            }
        }

        public string FullName
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return null;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
            }
        }

        public string VendorName
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return null;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
            }
        }

        public string DeviceClass
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return null;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
            }
        }

        public Int32 Id
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return default;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
            }
        }

        /// <summary>
        /// This property is read-only. It is derived from the other fields and has no backing field
        /// of its own.
        /// </summary>
        public CameraModels CameraModel
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return default;
            }
        }

        /// <summary>
        /// This overload takes a CameraInfo rather than object, so it does not override
        /// Object.Equals. Hash-based collections will not use it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Equals(CameraInfo cameraInfo)
        {
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool SameModel(CameraInfo cameraInfo)
        {
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Save(XmlWriter writer)
        {
        }

        /// <summary>
        /// This is a static factory, which lets the private constructor stay hidden.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static CameraInfo CreateFrom(XmlReader reader)
        {
            return null;
        }
    }
}
