using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using System.Collections.Generic;

namespace Ralralin.WirelessSensor.XsDot
{
    /// <summary>
    /// Cette classe permet de gerer les informations que retourne un appareil XsDot
    /// Elle n'est pas censée être utilisée directement mais plutot 
    ///  d'étre dérivé par d'autres classes
    /// </summary>
    public class WlXsDotChannel : WlChannel
    {
        /// <summary>
        /// Retourne le nombre de données
        /// </summary>
        public override int DataCount
        {
            get { return recordedData == null ? 0 : recordedData.Count; }
        }

        /// <summary>
        /// Retourne la dernière donnée
        /// </summary>
        public override object RawData
        {
            get { return recordedData; }
        }

        /// <summary>
        /// The rate is the sensor's, which the channel can set.
        /// </summary>
        public override bool FrequencyIsProgrammable
        {
            get { return true; }
        }

        /// <summary>
        /// The sensor's data rate, Hz (0 without a sensor).
        /// </summary>
        public override float Frequency
        {
            get { return ownerSensor == null ? 0 : ownerSensor.DataFrequency; }
            set { ownerSensor.DataFrequency = value; }
        }

        /// <summary>
        /// The scales set, else those of the channel type.
        /// </summary>
        public override float[] ScaleMinValues
        {
            get { return scaleMinValues ?? channelType.GetMinScaleValue(ownerSensor?.SensorType ?? WlSensorModels.XsDot, SensorConfiguration); }
            set { scaleMinValues = value; }
        }

        public override float[] ScaleMaxValues
        {
            get { return scaleMaxValues ?? channelType.GetMaxScaleValue(ownerSensor?.SensorType ?? WlSensorModels.XsDot, SensorConfiguration); }
            set { scaleMaxValues = value; }
        }

        /// <summary>
        /// Pending samples and their lost flags are kept in two parallel lists that must stay the
        /// same length.
        /// </summary>
        private List<double> pendingData;
        private List<bool> pendingLostFlags;

        /// <summary>
        /// recordedData and recordedLostFlags share one index: entry i of the flags tells whether
        /// sample i was lost.
        /// </summary>
        protected List<double> recordedData;
        protected List<bool> recordedLostFlags;
        protected int expectedDataCount;
        protected double lastData;
        /// <summary>
        /// FBdata and FBlostFlags are likewise paired, each sized FBdataLength (1000), with
        /// FBDataIdx as the shared position.
        /// </summary>
        protected double[] FBdata;
        protected bool[] FBlostFlags;
        protected const int FBdataLength = 1000;
        protected int FBDataIdx;

        public override double StartTime
        {
            get { return 0; }
        }

        protected uint expectedDeltaTimeFine;

        // begining of the recording time
        protected DateTime startTime = DateTime.Now;
        // End time of the recording
        protected DateTime stopTime = DateTime.Now;

        // used to count recorded datas

        private uint firstTimeFine;
        private int receivedDataCount;
        private readonly bool useDefaultScale;

        /// <summary>
        /// Retourne le balisage Xml de la classe WlXsDotChannel pour WirelessProcessing et l'utilisation dans Wl_xxx.psp
        /// </summary>
        public const string XmlElem_WlXsDotChannel = "WlXsDotChannel";

        // Used in setup serialization

        private float[] scaleMinValues;
        private float[] scaleMaxValues;

        /// <summary>
        /// Parameterless form for derived classes and deserialization; it does not call the base
        /// constructor that takes an owner.
        /// </summary>
        protected WlXsDotChannel()
        {; }

        /// <summary>
        /// Defaults to channel index 0 on the X axis.
        /// </summary>
        public WlXsDotChannel(WlXsDotSensor ownerSensor, WlChannelTypes channelType) : this(ownerSensor, channelType, 0, WlSensorAxis.X)
        {; }
        public WlXsDotChannel(WlXsDotSensor ownerSensor, WlChannelTypes channelType, int channelIndex) : this(ownerSensor, channelType, channelIndex, WlSensorAxis.X)
        {; }
        /// <summary>
        /// scaleMinValues is reset to null; the max values get a two-element zero array only when
        /// useDefaultScale is set.
        /// </summary>
        public WlXsDotChannel(WlXsDotSensor ownerSensor, WlChannelTypes channelType, int channelIndex, WlSensorAxis axis) 
            : base(ownerSensor, channelType, channelIndex, axis)
        {
            scaleMinValues = null;
            if (useDefaultScale)
            {
                scaleMaxValues = new float[2] { 0, 0 };
            }
        }

