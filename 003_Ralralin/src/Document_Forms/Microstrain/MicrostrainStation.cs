#define USE_CIRCULAR_BUFFER

using System;
using System.IO.Ports;
using Ralralin.DocClasses;
using System.Xml;
using System.Xml.Schema;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Globalization;

namespace Ralralin.Document_Forms.Microstrain
{
    public partial class MicrostrainStation : IDisposable
    {
        /// <summary>
        /// Baud rate used by WSDA stations; the BaudRate setter marks the station as WSDA only when
        /// this exact value is set.
        /// </summary>
        public const int BaudRateWSDA = 921600;
        /// <summary>
        /// Despite its name this constant holds 115200; it is the rate tried for 2400 series
        /// stations.
        /// </summary>
        public const int BaudRate2400 = 115200;

        // ====================
        // récupération des données de la station
        // ====================
        #region ReceiveBuffer
        private Exception rxError = null;
        private ushort modelNumber;
        private ushort firmwareMajVersion;
        private ushort firmwareMinVersion;
        private ushort firmwareDevVersion;
        private ushort baseStationAddress;
        private ushort radioID;
        private uint serialNumber;
        private int firmwareOption;
        private string firmwareBranchLevel;
        private SerialPort port = null;
        private SerialDataReceivedEventHandler ldcDataReceivedHandler = null;
        private SerialDataReceivedEventHandler syncDataReceivedHandler = null;
        #endregion

        /// <summary>
        /// Static default shared by every station instance; it starts at the WSDA rate.
        /// </summary>
        private static int defaultBaudRate = BaudRateWSDA;
        private bool wSDA_Station;
        private bool connected;
        private bool isSearching;
        private List<MicrostrainNode> nodes;
        private int frequency;
        private CircularBuffer circularBuffer;
        private MicrostrainNode currentNode;
        private int packetCount;
        private byte sequenceNumber;
        private byte expectedSequenceNumber;
        private uint sweepCount;
        private int receivedBytes;
        private ushort lastNodeAddress;
        private bool feedbackEnabled;
        private bool samplingStarted;
        private DateTime beaconTime;
        private DateTime samplingStartTime;

        public MicrostrainStation(string portName)
        {
        }

        public MicrostrainStation(string portName, int baudRate)
        {
        }

        public MicrostrainStation(ushort modelNumber, ushort serialID, string portName)
        {
        }

        private void ResetStationInfo()
        {
        }

        private bool ReadStationStatus()
        {
            return true;
        }

        public bool CheckStation(bool disableBeacon)
        {
            return true;
        }

        public string PortName
        {
            get
            {
                return portName;
            }
        }

        public SerialPort Port
        {
            get
            {
                return port;
            }
        }

        public int BaudRate
        {
            get
            {
                // Reports the rate of the open port, or 0 when no port exists, so it can differ
                // from the value last given to the setter until CreateSerialPort runs.
                return port != null ? port.BaudRate : 0;
            }
            set
            {
                // Only stores the rate for the next CreateSerialPort call; an already open port
                // keeps its current rate.
                baudRate = value;
                wSDA_Station = value == BaudRateWSDA;
            }
        }

        public ushort ModelNumber
        {
            get
            {
                return modelNumber;
            }
        }

        public bool WSDA_Station
        {
            get
            {
                return wSDA_Station;
            }
        }

        public bool Connected
        {
            get
            {
                return connected;
            }
        }

        public string ModelName
        {
            get
            {
                return modelName;
            }
        }

        public ushort SerialID
        {
            get
            {
                return serialID;
            }
        }

        public uint SerialNumber
        {
            get
            {
                return serialNumber;
            }
        }

        public string FirmwareVersion
        {
            get
            {
                // The third part of the version is the branch level when one was read; otherwise
                // the development version word is shown as a single character, not as a number.
                return "" + firmwareMajVersion.ToString() + "." +
                            firmwareMinVersion.ToString() + "." +
                            (firmwareBranchLevel != null ? firmwareBranchLevel : ((char)firmwareDevVersion).ToString());
            }
        }

        public ushort BaseStationaddress
        {
            get
            {
                return baseStationAddress;
            }
        }

        public ushort RadioID
        {
            get
            {
                return radioID;
            }
        }

        public ushort MicrocontrollerID
        {
            get
            {
                return microcontrollerID;
            }
        }

        public string Microcontroller
        {
            get
            {
                return microcontroller;
            }
        }

        /// <summary>
        /// Please call this function to dispose the station management
        /// </summary>
        public void Dispose()
        {
            return;
        }

