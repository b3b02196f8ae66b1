/*
 * Holds one sensor channel's identity and settings, a circular feedback buffer of its most recent
 * samples, its recording flags, and the code that saves and loads it. Samples enter through
 * PutData, which passes them to PutFBData. PutFBData writes each sample into the ring, advances
 * fbCount and dataIdx, and raises DataReceived. GetFBData then reads the ring back relative to the
 * newest sample. The base GetData reports no sample, so the indexer and both AsVectorD overloads
 * give NaN values unless GetData is overridden. Init runs last in the constructor, Copy and
 * GetFrom, so each of them leaves the channel with an empty ring. PutTo and GetFrom must list the
 * fields in the same order, and GetSetupFrom reads the element layout that PutSetupTo writes.
 */
using System;
using System.IO;
using System.Xml;

namespace Ralralin.WirelessSensor
{
    /// <summary>
    /// One data stream of a wireless sensor: its type, axis and scaling, the recording lifecycle, a feedback ring
    /// buffer of the last samples, and its binary and XML persistence. The sensor families derive their channels
    /// from it and keep their own sample storage.
    /// </summary>
    public class WlChannel
    {
        /// <summary>Length of the feedback ring buffer.</summary>
        public const int FBLength = 1000;

        protected WlChannelTypes channelType;
        protected WlSensor ownerSensor;
        protected bool uniqueChannelInType;
        protected float amplitudeScale = 1f;
        /// <summary>
        /// Written circularly: once more than FBLength samples have arrived, each new sample
        /// overwrites the oldest slot.
        /// </summary>
        private double[] fbRing = new double[FBLength];
        /// <summary>
        /// Counts every sample put since the last reset and is not capped at FBLength. The ring
        /// slot is fbCount modulo FBLength, and Math.Min(fbCount, FBLength) is how many samples can
        /// be read back.
        /// </summary>
        private int fbCount;
        private string name;

        /// <summary>Whether the channel records, and whether samples were lost in the current recording.</summary>
        protected bool Recorded, Lost;
        /// <summary>
        /// True from OnLost until Init or PrepareToRecord clears Lost.
        /// </summary>
        public bool DataWereLost => Lost;
        /// <summary>Index of the last sample received, -1 before the first one.</summary>
        protected int dataIdx = -1;
        protected int dataCount;

        /// <summary>Called when samples arrive, and when samples were lost.</summary>
        public Action DataReceived, DataLost;
        public event EventHandler Changed;

        public const string XmlElem_WlChannel = "WlChannel";
        public const string XmlElem_Name = "Name";
        public const string XmlElem_ChannelType = "ChannelType";
        public const string XmlElem_ChannelIndex = "ChannelIndex";
        public const string XmlElem_Axis = "Axis";
        public const string XmlElem_Unit = "Unit";
        public const string XmlElem_GainFactor = "GainFactor";
        public const string XmlElem_SampleOffset = "SampleOffset";
        public const string XmlElem_IsActivated = "IsActivated";
        public const string XmlElem_IsSaved = "IsSaved";
        public const string XmlElem_IsDisplayed = "IsDisplayed";
        public const string XmlElem_QuaternionComponent = "QuaternionComponent";
        public const string XmlElem_AngleComponent = "AngleComponent";

        /// <summary>
        /// Every instance starts with a fresh Id; Copy and GetFrom then replace it with the
        /// source's Id.
        /// </summary>
        protected WlChannel()
        {
            Id = Guid.NewGuid();
        }

        public WlChannel(WlSensor ownerSensor, WlChannelTypes channelType, int channelIndex = 0, WlSensorAxis axis = WlSensorAxis.NONE)
            : this()
        {
            this.ownerSensor = ownerSensor;
            this.channelType = channelType;
            ChannelIndex = channelIndex;
            Axis = axis;
            // Runs after the fields are set, so the ring and indexes start empty.
            Init();
        }