        protected override void Init()
        {
            base.Init();
            recordedData = null;
            recordedLostFlags = null;
            FBdata = null;
            FBlostFlags = null;
            FBDataIdx = 0;
            expectedDataCount = 0;
            lastData = 0;
            firstTimeFine = 0;
            receivedDataCount = 0;
        }

        // First method call for a recording
        public override void PrepareToRecord(double duration)
        {
            base.PrepareToRecord(duration);
            // 10% headroom over the duration, and 200 spare samples.
            expectedDataCount = (int)(duration * 1.1 * Frequency) + 200;
            recordedData = new List<double>(expectedDataCount);
            recordedLostFlags = new List<bool>(expectedDataCount);
            FBdata = new double[FBdataLength];
            FBlostFlags = new bool[FBdataLength];
            FBDataIdx = 0;
            // sampleTimeFine counts microseconds.
            expectedDeltaTimeFine = Frequency > 0 ? (uint)Math.Round(1e6 / Frequency) : 0;
            firstTimeFine = 0;
            receivedDataCount = 0;
            startTime = DateTime.Now;
        }

        // First method call for a live captation
        public override void LiveCaptureStarting()
        {
            base.LiveCaptureStarting();
            FBDataIdx = 0;
        }

        // Last method call for a recording or a capture
        public override void EndRecording()
        {
            base.EndRecording();
            stopTime = DateTime.Now;
        }

        // Initialize the values to be ignored at beginning of recording
        public void SuppressFirstDatas(uint syncTimeFineIndex)
        {
            // Drops the samples taken before the time the sensors are synchronised at.
            if (recordedData == null || expectedDeltaTimeFine == 0 || syncTimeFineIndex <= firstTimeFine)
                return;
            int count = Math.Min(recordedData.Count, (int)((syncTimeFineIndex - firstTimeFine) / expectedDeltaTimeFine));
            recordedData.RemoveRange(0, count);
            recordedLostFlags.RemoveRange(0, count);
            firstTimeFine += (uint)count * expectedDeltaTimeFine;
        }

        /// <summary>
        /// The samples come as they are streamed: nothing is left to wait for.
        /// </summary>
        public override bool IsRecordingFinished
        {
            get {
                return true;
            }
        }

        // Adds a data
        public bool PushData(double value, uint timeFine)
        {
            // A sample is stored at the place its time gives; the samples missing before it repeat the last value,
            // flagged lost. False when the channel is not recording.
            if (recordedData == null)
                return false;
            if (receivedDataCount++ == 0)
                firstTimeFine = timeFine;
            int index = expectedDeltaTimeFine == 0 || timeFine < firstTimeFine ? recordedData.Count
                : (int)((timeFine - firstTimeFine + expectedDeltaTimeFine / 2) / expectedDeltaTimeFine);
            if (index < recordedData.Count)
                return false;
            while (recordedData.Count < index)
            {
                recordedData.Add(lastData);
                recordedLostFlags.Add(true);
                OnLost();
            }
            recordedData.Add(value);
            recordedLostFlags.Add(false);
            lastData = value;
            FBDataIdx = (FBDataIdx + 1) % FBdataLength;
            FBdata[FBDataIdx] = value;
            DataReceived?.Invoke();
            return true;
        }

        /// <summary>
        /// Samples received from oldIndex up to newIndex, within those recorded.
        /// </summary>
        public override int GetDataCountReceivedBetween(int oldIndex, int newIndex)
        {
            return recordedData == null ? 0 : Math.Min(recordedData.Count, newIndex) - oldIndex;
        }

        // Gets a sensor data
        public override bool GetData(int index, out double value)
        {
            value = 0;
            if (recordedData == null || index < 0 || index >= recordedData.Count)
                return false;
            value = recordedData[index];
            return !recordedLostFlags[index];
        }

