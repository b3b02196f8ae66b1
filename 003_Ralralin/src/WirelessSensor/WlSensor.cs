using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;

namespace Ralralin.WirelessSensor
{
    /// <summary>
    /// A wireless sensor: its identity and model, its acquisition settings and its channels, with binary and XML
    /// persistence. The sensor families (Delsys, Wit, XsDot, Yost, QSense) derive from it.
    /// </summary>
    public partial class WlSensor : IEnumerable<WlChannel>
    {
        protected List<WlChannel> channels = new List<WlChannel>();
        private readonly object portLock = new object();
        private WlSensorManufacturers manufacturer;
        private int sampleMode;
        private string[] sampleModes;
        private Size3DF size3D;

        /// <summary>Version written by PutTo.</summary>
        public const int FileVersion = 200;

        public const string XmlElem_Name = "Name";
        public const string XmlElem_Number = "Number";
        public const string XmlElem_SID = "SID";
        public const string XmlElem_SensorModel = "SensorModel";
        public const string XmlElem_Manufacturer = "Manufacturer";
        public const string XmlElem_SampleMode = "SampleMode";
        public const string XmlElem_Frequency = "Frequency";
        public const string XmlElem_Tag = "Tag";
        /// <summary>Attribute carrying a channel's type number.</summary>
        public const string XmlAttrib_ChanType = "ChanType";

        public static void CompleteDictionary(XmlDictionary dictionary)
        {
            foreach (var name in new[] { XmlElem_Name, XmlElem_Number, XmlElem_SID, XmlElem_SensorModel, XmlElem_Manufacturer,
                XmlElem_SampleMode, XmlElem_Frequency, XmlElem_Tag, XmlAttrib_ChanType })
                WlChannel.AddStringToDictionary(dictionary, name);
            WlChannel.CompleteDictionary(dictionary);
        }

        public WlSensor() { }

        public WlSensor(WlSensorModels sensorModel) : this(sensorModel, 0UL) { }

        public WlSensor(WlSensorModels sensorModel, int sid) : this(sensorModel, (ulong)sid) { }

        public WlSensor(WlSensorModels sensorModel, ulong sid)
        {
            Init(sensorModel, null, sid);
        }

        /// <summary>Samples the feedback buffer holds before it wraps.</summary>
        public int Data_Capacity_Samples => WlChannel.FBLength;
        /// <summary>Index of the feedback buffer's next free slot.</summary>
        public int FirstFreedataIdx { get; set; }
        /// <summary>What the saved variables know the sensor by: its name, which is the document's key of its sensors.</summary>
        public string sensor_id => Name;
        public string UnitFormatFromPoseComponent(WlPoseComponents poseComponent) => poseComponent.stdunit_fmt;
        public virtual string GetDisplayStr() => Name;

        /// <summary>
        /// Orientation recorded at the sample index, from the sensor's quaternion channels; null when one of its
        /// components is missing there.
        /// </summary>
        public VELDENOR.QuaternionD GetQuaternion(int index)
        {
            var q = new double[4];
            var found = new bool[4];
            foreach (var channel in channels)
                if (channel is IQuaternionChannel qc)
                {
                    int c = (int)qc.QuaternionComponent;
                    if (!channel.GetData(index, out q[c]))
                        return null;
                    found[c] = true;
                }
            return found.All(f => f) ? new VELDENOR.QuaternionD(q[0], q[1], q[2], q[3]) : null;
        }

        /// <summary>What an inertial sensor streams: with the quaternion all its data, or angles, free accelerations, angular velocities and magnetic field.</summary>
        public enum MeasurementMode { HIGH_ACCURACY_QUARTERNION, PACKETNR_ESTIMATEDANGLE_FREEACC_ANGVEL_MAG }
        public MeasurementMode wlMeasurementMode { get; set; }

        /// <summary>Clock ticks of the sensor's last sample, and of its start of synchronisation (-1 once it is lost).</summary>
        public long TimeStamp { get; set; }
        public long Synchro_Initial { get; set; }

