/*
 * Base channel for these wireless sensor kinds. It holds a recording as a list of float samples
 * that grows with each PushData, serves samples back by index, and writes or reads them in a
 * binary stream after the base channel's fields. PrepareToRecord must run before samples are
 * pushed, because it creates the list; GetFrom also replaces the list when a recording is loaded.
 * Frequency and scale bounds are not held per channel but read from the owning sensor and the
 * channel type. A separate ring array of feedback values is read through GetFBData.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace Ralralin.WirelessSensor.Wit
{
    public class WlWitChannel : WlChannel
    {
        private List<float> bufferedData;
        protected List<float> recordedData;
        /// <summary>
        /// Ring of FBdataLength feedback values read by GetFBData; offset 0 reads slot FBDataIdx,
        /// and negative offsets step back from it.
        /// </summary>
        protected float[] FBdata;
        protected int expectedDataCount;
        protected const int FBdataLength = 1000;
        protected int FBDataIdx;
        private int endRecordDataMinusXFramesRequired;
        protected DateTime startTime;
        protected DateTime stopTime;
        readonly bool littleEndian = BitConverter.IsLittleEndian;
        private float[] scaleMinValues;
        private float[] scaleMaxValues;
        public const string XmlElem_WlWitChannel = "WlWitChannel";

        protected WlWitChannel()
            : base()
        {

        }

        public WlWitChannel(WlWitSensor ownerSensor, WlChannelTypes channelType)
            : base(ownerSensor, channelType, 0, WlSensorAxis.unspecified)
        {
        }

        public WlWitChannel(WlWitSensor ownerSensor, WlChannelTypes channelType, int channelIndex)
            : base(ownerSensor, channelType, channelIndex, WlSensorAxis.unspecified)
        {
        }

        public WlWitChannel(WlWitSensor ownerSensor, WlChannelTypes channelType, int channelIndex, WlSensorAxis axis)
            : base(ownerSensor, channelType, channelIndex, axis)
        {
        }

        /// <summary>
        /// Resets recording state: no samples, no feedback ring, and a time window spanning
        /// DateTime.MinValue to DateTime.MaxValue.
        /// </summary>
        protected override void Init()
        {
            base.Init();

            FBDataIdx = 0;
            expectedDataCount = 0;
            startTime = DateTime.MinValue;
            stopTime = DateTime.MaxValue;
            recordedData = null;
            FBdata = null;
        }

        public override int DataCount
        {
            // Zero until a recording has been prepared or loaded, since the list is null until
            // then.
            get
            {
                if (recordedData == null)
                    return 0;
                return recordedData.Count;
            }
        }

        public override object RawData
        {
            get { return recordedData; }
        }

        public override bool FrequencyIsProgrammable
        {
            get { return true; }
        }

        public override float Frequency
        {
            // Frequency lives on the owning sensor, so setting it through one channel changes it
            // for every channel that reads the same owner.
            get { return ownerSensor.DataFrequency; }
            set { ownerSensor.DataFrequency = value; }
        }

        public override float[] ScaleMinValues
        {
            get { return channelType.GetMinScaleValue(ownerSensor.SensorType, SensorConfiguration); }
            set { }
        }

        public override float[] ScaleMaxValues
        {
            get { return channelType.GetMaxScaleValue(ownerSensor.SensorType, SensorConfiguration); }
            set { }
        }

        /// <summary>
        /// Sizes the sample list up front: duration times Frequency plus a 10% margin, plus 200.
        /// For 10 s at 100 Hz that is (int)(10 * 1.1 * 100) + 200 = 1300 slots. A new list replaces
        /// any samples from an earlier recording.
        /// </summary>
        public override void PrepareToRecord(double duration)
        {
            endRecordDataMinusXFramesRequired = 0;
            base.PrepareToRecord(duration);
            expectedDataCount = (int)(duration * 1.1 * Frequency) + 200;

            recordedData = new List<float>(expectedDataCount);
        }

        public override void EndRecording()
        {
            base.EndRecording();
        }

        public override bool IsRecordingFinished
        {
            get { return true; }
        }

        /// <summary>
        /// Throws NullReferenceException if called before PrepareToRecord or GetFrom has created
        /// the list. The sample is narrowed to float, and DataReceived is raised only when a
        /// handler is attached.
        /// </summary>
        public virtual void PushData(double data)
        {
            recordedData.Add((float)data);
            DataReceived?.Invoke();
        }

        /// <summary>
        /// Caps newIndex at the number of samples received so far; with 50 samples, oldIndex 40 and
        /// newIndex 60 give 50 - 40 = 10.
        /// </summary>
        public override int GetDataCountReceivedBetween(int oldIndex, int newIndex)
        {
            if (recordedData == null)
                return 0;

            return Math.Min(recordedData.Count, newIndex) - oldIndex;
        }

        /// <summary>
        /// Returns false with value 0, instead of throwing, for a null list or an index outside 0
        /// to Count-1.
        /// </summary>
        public override bool GetData(int index, out double value)
        {
            value = 0;
            if (recordedData == null || index < 0 || index >= recordedData.Count)
                return false;

            value = recordedData[index];
            return true;
        }

        /// <summary>
        /// Reads the ring relative to FBDataIdx, wrapping below slot 0: with FBDataIdx 3 and offset
        /// -5 the slot is (3 - 5 + 1000) % 1000 = 998. Positive offsets, offsets of -FBdataLength
        /// or less, and a null ring return false.
        /// </summary>
        public override bool GetFBData(int beforeIndex, int indexOffset, out double value)
        {
            value = 0;

            if (FBdata == null || indexOffset > 0 || indexOffset <= -FBdataLength)
                return false;

            value = FBdata[(FBDataIdx + indexOffset + FBdataLength) % FBdataLength];
            return true;
        }

        public override WlChannel Copy()
        {
            WlWitChannel newone = new WlWitChannel();
            newone.Copy(this);
            return newone;
        }

        public override void Copy(WlChannel channel, ChannelDataCopyModes channelDataCopyMode = ChannelDataCopyModes.copyReference)
        {
            // The base part is copied first; the cast that follows throws InvalidCastException
            // when the source is not a WlWitChannel.
            base.Copy(channel, channelDataCopyMode);
            // channelType (axis) already set in WlChannel.Init called by base.Copy

            WlWitChannel c = (WlWitChannel)channel;
            // The copy shares the source's sample list and feedback array, so that a push to one
            // shows in the other, unless the data are duplicated.
            bool duplicate = channelDataCopyMode == ChannelDataCopyModes.duplicate;
            // In duplicate mode a null list stays null, and a null ring stays null through the ?.
            // call; in any other mode both references are taken as they are.
            recordedData = duplicate && c.recordedData != null ? new List<float>(c.recordedData) : c.recordedData;
            FBdata = duplicate ? (float[])c.FBdata?.Clone() : c.FBdata;
            // The ring index, expected count and time window are plain values and are copied in
            // every mode.
            FBDataIdx = c.FBDataIdx;
            expectedDataCount = c.expectedDataCount;
            startTime = c.startTime;
            stopTime = c.stopTime;
        }

        /// <summary>
        /// Writes the sample count as an Int32 followed by each sample as a 4-byte float; a null
        /// list is written as count 0.
        /// </summary>
        public override void PutTo(BinaryWriter writer)
        {
            base.PutTo(writer);
            int count = recordedData == null ? 0 : recordedData.Count;
            writer.Write(count);
            for (int i = 0; i < count; i++)
            {
                writer.Write(recordedData[i]);
            }
        }

        /// <summary>
        /// Reads the layout PutTo writes; a stored count of 0 gives an empty list rather than null.
        /// The version number is only passed on to the base here.
        /// </summary>
        public override void GetFrom(BinaryReader reader, int version)
        {
            base.GetFrom(reader, version);
            int count = reader.ReadInt32();
            recordedData = new List<float>(count);
            for (int i = 0; i < count; i++)
            {
                recordedData.Add(reader.ReadSingle());
            }
        }

        /// <summary>
        /// Forwards to each of the five channel kinds, so one call prepares the dictionary for all
        /// of them.
        /// </summary>
        public static void CompleteDictionary(XmlDictionary dictionary)
        {
            WlWitAcceleroChannel.CompleteDictionary(dictionary);
            WlWitGyroChannel.CompleteDictionary(dictionary);
            WlWitQuaternionChannel.CompleteDictionary(dictionary);
            WlWitAngleChannel.CompleteDictionary(dictionary);
            WlWitMagnetoChannel.CompleteDictionary(dictionary);
        }

        // expect reader initialized to the beginning of label XmlElem_WlWitChannel
        public override void GetSetupFrom(XmlReader reader)
        {
            base.GetSetupFrom(reader); // skip past StartElement
            reader.ReadEndElement(); // skip past EndElement
        }

        // expect writer with Start tag of label XmlElem_WlWitChannel
        public override void PutSetupTo(XmlWriter writer)
        {
            base.PutSetupTo(writer);
        }

    }
}
