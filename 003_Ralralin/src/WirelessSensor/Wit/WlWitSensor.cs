using System;
using System.IO;
using System.Xml;
using System.Diagnostics;

using System.IO.Ports;

namespace Ralralin.WirelessSensor.Wit
{
    public class WlWitSensor : WlSensor
    {

        #region members
        private int portNum;
        private string portName;
        private SerialPort chosenPort;
        private Size3DF size3D;

        private bool newSample;
        private bool recepAccel;
        private bool recepAngle;
        private bool magneticField;
        private bool anglesRec;
        private bool quaternion;
        /// <summary>
        /// Starts true so the first sample after start-up can be told apart from later ones.
        /// </summary>
        private bool isFirst = true;
        private readonly bool useDefaultConfig;
        /// <summary>
        /// Static and filled once by the static constructor, so all sensors share the same range
        /// texts.
        /// </summary>
        private static string[] textOrientationAlgo;
        private bool isSend = false;
        private bool StartingConfigIsChanged = false;

        // For computing time between two samples

        private Stopwatch stopWatch;
        private double elapsedTime;

        // for recepBuffer

        private byte[] RecepBuffer;
        private ushort count;
        private double[] calculOut;

        // Temp variables

        private double[] acceleroPreviousArray; // Gs
        private double[] gyroPreviousArray; // deg/s
        private double[] magnetoPreviousArray;
        private double[] anglePreviousArray; // deg
        private double[] quatPreviousArray;
        private double heading;
        private double inclination;
        private double instMagField;
        private double rawTemperature;
        private double temperature;
        private double sampleTemp;
        /// <summary>
        /// Start and end timestamps bracket one sample so its duration can be computed.
        /// </summary>
        private long endSampleTimestamp;
        private long startSampleTimestamp;
        private double[] tempRec;
        private short[] tempReceived;
        private DateTime timeLastSample;
        private int machineTime;
        private byte chkSum;
        private byte readOut;
        /// <summary>
        /// Static lookup tables are filled before any instance exists, because the static
        /// constructor runs before the first instance constructor.
        /// </summary>
        private static int[] baudRates;
        /// <summary>
        /// Set when the bandwidth and return rate must be read back from the device instead of
        /// taken from stored values.
        /// </summary>
        private bool forceToGetBandWidthAndReturnRate;
        private BaudRates baudRate;
        private BandWidths bandWidth;
        private ReturnRates returnRate;

        private static int[] bandWidthValues;
        private static float[] returnRateValues;
        /// <summary>
        /// Number of embedded orientation modes; sOrientation must hold the same number of names.
        /// </summary>
        private readonly int numAlgoOrientation = 2;
        private int numAlgoOrientationUsed;
        private static readonly string[] sOrientation;

        /// <summary>
        /// Static, so the value is shared by every instance of this class rather than held per
        /// sensor.
        /// </summary>
        private static int numWitSensor = 1;
        #endregion

        #region constructors
        /// <summary>
        /// Builds the lookup tables used to turn enum positions into physical values. Each array is
        /// ordered to match its enum, so both must change together.
        /// </summary>
        static WlWitSensor()
        {
            // Sixteen entries ordered with the acceleration range changing every four and the
            // angular rate range cycling inside each group, so index 5 gives "+/-2g, +/-500°/sec"
            // and index 12 gives "+/-16g, +/-250°/sec".
            textOrientationAlgo = new string[] { "+/-2g, +/-250°/sec", "+/-2g, +/-500°/sec", "+/-2g, +/-1000°/sec", "+/-2g, +/-2000°/sec", "+/-4g, +/-250°/sec", "+/-4g, +/-500°/sec", "+/-4g, +/-1000°/sec", "+/-4g, +/-2000°/sec", "+/-8g, +/-250°/sec", "+/-8g, +/-500°/sec", "+/-8g, +/-1000°/sec", "+/-8g, +/-2000°/sec", "+/-16g, +/-250°/sec", "+/-16g, +/-500°/sec", "+/-16g, +/-1000°/sec", "+/-16g, +/-2000°/sec" };
            // Each index matches the position of the same-named member in BaudRates, so
            // (int)BaudRate selects the speed here; b115200 is index 6 and gives 115200. Adding or
            // reordering a member in one place without the other shifts every lookup.
            baudRates = new int[] { 2400, 4800, 9600, 19200, 38400, 57600, 115200, 230400, 460800, 921600 };
            // Parallel to BandWidths by position: bw94 is index 2 and gives 94. The values fall as
            // the index rises, so a higher index means a narrower filter.
            bandWidthValues = new int[] { 256, 184, 94, 44, 21, 10, 5 };
            // Parallel to ReturnRates by position: r01 is index 0 and gives 0.1, r125 is index 10
            // and gives 125. The values rise with the index, unlike the bandwidth table.
            returnRateValues = new float[] { 0.1f, 0.2f, 0.5f, 1f, 2f, 5f, 10f, 20f, 50f, 100f, 125f, 200f };
            // Two names, matching the count held in numAlgoOrientation; keep both in step when
            // adding a mode.
            sOrientation = new string[] { "6-axis", "9-axis" };
        }

