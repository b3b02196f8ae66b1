/*
 * Keeps per-sensor inertial calibration records (accelerometer, gyro and magnetometer biases,
 * magnetometer scale and dip-pole vector, orientation quaternions and a 3D model part) in one
 * static list that the whole program shares. LoadSensorsCalibrations refills that list from an XML
 * file under the data directory, and SaveSensorsCalibrations writes it back. The instance PutTo
 * and the static GetFrom set the per-record element layout that both of them use.
 * UpdateWlInertialSensorSettingsListWith copies the stored record that matches a live sensor into
 * that sensor's calibration object. The list must be loaded before that copy can find anything,
 * and the writer and reader must keep the same element order.
 */
using Ralralin.B3D;
using Ralralin.DocClasses;
using VELDENOR;
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace Ralralin.WirelessSensor
{
    public class WlInertialSensorSettings
    {
        private string _GenericName;
        private ulong _Sid;
        private int _Number;

        private bool _AcceleroCalibrated;
        private double[] _AcceleroBias;

        private bool _GyroCalibrated;
        private double[] _GyroBias;

        private bool _MagnetoCalibrated;
        private double[] _MagnetoBias;
        private double[] _MagnetoScale;

        private VectorD _MagnetoDipPole;
        private QuaternionD _QorientationCorr;
        private QuaternionD _QrepCalib;
        private Model3DParts _Model3DPart;

        /// <summary>
        /// One list for the whole process; each load clears and refills this same instance, so
        /// references taken earlier see the reloaded contents.
        /// </summary>
        static List<WlInertialSensorSettings> _WlInertialSensorSettingsList = new List<WlInertialSensorSettings>();

        public string GenericName {  get { return _GenericName; } set { _GenericName = value; } }
        public virtual ulong Sid { get { return _Sid; } set { _Sid = value; } }
        public virtual int Number { get { return _Number; } set { _Number = value; } }

        public bool AcceleroCalibrated { get { return _AcceleroCalibrated; } set { _AcceleroCalibrated = value; } }
        public double[] AcceleroBias { get { return _AcceleroBias; } set { _AcceleroBias = value; } }

        public bool GyroCalibrated { get { return _GyroCalibrated; } set { _GyroCalibrated = value; } }
        public double[] GyroBias { get { return _GyroBias; } set { _GyroBias = value; } }
        public bool MagnetoCalibrated { get { return _MagnetoCalibrated; } set { _MagnetoCalibrated = value; } }
        public double[] MagnetoBias { get { return _MagnetoBias; } set { _MagnetoBias = value; } }
        public double[] MagnetoScale { get { return _MagnetoScale; } set { _MagnetoScale = value; } }
        public MatrixD W_1 { get { return null; } set { } }
        public VectorD Vhi { get { return _MagnetoDipPole; } set { _MagnetoDipPole = value; } }
        public QuaternionD Qref { get { return _QorientationCorr; } set { _QorientationCorr = value; } }
        public QuaternionD Qrepcal { get { return _QrepCalib; } set { _QrepCalib = value; } }
        public Model3DParts Model3DPart { get { return _Model3DPart; } set { _Model3DPart = value; } }
        /// <summary>Camera (its id) the sensor is tracked by.</summary>
        public string CameraUuid { get; private set; }
        public void SetCameraFromUuid(string uuid) => CameraUuid = uuid;

        public static List<WlInertialSensorSettings> WlInertialSensorSettingsList { get => _WlInertialSensorSettingsList; private set => _WlInertialSensorSettingsList = value; }

        public static void UpdateWlInertialSensorSettingsListWith(WlSensor wlSensor)
        {
            // A record matches only when its Sid equals the sensor's Delsys_value1 and its Number
            // equals the sensor's Number; Find returns the first match in list order, so a
            // duplicate later in the list is never used.
            WlInertialSensorSettings wlIss = WlInertialSensorSettings.WlInertialSensorSettingsList.Find(x => x.Sid == wlSensor.Delsys_value1 && x.Number == wlSensor.Number);

            if (wlIss!=null)
            {
                // The sensor counts as calibrated only when all three flags of the record are
                // true; a single false flag marks the whole sensor uncalibrated.
                wlSensor.wlCalibration.IStoBS_Calibrated = wlIss.AcceleroCalibrated && wlIss.GyroCalibrated && wlIss.MagnetoCalibrated;

                wlSensor.wlCalibration.AccBias = wlIss.AcceleroBias;
                wlSensor.wlCalibration.GyroBias = wlIss.GyroBias;

                // The orientation part (W_1, Vhi, Qref, Qrepcal and the XYZ Euler transformation)
                // is copied only while the calibration's W_1 is still null; otherwise those values
                // are left as they are.
                if (wlSensor.wlCalibration.W_1 == null)
                {
                    wlSensor.wlCalibration.W_1 = wlIss.W_1;
                    wlSensor.wlCalibration.Vhi = wlIss.Vhi;
                    wlSensor.wlCalibration.Qref = wlIss.Qref;
                    wlSensor.wlCalibration.Qrepcal = wlIss.Qrepcal;
                    wlSensor.wlCalibration.Transformation = EulerTransformations.XYZ;
                }
                // MagnetoScale and MagnetoBias must each hold at least three entries, read as X,
                // Y, Z; a shorter or null array throws here.
                wlSensor.wlCalibration.MagnetometerScaleX = wlIss.MagnetoScale[0];
                wlSensor.wlCalibration.MagnetometerScaleY = wlIss.MagnetoScale[1];
                wlSensor.wlCalibration.MagnetometerScaleZ = wlIss.MagnetoScale[2];
                wlSensor.wlCalibration.MagnetometerBiasX = wlIss.MagnetoBias[0];
                wlSensor.wlCalibration.MagnetometerBiasY = wlIss.MagnetoBias[1];
                wlSensor.wlCalibration.MagnetometerBiasZ = wlIss.MagnetoBias[2];

            }

        }
        /// <summary>
        /// Built by plain concatenation, so it only names a file inside BsDataDir when BsDataDir
        /// ends with a separator; SaveSensorsCalibrations creates the IssSettings folder this path
        /// points into.
        /// </summary>
        public static string InsertialSensorsCalibFileName { get => DraleTix.Bio.BsDataDir + "IssSettings" + DraleTix.Bio.mySeparator + "InsertialSensorsCalibration.xml"; }

        public const string XmlElem_WlInertialSensorsCalibration = "WlInertialSensorsCalibration";
        public const string XmlElem_WlInertialSensorSettings = "WlInertialSensorSettings";

        public static void LoadSensorsCalibrations()
        {
            // Clearing first means a missing file leaves the list empty instead of keeping the old
            // records.
            WlInertialSensorSettingsList.Clear();

            if (!File.Exists(WlInertialSensorSettings.InsertialSensorsCalibFileName)) return;

            using (XmlReader xreader = XmlReader.Create(WlInertialSensorSettings.InsertialSensorsCalibFileName, new XmlReaderSettings { IgnoreWhitespace = true }))
            {
                // Only the first calibration root element in the file is read.
                if (xreader.ReadToFollowing(XmlElem_WlInertialSensorsCalibration) && xreader.IsStartElement())
                {
                    // Moves onto the first record; each GetFrom call consumes a whole record, end
                    // tag included, which leaves the reader on the next sibling, so the loop stops
                    // at the first node that is not another record element.
                    xreader.ReadToDescendant(XmlElem_WlInertialSensorSettings);
                    while (xreader.IsStartElement() && xreader.Name == XmlElem_WlInertialSensorSettings)
                        WlInertialSensorSettingsList.Add(GetFrom(xreader));
                    xreader.Close();
                }
            }
        }

        /// <summary>
        /// Reads one record by position: the parameterless ReadElementContentAs calls do not check
        /// element names, so the child order must be exactly the one PutTo writes, and an extra or
        /// missing child shifts every later value or throws.
        /// </summary>
        static WlInertialSensorSettings GetFrom(XmlReader a)
        {
            WlInertialSensorSettings b = new WlInertialSensorSettings();

            a.ReadStartElement();

            b.GenericName = a.ReadElementContentAsString();
            // Sid is read as text and parsed with XmlConvert, matching the plain decimal digits
            // PutTo writes.
            b.Sid = XmlConvert.ToUInt64(a.ReadElementContentAsString());
            b.Number = a.ReadElementContentAsInt();
            b.AcceleroCalibrated = a.ReadElementContentAsBoolean();
            b.AcceleroBias = a.ReadElementContentAsArrayOf<double>();

            b.GyroCalibrated = a.ReadElementContentAsBoolean();
            b.GyroBias = a.ReadElementContentAsArrayOf<double>();


            b.MagnetoCalibrated = a.ReadElementContentAsBoolean();

            b.MagnetoBias = a.ReadElementContentAsArrayOf<double>();

            // The dip pole is stored as an array but kept as a VectorD; it needs at least three
            // values.
            double[] dipPole = a.ReadElementContentAsArrayOf<double>();
            b.Vhi = new VectorD(dipPole[0], dipPole[1], dipPole[2]);
            b.MagnetoScale = a.ReadElementContentAsArrayOf<double>();
            b.Model3DPart = (Model3DParts)a.ReadElementContentAsInt();
            
            // Qref is always rebuilt from four consecutive doubles in W, X, Y, Z order.
            b._QorientationCorr = new QuaternionD();
            b._QorientationCorr.W = a.ReadElementContentAsDouble();
            b._QorientationCorr.X = a.ReadElementContentAsDouble();
            b._QorientationCorr.Y = a.ReadElementContentAsDouble();
            b._QorientationCorr.Z = a.ReadElementContentAsDouble();

            // QrepcalW..QrepcalZ follow when PutTo had a repeat-calibration quaternion to write.
            if (a.IsStartElement("QrepcalW"))
            {
                b._QrepCalib = new QuaternionD();
                b._QrepCalib.W = a.ReadElementContentAsDouble();
                b._QrepCalib.X = a.ReadElementContentAsDouble();
                b._QrepCalib.Y = a.ReadElementContentAsDouble();
                b._QrepCalib.Z = a.ReadElementContentAsDouble();
            }

            // Consumes the record's end tag; if any child is still unread this throws, so the
            // format stays strict.
            a.ReadEndElement();

            return b;
        }

        /// <summary>
        /// Rewrites the whole file from the current list; any record that is not in the list is
        /// lost from the file.
        /// </summary>
        public static void SaveSensorsCalibrations()
        {
            // Check if the settings folder exists, if not, create one
            if (!Directory.Exists(DraleTix.Bio.BsDataDir + "IssSettings"))
                Directory.CreateDirectory(DraleTix.Bio.BsDataDir + "IssSettings");

            using (XmlWriter writer = XmlWriter.Create(InsertialSensorsCalibFileName, DraleTix.Bio.wrSetts))
            {
                writer.WriteStartElement(XmlElem_WlInertialSensorsCalibration);

                foreach (WlInertialSensorSettings iss in WlInertialSensorSettingsList)
                    iss.PutTo(writer);

                writer.WriteEndElement();

                writer.Flush();
                writer.Close();
            }
        }

        /// <summary>
        /// Writes one record. Vhi and Qref must be non-null because their components are read
        /// unconditionally. Qrepcal is optional: when it is null its four elements are left out,
        /// and GetFrom detects this by looking for QrepcalW.
        /// </summary>
        public void PutTo(XmlWriter writer)
        {
            writer.WriteStartElement(XmlElem_WlInertialSensorSettings);

            writer.WriteElementString("GenericName", GenericName);
            writer.WriteElementString("Sid", this.Sid.ToString());
            writer.WriteElementString("Number", this.Number.ToString());

            writer.WriteElementString("AcceleroCalibrated", XmlConvert.ToString(this.AcceleroCalibrated));
            writer.WriteElementArrayOf<double>("AcceleroBias", this.AcceleroBias);

            writer.WriteElementString("GyroCalibrated", XmlConvert.ToString(this.GyroCalibrated));
            writer.WriteElementArrayOf<double>("GyroBias", this.GyroBias);

            writer.WriteElementString("MagnetoCalibrated", XmlConvert.ToString(this.MagnetoCalibrated));
            writer.WriteElementArrayOf<double>("MagnetoBias", this.MagnetoBias);
            writer.WriteElementArrayOf<double>("MagnetoDipPole", new double[] { this.Vhi.X, this.Vhi.Y, this.Vhi.Z });
            writer.WriteElementArrayOf<double>("MagnetoScale", this.MagnetoScale);

            // The model part is stored as its integer value, so GetFrom's cast back depends on the
            // enum values staying the same.
            writer.WriteElementString("Model3DPart", ((int)Model3DPart).ToString());
            writer.WriteElementString("QrefW", XmlConvert.ToString(this.Qref.W));
            writer.WriteElementString("QrefX", XmlConvert.ToString(this.Qref.X));
            writer.WriteElementString("QrefY", XmlConvert.ToString(this.Qref.Y));
            writer.WriteElementString("QrefZ", XmlConvert.ToString(this.Qref.Z));
            if (this.Qrepcal != null)
            {
                writer.WriteElementString("QrepcalW", XmlConvert.ToString(this.Qrepcal.W));
                writer.WriteElementString("QrepcalX", XmlConvert.ToString(this.Qrepcal.X));
                writer.WriteElementString("QrepcalY", XmlConvert.ToString(this.Qrepcal.Y));
                writer.WriteElementString("QrepcalZ", XmlConvert.ToString(this.Qrepcal.Z));
            }

            writer.WriteEndElement();
        }

    }
}
