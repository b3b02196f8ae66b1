/*
 * Drives a serial-port inertial sensor that streams 11-byte packets, decoding them into sixteen
 * channels: acceleration, angular velocity, magnetic field, angles and quaternion. OpenPort
 * creates and opens the port, and Listening starts a background thread that polls it. That thread
 * and the DataReceived event both call ReadAvailable, which passes bytes to ProcessBuffer; it
 * frames and checks packets, and ComputeSample scales their values and pushes them to the matching
 * channels. The reception state (RecepBuffer, count, the per-kind arrays and the timing fields) is
 * shared by these calls and touched under a lock on RecepBuffer. Baud rate, bandwidth and return
 * rate are kept as enum indexes into static tables and saved in binary and XML form.
 */
using System;
using System.IO;
using System.Xml;
using System.Diagnostics;

using System.IO.Ports;
using System.Threading;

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
        private bool isFirst = true;
        private readonly bool useDefaultConfig;
        private static string[] textOrientationAlgo;
        private bool isSend = false;
        private bool StartingConfigIsChanged = false;

        // For computing time between two samples

        private Stopwatch stopWatch;
        private double elapsedTime;

        // for recepBuffer

        private byte[] RecepBuffer;
        /// <summary>
        /// Number of bytes held at the start of RecepBuffer that are not yet decoded; after each
        /// ProcessBuffer run it is below 11.
        /// </summary>
        private ushort count;
        /// <summary>
        /// Set up with room for four values.
        /// </summary>
        private double[] calculOut;

        // Temp variables

        private double[] acceleroPreviousArray; // Gs
        /// <summary>
        /// Each of these arrays holds the scaled values of the last packet of its kind, in channel
        /// order.
        /// </summary>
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
        /// Stopwatch ticks at the last acceleration packet; the next one subtracts
        /// startSampleTimestamp from it to get elapsedTime.
        /// </summary>
        private long endSampleTimestamp;
        private long startSampleTimestamp;
        private double[] tempRec;
        private short[] tempReceived;
        private DateTime timeLastSample;
        private int machineTime;
        private byte chkSum;
        private byte readOut;
        private static int[] baudRates;
        private bool forceToGetBandWidthAndReturnRate;
        private BaudRates baudRate;
        private BandWidths bandWidth;
        private ReturnRates returnRate;

        private static int[] bandWidthValues;
        private static float[] returnRateValues;
        private readonly int numAlgoOrientation = 2;
        private int numAlgoOrientationUsed;
        private static readonly string[] sOrientation;

        /// <summary>
        /// Shared by all instances to number the default names "Wit 1", "Wit 2" and so on,
        /// incremented once per Init call.
        /// </summary>
        private static int numWitSensor = 1;
        #endregion

        #region constructors
        /// <summary>
        /// The tables are indexed by the integer value of the enums below, so their order must
        /// follow the enum declarations; for example, BandWidths.bw21 is 4 and bandWidthValues[4]
        /// is 21.
        /// </summary>
        static WlWitSensor()
        {
            textOrientationAlgo = new string[] { "+/-2g, +/-250°/sec", "+/-2g, +/-500°/sec", "+/-2g, +/-1000°/sec", "+/-2g, +/-2000°/sec", "+/-4g, +/-250°/sec", "+/-4g, +/-500°/sec", "+/-4g, +/-1000°/sec", "+/-4g, +/-2000°/sec", "+/-8g, +/-250°/sec", "+/-8g, +/-500°/sec", "+/-8g, +/-1000°/sec", "+/-8g, +/-2000°/sec", "+/-16g, +/-250°/sec", "+/-16g, +/-500°/sec", "+/-16g, +/-1000°/sec", "+/-16g, +/-2000°/sec" };
            baudRates = new int[] { 2400, 4800, 9600, 19200, 38400, 57600, 115200, 230400, 460800, 921600 };
            bandWidthValues = new int[] { 256, 184, 94, 44, 21, 10, 5 };
            returnRateValues = new float[] { 0.1f, 0.2f, 0.5f, 1f, 2f, 5f, 10f, 20f, 50f, 100f, 125f, 200f };
            sOrientation = new string[] { "6-axis", "9-axis" };
        }

        /// <summary>
        /// Only this constructor runs Init, which sets the defaults and builds the channels; the
        /// other two hand straight to the base constructor.
        /// </summary>
        public WlWitSensor() : base() { Init(WlSensorModels.WtGyro); }
        public WlWitSensor(WlSensorModels sensorModel) : base(sensorModel) { }
        public WlWitSensor(WlSensorModels sensorModel, int sid) : base(sensorModel, sid) { }
        private void Init(WlSensorModels sensorModel, int sid = 1)
        {
            // The name is built before numWitSensor is incremented, so the first sensor is "Wit
            // 1".
            Init(sensorModel, "Wit " + numWitSensor++, sid);
            Manufacturer = WlSensorManufacturers.Wit;
            baudRate = BaudRates.b115200;
            bandWidth = BandWidths.bw21;
            returnRate = ReturnRates.r100;
            // DataFrequency is set here because returnRate is assigned to the field, not through
            // the ReturnRate setter that would update it.
            DataFrequency = ReturnRateValue;
            RecepBuffer = new byte[1024];
            calculOut = new double[4];
            tempReceived = new short[4];
            acceleroPreviousArray = new double[3];
            gyroPreviousArray = new double[3];
            magnetoPreviousArray = new double[3];
            anglePreviousArray = new double[3];
            quatPreviousArray = new double[4];
            stopWatch = new Stopwatch();

            // One index runs across all five loops, so channels get 0–2 accelerometer, 3–5
            // gyroscope, 6–8 magnetometer, 9–11 angles and 12–15 quaternion: sixteen in all.
            int index = 0;
            foreach (WlSensorAxis axis in new[] { WlSensorAxis.X, WlSensorAxis.Y, WlSensorAxis.Z })
                AddChannel(new WlWitAcceleroChannel(this, index++, axis));
            foreach (WlSensorAxis axis in new[] { WlSensorAxis.X, WlSensorAxis.Y, WlSensorAxis.Z })
                AddChannel(new WlWitGyroChannel(this, index++, axis));
            foreach (WlSensorAxis axis in new[] { WlSensorAxis.X, WlSensorAxis.Y, WlSensorAxis.Z })
                AddChannel(new WlWitMagnetoChannel(this, index++, axis));
            foreach (WlSensorAngleComp angle in new[] { WlSensorAngleComp.Roll, WlSensorAngleComp.Pitch, WlSensorAngleComp.Yaw })
                AddChannel(new WlWitAngleChannel(this, index++, angle));
            foreach (WlSensorQuaternionComp component in new[] { WlSensorQuaternionComp.W, WlSensorQuaternionComp.X, WlSensorQuaternionComp.Y, WlSensorQuaternionComp.Z })
                AddChannel(new WlWitQuaternionChannel(this, index++, component));
        }

        public override void InitFromWlInertialSensorSettings() => base.InitFromWlInertialSensorSettings();

        /// <summary>
        /// The new sensor comes from the sensorModel constructor, then receives this sensor's base
        /// state and Wit settings through Copy(WlSensor).
        /// </summary>
        public override WlSensor Copy()
        {
            WlWitSensor sensor = new WlWitSensor(SensorModel);
            sensor.Copy(this);
            return sensor;
        }

        public override void Copy(WlSensor sensor, bool all = true, ChannelDataCopyModes channelDataCopyMode = ChannelDataCopyModes.copyReference)
        {
            base.Copy(sensor, all, channelDataCopyMode);
            // Only the port name and the rate, bandwidth, baud rate and algorithm settings are
            // taken; the open port and the decoding state stay with the source.
            if (sensor is WlWitSensor wit)
            {
                portName = wit.portName;
                baudRate = wit.baudRate;
                bandWidth = wit.bandWidth;
                returnRate = wit.returnRate;
                numAlgoOrientationUsed = wit.numAlgoOrientationUsed;
            }
        }

        /// <summary>
        /// A sensor on the given serial port, with its channels.
        /// </summary>
        public static WlWitSensor CreateFrom(string portName)
        {
            // Uses the parameterless constructor, so Init runs first and the Name it assigns is
            // then replaced by one built from the port name.
            return new WlWitSensor { PortName = portName, Name = "Wit " + portName };
        }

        #endregion

        #region Properties

        public int PortNum
        {
            get { return portNum; }
            set { portNum = value; }
        }
        public string PortName
        {
            get { return portName; }
            set { portName = value; }
        }

        /// <summary>
        /// A port assigned here is used as is by OpenPort; the DataReceived handler is attached
        /// only to ports OpenPort creates itself, so an assigned port is read only by the poll
        /// thread.
        /// </summary>
        public SerialPort SerialPort
        {
            get { return chosenPort; }
            set { chosenPort = value; }
        }

        public override bool IsWitModel => true;

        public override Size3DF Size3D
        {
            get => size3D;
            set { size3D = value; }
        }

        public override WlSensorManufacturers Manufacturer => WlSensorManufacturers.Wit;

        /// <summary>
        /// Each of these pack flags reads true and ignores any value written to it.
        /// </summary>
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

        public override bool FrequencyIsProgrammable => true;

        /// <summary>
        /// Reading gives the rate in Hz from the current ReturnRate; writing picks the nearest
        /// table entry, so setting 60 stores ReturnRates.r50 and reading it back gives 50.
        /// </summary>
        public override float Frequency
        {
            get { return ReturnRateValue; }
            set { ReturnRate = GetReturnRateClosestTo(value); }
        }

        public override String[] SampleModes
        {
            get { return textOrientationAlgo; }
            set { }
        }

        public override int SampleMode
        {
            get { return base.SampleMode; }
            set { base.SampleMode = value; }
        }

        /// <summary>Accelerometer range index: 2, 4, 8 or 16 g.</summary>
        public virtual int AcceleroScale
        {
            // SampleMode indexes the sixteen SampleModes texts, four gyro ranges per accelerometer
            // range; for SampleMode 9 this gives 9 / 4 = 2 (8 g), and GyroScale gives 9 % 4 = 1
            // (500 deg/s), matching text 9.
            get { return SampleMode / 4; }
        }

        /// <summary>Gyroscope range index: 250, 500, 1000 or 2000 deg/s.</summary>
        public virtual int GyroScale
        {
            get { return SampleMode % 4; }
        }

        #endregion

        #region Send message subfunctions
        /// <summary>
        /// Writes the settings register commands: unlock, return rate, bandwidth, then save.
        /// </summary>
        private void SendCommand()
        {
            // Each write goes through SendMessage, which writes nothing when the port is not open;
            // isSend is set whatever the writes returned.
            SendMessage(new byte[] { 0xFF, 0xAA, 0x69, 0x88, 0xB5 });
            // The return rate register takes the enum index plus one (see GetReturnRateCode),
            // while the bandwidth register below takes the enum index itself.
            SendMessage(new byte[] { 0xFF, 0xAA, 0x03, GetReturnRateCode(returnRate), 0x00 });
            SendMessage(new byte[] { 0xFF, 0xAA, 0x1F, (byte)bandWidth, 0x00 });
            SendMessage(new byte[] { 0xFF, 0xAA, 0x00, 0x00, 0x00 });
            isSend = true;
        }
        #endregion

        #region public functions for sampling process

        public void OpenPort()
        {
            if (chosenPort == null)
            {
                // The baud rate is read only when the port is created, so a later change to
                // BaudRate reaches the port only after DisposePort clears it and OpenPort runs
                // again.
                chosenPort = new SerialPort(portName, baudRates[(int)baudRate], Parity.None, 8, StopBits.One);
                chosenPort.DataReceived += SerialPort_DataReceived;
            }
            if (!chosenPort.IsOpen)
                chosenPort.Open();
            // Old bytes are dropped and framing and timing are reset, so decoding starts from the
            // next packet and the next acceleration packet restarts the stopwatch.
            chosenPort.DiscardInBuffer();
            count = 0;
            isFirst = true;
        }

        public SerialPort ClosePort()
        {
            // Listening is turned off before closing, so the poll thread is asked to stop before
            // the port goes away; ReadAvailable also checks IsOpen if it runs in between.
            Listening = false;
            if (chosenPort != null && chosenPort.IsOpen)
                chosenPort.Close();
            return chosenPort;
        }

        public void DisposePort()
        {
            // The null-conditional covers a sensor whose port was never opened; the field is then
            // cleared so OpenPort builds a fresh port.
            ClosePort()?.Dispose();
            chosenPort = null;
        }

        private bool listening;
        private Thread pollThread;

        /// <summary>
        /// While listening, the bytes the sensor sends are decoded into the channels. A thread polls the port,
        /// since not every runtime raises DataReceived.
        /// </summary>
        public bool Listening
        {
            get { return listening; }
            set
            {
                // Setting the current value again does nothing, so a second thread is never
                // started.
                if (listening == value)
                    return;
                listening = value;
                if (value)
                {
                    pollThread = new Thread(() =>
                    {
                        // The loop reads the listening field on each pass, so clearing it ends the
                        // thread after its current read or sleep.
                        while (listening)
                        {
                            // The 2 ms sleep happens only when nothing was read, so a busy port is
                            // drained without pausing.
                            if (!ReadAvailable())
                                Thread.Sleep(2);
                        }
                    }) { IsBackground = true, Name = "Wit " + portName };
                    pollThread.Start();
                }
                else if (pollThread != null && pollThread != Thread.CurrentThread)
                {
                    pollThread.Join(500);
                    pollThread = null;
                }
            }
        }

        /// <summary>Reads and decodes what the port holds; false when it held nothing.</summary>
        private bool ReadAvailable()
        {
            // The local copy keeps one port for the whole call even if DisposePort sets the field
            // to null meanwhile.
            SerialPort port = chosenPort;
            if (port == null || !port.IsOpen)
                return false;
            // Both the poll thread and the DataReceived event can get here at once; the lock keeps
            // them from interleaving writes to RecepBuffer and count.
            lock (RecepBuffer)
            {
                // At most half the reception buffer at a time: what is left of a packet stays in it.
                int available = Math.Min(port.BytesToRead, RecepBuffer.Length / 2);
                if (available <= 0)
                    return false;
                byte[] buffer = new byte[available];
                int read = port.Read(buffer, 0, available);
                // Read can return fewer bytes than asked; trimming keeps ProcessBuffer from
                // decoding zeros that were never received.
                if (read < available)
                    Array.Resize(ref buffer, read);
                ProcessBuffer(buffer);
            }
            // True tells the poll loop to read again at once instead of sleeping.
            return true;
        }

        private void SerialPort_DataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            if (listening)
                ReadAvailable();
        }

        /// <summary>
        /// Decodes the 11-byte packets: 0x55, the packet type, four little-endian 16-bit values and the sum of the
        /// first ten bytes. Bytes before a header, and packets whose sum is wrong, are dropped.
        /// </summary>
        private void ProcessBuffer(byte[] buffer)
        {
            foreach (byte b in buffer)
            {
                // This wrap throws away what was buffered rather than writing past the end of
                // RecepBuffer.
                if (count >= RecepBuffer.Length)
                    count = 0;
                RecepBuffer[count++] = b;
            }
            int start = 0;
            while (count - start >= 11)
            {
                // On a bad header or checksum the scan moves one byte, not eleven, so a 0x55 found
                // inside a damaged packet can still start a valid one.
                if (RecepBuffer[start] != 0x55)
                {
                    start++;
                    continue;
                }
                chkSum = 0;
                // The byte sum wraps modulo 256; for example, ten bytes summing to 0x1F3 must be
                // followed by 0xF3.
                for (int i = 0; i < 10; i++)
                    chkSum += RecepBuffer[start + i];
                if (chkSum != RecepBuffer[start + 10])
                {
                    start++;
                    continue;
                }
                readOut = RecepBuffer[start + 1];
                for (int i = 0; i < 4; i++)
                    tempReceived[i] = (short)(RecepBuffer[start + 2 + 2 * i] | (RecepBuffer[start + 3 + 2 * i] << 8));
                ComputeSample();
                start += 11;
            }
            // Bytes from start on are an incomplete packet or fewer than 11 unscanned bytes;
            // moving them to the front lets the next call finish them.
            Array.Copy(RecepBuffer, start, RecepBuffer, 0, count - start);
            count = (ushort)(count - start);
        }

        /// <summary>
        /// Scales the values of the packet just received and hands them to the channels of its kind.
        /// </summary>
        private void ComputeSample()
        {
            // Packet types not listed are checked and framed but change nothing except newSample.
            switch (readOut)
            {
                case 0x51: // acceleration, g, and temperature
                    for (int i = 0; i < 3; i++)
                        acceleroPreviousArray[i] = tempReceived[i] / 32768.0 * 16.0;
                    rawTemperature = tempReceived[3];
                    // Hundredths of a degree: a raw 2500 gives 25.0.
                    temperature = rawTemperature / 100.0;
                    // The acceleration packet opens each sample: time the interval from the previous one.
                    endSampleTimestamp = stopWatch.ElapsedTicks;
                    if (isFirst)
                        stopWatch.Restart();
                    else
                        elapsedTime = (endSampleTimestamp - startSampleTimestamp) / (double)Stopwatch.Frequency;
                    startSampleTimestamp = isFirst ? 0 : endSampleTimestamp;
                    timeLastSample = DateTime.Now;
                    isFirst = false;
                    recepAccel = true;
                    Push(typeof(WlWitAcceleroChannel), acceleroPreviousArray);
                    break;
                case 0x52: // angular velocity, deg/s
                    for (int i = 0; i < 3; i++)
                        gyroPreviousArray[i] = tempReceived[i] / 32768.0 * 2000.0;
                    Push(typeof(WlWitGyroChannel), gyroPreviousArray);
                    break;
                case 0x53: // angles, deg
                    for (int i = 0; i < 3; i++)
                        anglePreviousArray[i] = tempReceived[i] / 32768.0 * 180.0;
                    recepAngle = anglesRec = true;
                    Push(typeof(WlWitAngleChannel), anglePreviousArray);
                    break;
                case 0x54: // magnetic field, sensor counts
                    for (int i = 0; i < 3; i++)
                        magnetoPreviousArray[i] = tempReceived[i];
                    magneticField = true;
                    Push(typeof(WlWitMagnetoChannel), magnetoPreviousArray);
                    break;
                case 0x59: // quaternion W, X, Y, Z
                    for (int i = 0; i < 4; i++)
                        quatPreviousArray[i] = tempReceived[i] / 32768.0;
                    quaternion = true;
                    Push(typeof(WlWitQuaternionChannel), quatPreviousArray);
                    break;
            }
            // The flags are set by their packets and are not cleared in this method, so once both
            // kinds have arrived newSample stays true.
            newSample = recepAccel && recepAngle;
        }

        /// <summary>Values in the order of the channels of that kind.</summary>
        private void Push(Type channelType, double[] values)
        {
            // The counter advances only on channels of the exact type asked for, so values[0] goes
            // to the first such channel in the channels list; channels beyond the array length get
            // nothing.
            int i = 0;
            foreach (WlChannel channel in channels)
                if (channel.GetType() == channelType && i < values.Length)
                    ((WlWitChannel)channel).PushData(values[i++]);
        }

        // Configure proposal -------------------

        public void Configure() { }

        private int ReadConfiguration() { return 0; }

        private void ApplyConfiguration() { }

        private int GetAcceleroScaleIndex(byte value) { return 0; }

        private int GetGyroScaleIndex(byte value) { return 0; }

        private int DetectBaudRate() { return 0; }

        /// <summary>
        /// This property only stores and returns the StartingConfigIsChanged flag.
        /// </summary>
        public bool BaudRateCanBeChanged
        {
            get { return StartingConfigIsChanged; }
            set { StartingConfigIsChanged = value; }
        }

        public BaudRates BaudRate
        {
            get { return baudRate; }
            set { baudRate = value; }
        }

        public int BaudRateValue
        {
            // The enum value indexes baudRates: b115200 is 6, giving 115200.
            get { return baudRates[(int)baudRate]; }
        }

        private int GetBaudRateIndex(byte value) { return 0; }

        public BandWidths BandWidth
        {
            get { return bandWidth; }
            set { bandWidth = value; }
        }

        public ReturnRates ReturnRate
        {
            get { return returnRate; }
            // Unlike BandWidth and BaudRate, this setter also updates DataFrequency, which
            // Frequency setter relies on.
            set { returnRate = value; DataFrequency = ReturnRateValue; }
        }

        public int BandWidthValue
        {
            get { return bandWidthValues[(int)bandWidth]; }
        }

        /// <summary>
        /// Scanning from the narrowest bandwidth returns the smallest value at or above frequency;
        /// 30 skips 5, 10 and 21 and returns bw44, and anything above 256 falls back to bw256.
        /// </summary>
        public static BandWidths GetBandWidthGreatestTo(float frequency)
        {
            for (int i = bandWidthValues.Length - 1; i >= 0; i--)
                if (bandWidthValues[i] >= frequency)
                    return (BandWidths)i;
            return BandWidths.bw256;
        }

        private int GetBandWidthIndex(byte value) { return 0; }

        public float ReturnRateValue
        {
            get { return returnRateValues[(int)returnRate]; }
        }

        public static ReturnRates GetReturnRateClosestTo(float frequency)
        {
            // Strict less-than keeps the lower entry on a tie: 112.5 is 12.5 from both 100 and 125
            // and yields r100.
            int best = 0;
            for (int i = 1; i < returnRateValues.Length; i++)
                if (Math.Abs(returnRateValues[i] - frequency) < Math.Abs(returnRateValues[best] - frequency))
                    best = i;
            return (ReturnRates)best;
        }

        /// <summary>Register value of a return rate.</summary>
        private static byte GetReturnRateCode(ReturnRates rate) => (byte)((int)rate + 1);

        private int GetReturnRateIndex(byte value) { return 0; }
        // for WitMotion Sensors


        public override int EmbeddedOrientationAlgorithmCount { get { return numAlgoOrientation; } }

        /// <summary>
        /// Stored and returned as is; no range check against EmbeddedOrientationAlgorithmCount is
        /// done here.
        /// </summary>
        public override int EmbeddedOrientationAlgorithmNum
        {
            get { return numAlgoOrientationUsed; }
            set { numAlgoOrientationUsed = value; }
        }
        public static string[] EmbeddedOrientationAlgorithmNames
        {
            get { return sOrientation; }
        }
        public static int WitEmbeddedAlgorithm
        {
            get { return 0; }
            set { }
        }

        private int GetAlgorithmCode(int algorithmNum) { return 0; }

        #endregion

        #region communication with new stuff

        /// <summary>
        /// Sends one command; 0 when written, -1 when the port is not open.
        /// </summary>
        public sbyte SendMessage(byte[] byteSend) { return (sbyte)(WriteMessage(byteSend) == byteSend.Length ? 0 : -1); }

        private int WriteMessage(byte[] message)
        {
            if (chosenPort == null || !chosenPort.IsOpen)
                return -1;
            // Exceptions from Write, such as a timeout, reach the caller.
            chosenPort.Write(message, 0, message.Length);
            return message.Length;
        }
        private int ReadAnswer() { return 0; }

        private int WaitForAnswer() { return 0; }

        #endregion

        #region output and input

        public override void PutTo(BinaryWriter writer)
        {
            // GetFrom reads these fields back in the same order, so both methods must change
            // together.
            base.PutTo(writer);
            // A null port name is stored as an empty string, so it reads back as empty, not null.
            writer.Write(portName ?? "");
            writer.Write((int)baudRate);
            writer.Write((int)bandWidth);
            writer.Write((int)returnRate);
            writer.Write(numAlgoOrientationUsed);
        }

        public static WlWitSensor CreateFrom(BinaryReader reader, int version, WlSensorModels sensorModel)
        {
            WlWitSensor sensor = new WlWitSensor(sensorModel);
            sensor.GetFrom(reader, version);
            return sensor;
        }

        public override void GetFrom(BinaryReader reader, int version)
        {
            // The Wit fields are read right after the base data whatever the version.
            base.GetFrom(reader, version);
            portName = reader.ReadString();
            baudRate = (BaudRates)reader.ReadInt32();
            bandWidth = (BandWidths)reader.ReadInt32();
            returnRate = (ReturnRates)reader.ReadInt32();
            numAlgoOrientationUsed = reader.ReadInt32();
        }

        public static void CompleteDictionary(XmlDictionary dictionary)
        {
            WlChannel.AddStringToDictionary(dictionary, XmlElem_WlWitSensor);
            WlWitChannel.CompleteDictionary(dictionary);
        }

        public const string XmlElem_PortName = "PortName";
        public const string XmlElem_ReturnRate = "ReturnRate";
        public const string XmlElem_BandWidth = "BandWidth";

        /// <summary>
        /// Expects the reader on the sensor's element; reads the Wit settings, the common ones and the channels.
        /// </summary>
        public override void GetSetupFrom(XmlReader reader)
        {
            // The element order is fixed: PortName, ReturnRate, BandWidth, then the base setup;
            // baud rate and algorithm number are not in the XML.
            reader.ReadStartElement(XmlElem_WlWitSensor);
            portName = reader.ReadElementContentAsString(XmlElem_PortName, "");
            // The enum names written by PutSetupTo through ToString are parsed back here; an
            // unknown name makes Enum.Parse throw.
            returnRate = (ReturnRates)Enum.Parse(typeof(ReturnRates), reader.ReadElementContentAsString(XmlElem_ReturnRate, ""));
            bandWidth = (BandWidths)Enum.Parse(typeof(BandWidths), reader.ReadElementContentAsString(XmlElem_BandWidth, ""));
            base.GetSetupFrom(reader);
            reader.ReadEndElement();
        }

        public override WlChannel GetChannelToLoad(XmlReader reader)
        {
            // Element names not in this list give null.
            switch (reader.Name)
            {
                case WlWitAcceleroChannel.XmlElem_WlWitAcceleroChannel: return new WlWitAcceleroChannel(this);
                case WlWitGyroChannel.XmlElem_WlWitGyroChannel: return new WlWitGyroChannel(this);
                case WlWitMagnetoChannel.XmlElem_WlWitMagnetoChannel: return new WlWitMagnetoChannel(this);
                case WlWitAngleChannel.XmlElem_WlWitAngleChannel: return new WlWitAngleChannel(this);
                case WlWitQuaternionChannel.XmlElem_WlWitQuaternionChannel: return new WlWitQuaternionChannel(this);
                default: return null;
            }
        }

        public override void PutSetupTo(XmlWriter writer)
        {
            // Writes the same order that GetSetupFrom expects.
            writer.WriteStartElement(XmlElem_WlWitSensor);
            writer.WriteElementString(XmlElem_PortName, portName ?? "");
            writer.WriteElementString(XmlElem_ReturnRate, returnRate.ToString());
            writer.WriteElementString(XmlElem_BandWidth, bandWidth.ToString());
            base.PutSetupTo(writer);
            writer.WriteEndElement();
        }

        #endregion

        // Some Enumarations
        public enum BaudRates
        {
            /// <summary>
            /// Declaration order must follow baudRates, since BaudRateValue and OpenPort index it
            /// with the enum value.
            /// </summary>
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
        /// Order must follow bandWidthValues, and SendCommand writes the enum value itself as the
        /// register value.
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
        /// Order must follow returnRateValues, and GetReturnRateCode derives the register value
        /// from this order.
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
        /// Name of the root element of the sensor's XML setup; CompleteDictionary also adds it to
        /// the dictionary.
        /// </summary>
        public const string XmlElem_WlWitSensor = "WlWitSensor";

        #endregion
    }
}