        /// <summary>
        /// Sets the model, the identity and the name (the generic name when none is given).
        /// </summary>
        protected void Init(WlSensorModels sensorModel, string name, ulong sid)
        {
            SensorModel = sensorModel;
            SID = sid;
            Number = (int)(sid % 1000);
            Name = string.IsNullOrEmpty(name) ? GenericName : name;
        }

        protected void Init(WlSensorModels sensorModel, string name, int sid) => Init(sensorModel, name, (ulong)sid);

        public string Name { get; set; }
        public int Number { get; set; }
        public ulong SID { get; set; }
        /// <summary>Serial identifier the inertial calibrations are filed under.</summary>
        public ulong Delsys_value1 => SID;
        public WlSensorModels SensorModel { get; set; } = WlSensorModels.Unknown;
        public WlSensorModels SensorType => SensorModel;
        public WlSensorModels Model => SensorModel;
        public WlSensor Setup => this;
        public WlSensorTags Tag { get; set; }
        public bool IsFound { get; set; }
        public bool IsActivated { get; set; } = true;
        public bool IsDisplayed { get; set; } = true;
        public double SignalMaxDuration { get; set; } = 3600.0;
        public WlCalibration wlCalibration { get; set; } = new WlCalibration();
        /// <summary>Link of a Movella DOT: its Bluetooth id or USB location, battery, export progress, packets.</summary>
        public string SensorID { get; set; }
        public bool HasUsb { get; set; }
        public long LocationID { get; set; }
        public int BatteryLevel { get; set; }
        public uint Progress { get; set; }
        public List<object> BufferedPackets { get; } = new List<object>();
        public OperationModes Mode { get; set; }
        public SubOperationModes SubMode { get; set; }
        public SamplingModes SamplingMode { get; set; }
        /// <summary>Bounds of the Delsys data rates, Hz.</summary>
        public static float MinDelsysDataFrequency { get; set; } = 100f;
        public static float MaxMinDataFrequency { get; set; } = 4370f;
        /// <summary>Battery readings (in the sensor's units) bounding its charge states, in ascending order.</summary>
        public int VoltageLEvelGood2V { get; set; }
        public int VoltageLEvelChargeable3V { get; set; }
        public int VoltageLEvelGood3V { get; set; }
        public int VoltageLevelMax4V { get; set; }
        public WlCalibration Calibration => wlCalibration;

        public virtual WlSensorManufacturers Manufacturer { get => manufacturer; set => manufacturer = value; }
        public virtual string GenericName => Manufacturer + " " + SID;
        public virtual string NumID => SID.ToString();
        public virtual bool IsDelsysModel => false;
        public virtual bool IsDelsysAvantiModel => false;
        public virtual bool IsWitModel => false;
        public virtual bool IsXsDotModel => false;
        public virtual bool IsYostModel => false;
        public virtual bool IsQSenseModel => false;

        public virtual bool FrequencyIsProgrammable => false;
        /// <summary>Rate in Hz the sensor streams at.</summary>
        public virtual float DataFrequency { get; set; } = 100f;
        public virtual float Frequency { get => DataFrequency; set => DataFrequency = value; }
        public float SampleRate { get => DataFrequency; set => DataFrequency = value; }
        public virtual int SampleMode { get => sampleMode; set => sampleMode = value; }
        public virtual string[] SampleModes { get => sampleModes; set => sampleModes = value; }
        protected virtual void SetSampleMode(int sampleMode) => SampleMode = sampleMode;
        public virtual Size3DF Size3D { get => size3D; set => size3D = value; }
        public virtual int EmbeddedOrientationAlgorithmCount => 0;
        public virtual int EmbeddedOrientationAlgorithmNum { get; set; }

        public virtual bool CanComputeLinearAccelerations => false;
        public virtual bool FreeAccelerationsUsed => false;
        protected virtual bool GyroScaledByError => false;
        public virtual bool HasEmbeddedCalib => false;
        protected virtual double GyroScaleFactorCorrection => 1.0;
        public virtual double G => PoseEstimator.G;

        public virtual bool Tare() => false;
        protected virtual void CorrectMagneto() { }
        public virtual void ComputeLinearAccAndPositions(bool computeAcc = false, bool computePosition = true) { }

