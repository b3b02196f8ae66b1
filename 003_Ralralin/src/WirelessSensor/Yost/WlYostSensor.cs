/*
 * Drives one Yost inertial sensor that streams through a slot of a YostPort dongle. Construction
 * builds seventeen channels and a table of stream rates keyed by their divider of the model's
 * highest rate. Connect binds the port and slot. PrepareToRecord sizes the recording, then
 * PrepareStreaming writes the ranges, compass range, filter, axis system and outputs to the port.
 * Each packet then reaches PushRealtimeData, which spreads its floats over the channels in
 * creation order. Compass range, filter mode, axis system, noise levels and oversampling are
 * static, so every instance shares them; the sensor's state persists in binary and XML.
 */
using System;
using System.Xml;
using System.IO;
using Ralralin.WirelessSensor;
using Ralralin.WirelessSensor.Yost.API;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace Ralralin.WirelessSensor.Yost
{
    /// <summary>
    /// A sensor is ready to stream only after Connect has set its port; members that reach YostPort
    /// directly throw NullReferenceException before that.
    /// </summary>
    public class WlYostSensor : WlSensor
    {
        private int ByteCountBeforeStreaming_Computed;

        private void CheckWarmup(uint stimestamp)
        {
        }

        /// <summary>
        /// Set by Connect; every device write without an explicit port goes here.
        /// </summary>
        YostPort _yostPort = null;
        /// <summary>
        /// Stays -1 until Connect copies the dongle's id.
        /// </summary>
        int _sensorNumber = -1;
        Size3DF _sensorSize = new Size3DF();
        readonly bool _allUsed = false;
        /// <summary>
        /// A value of 0 means no packet yet: PushRealtimeData stores the first nonzero timestamp
        /// here, and PrepareStreaming resets it to 0.
        /// </summary>
        uint _firstRealtimeTimestamp = 0;
        uint _lastRealtimeTimestamp = 0;
        uint _warmupRealtimeTimestamp = 0;
        uint _redundancies = 0;
        int _ByteCountBeforeStreaming = 0;

        /// <summary>
        /// Divider of the highest rate; Initialize throws unless it is a key of _FrequencyRatios.
        /// </summary>
        private int _FrequencyRatio = 1;
        /// <summary>Stream rates (Hz) of the model by their divider of its highest rate.</summary>
        private Dictionary<int, float> _FrequencyRatios;

        /// <summary>Runs once the port took the new embedded filter mode.</summary>
        private Action unifiedFilterSensorListener;

        /// <summary>
        /// Static, so one range applies to every Yost sensor; GetMagenticOutputRange reads its
        /// value from the enum name.
        /// </summary>
        private static YostCompassRanges _compassRange = YostCompassRanges._1300mGauss;

        public static YostCompassRanges CompassRange
        {
            get => _compassRange;
            set => _compassRange = value;
        }

        /// <summary>
        /// Enum names in declaration order; their count is EmbeddedOrientationAlgorithmCount.
        /// </summary>
        public static string[] EmbeddedOrientationAlgorithmNames { get; } = Enum.GetNames(typeof(YostFilterMode));

        private static YostFilterMode _filterMode = YostFilterMode.KALMAN;
        private static WlAxisSystems _axisSystem = WlAxisSystems.RH_XrightYforwardZup;

        private static bool _unplugOnly = true;

        /// <summary>
        /// Each level is twice its base value: 0.02 and 0.5.
        /// </summary>
        private static float _accNoiseLevel = 2 * 0.01f;
        private static float _gyroNoiseLevel = 2 * 0.25f;

        public static float AccNoiseLevel { get => _accNoiseLevel; set => _accNoiseLevel = value; }
        public static float GyroNoiseLevel { get => _gyroNoiseLevel; set => _gyroNoiseLevel = value; }

        /// <summary>
        /// Static default of 2 shared by all instances.
        /// </summary>
        public static int MaxSensorsByDongle { get; set; } = 2;

        /// <summary>
        /// Runs no Initialize, so there are no channels and _FrequencyRatios stays null.
        /// </summary>
        public WlYostSensor() { }

        public WlYostSensor(WlSensorModels sensorModel) : base(sensorModel) { Initialize(sensorModel); }
        public WlYostSensor(WlSensorModels sensorModel, int sid) : base(sensorModel, sid) { Initialize(sensorModel); }

        /// <summary>
        /// Sets up a sensor built for a model: the rate table, then the channels, then the
        /// settings, then a check that the frequency ratio has a rate.
        /// </summary>
        private void Initialize(WlSensorModels sensorModel, int frequencyRatio = 1)
        {
            _FrequencyRatio = frequencyRatio;
            float[] rates = sensorModel.SampleRates;
            // Keys are the integer dividers: rates {100, 50, 25} give max 100 and keys 1, 2, 4
            // mapped to 100, 50, 25. ToDictionary throws ArgumentException if two rates truncate
            // to the same divider. An empty rate array gives an empty table, so the check below
            // throws.
            _FrequencyRatios = rates.ToDictionary(r => (int)(rates.Max() / r));
            CreateChannels();

            InitFromWlInertialSensorSettings();

            // With the default ratio of 1, the highest rate always gives key 1, because max / max
            // = 1.
            if (!_FrequencyRatios?.ContainsKey(_FrequencyRatio) ?? false)
                throw new WlException($"Yost : Wrong Frequency Ratio {_FrequencyRatio}");
        }

        public override  bool IsYostModel => true;

        /// <summary>
        /// The channels, in the order of the values of a streamed sample after its timestamp: the tared
        /// orientation as a quaternion (X, Y, Z, W) and as Euler angles (pitch, yaw, roll, rad), then the
        /// normalized gyroscope, accelerometer and compass vectors.
        /// </summary>
        private void CreateChannels()
        {
            // Indices end up as follows: timestamp 0, quaternion 1–4, angles 5–7, gyro 8–10, accel
            // 11–13, compass 14–16. PushRealtimeData depends on this order to assign the packet's
            // floats.
            int index = 0;
            AddChannel(new WlYostChannel(this, WlChannelTypes.kTimestamp, index++));
            foreach (var component in new[] { WlSensorQuaternionComp.X, WlSensorQuaternionComp.Y, WlSensorQuaternionComp.Z, WlSensorQuaternionComp.W })
                AddChannel(new WlYostQuaternionChannel(this, index++, component));
            foreach (var angle in new[] { WlSensorAngleComp.Pitch, WlSensorAngleComp.Yaw, WlSensorAngleComp.Roll })
                AddChannel(new WlYostAngleChannel(this, index++, angle));
            foreach (WlSensorAxis axis in new[] { WlSensorAxis.X, WlSensorAxis.Y, WlSensorAxis.Z })
                AddChannel(new WlYostGyroChannel(this, index++, axis));
            foreach (WlSensorAxis axis in new[] { WlSensorAxis.X, WlSensorAxis.Y, WlSensorAxis.Z })
                AddChannel(new WlYostAcceleroChannel(this, index++, axis));
            foreach (WlSensorAxis axis in new[] { WlSensorAxis.X, WlSensorAxis.Y, WlSensorAxis.Z })
                AddChannel(new WlYostMagnetoChannel(this, index++, axis));
        }

        /// <summary>
        /// Battery figures are refreshed from the dongle report by CreateFrom.
        /// </summary>
        public float BatteryPercent { get; set; }
        public float BatteryVoltage { get; set; }
        public byte BatteryStatus { get; set; }

        /// <summary>Slot of the sensor on its dongle (its logical id), -1 before it is connected.</summary>
        public int LogicalId => _sensorNumber;

        /// <summary>
        /// Streams through the port as the sensor of the dongle slot the info names.
        /// </summary>
        public void Connect(YostPort port, YostSensorInfoChecked info)
        {
            // Port, slot and dongle are recorded before Attach hands the sensor to the port, so
            // they are already set while Attach runs.
            YostPort = port;
            _sensorNumber = info.Id;
            DongleSN = info.DongleSN;
            port.Attach(this, info);
        }

        /// <summary>The driver of the Yost system.</summary>
        public WlYost OwnerMonitorController => WlSensorList.Yost;

        /// <summary>Samples each channel expects in the coming recording.</summary>
        public int ExpectedDataCount { get; private set; }

        /// <summary>Time base of the samples that come without a timestamp.</summary>
        public static Stopwatch LateStartTimeBase { get; } = new Stopwatch();

        public string GetQuaternionComponentString(WlSensorQuaternionComp component) => component.GetQuaternionComponentName();

        public string GetAngleComponentString(WlSensorAngleComp component) => component.ToString();

        /// <summary>Full scales of the normalized vectors: g, °/s, and tesla (the compass ranges are in mGauss).</summary>
        public float GetAcceleroOutputRange() => 2 << AcceleroScale;

        /// <summary>
        /// A full scale doubles per scale step. The gyroscope gives 250 &lt;&lt; scale: 0→250,
        /// 1→500, 2→1000, 3→2000 °/s. The accelerometer above gives 2 &lt;&lt; scale: 0→2, 1→4, 2→8
        /// g.
        /// </summary>
        public float GetGyroOutputRange() => 250 << GyroScale;

        /// <summary>
        /// The enum name is stripped of underscores and "mGauss": "_1300mGauss" becomes "1300", and
        /// 1300 × 1e-7 gives 1.3e-4 T, since 1 mGauss is 1e-7 T. Parsing uses the invariant
        /// culture, so the locale has no effect.
        /// </summary>
        public float GetMagenticOutputRange() => float.Parse(CompassRange.ToString().Trim('_').Replace("mGauss", ""), System.Globalization.CultureInfo.InvariantCulture) * 1e-7f;

        public override void InitFromWlInertialSensorSettings()
        {
        }

        override public WlSensor Copy()
        {
            // Building from the model gives the copy its own channels and rate table before the
            // copy step fills in the values.
            WlYostSensor sensor = new WlYostSensor(this.Setup.SensorModel);
            sensor.Copy(this);
            sensor.WarmupStimestamp = WarmupStimestamp;
            sensor.FirstTimestamp = FirstTimestamp;
            sensor.LastTimestamp = LastTimestamp;
            return sensor;
        }

        public override void Copy(WlSensor sensor, bool all = true, ChannelDataCopyModes channelDataCopyMode = ChannelDataCopyModes.copyReference)
        {
            base.Copy(sensor, all, channelDataCopyMode);

            // A source that is not a Yost sensor gets only the base copy; the timestamps and
            // expected count stay as they were.
            var sensorY = (sensor as WlYostSensor);
            if (sensorY != null)
            {
                this.WarmupStimestamp = sensorY.WarmupStimestamp;
                this.FirstTimestamp = sensorY.FirstTimestamp;
                this.LastTimestamp = sensorY.LastTimestamp;
                this.ExpectedDataCount = sensorY.ExpectedDataCount;

                // The previous DongleSN is kept
            }
        }

        public static WlYostSensor CreateFrom(YostSensorInfoChecked yostSensorInfo)
        {
            // Returns the first pooled Yost sensor whose SID matches, after refreshing its battery
            // figures; returns null when none matches.
            foreach (var sensor in WlPool.Instance.GetItemsById(WlSensorManufacturers.Yost))
            {
                // Throws InvalidCastException if a pooled Yost item is not a WlYostSensor.
                var wlYostSensor = (WlYostSensor)sensor;
                if ((ulong)yostSensorInfo.Sid != wlYostSensor.SID)
                    continue;

                wlYostSensor.BatteryPercent = yostSensorInfo.BatteryPercent;
                wlYostSensor.BatteryVoltage = yostSensorInfo.BatteryVoltage;
                wlYostSensor.BatteryStatus = yostSensorInfo.BatteryStatus;
                return wlYostSensor;
            }

            return null;
        }

        internal YostPort YostPort
        {
            get => _yostPort;
            set
            {
                _yostPort = value;
            }
        }

        public int DongleSN { get; private set; } = 0;

        /// <summary>
        /// Needs a connected port.
        /// </summary>
        public override string NumID => YostPort.NumID;

        public override string GenericName => WlSensorManufacturers.Yost.ToString() + " " + SID;

        public override Size3DF Size3D { get => _sensorSize; set => _sensorSize = value; }
        public override WlSensorManufacturers Manufacturer => WlSensorManufacturers.Yost;

        public override bool FrequencyIsProgrammable => true;

        /// <summary>
        /// These hold the device timestamps that PushRealtimeData receives as di.
        /// </summary>
        public uint WarmupStimestamp { get => _warmupRealtimeTimestamp; set => _warmupRealtimeTimestamp = value; }
        public uint FirstTimestamp { get => _firstRealtimeTimestamp; set => _firstRealtimeTimestamp = value; }
        public uint LastTimestamp { get => _lastRealtimeTimestamp; set => _lastRealtimeTimestamp = value; }
        public uint Redundancies { get => _redundancies; set => _redundancies = value; }

        public int ByteCountBeforeStreaming { get => _ByteCountBeforeStreaming; private set => _ByteCountBeforeStreaming = value; }

        /// <summary>
        /// The ranges are read back from the port; without one they are 0, the smallest range.
        /// </summary>
        public virtual int AcceleroScale => YostPort?.AccelRange ?? 0;
        public virtual int GyroScale => YostPort?.GyroRange ?? 0;

        /// <summary>
        /// The list is fixed, so assignments are ignored.
        /// </summary>
        public override string[] SampleModes { get => _sampleModes; set { } }

        override public int SampleMode { get => base.SampleMode; set { base.SampleMode = value; } }

        /// <summary>
        /// The accelerometer range is the outer loop and the gyro range the inner one, so index =
        /// accel × 4 + gyro. LoadSampleModesFiles parses these strings into SensorsSampleModesList,
        /// which SetupToSDK indexes by SampleMode.
        /// </summary>
        static string[] _sampleModes = new string[]
        {
            "+/-2g, +/-250°/sec",
            "+/-2g, +/-500°/sec",
            "+/-2g, +/-1000°/sec",
            "+/-2g, +/-2000°/sec",
            "+/-4g, +/-250°/sec",
            "+/-4g, +/-500°/sec",
            "+/-4g, +/-1000°/sec",
            "+/-4g, +/-2000°/sec",
            "+/-8g, +/-250°/sec",
            "+/-8g, +/-500°/sec",
            "+/-8g, +/-1000°/sec",
            "+/-8g, +/-2000°/sec",
        };

        # region EEPROM Settings

        /// <summary>
        /// The size table is indexed as accelScale × 3 + gyroScale; for example, scales 1 and 2
        /// select entry 5.
        /// </summary>
        private void UpdateSensorSize()
        {
            int accelScale = AcceleroScale;
            int gyroScale = GyroScale;
            _sensorSize = Size3DF.CastDoubles(HmDtSensorSizes._sensorSizes[accelScale * 3 + gyroScale]);
        }

        /// <summary>
        /// Writes the current ranges to the given port. The gyro write falls back to the sensor's
        /// own port. With no port, the filter number is also reassigned: the getter reads it from
        /// the port and the setter stores it in the static YostEmbeddedAlgorithm, so the shared
        /// mode is taken from the device.
        /// </summary>
        public void Configure(YostPort port)
        {
            SetAccelRange((YostAccelroRanges)AcceleroScale, port);
            SetGyroRange((YostGyroRanges)GyroScale, port ?? YostPort);

            if (port == null)
            {
                lock (this)
                {
                    EmbeddedOrientationAlgorithmNum = EmbeddedOrientationAlgorithmNum;
                }
            }
        }

        /// <summary>
        /// Only a write to the sensor's own port refreshes _sensorSize; a write to an explicit port
        /// leaves it alone.
        /// </summary>
        private void SetAccelRange(YostAccelroRanges range, YostPort port = null)
        {
            if (port == null)
            {
                PortCritical(() => YostPort.AccelRange = (int)range);
                UpdateSensorSize();    // update internal sizes coming from device settings
            }
            else PortCritical(() => port.AccelRange = (int)range);
        }

        private void SetGyroRange(YostGyroRanges range, YostPort port = null)
        {
            if (port == null)
            {
                PortCritical(() => YostPort.GyroRange = (int)range);
                UpdateSensorSize();    // update internal sizes coming from device settings
            }
            else PortCritical(() => port.GyroRange = (int)range);
        }

        private void SetCompassRange(YostCompassRanges range, YostPort port = null)
        {
            if (port == null)
            {
                PortCritical(() => YostPort.CompassRange = (int)range);
            }
            else PortCritical(() => port.CompassRange = (int)range);
        }

        /// <summary>
        /// The getter reads the port (0 without one). The setter only stores the static mode, which
        /// reaches the device in SetupToSDK through SetEmbeddedAlgorithm.
        /// </summary>
        public override int EmbeddedOrientationAlgorithmNum { get => YostPort?.EmbeddedOrientationAlgorithmNum ?? 0; set => YostEmbeddedAlgorithm = (YostFilterMode)value; }

        /// <summary>
        /// Static, so every Yost sensor gets the same filter mode.
        /// </summary>
        public static YostFilterMode YostEmbeddedAlgorithm { get => _filterMode; set => _filterMode = value; }

        static public WlAxisSystems AxisSystem { get => _axisSystem; set => _axisSystem = value; }

        static public bool UseUnplugOnly { get => _unplugOnly; set => _unplugOnly = value; }

        /// <summary>
        /// Locks the target port, so lock throws ArgumentNullException when neither port is set.
        /// The static mode is stored only after the port write returns; if PortCritical throws, the
        /// listener never runs. Errors inside the listener itself are swallowed.
        /// </summary>
        private void SetEmbeddedAlgorithm(YostFilterMode mode = YostFilterMode.KALMAN, YostPort port = null)
        {
            YostPort target = port ?? YostPort;
            lock (target)
            {
                unifiedFilterSensorListener = () =>
                {
                    try
                    {
                        filterModeSetEmbededAlgorithm(mode);
                    }
                    catch
                    {
                        // Ignore it
                    }
                };

                PortCritical(() => target.EmbeddedOrientationAlgorithmNum = (int)mode);
                unifiedFilterSensorListener();
            }
        }

        private void filterModeSetEmbededAlgorithm(YostFilterMode mode) => YostEmbeddedAlgorithm = mode;

        private void memorizeAxisSystemSensorListener(int axisSystem) => _axisSystem = (WlAxisSystems)axisSystem;

        /// <summary>Oversampling (samples averaged per output sample) of every axis.</summary>
        public static int OversampleRate { get; set; } = 1;

        /// <summary>
        /// Sends the shared static OversampleRate to the given port, or else to the sensor's own
        /// port.
        /// </summary>
        private void setAxisFilterParameters(YostPort port = null)
        {
            PortCritical(() => (port ?? YostPort).OversampleRate = OversampleRate);
        }

        /// <summary>Z down instead of up: the triad of the other handedness.</summary>
        private void reverseTriadDirection(YostPort port) => port.AxisDirections ^= YostAxisSystem.Zneg;

        /// <summary>
        /// Writes the settings to the device: the ranges of the sample mode, the compass range, the embedded
        /// filter, the axis system and the outputs.
        /// </summary>
        private void SetupToSDK()
        {
            // An out-of-range SampleMode, such as -1 or any value while the list is still empty
            // before LoadSampleModesFiles, skips the range setup but not the rest.
            if (SampleMode >= 0 && SampleMode < SensorsSampleModesList.Count)
            {
                YostSensorsSampleModes mode = SensorsSampleModesList[SampleMode];
                SetAccelRange((YostAccelroRanges)mode.AccelScale);
                SetGyroRange((YostGyroRanges)mode.GyroScale);
                if (mode.CalibrationMode.HasValue)
                    CalibrationMode = mode.CalibrationMode.Value;
                if (mode.AutoCalibrate)
                    AutoCalibrateGyro();
            }
            SetCompassRange(CompassRange);
            SetEmbeddedAlgorithm(YostEmbeddedAlgorithm);
            // The axis system is written before ConfigureOutputs, which may XOR Zneg into
            // AxisDirections. Doing it the other way round would overwrite that flip.
            SetAxisSystem(AxisSystem);
            ConfigureOutputs();
        }

        /// <summary>
        /// With no explicit port, the choice is also stored in the shared static axis system before
        /// it is written to the sensor's own port.
        /// </summary>
        private void SetAxisSystem(WlAxisSystems axisSystem, YostPort port = null)
        {
            lock (port ?? YostPort)
            {
                if (port == null)
                {
                    _axisSystem = axisSystem;
                    memorizeAxisSystemSensorListener((int)axisSystem);
                    PortCritical(() => YostPort.AxisDirections = (int)axisSystem);
                }
                else PortCritical(() => port.AxisDirections = (int)axisSystem);
            }
        }

        /// <summary>
        /// Oversampling and the triad flip go to the target port. The output mode and the timestamp
        /// setup are written to the sensor's own YostPort in every case.
        /// </summary>
        private void ConfigureOutputs(YostPort port = null)
        {
            YostPort target = port ?? YostPort;
            lock (this)
            {
                // Set all axis filter parameters (samples averaging & fixed delays)
                if (port == null)
                    setAxisFilterParameters();
                else
                    setAxisFilterParameters(port);

                PortCritical(() =>
                {
                    var system = AxisSystem;
                    if (system == WlAxisSystems.RH_XforwardZdownYleft)
                        reverseTriadDirection(target);

                    YostPort.OutputMode = (uint)(YostOutputModes.CAL | YostOutputModes.ORIENT);

                    YostPort.ConfigureDataOutputsTimestamps();

                });
            }
        }

        /// <summary>
        /// Returns false only when the port's read reports a negative result, and true otherwise.
        /// </summary>
        override public bool Tare()
        {
            lock (this)
            {
                uint readCount = 0;
                byte[] parameters = new byte[2];
                parameters[0] = 4;
                int result = YostPort.SafeReadCommand(130, parameters, 2, out readCount, 0u, false, DateTime.Now);
                if (result < 0)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>Writes which sensors the orientation filter uses: all but the compass in IMU mode.</summary>
        public void WriteAHRS()
        {
            // In IMU mode the compass is disabled; every other filter mode enables it.
            PortCritical(() => YostPort.CompassEnabled = YostEmbeddedAlgorithm != YostFilterMode.IMU);
        }

        public void AutoCalibrateGyro()
        {
            YostPort.AutoCalibrateGyro();
        }

        /// <summary>
        /// Write-only; it needs a connected port.
        /// </summary>
        public int CalibrationMode { set { this.YostPort.CalibrationMode = value; } }

        /// <summary>
        /// The duration is capped at SignalMaxDuration, then the expected count is rounded up: for
        /// example, 1.01 s at 60 Hz gives 60.6, so 61 samples. The base preparation follows, and
        /// then the device setup.
        /// </summary>
        override public void PrepareToRecord(double duration)
        {
            if (duration > SignalMaxDuration)
                duration = SignalMaxDuration;
            ExpectedDataCount = (int)Math.Ceiling(duration * DataFrequency);
            base.PrepareToRecord(duration);

            PrepareStreaming();
        }

        public void PrepareStreaming()
        {
            PortCritical(SetupToSDK);
            // Zeroing the timestamps makes the next packet's timestamp become FirstTimestamp.
            FirstTimestamp = LastTimestamp = 0;

            // Stale bytes are dropped before streaming only when the port's flushing control is
            // on.
            if (YostPort.FlushingControl)
                YostPort.FlushInput();

            YostPort.OutputDataAvailableControl = (uint)(YostPort.OutputDataAvailableControlFlags.ORIENTATION | YostPort.OutputDataAvailableControlFlags.CALIBRATED);
        }

        public void StartStreaming() { YostPort.StartStreaming(); }

        public void Stop() { YostPort.Stop(); }

        /// <summary>
        /// Takes one packet, with di as its timestamp, and writes one value to each Yost channel.
        /// </summary>
        public void PushRealtimeData(byte[] data, int idx, int length, uint di)
        {
            // A di of 0 leaves FirstTimestamp at 0, so the next packet's timestamp replaces it.
            if (FirstTimestamp == 0)
                FirstTimestamp = di;

            LastTimestamp = di;

            // The timestamp (µs) goes to the timestamp channel in ms, the sample's floats to the other
            // channels in their order.
            int end = idx + length;
            foreach (WlChannel channel in channels)
            {
                // Only Yost channels take values; other channels keep their place but consume no
                // bytes.
                if (!(channel is WlYostChannel yostChannel))
                    continue;
                if (yostChannel.ChannelType == WlChannelTypes.kTimestamp)
                    yostChannel.PushData(di / 1000f, di);
                else if (idx + sizeof(float) <= end)
                {
                    yostChannel.PushData(BitConverter.ToSingle(data, idx) * yostChannel.GainFactor, di);
                    idx += sizeof(float);
                }
            }
        }

        public override bool CanComputeLinearAccelerations => true;

        public override void ComputeLinearAccAndPositions(bool computeAcc = false, bool computePosition = true)
        {
        }

        /// <summary>
        /// Stays empty until LoadSampleModesFiles runs.
        /// </summary>
        public static System.Collections.Generic.List<YostSensorsSampleModes> SensorsSampleModesList { get => _sensorsSModesList; private set => _sensorsSModesList = value; }

        private static List<YostSensorsSampleModes> _sensorsSModesList = new List<YostSensorsSampleModes>();

        /// <summary>
        /// Rebuilds the mode list from _sampleModes. Each mode gets no output control, no
        /// calibration mode and no auto calibration. A line is kept only if both its accelerometer
        /// and its gyro range are recognized.
        /// </summary>
        public static void LoadSampleModesFiles()
        {
            SensorsSampleModesList = new List<YostSensorsSampleModes>();
            foreach (string line in _sampleModes)
            {
                // Upper-casing makes the matching case-insensitive: "+/-4g, +/-1000°/sec" becomes
                // "+/-4G, +/-1000°/SEC" and gives _4g and _1000.
                string mode = line.ToUpperInvariant();
                YostSensorsSampleModes sampleModes = new YostSensorsSampleModes();

                sampleModes.GyroScale = 0;
                sampleModes.AccelScale = 0;
                sampleModes.OutputControl = null;
                sampleModes.CalibrationMode = null;
                sampleModes.AutoCalibrate = false;

                bool readsRateAtSet = false;
                if (mode.Contains("2G"))
                {
                    sampleModes.AccelScale = (int)YostAccelroRanges._2g;
                    readsRateAtSet = true;
                }
                else if (mode.Contains("4G"))
                {
                    sampleModes.AccelScale = (int)YostAccelroRanges._4g;
                    readsRateAtSet = true;
                }
                else if (mode.Contains("8G"))
                {
                    sampleModes.AccelScale = (int)YostAccelroRanges._8g;
                    readsRateAtSet = true;
                }
                else if (mode.Contains("16G"))
                {
                    sampleModes.AccelScale = (int)YostAccelroRanges._16g;
                    readsRateAtSet = true;
                }
                else if (mode.Contains("32G"))
                {
                    sampleModes.AccelScale = (int)YostAccelroRanges._32g;
                    readsRateAtSet = true;
                }

                if (!readsRateAtSet)
                    continue;
                // The same flag is reused to track whether a gyro range was found.
                readsRateAtSet = false;

                if (mode.Contains("+/-250") || mode.Contains("250DEG"))
                {
                    sampleModes.GyroScale = (int)YostGyroRanges._250;
                    readsRateAtSet = true;
                }
                else if (mode.Contains("+/-500"))
                {
                    sampleModes.GyroScale = (int)YostGyroRanges._500;
                    readsRateAtSet = true;
                }
                else if (mode.Contains("+/-1000"))
                {
                    sampleModes.GyroScale = (int)YostGyroRanges._1000;
                    readsRateAtSet = true;
                }
                else if (mode.Contains("2000"))
                {
                    sampleModes.GyroScale = (int)YostGyroRanges._2000;
                    readsRateAtSet = true;
                }

                if (!readsRateAtSet)
                    continue;

                // The property and the field refer to the same list here. With all twelve lines
                // recognized, the list has the same order as _sampleModes.
                _sensorsSModesList.Add(sampleModes);
            }
        }
        #endregion

        override public int EmbeddedOrientationAlgorithmCount => EmbeddedOrientationAlgorithmNames.Length;

        #region XmlPersistence

        /// <summary>
        /// The base part comes first, then two Int32 values, DongleSN and ExpectedDataCount;
        /// GetFrom reads them in that order.
        /// </summary>
        public override void PutTo(BinaryWriter writer)
        {
            base.PutTo(writer);
            writer.Write(DongleSN);
            writer.Write(ExpectedDataCount);
        }

        /// <summary>Reads the part every sensor writes.</summary>
        public void GetDefaultFrom(BinaryReader reader, int version) => base.GetFrom(reader, version);

        /// <summary>The stream rate of the frequency ratio.</summary>
        public void SetWirelessFrequency() => SampleRate = _FrequencyRatios[_FrequencyRatio];

        /// <summary>
        /// Reads the base part first. Before version 170 the stream holds no Yost part, so the rate
        /// is set to the model's first rate, and for YOST_WIRELESS to the rate of the current
        /// divider (1 by default, the highest rate). From version 170 on, the two Yost ints are
        /// read.
        /// </summary>
        public static WlYostSensor CreateFrom(BinaryReader reader, int version, WlSensorModels sensorModel)
        {
            WlYostSensor sensorY = new WlYostSensor(sensorModel);

            sensorY.GetDefaultFrom(reader, version);
            if (version < 170)
            {
                sensorY.SampleRate = sensorModel.SampleRates[0];
                if (sensorY.Setup.SensorModel == WlSensorModels.YOST_WIRELESS)
                    sensorY.SetWirelessFrequency();
            }
            else
            {
                sensorY.GetFrom(reader, version);
            }

            return sensorY;
        }

        /// <summary>Reads the Yost part, which follows the part every sensor writes.</summary>
        public override void  GetFrom (BinaryReader reader, int version)
    {
            // Does not call the base: the base part must already have been read through
            // GetDefaultFrom.
            DongleSN = reader.ReadInt32();
            ExpectedDataCount = reader.ReadInt32();
    }

        public static void CompleteDictionary(XmlDictionary dictionary)
        {
            // Nothing more since now
        }

        public static void CompleteDictionaryFromV170(XmlDictionary dictionary)
        {
            // Nothing more since now
        }

        /// <summary>
        /// Expects the reader on the sensor's element; reads the common settings and the channels. The dongle is
        /// learned again when the sensor is found.
        /// </summary>
        public override void GetSetupFrom(XmlReader reader)
        {
            reader.ReadStartElement(XmlElem_WlYostSensor);
            base.GetSetupFrom(reader);
            reader.ReadEndElement();
        }

        /// <summary>
        /// Creates an empty channel of the type the element names, for the loader to fill. A
        /// timestamp-style channel starts with type NONE, and unknown element names return null.
        /// </summary>
        public override WlChannel GetChannelToLoad(XmlReader reader)
        {
            switch (reader.Name)
            {
                case WlYostChannel.XmlElem_WlYostChannel: return new WlYostChannel(this, WlChannelTypes.NONE);
                case WlYostAcceleroChannel.XmlElem_WlYostAcceleroChannel: return new WlYostAcceleroChannel(this);
                case WlYostGyroChannel.XmlElem_WlYostGyroChannel: return new WlYostGyroChannel(this);
                case WlYostMagnetoChannel.XmlElem_WlYostMagnetoChannel: return new WlYostMagnetoChannel(this);
                case WlYostQuaternionChannel.XmlElem_WlYostQuaternionChannel: return new WlYostQuaternionChannel(this);
                case WlYostAngleChannel.XmlElem_WlYostAngleChannel: return new WlYostAngleChannel(this);
                default: return null;
            }
        }

        public override void PutSetupTo(XmlWriter writer)
        {
            writer.WriteStartElement(XmlElem_WlYostSensor);
            base.PutSetupTo(writer);
            // A DongleSN of 0, its default, is not written.
            if (DongleSN != 0)
            {
                writer.WriteStartElement("dongle");
                writer.WriteValue(DongleSN);
                writer.WriteEndElement();
            }
            // An empty MT element is always written.
            writer.WriteStartElement("MT");
            writer.WriteEndElement(); // MT
            writer.WriteEndElement();
        }
        #endregion

        /// <summary>
        /// The element name is shared by PutSetupTo and GetSetupFrom.
        /// </summary>
        public const string XmlElem_WlYostSensor = "WlYostSensor";
    }
}
