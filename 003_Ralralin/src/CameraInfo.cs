/*
 * Holds the identity of one camera (name, model, serial number, version, vendor and device class),
 * taken either from a device that pylon enumerates or from a GenICameraInfo XML element. Two
 * cameras count as the same when their model and serial number match, and CameraModel maps the
 * model string onto the CameraModels enumeration. Save and CreateFrom round-trip only the name,
 * model, serial number, version and vendor. Information read back therefore has no friendly name,
 * full name, device class, id or device description. The file also defines the sensor limits and
 * the capture buffer sizing that a camera carries.
 */
using BioGenICam;
using Basler.Pylon;
using System;
using System.Runtime.CompilerServices;
using System.Xml;

namespace Ralralin
{
    public class CameraInfo
    {
        public static readonly string XmlElm_GenICameraInfo = "GenICameraInfo";
        private static readonly string XmlAttr_Name = "Name";
        private static readonly string XmlAttr_Model = "Model";
        private static readonly string XmlAttr_SerialNumber = "SerialNumber";
        private static readonly string XmlAttr_Version = "Version";
        /// <summary>
        /// Unlike the other attribute names this one starts in lowercase, and XML names are
        /// case-sensitive, so a file must spell it exactly this way.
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
        /// Only the copy constructor and the Id setter assign it, so it stays 0 for the other
        /// constructors and for information read from XML.
        /// </summary>
        private Int32 id_;

        /// <summary>
        /// Within the class, only CreateFrom uses this constructor; it fills the fields straight
        /// from XML attributes.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private CameraInfo()
        {
        }

        /// <summary>
        /// All nine backing fields are copied, but UsbCameraInfo stays null, AOI starts as a new
        /// AoiLimits with an empty MaxSize, and guidS is null, so a copy has to be given these
        /// again.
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
        /// FriendlyName, FullName and Id are left null and 0 here; the device constructor fills in
        /// the first two afterwards.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CameraInfo(string name, string model, string serialNumber, string version, string vendorName, string deviceClass)
        {
            this.name_ = name;
            this.model_ = model;
            this.serialNumber_ = serialNumber;
            this.version_ = version;
            this.vendorName_ = vendorName;
            this.deviceClass_ = deviceClass;
        }

        /// <summary>
        /// Takes the description of a device found by the pylon enumeration.
        /// </summary>
        public CameraInfo(ICameraInfo usbCameraInfo)
            : this(usbCameraInfo[CameraInfoKey.UserDefinedName] ?? usbCameraInfo[CameraInfoKey.FriendlyName], usbCameraInfo[CameraInfoKey.ModelName],
                   usbCameraInfo[CameraInfoKey.SerialNumber], usbCameraInfo[CameraInfoKey.DeviceVersion], usbCameraInfo[CameraInfoKey.VendorName],
                   usbCameraInfo[CameraInfoKey.DeviceClass])
        {
            // Name takes the user-defined name when that value is non-null and the friendly name
            // otherwise, while FriendlyName always keeps the device's friendly name.
            this.friendlyName_ = usbCameraInfo[CameraInfoKey.FriendlyName];
            this.fullName_ = usbCameraInfo[CameraInfoKey.FullName];
            UsbCameraInfo = usbCameraInfo;
        }

        /// <summary>
        /// The device description this information was taken from; null when it was read from a file.
        /// </summary>
        public ICameraInfo UsbCameraInfo { get; private set; }

        /// <summary>
        /// The part number of the camera, its model name (e.g. "acA1300-30gm").
        /// </summary>
        public string PartNumber => Model;

        /// <summary>
        /// The area of interest the sensor allows; its maximum size is known once the camera is opened.
        /// </summary>
        public AoiLimits AOI { get; } = new AoiLimits();

        /// <summary>
        /// Image size and predicted buffer size of the captures of this camera.
        /// </summary>
        public CaptureBufferGuide guidS;

        public string Name
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get { return name_; }
            [MethodImpl(MethodImplOptions.NoInlining)] set { name_ = value; }
        }