        /// <summary>
        /// A sample of the feedback ring: 0 the newest, negative offsets back in time.
        /// </summary>
        public override bool GetFBData(int beforeIndex, int indexOffset, out double value)
        {
            value = 0;
            if (FBdata == null || indexOffset > 0 || indexOffset <= -FBdataLength)
                return false;
            value = FBdata[(FBDataIdx + indexOffset + FBdataLength) % FBdataLength];
            return true;
        }
        
        /// <summary>
        /// A channel of the same kind sharing the samples of this one.
        /// </summary>
        public override WlChannel Copy()
        {
            WlXsDotChannel channel = new WlXsDotChannel();
            channel.Copy(this);
            return channel;
        }

        public override void Copy(WlChannel channel, ChannelDataCopyModes channelDataCopyMode = ChannelDataCopyModes.copyReference)
        {
            base.Copy(channel, channelDataCopyMode);
            // The copy shares the samples of the channel it copies.
            if (channel is WlXsDotChannel c && channelDataCopyMode != ChannelDataCopyModes.nocopy)
            {
                recordedData = c.recordedData;
                recordedLostFlags = c.recordedLostFlags;
                FBdata = c.FBdata;
                FBlostFlags = c.FBlostFlags;
                FBDataIdx = c.FBDataIdx;
                expectedDataCount = c.expectedDataCount;
                expectedDeltaTimeFine = c.expectedDeltaTimeFine;
                firstTimeFine = c.firstTimeFine;
                receivedDataCount = c.receivedDataCount;
                lastData = c.lastData;
                startTime = c.startTime;
                stopTime = c.stopTime;
            }
        }
        
        // Removes the data which are seen as spurious or resulting of a noise
        public override void RemoveSpuriousPeaks(int windowWidth = 5)
        {

        }
                
        protected override void SetData4Interpol(int index, double value)
        {
            if (recordedData != null && index >= 0 && index < recordedData.Count)
                recordedData[index] = value;
        }

        /// <summary>
        /// Same read as GetData: interpolation reads samples by shared index, and a lost sample
        /// yields false.
        /// </summary>
        protected override bool GetData4Interpol(int index, out double value)
        {
            return GetData(index, out value);
        }

        protected override void SetData4Smooth(int index, double value)
        {
            SetData4Interpol(index, value);
        }

        /// <summary>
        /// Same rule as GetData: the index must be within recordedData, and false marks a lost
        /// sample.
        /// </summary>
        protected override bool GetData4Smooth(int index, out double value)
        {
            return GetData(index, out value);
        }

        public override void PutTo(BinaryWriter writer)
        {
            base.PutTo(writer);
            int count = DataCount;
            writer.Write(count);
            for (int i = 0; i < count; i++)
            {
                writer.Write(recordedData[i]);
                writer.Write(recordedLostFlags[i]);
            }
        }

        public override void GetFrom(BinaryReader reader, int version)
        {
            base.GetFrom(reader, version);
            int count = reader.ReadInt32();
            recordedData = new List<double>(count);
            recordedLostFlags = new List<bool>(count);
            for (int i = 0; i < count; i++)
            {
                recordedData.Add(reader.ReadDouble());
                recordedLostFlags.Add(reader.ReadBoolean());
            }
        }

        public static void CompleteDictionary(XmlDictionary dictionary)
        {
            AddStringToDictionary(dictionary, XmlElem_WlXsDotChannel);
        }

        public override void GetSetupFrom(XmlReader reader)
        {
            // The reader is on the channel's element: its settings, then what the channel kind adds, then its end.
            base.GetSetupFrom(reader);
            reader.ReadEndElement();
            while (reader.IsStartElement())
                ReadSetupElement(reader);
            reader.ReadEndElement();
        }

        /// <summary>Reads an element a channel kind adds to the setup; the others are passed over.</summary>
        protected virtual void ReadSetupElement(XmlReader reader)
        {
            reader.Skip();
        }

        public override void PutSetupTo(XmlWriter writer)
        {
            base.PutSetupTo(writer);
        }
    }
}