        /// <summary>
        /// create communication port and open it
        /// </summary>
        public void CreateSerialPort()
        {
            // Any previous port is closed first so that two SerialPort objects never hold the same
            // COM port.
            ClosePort();

            try
            {
                port = new SerialPort(portName, baudRate)
                {
                    ReadBufferSize = 204800
                };
                port.Open();
            }
            catch (Exception e)
            {
                // An open failure is handed to the global handler and not rethrown, so callers
                // must check Port for null or closed afterwards.
                Ralralin.Global_Resources.ClassEXP.HandleException(e);
            }
        }

        /// <summary>
        /// close the communication port
        /// </summary>
        public void ClosePort()
        {
            if (port != null)
            {
                port.Close();//it's ok if already closed or impossible to close
                // Setting the field to null marks the station as having no port; BaudRate then
                // returns 0.
                port = null;
            }
        }

        /// <summary>
        /// Find an MSS station by searching first the usb ports and next if no station is found, opening series and gradually increasing their number.
        /// </summary>
        /// <param name="timeOut">in millisendonds</param>
        public static MicrostrainStation FindStation(int timeOut, bool allow2400SeriesStations)
        {
            return null;
        }

        public static MicrostrainStation FindStation(int timeOut, int baudRate) => null;

        public static MicrostrainStation FindStationOn(
            string portName, int timeOut) => null;

        public static bool CheckStationOn(string portName, int timeOut,
            ref int baudRate) => true;

        public static bool CheckStationOn(string portName, int timeOut, int baudRate) => true;
        #region finding nodes

        public List<MicrostrainNode> FindNodes(int timeout, ushort startNodeAddress, ushort endNodeAddress, TestNodeDlg findNodeCB) => null;

        public void StopSearchingNodes()
        {
            isSearching = false;
        }
        #endregion

        public void ReadEEPROM(ushort eepromAddress, ref ushort value)
        {
            //0 => 2000 2010 value
            //1 => 2200 2210 value
            //2 => 2400 2410 value
            //3 => 2600 2610 value
            ushort addDecal = (ushort)((eepromAddress / 0x200) * 0x200);
            // Each 0x200 block of addresses has an extra offset of 2 per block index; for example
            // address 0x0450 is in block 2, so addDecal is 0x0400 and decal is 4.
            ushort decal = (ushort)((eepromAddress / 0x200) * 2);

            // The word is read at the block base and then at base + 0x10 into the same variable,
            // so the second read decides the value before the block offset is removed.
            ReadEEPROMWord(addDecal, ref value);
            ReadEEPROMOffsetWord((ushort)(addDecal + 0x10), ref value);
            // Unsigned subtraction: a read value smaller than decal wraps around instead of going
            // negative.
            value -= decal;
        }

        private void ReadEEPROMWord(ushort eepromAddress, ref ushort value)
        {
            return;
        }

        private void ReadEEPROMOffsetWord(ushort eepromAddress, ref ushort value)
        {
            return;
        }

        private void WriteStationEEPROM(ushort eepromAddress, ushort value)
        {
            return;
        }

        private void WriteEEPROMWord(ushort eepromAddress, ushort value)
        {
            return;
        }

        private void WriteNodeEEPROM(ushort eepromAddress, ushort value)
        {
            return;
        }

        public static DateTime BeaconRefDateTime
        {
            // Parsed with the invariant culture so the reference date does not depend on the
            // regional settings of the machine.
            get => DateTime.Parse("1/1/2010 12:00:00 AM", CultureInfo.InvariantCulture);
        }

        public DateTime EnableBeacon()
        {
            return default(DateTime);
        }

        public static double ComputeBeaconTimestamp(DateTime utcTime) => 0;

        /// <summary>
        /// Disabling is done by setting the beacon to 60 rather than by a separate command.
        /// </summary>
        public void DisableBeacon() => SetBeacon(60);

        #region Ping
        public bool ShortPing(ushort nodeAddress)
        {
            return true;
        }

        public bool LongPing(ushort nodeAddress, ref short nodeRSSI, ref short stationRSSI)
        {
            return true;
        }
        #endregion

        #region stopNode
        public void StopNode(ushort nodeAddress)
        {
        }
        #endregion

        public void StopNodes(bool waitResponse) => StopNodes(waitResponse, false);

        #region configuration
        public void SetFrequency(int frequencyIdx)
        {
        }

        public void EnableFeedback(bool enable)
        {
            feedbackEnabled = enable;
            // The RF options are sent again at once so the new feedback flag reaches the station
            // with the current frequency.
            SendAdjustBaseStationRFOptions(frequency);
        }

        #endregion

        #region sampling
        #region DataStorage
        public void StoreDataTo(MicrostrainChannels docChannels, DateTime recordStartTime) { }
        #endregion