        /// <summary>Offset the sensor adds to the channels of one type.</summary>
        public virtual double ZeroOffset(WlChannelTypes channelType) => 0.0;

        /// <summary>Takes the calibration filed for this sensor, if there is one.</summary>
        public virtual void InitFromWlInertialSensorSettings() => WlInertialSensorSettings.UpdateWlInertialSensorSettingsListWith(this);

        public virtual void PrepareToRecord(double duration)
        {
            foreach (var channel in channels)
                channel.PrepareToRecord(duration);
        }

        /// <summary>Runs one exchange with the device at a time.</summary>
        protected void PortCritical(Action action)
        {
            lock (portLock)
                action();
        }

        #region Channels

        public List<WlChannel> Channels => channels;

        /// <summary>The first channel of each type.</summary>
        public Dictionary<WlChannelTypes, WlChannel> ChannelsByType
        {
            get
            {
                var byType = new Dictionary<WlChannelTypes, WlChannel>();
                foreach (var channel in channels)
                    if (!byType.ContainsKey(channel.ChannelType))
                        byType.Add(channel.ChannelType, channel);
                return byType;
            }
        }

        public int Count => channels.Count;
        public WlChannel this[int index] => channels[index];

        public void AddChannel(WlChannel channel)
        {
            channel.OwnerSensor = this;
            channels.Add(channel);
        }

        public WlChannel GetChannel(Guid channelId) => channels.FirstOrDefault(c => c.Id == channelId);
        public WlChannel GetChannel(WlChannelTypes channelType) => channels.FirstOrDefault(c => c.ChannelType == channelType);
        public T GetChannel<T>() where T : WlChannel => channels.OfType<T>().FirstOrDefault();
        public List<WlChannel> GetActiveChannelsOfType(WlChannelTypes channelType) => channels.FindAll(c => c.ChannelType == channelType && c.IsActivated);
        public List<WlChannel> GetDisplayedChannelsOfType(WlChannelTypes channelType) => channels.FindAll(c => c.ChannelType == channelType && c.IsDisplayed);

        public IEnumerator<WlChannel> GetEnumerator() => channels.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => channels.GetEnumerator();

        #endregion

        #region Copy

        public virtual WlSensor Copy()
        {
            var sensor = new WlSensor();
            sensor.Copy(this);
            return sensor;
        }

        /// <summary>
        /// Takes the settings of another sensor and, with all, copies of its channels.
        /// </summary>
        public virtual void Copy(WlSensor sensor, bool all = true, ChannelDataCopyModes channelDataCopyMode = ChannelDataCopyModes.copyReference)
        {
            Name = sensor.Name;
            Number = sensor.Number;
            SID = sensor.SID;
            SensorModel = sensor.SensorModel;
            manufacturer = sensor.manufacturer;
            Tag = sensor.Tag;
            IsFound = sensor.IsFound;
            IsActivated = sensor.IsActivated;
            IsDisplayed = sensor.IsDisplayed;
            DataFrequency = sensor.DataFrequency;
            sampleMode = sensor.sampleMode;
            wlCalibration = sensor.wlCalibration;
            if (!all)
                return;
            channels.Clear();
            foreach (var channel in sensor.channels)
            {
                var copy = channel.Copy();
                copy.Copy(channel, channelDataCopyMode);
                AddChannel(copy);
            }
        }

        #endregion

        #region Persistence

        /// <summary>
        /// Writes the sensor, where it is worn, and its channels; each channel is preceded by its class name so that GetFrom rebuilds
        /// the same kind of channel.
        /// </summary>
        public virtual void PutTo(BinaryWriter writer)
        {
            writer.Write(FileVersion);
            writer.Write((int)SensorModel);
            writer.Write(Name ?? "");
            writer.Write(Number);
            writer.Write(SID);
            writer.Write((int)manufacturer);
            writer.Write((int)Tag);
            writer.Write((int)Model3D.Model3DPart);
            writer.Write(DataFrequency);
            writer.Write(sampleMode);
            writer.Write(channels.Count);
            foreach (var channel in channels)
            {
                writer.Write(channel.GetType().FullName);
                channel.PutTo(writer);
            }
        }