        public Guid Id { get; protected set; }
        public WlChannelTypes ChannelType { get => channelType; protected set => channelType = value; }
        public WlChannelTypes Type => channelType;
        public int ChannelIndex { get; protected set; }
        public WlSensorAxis Axis { get; protected set; }
        public WlSensor OwnerSensor { get => ownerSensor; set => ownerSensor = value; }
        public WlSensor Parent => ownerSensor;
        /// <summary>Name given to the channel, or its type and suffix.</summary>
        public string Name { get => name ?? channelType.ToString() + Suffix; set => name = value; }
        public WlSensorMeasurementUnit Unit { get; set; }
        public float GainFactor { get; set; } = 1f;
        public float SampleOffset { get; set; }
        /// <summary>Sample mode (range) index the scales are taken for.</summary>
        public int SensorConfiguration { get; set; }
        public float[] MinMaxValues { get; set; }
        public float[] AllowedSampleRates { get; set; }
        public WlAmplitudes amplitude { get; } = new WlAmplitudes();
        public bool IsActivated { get; set; } = true;
        public bool Activate { get => IsActivated; set => IsActivated = value; }
        public bool IsSaved { get; set; } = true;
        public bool IsDisplayed { get; set; } = true;
        public double Rate => Frequency;

        public virtual bool FrequencyIsProgrammable => false;
        /// <summary>
        /// Taken from the owner sensor's DataFrequency, or 0 without an owner; the base setter
        /// discards the value.
        /// </summary>
        public virtual float Frequency { get => ownerSensor?.DataFrequency ?? 0f; set { } }
        public virtual int DataCount => dataCount;
        public virtual object RawData => null;
        public virtual double StartTime => 0.0;
        public virtual char Separator => '_';
        public virtual bool IsRecordingFinished => true;
        public virtual bool UniqueChannelInType => uniqueChannelInType;
        /// <summary>
        /// Looked up from the channel type for the owner's sensor model (Unknown without an owner)
        /// and the current SensorConfiguration, so changing Scale changes the result; the setters
        /// discard their value.
        /// </summary>
        public virtual float[] ScaleMinValues { get => channelType.GetMinScaleValue(ownerSensor?.SensorType ?? WlSensorModels.Unknown, SensorConfiguration); set { } }
        public virtual float[] ScaleMaxValues { get => channelType.GetMaxScaleValue(ownerSensor?.SensorType ?? WlSensorModels.Unknown, SensorConfiguration); set { } }
        public virtual int ScalesCount => 1;
        public virtual int Scale { get => SensorConfiguration; set => SensorConfiguration = value; }
        public virtual float NoiseLevel => 0f;
        public virtual string Suffix => Axis == WlSensorAxis.NONE ? "" : Axis.ToString();
        public virtual string ChannelTypeName => channelType.ToString();

        /// <summary>Time in seconds of a sample index at the channel rate.</summary>
        public double Time(int index) => Frequency > 0 ? index / (double)Frequency : 0.0;

        /// <summary>
        /// Gives NaN whenever GetData fails, which in the base class is for every index.
        /// </summary>
        public double this[int index] => GetData(index, out double value) ? value : double.NaN;

        /// <summary>
        /// Resets the state a new channel or a copy starts from.
        /// </summary>
        protected virtual void Init()
        {
            // Resetting fbCount hides the old ring contents without clearing them; dataCount is
            // left as it was.
            Recorded = Lost = false;
            dataIdx = -1;
            fbCount = 0;
        }

        /// <summary>
        /// Starts a recording from the same empty state as Init, but marks the channel as recorded.
        /// </summary>
        public virtual void PrepareToRecord(double duration)
        {
            Recorded = true;
            Lost = false;
            dataIdx = -1;
            fbCount = 0;
        }

        public virtual void EndRecording() { }
        /// <summary>
        /// Empties only the ring; dataIdx, Lost and Recorded keep their values.
        /// </summary>
        public virtual void LiveCaptureStarting() { fbCount = 0; }