        public string Model
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return model_;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                model_ = value;
            }
        }

        public string SerialNumber
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return serialNumber_;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                serialNumber_ = value;
            }
        }

        public string Version
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return version_;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                version_ = value;
            }
        }

        public string FriendlyName
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return friendlyName_;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                friendlyName_ = value;
            }
        }

        public string FullName
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return fullName_;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                fullName_ = value;
            }
        }

        public string VendorName
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return vendorName_;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                vendorName_ = value;
            }
        }

        public string DeviceClass
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return deviceClass_;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                deviceClass_ = value;
            }
        }

        public Int32 Id
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return id_;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                id_ = value;
            }
        }

        public CameraModels CameraModel
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // "acA640-100gc" is CameraModels.acA640_100gc
                CameraModels cameraModel;
                // A null model becomes an empty string, which does not parse, so the result is
                // unknown; any model without a member of exactly that spelling also gives unknown,
                // because the parse is case-sensitive.
                return Enum.TryParse((model_ ?? "").Replace('-', '_'), out cameraModel) ? cameraModel : CameraModels.unknown;
            }
        }

        /// <summary>
        /// This overloads object.Equals rather than overriding it, so only calls with a CameraInfo
        /// argument reach it; List.Contains, IndexOf and dictionary lookups still compare
        /// references.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Equals(CameraInfo cameraInfo)
        {
            // Model and serial number are compared with ordinal, case-sensitive string equality,
            // and name, version and vendor are ignored. Two entries of the same model whose serial
            // numbers are both null count as equal.
            return cameraInfo != null && SameModel(cameraInfo) && serialNumber_ == cameraInfo.SerialNumber;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool SameModel(CameraInfo cameraInfo)
        {
            return cameraInfo != null && model_ == cameraInfo.Model;
        }

        /// <summary>
        /// Writes a childless element that CreateFrom reads back. The caller's enclosing element
        /// must still be open and its attributes already written, as CameraSettings.Save arranges.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Save(XmlWriter writer)
        {
            writer.WriteStartElement(XmlElm_GenICameraInfo);
            writer.WriteAttributeString(XmlAttr_Name, name_);
            writer.WriteAttributeString(XmlAttr_Model, model_);
            writer.WriteAttributeString(XmlAttr_SerialNumber, serialNumber_);
            writer.WriteAttributeString(XmlAttr_Version, version_);
            writer.WriteAttributeString(XmlAttr_VendorName, vendorName_);
            writer.WriteEndElement();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static CameraInfo CreateFrom(XmlReader reader)
        {
            // IsStartElement first moves past whitespace and comments and then tests the element
            // name; on any other element it returns null and leaves the reader on that element.
            if (!reader.IsStartElement(XmlElm_GenICameraInfo))
                return null;
            CameraInfo cameraInfo = new CameraInfo();
            cameraInfo.name_ = reader.GetAttribute(XmlAttr_Name);
            cameraInfo.model_ = reader.GetAttribute(XmlAttr_Model);
            cameraInfo.serialNumber_ = reader.GetAttribute(XmlAttr_SerialNumber);
            cameraInfo.version_ = reader.GetAttribute(XmlAttr_Version);
            cameraInfo.vendorName_ = reader.GetAttribute(XmlAttr_VendorName);
            // The reader is still on the start tag, so the caller must Skip past the element. A
            // missing attribute leaves its field null.
            return cameraInfo;
        }
    }

    /// <summary>
    /// The limits of a camera's area of interest.
    /// </summary>
    public class AoiLimits
    {
        /// <summary>
        /// This is 0 x 0 until it is set, and CameraInfoList.CreateSettingsList turns it into the
        /// width, height and AOI of default settings.
        /// </summary>
        public System.Drawing.Size MaxSize;
    }

    /// <summary>
    /// The image size of a camera's captures and the buffer they are predicted to need.
    /// </summary>
    public class CaptureBufferGuide
    {
        /// <summary>
        /// Buffers are limited to 2 GB.
        /// </summary>
        public const long MaxBufferSize = 2147483648L;

        public int Width;
        public int Height;
        public long PredictedBufferSize;

        public CaptureBufferGuide(int width, int height)
        {
            Width = width;
            Height = height;
        }

        /// <summary>
        /// Predicts the buffer for nbImages images of one byte a pixel, at most MaxBufferSize.
        /// </summary>
        public void AdjustCompressorPredictedBufferSize(int nbImages)
        {
            // Casting to long before multiplying keeps large products from wrapping. For example,
            // 1280 x 1024 x 100 gives 131,072,000 bytes, while 2000 images give 2,621,440,000,
            // which is above int range and capped to 2,147,483,648. Only the upper bound is
            // applied, so a negative count gives a negative size.
            PredictedBufferSize = Math.Min((long)Width * Height * nbImages, MaxBufferSize);
        }
    }
}