        public virtual void GetFrom(BinaryReader reader, int version)
        {
            version = reader.ReadInt32();
            SensorModel = (WlSensorModels)reader.ReadInt32();
            Name = reader.ReadString();
            Number = reader.ReadInt32();
            SID = reader.ReadUInt64();
            manufacturer = (WlSensorManufacturers)reader.ReadInt32();
            Tag = (WlSensorTags)reader.ReadInt32();
            Model3D.Model3DPart = (B3D.Model3DParts)reader.ReadInt32();
            DataFrequency = reader.ReadSingle();
            sampleMode = reader.ReadInt32();
            channels.Clear();
            for (int i = reader.ReadInt32(); i > 0; --i)
            {
                var type = typeof(WlChannel).Assembly.GetType(reader.ReadString(), true);
                var channel = (WlChannel)Activator.CreateInstance(type, true);
                channel.OwnerSensor = this;
                channel.GetFrom(reader, version);
                channels.Add(channel);
            }
        }

        /// <summary>
        /// The channel a setup element describes, or null when the element is not a channel of this sensor.
        /// </summary>
        public virtual WlChannel GetChannelToLoad(XmlReader reader) => null;

        /// <summary>
        /// Writes the sensor settings and its channels, each channel in an element named after its class.
        /// </summary>
        public virtual void PutSetupTo(XmlWriter writer)
        {
            writer.WriteElementString(XmlElem_Name, Name ?? "");
            writer.WriteElementString(XmlElem_Number, XmlConvert.ToString(Number));
            writer.WriteElementString(XmlElem_SID, XmlConvert.ToString(SID));
            writer.WriteElementString(XmlElem_SensorModel, SensorModel.ToString());
            writer.WriteElementString(XmlElem_Manufacturer, manufacturer.ToString());
            writer.WriteElementString(XmlElem_SampleMode, XmlConvert.ToString(sampleMode));
            writer.WriteElementString(XmlElem_Frequency, XmlConvert.ToString(DataFrequency));
            writer.WriteElementString(XmlElem_Tag, ((int)Tag).ToString());
            foreach (var channel in channels)
            {
                writer.WriteStartElement(channel.GetType().Name);
                channel.PutSetupTo(writer);
                writer.WriteEndElement();
            }
        }

        /// <summary>
        /// Reads what PutSetupTo wrote, from the reader placed on the first of those elements; stops on the
        /// enclosing end element, which it leaves to the caller.
        /// </summary>
        public virtual void GetSetupFrom(XmlReader reader)
        {
            bool channelsRead = false;
            while (reader.IsStartElement())
            {
                switch (reader.Name)
                {
                    case XmlElem_Name: Name = reader.ReadElementContentAsString(); break;
                    case XmlElem_Number: Number = reader.ReadElementContentAsInt(); break;
                    case XmlElem_SID: SID = XmlConvert.ToUInt64(reader.ReadElementContentAsString()); break;
                    case XmlElem_SensorModel: SensorModel = (WlSensorModels)Enum.Parse(typeof(WlSensorModels), reader.ReadElementContentAsString()); break;
                    case XmlElem_Manufacturer: manufacturer = (WlSensorManufacturers)Enum.Parse(typeof(WlSensorManufacturers), reader.ReadElementContentAsString()); break;
                    case XmlElem_SampleMode: sampleMode = reader.ReadElementContentAsInt(); break;
                    case XmlElem_Frequency: DataFrequency = reader.ReadElementContentAsFloat(); break;
                    case XmlElem_Tag: Tag = (WlSensorTags)reader.ReadElementContentAsInt(); break;
                    default:
                        WlChannel channel = GetChannelToLoad(reader);
                        if (channel == null)
                        {
                            reader.Skip();
                            break;
                        }
                        if (!channelsRead)
                            channels.Clear();
                        channelsRead = true;
                        channel.GetSetupFrom(reader);
                        AddChannel(channel);
                        break;
                }
            }
        }

        #endregion

        public override string ToString() => Name;
    }
}