        /// <summary>
        /// Only the parameterless constructor calls Init, and it passes the WtGyro model; the other
        /// two leave setup to the base constructor.
        /// </summary>
        public WlWitSensor() : base() { Init(WlSensorModels.WtGyro); }
        public WlWitSensor(WlSensorModels sensorModel) : base(sensorModel) { }
        public WlWitSensor(WlSensorModels sensorModel, int sid) : base(sensorModel, sid) { }
        /// <summary>
        /// sid defaults to 1 when the caller gives only a model.
        /// </summary>
        private void Init(WlSensorModels sensorModel, int sid = 1) { }

        public override void InitFromWlInertialSensorSettings() { }

        public override WlSensor Copy() { return null; }

        public override void Copy(WlSensor sensor, bool all = true, ChannelDataCopyModes channelDataCopyMode = ChannelDataCopyModes.copyReference) { }

        public static WlWitSensor CreateFrom(string portName) { return null; }

        #endregion

        #region Properties

        public int PortNum
        {
            get { return 0; }
            set { }
        }
        public string PortName
        {
            get { return null; }
            set { }
        }

        public SerialPort SerialPort
        {
            get { return null; }
            set { }
        }

        /// <summary>
        /// Always true for this class, so shared code can test the model without a type check.
        /// </summary>
        public override bool IsWitModel => true;

        public override Size3DF Size3D
        {
            get => default(Size3DF);
            set { }
        }

        public override WlSensorManufacturers Manufacturer => default(WlSensorManufacturers);

        public bool TimePackSelected
        {
            get { return true; }
            set { }
        }
        public bool AccelerationPackSelected
        {
            get { return true; }
            set { }
        }
        public bool AngularVelocitiesPackSelected
        {
            get { return true; }
            set { }
        }
        public bool GyroAutoCalibration
        {
            get { return true; }
            set { }
        }
        public bool MagneticPackSelected
        {
            get { return true; }
            set { }
        }
        public bool AnglePackSelected
        {
            get { return true; }
            set { }
        }
        public bool QuaternionPackSelected
        {
            get { return true; }
            set { }
        }

        /// <summary>
        /// Always true: this sensor accepts a programmed output rate.
        /// </summary>
        public override bool FrequencyIsProgrammable => true;

        public override float Frequency
        {
            get { return 0; }
            set { }
        }

        public override String[] SampleModes
        {
            get { return null; }
            set { }
        }

        public override int SampleMode
        {
            get { return 0; }
            set { }
        }

        public virtual int AcceleroScale
        {
            get { return 0; }
        }

        public virtual int GyroScale
        {
            get { return 0; }
        }

        #endregion

        #region Send message subfunctions
        private void SendCommand() { }
        #endregion

        #region public functions for sampling process

        public void OpenPort() { }

        public SerialPort ClosePort() { return null; }

        public void DisposePort() { }

        public bool Listening
        {
            get { return true; }
            set { }
        }

        private void SerialPort_DataReceived(object sender, SerialDataReceivedEventArgs e) { }