        /// <summary>
        /// Old index 10 and new index 15 give 5; a new index below the old one gives 0, not a
        /// negative count.
        /// </summary>
        public virtual int GetDataCountReceivedBetween(int oldIndex, int newIndex) => Math.Max(0, newIndex - oldIndex);

        public virtual bool GetData(int index, out double value)
        {
            value = double.NaN;
            return false;
        }

        /// <summary>
        /// A sample of the feedback ring: indexOffset 0 is the newest, negative offsets go back in time.
        /// </summary>
        public virtual bool GetFBData(int beforeIndex, int indexOffset, out double value)
        {
            value = double.NaN;
            // Rejects positive offsets and any offset reaching past the stored samples. With
            // fbCount 3, offsets 0, -1 and -2 succeed and -3 fails; once the ring has wrapped, at
            // most FBLength samples back can be read.
            if (indexOffset > 0 || -indexOffset >= Math.Min(fbCount, FBLength))
                return false;
            // With fbCount 1003, the newest sample is in slot 2; offset -5 gives (1002 - 5) % 1000
            // = 997, the sample put five before it.
            value = fbRing[((fbCount - 1 + indexOffset) % FBLength + FBLength) % FBLength];
            return true;
        }

        protected virtual bool GetData4Interpol(int index, out double value) => GetData(index, out value);
        protected virtual bool GetData4Smooth(int index, out double value) => GetData(index, out value);
        protected virtual void SetData4Interpol(int index, double value) { }
        protected virtual void SetData4Smooth(int index, double value) { }

        public virtual void PutData(int indexBeforeLastIdx, double value)
        {
            // The base stores each value as the newest ring entry, whatever index is passed.
            PutFBData(indexBeforeLastIdx, 0, value);
        }

        /// <summary>
        /// Adds a sample to the feedback ring and counts it as received.
        /// </summary>
        public virtual void PutFBData(int beforeIndex, int indexOffset, double value)
        {
            // Overwrites the oldest slot once the ring has wrapped.
            fbRing[fbCount % FBLength] = value;
            fbCount++;
            // Advances with every sample whatever the arguments, so dataIdx equals the number of
            // samples put since the last reset minus one.
            dataIdx++;
            // Raised once per sample, on the caller's thread, after the sample is readable through
            // GetFBData.
            DataReceived?.Invoke();
        }

        protected void OnLost()
        {
            // Lost stays set until the next PrepareToRecord or Init.
            Lost = true;
            DataLost?.Invoke();
        }

        /// <summary>Handles the signals a recording broadcasts; the channels that take them override it.</summary>
        protected virtual void OnBioSignal(WlBiosignalTypes type, double[] data) { }

        public virtual void CorrectBias(int indexBeforeLastIdx, double bias) { }
        public virtual void CorrectBiasFB(int beforeIndex, int indexOffset, double bias) { }
        public virtual void RemoveSpuriousPeaks(int windowWidth = 5) { }

        protected void Modified() => Changed?.Invoke(this, EventArgs.Empty);

        /// <summary>Channel data read in order, as a vector.</summary>
        public VELDENOR.VectorD AsVectorD()
        {
            // Math.Max keeps the vector length from going negative; each element comes from the
            // indexer and so may be NaN.
            var v = new VELDENOR.VectorD(Math.Max(DataCount, 0));
            for (int i = 0; i < v.Dim; i++)
                v[i] = this[i];
            return v;
        }

        /// <summary>
        /// Channel data read in order into a series (a new one when none is given), each sample stamped with its
        /// time.
        /// </summary>
        public ValueSeriesWithTimeCursor AsVectorD(ValueSeriesWithTimeCursor series)
        {
            // Any records already in a series passed in are kept, and the new ones are appended
            // after them.
            series = series ?? new ValueSeriesWithTimeCursor(1);
            for (int i = 0; i < DataCount; i++)
                series.Add(StartTime + Time(i), this[i]);
            return series;
        }

        /// <summary>Positions computed for the channel's sensor.</summary>
        public ValueSeriesWithTimeCursor PositionsC => ownerSensor?.Positions;

