/*
 * Buffers the samples of one Delsys sensor channel and serves them back by index. PrepareToRecord
 * must run first: it sizes the recorded lists, resets the ring buffer and its write counter, and
 * subscribes to WlRecord.BioSignal. PushData then takes one packet at a time; an empty packet
 * marks a lost one. Samples always go into a fixed 1000-slot ring read through GetFBData, and also
 * into an unbounded list read through GetData while Recorded is true. EndRecording removes the
 * BioSignal handler.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Xml;
using System.Linq;
using M = System.Windows.Forms.MessageBox;

namespace Ralralin.WirelessSensor.Delsys
{
    /// <summary>
    /// Wireless sensor channel from Delsys sensor
    /// </summary>
    public class WlDelsysChannel : WlChannel
    {
        private List<double> receivedData;
        private List<bool> receivedLostFlags;
        /// <summary>
        /// One entry per received sample, or a single NaN per lost packet; recordedLostFlags runs
        /// parallel to it, so both lists always have the same count.
        /// </summary>
        protected List<double> recordedData;
        protected List<bool> recordedLostFlags;
        protected int expectedDataCount;
        /// <summary>
        /// Ring of FBdataLength slots. The slot for a write is FBDataIdx modulo FBdataLength, so
        /// after 1000 writes the oldest values are overwritten.
        /// </summary>
        protected double[] FBdata;
        protected bool[] FBlostFlags;
        protected const int FBdataLength = 1000;
        /// <summary>
        /// Counts every write since PrepareToRecord and is never wrapped itself; only its remainder
        /// picks the slot.
        /// </summary>
        protected int FBDataIdx;
        private int lastFBDataIdx;
        /// <summary>
        /// Lost packets since PrepareToRecord, counted whether or not the channel is Recorded.
        /// </summary>
        protected int lostCount;
        protected DateTime startTime, stopTime;

        public const string XmlElem_WlDelsysChannel = "WlDelsysChannel";
        #region Constructors

        /// <summary>
        /// Don't use this constructor, use other Constructors, it's only for method Copy
        /// </summary>
        protected WlDelsysChannel()
        {
        }

        /// <summary>
        /// Create a WlDelsysChannel
        /// </summary>
        /// <param name="ownerSensor">Owner sensor</param>
        /// <param name="channelType">This channel type</param>
        /// <summary>
        /// A channel whose type its Init sets.
        /// </summary>
        public WlDelsysChannel(WlDelsysSensor ownerSensor)
            : this(ownerSensor, 0)
        {
        }

        /// <summary>
        /// The type passed to the base is NONE; the summary above says Init is expected to set it.
        /// </summary>
        public WlDelsysChannel(WlDelsysSensor ownerSensor, int channelIndex)
            : base(ownerSensor, WlChannelTypes.NONE, channelIndex)
        {
        }

        public WlDelsysChannel(WlDelsysSensor ownerSensor, WlChannelTypes channelType)
            : base(ownerSensor, channelType)
        { }

        /// <summary>
        /// Create a WlDelsysChannel
        /// </summary>
        /// <param name="ownerSensor">Owner sensor</param>
        /// <param name="channelType">This channel type</param>
        /// <param name="channelIndex">This channel index in same type on same sensor</param>
        public WlDelsysChannel(WlDelsysSensor ownerSensor, WlChannelTypes channelType, int channelIndex)
            : base(ownerSensor, channelType, channelIndex)
        { }

        /// <summary>
        /// Create a WlDelsysChannel
        /// </summary>
        /// <param name="ownerSensor">Owner sensor</param>
        /// <param name="channelType">This channel type</param>
        /// <param name="channelIndex">This channel index in same type on same sensor</param>
        /// <param name="axis">This axis for some type that may have axis</param>
        public WlDelsysChannel(WlDelsysSensor ownerSensor, WlChannelTypes channelType, int channelIndex, WlSensorAxis axis)
            : base(ownerSensor, channelType, channelIndex, axis)
        { }

        /// <summary>
        /// Call from constructors to init object
        /// </summary>
        protected override void Init()
        {
            base.Init();
        }
        #endregion Constructors

        public override char Separator { get { return ';'; } }

        public override bool FrequencyIsProgrammable { get { return true; } }

        /// <summary>
        /// Zero until PrepareToRecord has created the list.
        /// </summary>
        public override int DataCount { get { return recordedData != null ? recordedData.Count : 0; } }

        public override object RawData { get { return recordedData; } }

        /// <summary>
        /// DateTime ticks are 100 ns, so dividing by 10,000,000 gives seconds; 25,000,000 ticks
        /// gives 2.5.
        /// </summary>
        public override double StartTime { get { return startTime.Ticks / 10000000.0; } }

        public DateTime DelsysStartTime { get { return startTime; } }
        public TimeSpan RecordedDuration { get { return stopTime - startTime; } }

        /// <summary>
        /// Call this function before calling WlRecord.recordingStart()
        /// </summary>
        /// <param name="duration"></param>
        public override void PrepareToRecord(double duration)
        {
            // Capacity is 1.5 times the expected sample count plus 50 spare; at 2160 Hz for 10 s
            // that is 21600 * 1.5 + 50 = 32450.
            recordedData = new List<double>((int)(1.0 * Frequency * duration * 1.5 + 50));
            recordedLostFlags = new List<bool>((int)(1.0 * Frequency * duration * 1.5 + 50));
            // Floor of duration times Frequency: 10 s at 148.148 Hz gives 1481.
            expectedDataCount = (int)(Math.Floor(duration * Frequency));
            // Must be matched by EndRecording; otherwise the handler stays attached and a second
            // PrepareToRecord adds it twice.
            WlRecord.BioSignal += OnBioSignal;
            Lost = false;
            lostCount = 0;
            // A fresh ring each recording, so GetFBData never returns values from the previous
            // one.
            FBdata = new double[FBdataLength];
            FBlostFlags = new bool[FBdataLength];
            FBDataIdx = 0;
        }

        public override void EndRecording()
        {
            WlRecord.BioSignal -= OnBioSignal;
        }

        public override bool IsRecordingFinished { get { return true; } }

        /// <summary>
        /// Push data to this channel
        /// </summary>
        /// <param name="channelData">Data to push</param>
        /// <param name="droppedPacket">True is packet is dropped</param>
        public virtual void PushData(List<double> channelData, bool droppedPacket)
        {
            // Needs PrepareToRecord first, since both branches lock on and write to objects it
            // creates.
            int idx;
            // The two branches take different locks: recordedData while Recorded, FBdata
            // otherwise.
            if (Recorded)
            {
                bool recordedLost;
                lock (recordedData)
                {
                    // While recording, a lost packet goes to the recorded list and to the ring
                    // as NaN, and FBDataIdx moves by one.
                    if (channelData.Count == 0)
                    {
                        recordedLost = true;
                        ++lostCount;
                        recordedData.Add(Double.NaN);
                        if (recordedLostFlags != null) recordedLostFlags.Add(true);
                        idx = FBDataIdx++;
                        FBdata[idx % FBdataLength] = Double.NaN;
                        FBlostFlags[idx % FBdataLength] = true;
                    }
                    else
                    {
                        recordedLost = false;
                        foreach (var d in channelData)
                        {
                            idx = FBDataIdx++;
                            FBdata[idx % FBdataLength] = d;
                            FBlostFlags[idx % FBdataLength] = false;
                            recordedData.Add(d);
                            // Called without the null check used for lost packets, so
                            // recordedLostFlags must exist here.
                            recordedLostFlags.Add(false);
                        }
                    }
                }
                // Both events fire after the lock is released; DataReceived fires for lost packets
                // too, and DataLost only for them.
                if (DataReceived != null) DataReceived();
                if (DataLost != null && recordedLost) DataLost();
            }
            else
            {
                bool recordedLost;
                // Without recording only the ring is written, though lost packets still raise
                // lostCount.
                lock (FBdata)
                {
                    if (channelData.Count == 0)
                    {
                        recordedLost = true;
                        ++lostCount;
                        idx = FBDataIdx++;
                        FBdata[idx % FBdataLength] = Double.NaN;
                        FBlostFlags[idx % FBdataLength] = recordedLost;
                    }
                    else
                    {
                        recordedLost = false;
                        foreach (var d in channelData)
                        {
                            idx = FBDataIdx++;
                            FBdata[idx % FBdataLength] = d;
                            FBlostFlags[idx % FBdataLength] = false;
                        }
                    }
                }
                if (DataReceived != null) DataReceived();
                if (DataLost != null && recordedLost) DataLost();
            }
        }

        public override int GetDataCountReceivedBetween(int oldIndex, int newIndex)
        {
            // Indexes are plain sample counts, so the result is their difference: 1005 and 1000
            // give 5.
            return newIndex - oldIndex;
        }

        public override bool GetData(int index, out double value)
        {
            // Past the end of the recorded data the result is 0 with false; a negative index
            // reaches the list indexer and throws.
            if (index >= recordedData.Count)
            {
                value = 0.0;
                return false;
            }
            value = recordedData[index];
            // False marks a lost packet, whose stored value is NaN.
            return !recordedLostFlags[index];
        }

        public override bool GetFBData(int beforeIndex, int indexOffset, out double value)
        {
            // beforeIndex counts back from the newest write: with FBDataIdx 1005, before 5, offset
            // 0 gives slot 0. A negative difference wraps to the end of the ring.
            int idx = ((FBDataIdx - beforeIndex + indexOffset) % FBdataLength + FBdataLength) % FBdataLength;
            value = FBdata[idx];
            return !FBlostFlags[idx];
        }

        /// <summary>
        /// Has no body, so neither the ring nor the recorded list is changed by it.
        /// </summary>
        public override void PutFBData(int beforeIndex, int indexOffset, double value)
        {
        }

        public override void PutData(int indexBeforeLastIdx, double value)
        {
        }

        public override void CorrectBiasFB(int beforeIndex, int indexOffset, double bias)
        {
            // Same wrap-around as GetFBData; the bias is added in place, and a lost slot stays NaN
            // because NaN plus anything is NaN.
            int idx = ((FBDataIdx - beforeIndex + indexOffset) % FBdataLength + FBdataLength) % FBdataLength;
            FBdata[idx] += bias;
        }

        /// <summary>
        /// Has no body; the recorded list keeps its values unchanged.
        /// </summary>
        public override void CorrectBias(int indexBeforeLastIdx, double bias)
        {
        }

        public override WlChannel Copy()
        {
            // The protected empty constructor skips owner setup; Copy then fills the new channel
            // from this one.
            WlDelsysChannel channel = new WlDelsysChannel();
            channel.Copy(this);
            return channel;
        }

        public override void Copy(WlChannel channel, ChannelDataCopyModes channelDataCopyMode = ChannelDataCopyModes.copyReference)
        {
            base.Copy(channel, channelDataCopyMode);
        }

        public override void PutTo(BinaryWriter writer)
        {
            base.PutTo(writer);
        }

        public override void GetFrom(BinaryReader reader, int version)
        {
            base.GetFrom(reader, version);
        }

        public static void CompleteDictionary(XmlDictionary dictionary)
        {
        }

        public override void GetSetupFrom(XmlReader reader)
        {
            base.GetSetupFrom(reader);
        }

        public override void PutSetupTo(XmlWriter writer)
        {
            base.PutSetupTo(writer);
        }
    }
}
