/*
 * Defines a camera whose settings sit in protected fields behind properties. Most virtual
 * operations here do nothing or return null or true, so a camera's behaviour comes from overrides.
 * Settings are written by SaveSettings and read back by the static LoadSettings in the same field
 * order, and ApplySettings is called after that. A markers capture gives a MarkersCaptureReply
 * that holds one array of VCTarget per frame. VCTarget moves marker data between SPoint2D, raw
 * byte buffers and Image2D.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Net;
using System.Windows.Forms;
using Ralralin.DocClasses;
using Ralralin.DocClasses.DataAccess;

namespace Ralralin.Document_Forms.AcquisitionForms
{
    /// <summary>
    /// The capture and control members are virtual with empty or constant bodies, so derived
    /// cameras override the ones they support.
    /// </summary>
    public class SagaCam
    {
        protected bool ethernetCamera;
        protected int numInSystem;

        protected SagaCamType cameraType;
        protected string cameraTypeName;
        protected SagaCameraModel cameraModel;

        protected string id;
        protected bool isMaster;
        /// <summary>
        /// nResX and nResY are the native size given by NativeSize; resX and resY are the current
        /// size given by Size and used by CreateUndistorder.
        /// </summary>
        protected int nResX;
        protected int nResY;
        protected int magnification;
        protected int resX;
        protected int resY;
        protected int maxFrequency;
        protected int maxBinFrequency;
        protected int frequency;
        protected bool allowBinning;
        protected bool binning;
        protected DeadZones deadZones;
        protected bool allowDeadZones;
        protected ZoneModes zoneMode;

        protected bool canSendBitmap;
        protected bool yGrowsDown;
        protected bool histoCapable;
        protected bool autoThresholdCapable;
        protected int threshold;
        protected int thresholdPercentage;
        protected bool autoThreshold;
        protected int nbMarkersToFind;

        protected DistorsionTypes distorsionType;
        protected bool allowDistorsionCorrection;
        protected bool distorsionCorrEnabled;

        protected SagaCamPanel sagaCamPanel;

        protected CameraInternalParam cameraInternalParam;
        protected UnDistorder unDistorder;

        protected int videoLiveShutter;

        #region Public

        public bool EthernetCamera => ethernetCamera;
        /// <summary>
        /// The base camera has no address; a camera that has one overrides this.
        /// </summary>
        public virtual System.Net.IPAddress IpAddress => null;

        public SagaCamPanel HostPanel
        {
            get
            {
                return sagaCamPanel;
            }
            set
            {
                sagaCamPanel = value;
            }
        }
        
        public List<Image2D> Data2D => null;

        public int Number { get { return numInSystem; } set { numInSystem = value; } }
        /// <summary>
        /// The camera's number in the system, which identifies its replies and its view.
        /// </summary>
        public int ID => numInSystem;

        public virtual SagaCamType CameraType { get { return cameraType; } protected set { cameraType = value; } }
        public virtual SagaCameraModel CameraModel { get { return cameraModel; } protected set { cameraModel = value; } }
        public string CameraTypeName => cameraTypeName;
        /// <summary>
        /// Id and IDSerial are the string identifier, which the camera ids file keys on; ID is the
        /// int number in the system.
        /// </summary>
        public string Id => id;
        public string IDSerial => id;
        public int NativeWidth => nResX;
        public int NativeHeight => nResY;
        public int MaxFrameRate => maxFrequency;
        /// <summary>
        /// The frame rate the camera is set to.
        /// </summary>
        public int RecommendedFrameRate => frequency;
        /// <summary>
        /// The library computing the sharpness of the images; null for a camera without one.
        /// </summary>
        public virtual string SharpnessPath => null;

        public System.Drawing.Size NativeSize => new System.Drawing.Size(nResX, nResY);
        /// <summary>
        /// Size is the working resolution, which can differ from NativeSize.
        /// </summary>
        public System.Drawing.Size Size => new System.Drawing.Size(resX, resY);

        public int MaxFrequency => maxFrequency;
        public int MaxBinFrequency => maxBinFrequency;

        public int Frequency
        {
            get
            {
                return frequency;
            }
            set
            {
                // The setter only stores the value; it checks no range against MaxFrequency or
                // MaxBinFrequency and sends nothing to the camera.
                if (value != frequency)
                {
                    frequency = value;
                }
            }
        }

        public bool AllowBinning => allowBinning;

        /// <summary>
        /// There is no public setter; in the code shown, only LoadSettings changes binning.
        /// </summary>
        public bool Binning => binning;
        public bool AllowDeadZones => allowDeadZones;
        public bool CanSendBitmap => canSendBitmap;
        public bool YGrowsDown => yGrowsDown;
        public bool IsMaster => isMaster;
        public bool HistogramCapable => histoCapable;
        public bool AutoThresholdCapable => autoThresholdCapable;
        public bool AllowDistorsionCorrection { get { return allowDistorsionCorrection; } }

        public DistorsionTypes DistorsionType
        {
            get { return distorsionType; }
            set { distorsionType = value; }
        }

        public CameraInternalParam CameraInternalParameters
        {
            get { return cameraInternalParam; }
            set { cameraInternalParam = value; }
        }

        public UnDistorder Undistorder
        {
            get { return unDistorder; }
            set { unDistorder = value; }
        }

        public virtual void Init()
        {
        }

        public virtual void StartDrw_ovl()
        {
        }

        public virtual void StartSaga3rt()
        {
        }

        public virtual void TermSaga3rt()
        {
        }

        public virtual void Disconnect()
        {
        }

        public void DisplayNumber()
        {
            // Forwards the stored number to the virtual overload, so an override of
            // DisplayNumber(int) also serves this call.
            DisplayNumber(numInSystem);
        }

        public virtual void DisplayNumber(int number)
        {
        }

        public virtual void DisplayErrCode(int errCode)
        {
        }

        // Save Saga settings. MainSagaCamList calls this method. If you modify this method, make sure it will be possible to restore the modified Saga settings in LoadSettings
        public virtual void SaveSettings(BinaryWriter writer)
        {
            // Per camera the base record is three bools of one byte each and five Int32 of four
            // bytes each, 3 + 20 = 23 bytes. An override that appends fields must read them back
            // itself.
            writer.Write(binning);

            writer.Write(distorsionCorrEnabled);
            // The enum is stored as its int value so LoadSettings can read it with ReadInt32.
            writer.Write((int)distorsionType);

            writer.Write(frequency);
            writer.Write(autoThreshold);
            writer.Write(threshold);
            writer.Write(thresholdPercentage);
            writer.Write(nbMarkersToFind);
        }

        // Load previously saved Saga settings. MainSagaCamList calls this method. The order of the Saga settings loaded should be the same as the save order.
        public static void LoadSettings(BinaryReader reader, SagaCam sagaCam)
        {
            // The fields are assigned directly, so overridden setters such as Threshold or
            // AutoThreshold do not run. Being static, this reads only the 23 base bytes. A file
            // that ends early makes BinaryReader throw EndOfStreamException.
            sagaCam.binning = reader.ReadBoolean();

            sagaCam.distorsionCorrEnabled = reader.ReadBoolean();
            sagaCam.distorsionType = (DistorsionTypes)reader.ReadInt32();

            // The frequency is restored as saved, with no check against the camera's maximum.
            sagaCam.frequency = reader.ReadInt32();
            sagaCam.autoThreshold = reader.ReadBoolean();
            sagaCam.threshold = reader.ReadInt32();
            sagaCam.thresholdPercentage = reader.ReadInt32();
            sagaCam.nbMarkersToFind = reader.ReadInt32();
        }

        // apply last set settings to the camera
        // call this method after having called LoadSettings
        public virtual void ApplySettings()
        {
        }

        public void CreateUndistorder()
        {
            // Any previous undistorder is disposed before it is replaced; when there is none, the
            // null-conditional skips the call.
            unDistorder?.Dispose();
            // Built from the current internal parameters and the current size resX by resY, not
            // the native one, so set those before calling this.
            unDistorder = new UnDistorder(cameraInternalParam, resX, resY);
        }

        public virtual SagaCamProcessModes ProcessMode
        {
            set { }
        }

        public virtual short Magnification
        {
            set
            {
                // The short is widened into the int field; the base class does nothing else with
                // it.
                magnification = value;
            }
        }

        public virtual SagaCamTriggerModes TriggerMode
        {
            set { }
        }

        public virtual int Threshold
        {
            get
            {
                return threshold;
            }

            set
            {
                threshold = value;
            }
        }

        public virtual int ThresholdPercentage { get { return thresholdPercentage; } set { thresholdPercentage = value; } }

        public virtual bool AutoThreshold { get { return autoThreshold; } set { autoThreshold = value; } }

        /// <summary>
        /// The base Threshold setter does not clamp to this maximum.
        /// </summary>
        public virtual int ThresholdMax { get { return 255; } }

        public virtual int CaptureShutter
        {
            set
            {
            }
        }

        public virtual int VideoLiveShutter
        {
            get
            {
                return videoLiveShutter;
            }

            set
            {
                videoLiveShutter = value;
            }
        }

        /// <summary>
        /// This reads and writes the same field as VideoLiveShutter, so in the base class setting
        /// either one changes both.
        /// </summary>
        public virtual int VideoLiveShutter2
        {
            get
            {
                return videoLiveShutter;
            }

            set
            {
                videoLiveShutter = value;
            }
        }

        public virtual short FrameRate
        {
            set
            {
            }
        }

        public virtual void AdaptFlashToFrameRate(short frameRate)
        {
        }

        public virtual bool Master
        {
            set
            {
            }
        }

        public virtual bool FlashEnabled
        {
            set
            {

            }
        }

        public virtual int NbMarkersToFind { get { return nbMarkersToFind; } set { nbMarkersToFind = value; } }

        public virtual ZoneModes ZoneMode
        {
            get { return zoneMode; }
            set { zoneMode = value; }
        }

        public virtual DeadZones DeadZones
        {
            get { return deadZones; }
            set { deadZones = value; }
        }

        public virtual int DeadZonesCount
        {
            // deadZones has no initial value, so DeadZones must be assigned before this is read or
            // it throws NullReferenceException.
            get { return deadZones.Count; }
        }

        public virtual bool DistorsionCorrEnabled
        {
            get { return distorsionCorrEnabled; }
            set { distorsionCorrEnabled = value; }
        }

        public virtual Bitmap CaptureImage()
        {
            // The base camera returns null, so callers must handle a missing image.
            return null;
        }

        public virtual Bitmap CaptureJpeg()
        {
            return null;
        }

        public virtual void DoAutoThreshold(SagaCamPanel sagaCamPanel)
        {
        }

        public virtual void SaveInterCameraParam(CameraInternalParam cameraCalibration)
        {
        }

        public virtual bool ReadInterCameraParam(CameraInternalParam cameraCalibration)
        {
            // The base camera reports success without reading anything into cameraCalibration.
            return true;
        }

        #endregion Public


        #region RT Capture

        public virtual void StartMarkersCapture()
        {

        }

        /// <summary>
        /// The base camera returns null, which MarkersCapture.RunOnOneCamera then stores as its
        /// Reply.
        /// </summary>
        public virtual MarkersCaptureReply DoMarkersCapture()
        {
            return null;
        }

        public virtual void StopMarkersCapture()
        {

        }

        public virtual void DoOnMarkersCaptureStopped()
        {

        }

        public virtual void PrepareToRTCapture(double duration, int frameRate, int nbMarkers)
        {

        }

        /// <summary>
        /// Returns null in the base class whatever stopRTCapture is.
        /// </summary>
        public virtual MarkersCaptureReply DoMarkersRTCapture(bool stopRTCapture)
        {
            return null;
        }

        public virtual void DoOnEndMarkersRTCapture()
        {

        }

        #endregion RT Capture
    }


    public partial class MarkersCaptureReply
    {
        public SagaCam sagaCam;
        public int framesCaptured;
        public int indexOfFirstFrame;  // if 0 then the 1st Image2D of the RT 3D Document has to be init
        /// <summary>
        /// targetsCounts[i] is the number of valid targets in targets[i]; DataF reads the count
        /// from here, not from the array length.
        /// </summary>
        public int[] targetsCounts;
        public VCTarget[][] targets;
        /// <summary>
        /// ID returns this camera number, not a value from sagaCam.
        /// </summary>
        public int camerNumber;

        /// <summary>
        /// Set when the capture was stopped: the reply then carries no markers to show.
        /// </summary>
        public bool Stopped;

        public int ID => camerNumber;

        /// <summary>
        /// The markers of the last frame captured: rows x, y and number, one column per marker.
        /// </summary>
        public MarkersDataF DataF
        {
            get
            {
                // Only the last frame is used: with framesCaptured 3 it reads frame 2, and if
                // targetsCounts[2] is 4 it builds a matrix with 4 columns. With framesCaptured 0,
                // last is -1 and count is 0, which gives an empty MarkersDataF.
                int last = framesCaptured - 1;
                int count = last >= 0 ? targetsCounts[last] : 0;
                MarkersDataF dataF = new MarkersDataF(count);
                for (int i = 0; i < count; i++)
                {
                    dataF.Mat[0, i] = targets[last][i].x;
                    dataF.Mat[1, i] = targets[last][i].y;
                    // num is -1 for targets that UpdateTargetsFrom left unnumbered.
                    dataF.Mat[2, i] = targets[last][i].num;
                }
                return dataF;
            }
        }

        public MarkersCaptureReply(SagaCam sagaCam, int nuCam, int frameCount)
        {
            this.sagaCam = sagaCam;
            camerNumber = nuCam;
            framesCaptured = frameCount;

            // Each frame starts as an empty array with a count of 0, so a new reply yields an
            // empty DataF until frames are filled.
            targets = new VCTarget[frameCount][];
            for (int i = 0; i < frameCount; i++) targets[i] = new VCTarget[] { };

            targetsCounts = new int[frameCount];
        }

        /// <summary>
        /// Same as the constructor above but leaves sagaCam null.
        /// </summary>
        public MarkersCaptureReply(int nuCam, int frameCount)
        {
            camerNumber = nuCam;
            framesCaptured = frameCount;

            targets = new VCTarget[frameCount][];
            for (int i = 0; i < frameCount; i++) targets[i] = new VCTarget[] { };

            targetsCounts = new int[frameCount];
        }

        public void UpdateTargetsFrom(int Im, Image2D im2d)
        {
            // Replaces frame Im completely; Im must be below the frameCount given to the
            // constructor or the array access throws.
            targets[Im] = new VCTarget[im2d.SPoint2DCount];
            targetsCounts[Im] = im2d.SPoint2DCount;
            for (int i = 0; i < im2d.SPoint2DCount; i++)
            {
                SPoint2D sp2d = im2d.GetSPoint2D(i);

                targets[Im][i] = new VCTarget(sp2d);
                // This overrides the number set by the VCTarget constructor. Points at an index
                // below HighestNumber keep their number and later ones get -1: with HighestNumber
                // 2 and three points, points 0 and 1 keep their numbers and point 2 gets -1.
                targets[Im][i].num = (i < im2d.HighestNumber) ? (short)im2d.GetSPoint2D(i).Number : (short)-1;
            }
        }
    }

    /// <summary>
    /// What a markers capture on a background worker is asked to do, for one camera.
    /// </summary>
    public class MarkersCaptureAsyncArgs
    {
        public SagaCam Camera;
        public double dGrabTimeout;
        public int ImageType;
        public bool INeedReply;
        public bool PixelCorrectionIsActivated;
        public int ReplySize;
    }

    /// <summary>
    /// One markers capture on the camera ID, with its settings; Reply holds what the camera gave.
    /// </summary>
    public class MarkersCapture
    {
        public MarkersCapture(int id)
        {
            ID = id;
        }

        public int ID { get; }
        public double DGrabTimeout { get; set; }
        public int ImageType { get; set; }
        public bool INeedReply { get; set; }
        public bool PixelCorrectionIsActivated { get; set; }
        public int ReplySize { get; set; }
        public MarkersCaptureReply Reply { get; private set; }

        public void RunOnOneCamera(SagaCam camera)
        {
            // Only the camera's DoMarkersCapture runs; none of the settings properties of this
            // object are passed on, and the camera is not checked against ID.
            Reply = camera.DoMarkersCapture();
        }
    }

    /// <summary>
    /// This is a value type, and the Convert methods change the instance they are called on.
    /// Calling them on an array element changes the array, but calling them on a copied local does
    /// not.
    /// </summary>
    public struct VCTarget 
    {
        public int x;
        public int y;
        public int size;
        public short num;
        
        public VCTarget(SPoint2D sp2d)
        {
            // Adding 0.5 and then truncating rounds halves up for positive values: 3.4 gives 3 and
            // 3.6 gives 4. Truncation goes toward zero, so -1.6 becomes -1.1 and then -1.
            x = (int)(sp2d.X + 0.5f);
            y = (int)(sp2d.Y + 0.5f);
            size = (int)(sp2d.Size + 0.5f);
            num = (short)sp2d.Number;
        }

        public int ConvertFromInt16(byte[] rBuffer, int offset)
        {
            byte[] int24 = new byte[4];
            // Each field reads three bytes but keeps only the low 16 bits. On a little-endian
            // machine the bytes 0x34 0x12 0x56 give 0x561234, and the mask leaves 0x1234. The
            // offset then moves by 2, so the fields sit two bytes apart.
            x = ConvertFromInt24(rBuffer, offset, int24) & 0xFFFF;
            offset += 2;
            y = ConvertFromInt24(rBuffer, offset, int24) & 0xFFFF;
            offset += 2;
            size = ConvertFromInt24(rBuffer, offset, int24) & 0xFFFF;
            offset += 2;
            byte[] buf = new byte[2];
            buf[0] = (byte)rBuffer[offset++];
            buf[1] = (byte)rBuffer[offset++];
            // num is the two bytes at start+6 and start+7, so the record is 8 bytes and the
            // returned offset is start+8.
            num = BitConverter.ToInt16(buf, 0);
            return offset;
        }

        public int ConvertFromInt24(byte[] rBuffer, int offset, byte[] int24)
        {
            int abso = 0;
            // Only three bytes are copied; int24[3] is not written here, so the caller's array
            // decides the top byte and the abso test.
            int24[0] = (byte)rBuffer[offset++];
            int24[1] = (byte)rBuffer[offset++];
            int24[2] = (byte)rBuffer[offset++];
            if ((int24[3] & 1) > 0) abso = 0x100;
            int res = BitConverter.ToInt32(int24, 0) + abso;
            return res;
        }

        public int ConvertFromInt32(byte[] rBuffer, int offset)
        {
            // x and y take four bytes each, and num takes two bytes at start+8; size is left as it
            // was.
            x = BitConverter.ToInt32(rBuffer, offset);
            offset += 4;
            y = BitConverter.ToInt32(rBuffer, offset);
            offset += 4;
            num = BitConverter.ToInt16(rBuffer, offset);
            return offset;
        }

        public SPoint2D ToSPoint2D()
        {
            // size is narrowed to short for SPoint2D.
            return new SPoint2D(x, y, num, (short)size);
        }

        public override string ToString()
        {
            return "Target: " + x.ToString() + ", " + y.ToString() + ", " + size.ToString() + ", " + "num=" + num.ToString();
        }

        public static Image2D TargetsToImage2D(VCTarget[] targets)
        {
            // A null array gives null; an empty array gives an Image2D with no points.
            if (targets == null) return null;

            Image2D im2d = new Image2D(0, null);

            im2d.arraySPoint2Ds = new SPoint2D[targets.Length];
            im2d.SPoint2DCount = targets.Length;
            for (int i = 0; i < targets.Length; i++)
            {
                im2d.arraySPoint2Ds[i] = targets[i].ToSPoint2D();
            }

            // Set after all points are in place, from Image2D's numbered count. UpdateTargetsFrom
            // uses HighestNumber as the index below which numbers are kept.
            im2d.HighestNumber = im2d.NumberedSPoint2DCount;
            return im2d;
        }

        public static List<Image2D> TargetsToListImage2D(VCTarget[][] targets)
        {
            // A null outer array gives null; a null frame inside it adds a null entry to the list.
            if (targets == null) return null;

            List <Image2D> list2D = new List<Image2D>();

            int count = targets.Length;
            for( int i = 0; i < count; i++)
            {
                list2D.Add(TargetsToImage2D(targets[i]));
            }
            return list2D;
        }
    }
}