        #region properties
        public void SetDuration(double duration)
        {
            // Converts the duration to seconds using the time scale, so the value kept on the node
            // is in seconds.
            duration = duration / Time.GetTimeScale("s");

            // Without a current node the converted duration is thrown away.
            if (currentNode != null)
            {
                currentNode.duration = duration;
            }
        }

        #region preparing record
        public void PrepareToRecord(double duration)
        {

            SetDuration(duration);
            // The beacon is set to int.MaxValue before recording, in contrast to the value 60 that
            // DisableBeacon uses.
            SetBeacon(int.MaxValue);
        }

        public bool IsSamplingEnded() => true;

        private MicrostrainNode FindNode(ushort nodeAddress)
        {
            return null;
        }
        #endregion

        #region stop nodes

        /// <summary>
        /// Carries the arguments for CheckNodesStopped, which takes a single object so it can run
        /// as a thread or work item start routine.
        /// </summary>
        public class CheckNodesStoppedParams
        {
            public bool waitResponse;
            public StopNodesProgressDlg onStopNodesProgressCallback;
            public List<MicrostrainNode> nodesToStop;

            public CheckNodesStoppedParams(bool waitResponse, StopNodesProgressDlg onStopNodesProgressCallback)
            {
                this.waitResponse = waitResponse;
                this.onStopNodesProgressCallback = onStopNodesProgressCallback;
                // A null list means no explicit node list is given, unlike the other constructors.
                nodesToStop = null;
            }
            public CheckNodesStoppedParams(bool waitResponse, StopNodesProgressDlg onStopNodesProgressCallback, MicrostrainNode nodeToStop)
            {
                this.waitResponse = waitResponse;
                this.onStopNodesProgressCallback = onStopNodesProgressCallback;
                // A single node is wrapped in a one-element list so every caller gets the same
                // list shape.
                nodesToStop = new List<MicrostrainNode>(new MicrostrainNode[] { nodeToStop });
            }

            public CheckNodesStoppedParams(bool waitResponse, StopNodesProgressDlg onStopNodesProgressCallback, List<MicrostrainNode> nodesToStop)
            {
                this.waitResponse = waitResponse;
                this.onStopNodesProgressCallback = onStopNodesProgressCallback;
                // The caller's list is kept by reference, not copied; later changes to it are seen
                // here.
                this.nodesToStop = nodesToStop;
            }
        }

        public enum StopNodesProcessSteps { MSS_CheckNode, MSS_NodeNotStopped, MSS_NodeStopped, MSS_FailToStopNode, MSS_NodeAlreadyStopped, MSS_EndStopNodes };
        public bool CancelStopNodesProcess { get; set; }

        public void CheckNodesStopped(object parameters) { }

        #endregion

        #region fast sampling

        public DateTime StartLDCSampling() => default(DateTime);

        public void StopLDCSampling() { }

        private void OnLDCDataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            return;
        }

        private List<MicrostrainNode> GetSamplingNodes() => null;

        #endregion
        #region buffered sampling

        public DateTime StartSyncSampling() => default(DateTime);

        public bool IsReadyToSyncSampling() =>true;

        public void StopSyncSampling(bool useStopAndGoInFeedback)
        {
            return;
        }

        private void OnSyncDataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            return;
        }

        public int CheckIfReadyToCapture() => 0;
        #endregion
        #endregion
        #endregion

        #region access to station
        public MicrostrainChannels GetMicrostrainChannels(IDocument doc)
        {
            return null;
        }

        public List<MicrostrainNode> Nodes
        {
            get
            {
                return nodes;
            }
        }

        public List<MicrostrainNode> AddNodes(List<MicrostrainNode> nodes)
        {
            // A null argument leaves the stored node list as it was and returns null.
            if (nodes == null)
                return null;

            if (this.nodes == null)
                this.nodes = nodes;
            else
                this.nodes.AddRange(nodes);

            // Channel masks are rebuilt after every change to the node list.
            UpdateChannelsMasks();
            return nodes;
        }

        public void UpdateChannelsMasks()
        {
            return;
        }
        #endregion

        #region serialize
        public const string MSSt_RootName = "MicroStrainStation";

        // XmlDictonary is slow to build, so we create it only one and store it
        static XmlDictionary dictionary = null;
        static private XmlDictionary CreateDictionary()
        {
            XmlDictionary dic = new XmlDictionary();

            // The dictionary is filled through the public CompleteDictionary, so callers can add
            // the same entries to their own dictionary.
            CompleteDictionary(dic);
            return dic;
        }
        static public void CompleteDictionary(XmlDictionary dictionary)
        {
            return;
        }

        // the reader's position must be located exactly at the beginning of the station object
        static public MicrostrainStation CreateStationFrom(XmlReader reader)
        {
            return null;
        }

        public void SaveSettings(XmlWriter writer)
        {
            return;
        }
        #endregion
    }
}
