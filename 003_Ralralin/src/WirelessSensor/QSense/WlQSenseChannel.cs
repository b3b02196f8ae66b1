/*
 * Represents one data channel of a QSense sensor on top of the shared WlChannel base. The
 * constructors all chain to the four-argument one, which records whether the channel carries
 * acquisition time and allocates two fixed 1000-entry arrays for values and lost-sample flags.
 * GetData, GetFBData and the smoothing read all take their values from that value array. DataMode
 * is a plain stored setting. The XML and binary persistence overrides write and read nothing.
 */
using Ralralin.Utility_classes;
using Ralralin.WirelessSensor.QSense;
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using static QSenseInterfaces.CoreInterfaceParser.DataModes;
using static QSenseInterfaces.CoreInterfaceParser.StateCodes;

namespace Ralralin.WirelessSensor.QSense
{
    public class WlQSenseChannel : WlChannel
    {
        private List<float> dbgData1;
        private List<bool> dbgLostFlags;
        protected List<float> recordedData;
        protected List<bool> recordedLostFlags;
        protected int expectedDataCount;
        protected float lastData;
        //// fill the back datas
        protected float[] FBdata;
        protected bool[] FBlostFlags;
        /// <summary>
        /// Fixes both array sizes, so valid indices for the data reads run from 0 to 999.
        /// </summary>
        protected const int FBdataLength = 1000;
        protected int FBDataIdx;
        protected TimeSpan expectedDeltaTimeFine;
        protected DateTime startTime;
        protected DateTime stopTime;
        private DateTime lastDataTime;
        private int dataIndexOffset;
        private QSenseInterfaces.CoreInterfaceParser.DataModes dataMode;
        /// <summary>
        /// Readonly, so the time-channel status is fixed at construction from the channel type.
        /// </summary>
        private readonly bool isTimeChannel;
        private float[] interpolData;
        private float[] smoothData;
        /// <summary>
        /// Element name used for this channel type in XML.
        /// </summary>
        public const string XmlElem_WlQSenseChannel = "WlQSenseChannel";

        /// <summary>
        /// Chains to the full constructor with no owner, a NONE type and axis, and index 0.
        /// </summary>
        protected WlQSenseChannel() : this(null, WlChannelTypes.NONE, 0, WlSensorAxis.NONE)
        {
        }
        /// <summary>
        /// Index 0 and axis NONE are supplied as defaults.
        /// </summary>
        public WlQSenseChannel(WlQSenseSensor ownerSensor, WlChannelTypes channelType) : this(ownerSensor, channelType, 0, WlSensorAxis.NONE)
        {

        }
        public WlQSenseChannel(WlQSenseSensor ownerSensor, WlChannelTypes channelType, int channelIndex) : this(ownerSensor, channelType, channelIndex, WlSensorAxis.NONE)
        {

        }

        //////////////////////////////////////////////////////////////////////////
        // description      : Channel constructor
        // arguments        : owner sensor, channelType ie. GYR, channelIndex, axis ie. X, Y or Z
        // return(s)        : NONE
        // exception(s)     : NONE
        //////////////////////////////////////////////////////////////////////////
        public WlQSenseChannel(WlQSenseSensor ownerSensor, WlChannelTypes channelType, int channelIndex, WlSensorAxis axis) : base(ownerSensor, channelType, channelIndex, axis)
        {
            // Zero ticks, the same instant as DateTime.MinValue.
            lastDataTime = new DateTime(0);
            // Stores the enum value -1 until DataMode is assigned.
            dataMode = (QSenseInterfaces.CoreInterfaceParser.DataModes)(-1);
            // Only the coarse and fine acquisition-time channel types count as time channels.
            isTimeChannel = (channelType == WlChannelTypes.ACQUI_TIME_COARSE || channelType == WlChannelTypes.ACQUI_TIME_FINE);
            FBdata = new float[FBdataLength];
            FBlostFlags = new bool[FBdataLength];
        }
        protected override void Init()
        {
        }
        public override int DataCount
        {
            get
            {
                return 0;
            }
        }
        public QSenseInterfaces.CoreInterfaceParser.DataModes DataMode
        {
            get
            {
                return dataMode;
            }
            set
            {
                dataMode = value;
            }
        }
        public override object RawData
        {
            get
            {
                return null;
            }
        }
        /// <summary>
        /// Reports the frequency as settable for every QSense channel.
        /// </summary>
        public override bool FrequencyIsProgrammable
        {
            get
            {
                return true;
            }
        }
        public override float Frequency
        {
            get
            {
                return 0;
            }
            set
            {
            }
        }

        public override float[] ScaleMinValues
        {
            get
            {
                return null;
            }
            set
            {
            }

        }

        public override float[] ScaleMaxValues
        {
            get
            {
                return null;
            }
            set
            {
            }
        }

        public override double StartTime => 0;


        public override void PrepareToRecord(double duration)
        {
        }

        public override void LiveCaptureStarting()
        {
        }

        public override void EndRecording()
        {
        }

        public void SuppressFirstDatas(uint syncTimeFineIndex)
        {
        }

        public override bool IsRecordingFinished
        {
            get
            {
                return true;
            }
        }
        public bool PushData(float value, DateTime time, bool noData = false)
        {
            return true;
        }

        public override int GetDataCountReceivedBetween(int oldIndex, int newIndex)
        {
            return 0;
        }
        /// <summary>
        /// Reads straight from the value array and returns true. An index outside 0 to 999 throws
        /// IndexOutOfRangeException rather than returning false. For example, GetData(5, out v)
        /// gives FBdata[5], which is 0 until something writes there.
        /// </summary>
        public override bool GetData(int index, out double value)
        {
            value = FBdata[index];
            return true;

        }

        /// <summary>
        /// The value comes from FBdata at beforeIndex. The same 0 to 999 range applies.
        /// </summary>
        public override bool GetFBData(int beforeIndex, int indexOffset, out double value)
        {
            value = FBdata[beforeIndex];
            return true;
        }
        public override WlChannel Copy()
        {
            return null;
        }

        public override void Copy(WlChannel channel, ChannelDataCopyModes channelDataCopyMode = ChannelDataCopyModes.copyReference)
        {
        }

        public override void RemoveSpuriousPeaks(int windowWidth = 5)
        {
        }

        protected override void SetData4Interpol(int index, double value)
        {
        }

        protected override bool GetData4Interpol(int index, out double value)
        {
            value = 0;
            return true;
        }

        protected override void SetData4Smooth(int index, double value)
        {
        }

        /// <summary>
        /// The smoothing read goes through GetData, so it shares that array and its index range.
        /// </summary>
        protected override bool GetData4Smooth(int index, out double value)
        {
            GetData(index, out double y);

            value = y;
            return true;
        }
        public override void PutTo(BinaryWriter writer)
        {
            return;
        }
        public override void GetFrom(BinaryReader reader, int version)
        {
            return;
        }


        public static void CompleteDictionary(XmlDictionary dictionary)
        {
        }
        public override void GetSetupFrom(XmlReader reader)
        {
        }

        public override void PutSetupTo(XmlWriter writer)
        {
        }
    }
}