        private void ProcessBuffer(byte[] buffer) { }

        private void ComputeSample() { }

        // Configure proposal -------------------

        public void Configure() { }

        private int ReadConfiguration() { return 0; }

        private void ApplyConfiguration() { }

        private int GetAcceleroScaleIndex(byte value) { return 0; }

        private int GetGyroScaleIndex(byte value) { return 0; }

        private int DetectBaudRate() { return 0; }

        public bool BaudRateCanBeChanged
        {
            get { return true; }
            set { }
        }

        public BaudRates BaudRate
        {
            get { return default(BaudRates); }
            set { }
        }

        public int BaudRateValue
        {
            get { return 0; }
        }

        private int GetBaudRateIndex(byte value) { return 0; }

        public BandWidths BandWidth
        {
            get { return default(BandWidths); }
            set { }
        }

        public ReturnRates ReturnRate
        {
            get { return default(ReturnRates); }
            set { }
        }

        public int BandWidthValue
        {
            get { return 0; }
        }

        /// <summary>
        /// Returns the BandWidths member for a requested frequency; the name says it picks the
        /// value at or above it, not the closest one.
        /// </summary>
        public static BandWidths GetBandWidthGreatestTo(float frequency) { return default(BandWidths); }

        private int GetBandWidthIndex(byte value) { return 0; }

        public float ReturnRateValue
        {
            get { return 0; }
        }

        /// <summary>
        /// Returns the ReturnRates member whose rate in returnRateValues lies closest to the
        /// requested frequency.
        /// </summary>
        public static ReturnRates GetReturnRateClosestTo(float frequency) { return default(ReturnRates); }

        private int GetReturnRateIndex(byte value) { return 0; }
        // for WitMotion Sensors


        public override int EmbeddedOrientationAlgorithmCount { get { return 0; } }

        public override int EmbeddedOrientationAlgorithmNum
        {
            get { return 0; }
            set { }
        }
        public static string[] EmbeddedOrientationAlgorithmNames
        {
            get { return null; }
        }
        public static int WitEmbeddedAlgorithm
        {
            get { return 0; }
            set { }
        }

        private int GetAlgorithmCode(int algorithmNum) { return 0; }

        #endregion

        #region communication with new stuff

        public sbyte SendMessage(byte[] byteSend) { return 0; }
        private int WriteMessage(byte[] message) { return 0; }
        private int ReadAnswer() { return 0; }

        private int WaitForAnswer() { return 0; }

        #endregion

        #region output and input

        public override void PutTo(BinaryWriter writer) { }

        public static WlWitSensor CreateFrom(BinaryReader reader, int version, WlSensorModels sensorModel) { return null; }

        public override void GetFrom(BinaryReader reader, int version) { }

        public static void CompleteDictionary(XmlDictionary dictionary) { }

        public override void GetSetupFrom(XmlReader reader) { }

        public override WlChannel GetChannelToLoad(XmlReader reader) { return null; }

        public override void PutSetupTo(XmlWriter writer) { }

        #endregion

        // Some Enumarations
        public enum BaudRates
        {
            b2400,
            b4800,
            b9600,
            b19200,
            b38400,
            b57600,
            b115200,
            b230400,
            b460800,
            b921600,
        }

        /// <summary>
        /// Member order is the index into bandWidthValues; keep both lists the same length.
        /// </summary>
        public enum BandWidths
        {
            bw256,
            bw184,
            bw94,
            bw44,
            bw21,
            bw10,
            bw5,
        }

        /// <summary>
        /// Member order is the index into returnRateValues; keep both lists the same length.
        /// </summary>
        public enum ReturnRates
        {
            r01,
            r02,
            r05,
            r1,
            r2,
            r5,
            r10,
            r20,
            r50,
            r100,
            r125,
            r200,
        }

        #region Xml-Tags

        /// <summary>
        /// Element name used when the setup is written to or read from XML; renaming it stops older
        /// setup files from loading.
        /// </summary>
        public const string XmlElem_WlWitSensor = "WlWitSensor";

        #endregion
    }
}