        /// <summary>
        /// An owner named S1 and a channel named X give "S1_X" with the default separator.
        /// </summary>
        public virtual string GetDisplayStr() => (ownerSensor != null ? ownerSensor.Name + Separator : "") + Name;

        public override string ToString() => GetDisplayStr();

        public virtual WlChannel Copy()
        {
            // Always builds a plain WlChannel, so a subclass keeps its own type only if it
            // overrides this method.
            var channel = new WlChannel();
            channel.Copy(this);
            return channel;
        }

        /// <summary>
        /// Takes the settings of another channel, then starts again from Init.
        /// </summary>
        public virtual void Copy(WlChannel channel, ChannelDataCopyModes channelDataCopyMode = ChannelDataCopyModes.copyReference)
        {
            if (channel == null)
                return;
            // The copy shares the source's Id. Samples, the ring and the recording flags are not
            // taken, and the Init call at the end leaves the copy empty.
            Id = channel.Id;
            channelType = channel.channelType;
            ownerSensor = channel.ownerSensor;
            ChannelIndex = channel.ChannelIndex;
            Axis = channel.Axis;
            // Copies the backing field, not Name, so a copy of an unnamed channel still derives
            // its name from its type and axis.
            name = channel.name;
            Unit = channel.Unit;
            GainFactor = channel.GainFactor;
            SampleOffset = channel.SampleOffset;
            SensorConfiguration = channel.SensorConfiguration;
            IsActivated = channel.IsActivated;
            IsSaved = channel.IsSaved;
            IsDisplayed = channel.IsDisplayed;
            uniqueChannelInType = channel.uniqueChannelInType;
            Init();
        }

        /// <summary>
        /// Works in the opposite direction to Copy: the argument receives this channel's settings.
        /// </summary>
        public void CopyTo(WlChannel channel) => channel.Copy(this);

        public virtual void PutTo(BinaryWriter writer)
        {
            // The field order here must match GetFrom exactly, because the binary stream has no
            // tags.
            writer.Write(Id);
            writer.Write((int)channelType);
            writer.Write(ChannelIndex);
            writer.Write((int)Axis);
            // Writes the effective Name, so a channel reloaded with GetFrom has that name fixed
            // and no longer follows its type and axis.
            writer.Write(Name);
            writer.Write((int)Unit);
            writer.Write(GainFactor);
            writer.Write(SampleOffset);
            writer.Write(SensorConfiguration);
            writer.Write(IsActivated);
            writer.Write(IsSaved);
            writer.Write(IsDisplayed);
        }

        /// <summary>
        /// The base class does not consult version.
        /// </summary>
        public virtual void GetFrom(BinaryReader reader, int version)
        {
            Id = reader.ReadGuid();
            channelType = (WlChannelTypes)reader.ReadInt32();
            ChannelIndex = reader.ReadInt32();
            Axis = (WlSensorAxis)reader.ReadInt32();
            name = reader.ReadString();
            Unit = (WlSensorMeasurementUnit)reader.ReadInt32();
            GainFactor = reader.ReadSingle();
            SampleOffset = reader.ReadSingle();
            SensorConfiguration = reader.ReadInt32();
            IsActivated = reader.ReadBoolean();
            IsSaved = reader.ReadBoolean();
            IsDisplayed = reader.ReadBoolean();
            // Leaves the reloaded channel with no samples.
            Init();
        }

        public static void AddStringToDictionary(XmlDictionary dictionary, string name)
        {
            // Adds a name only when it is absent, so calling CompleteDictionary again does not add
            // duplicates.
            if (!dictionary.TryLookup(name, out XmlDictionaryString _))
                dictionary.Add(name);
        }

