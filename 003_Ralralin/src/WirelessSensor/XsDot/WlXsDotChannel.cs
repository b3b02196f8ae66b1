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
            // Always reports zero samples, so callers looping up to DataCount read nothing from
            // this channel.
            get { return 0; }
        }

        /// <summary>
        /// Retourne la dernière donnée
        /// </summary>
        public override object RawData
        {
            // No latest sample is exposed; callers must handle a null result.
            get { return null; }
        }

        /// <summary>
        /// Reports the rate as settable, although the Frequency setter below keeps nothing.
        /// </summary>
        public override bool FrequencyIsProgrammable
        {
            get { return true; }
        }

        /// <summary>
        /// Reads back 0 whatever was assigned, so nothing may divide by this value.
        /// </summary>
        public override float Frequency
        {
            get { return 0; }
            set { }
        }

        /// <summary>
        /// Reading gives null and assigning is ignored, so no scale survives a round trip here.
        /// </summary>
        public override float[] ScaleMinValues
        {
            get { return null; }
            set { }
        }

        public override float[] ScaleMaxValues
        {
            get { return null; }
            set { }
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

        }

        // First method call for a recording
        public override void PrepareToRecord(double duration)
        {
        }

        // First method call for a live captation
        public override void LiveCaptureStarting()
        {
        }

        // Last method call for a recording or a capture
        public override void EndRecording()
        {
            // nothing is doing
        }

        // Initialize the values to be ignored at beginning of recording
        public void SuppressFirstDatas(uint syncTimeFineIndex)
        {
        }

        /// <summary>
        /// Always true, so a wait on this flag ends at once.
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
            return true;
        }

        /// <summary>
        /// Always 0, whatever the indices.
        /// </summary>
        public override int GetDataCountReceivedBetween(int oldIndex, int newIndex)
        {
            return 0;
        }

        // Gets a sensor data
        public override bool GetData(int index, out double value)
        {
            value = recordedData[index];
            return !recordedLostFlags[index];
        }

        /// <summary>
        /// Always returns false with value 0, so callers must treat the result as unavailable.
        /// </summary>
        public override bool GetFBData(int beforeIndex, int indexOffset, out double value)
        {
            value = 0;
            return false;
        }
        
        /// <summary>
        /// Returns null rather than a new channel; callers must check before use.
        /// </summary>
        public override WlChannel Copy()
        {
            return null;
        }

        public override void Copy(WlChannel channel, ChannelDataCopyModes channelDataCopyMode = ChannelDataCopyModes.copyReference)
        {
        }
        
        // Removes the data which are seen as spurious or resulting of a noise
        public override void RemoveSpuriousPeaks(int windowWidth = 5)
        {

        }
                
        protected override void SetData4Interpol(int index, double value)
        {
        }

        /// <summary>
        /// Same read as GetData: interpolation reads samples by shared index, and a lost sample
        /// yields false.
        /// </summary>
        protected override bool GetData4Interpol(int index, out double value)
        {
            value = recordedData[index];
            return !recordedLostFlags[index];
        }

        protected override void SetData4Smooth(int index, double value)
        {
        }

        /// <summary>
        /// Same rule as GetData: the index must be within recordedData, and false marks a lost
        /// sample.
        /// </summary>
        protected override bool GetData4Smooth(int index, out double value)
        {
            value = recordedData[index];
            return !recordedLostFlags[index];
        }

        public override void PutTo(BinaryWriter writer)
        {
        }

        public override void GetFrom(BinaryReader reader, int version)
        {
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