        public static void CompleteDictionary(XmlDictionary dictionary)
        {
            // These are the element names PutSetupTo writes.
            foreach (var name in new[] { XmlElem_WlChannel, XmlElem_Name, XmlElem_ChannelType, XmlElem_ChannelIndex, XmlElem_Axis, XmlElem_Unit,
                XmlElem_GainFactor, XmlElem_SampleOffset, XmlElem_IsActivated, XmlElem_IsSaved, XmlElem_IsDisplayed })
                AddStringToDictionary(dictionary, name);
        }

        /// <summary>
        /// Writes the channel settings, in their own element, inside the element the caller opened; the derived
        /// channels add theirs after it.
        /// </summary>
        public virtual void PutSetupTo(XmlWriter writer)
        {
            writer.WriteStartElement(XmlElem_WlChannel);
            // Written only when a name was set, so a reloaded unnamed channel still derives its
            // name.
            if (name != null)
                writer.WriteElementString(XmlElem_Name, name);
            writer.WriteElementString(XmlElem_ChannelType, channelType.ToString());
            // XmlConvert writes in culture-independent form, which the ReadElementContentAs calls
            // parse back.
            writer.WriteElementString(XmlElem_ChannelIndex, XmlConvert.ToString(ChannelIndex));
            writer.WriteElementString(XmlElem_Axis, Axis.ToString());
            writer.WriteElementString(XmlElem_Unit, Unit.ToString());
            writer.WriteElementString(XmlElem_GainFactor, XmlConvert.ToString(GainFactor));
            writer.WriteElementString(XmlElem_SampleOffset, XmlConvert.ToString(SampleOffset));
            writer.WriteElementString(XmlElem_IsActivated, XmlConvert.ToString(IsActivated));
            writer.WriteElementString(XmlElem_IsSaved, XmlConvert.ToString(IsSaved));
            writer.WriteElementString(XmlElem_IsDisplayed, XmlConvert.ToString(IsDisplayed));
            // Closes only the settings element; the caller's element stays open for derived
            // settings.
            writer.WriteEndElement();
        }

        /// <summary>
        /// Expects the reader on the channel's start element: steps into it and into the settings element PutSetupTo
        /// wrote, reads the settings and leaves the reader on the end of the settings element.
        /// </summary>
        public virtual void GetSetupFrom(XmlReader reader)
        {
            // Steps into the caller's element whatever its name; the next call then requires the
            // WlChannel element.
            reader.ReadStartElement();
            reader.ReadStartElement(XmlElem_WlChannel);
            // Reads the known child elements in any order; an element that is missing leaves its
            // property unchanged.
            while (reader.IsStartElement())
            {
                switch (reader.Name)
                {
                    case XmlElem_Name: Name = reader.ReadElementContentAsString(); break;
                    // Enum.Parse throws an exception when the text is not a member name.
                    case XmlElem_ChannelType: channelType = (WlChannelTypes)Enum.Parse(typeof(WlChannelTypes), reader.ReadElementContentAsString()); break;
                    case XmlElem_ChannelIndex: ChannelIndex = reader.ReadElementContentAsInt(); break;
                    case XmlElem_Axis: Axis = (WlSensorAxis)Enum.Parse(typeof(WlSensorAxis), reader.ReadElementContentAsString()); break;
                    case XmlElem_Unit: Unit = (WlSensorMeasurementUnit)Enum.Parse(typeof(WlSensorMeasurementUnit), reader.ReadElementContentAsString()); break;
                    case XmlElem_GainFactor: GainFactor = reader.ReadElementContentAsFloat(); break;
                    case XmlElem_SampleOffset: SampleOffset = reader.ReadElementContentAsFloat(); break;
                    case XmlElem_IsActivated: IsActivated = reader.ReadElementContentAsBoolean(); break;
                    case XmlElem_IsSaved: IsSaved = reader.ReadElementContentAsBoolean(); break;
                    case XmlElem_IsDisplayed: IsDisplayed = reader.ReadElementContentAsBoolean(); break;
                    // An unknown element ends the read with the reader on that element's start
                    // tag; otherwise the loop stops on the settings end tag without consuming it.
                    default: return;
                }
            }
        }
    }
}
