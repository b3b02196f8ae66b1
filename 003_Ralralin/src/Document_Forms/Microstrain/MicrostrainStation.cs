/*
 * Talks to a wireless base station over a serial port and keeps the list of nodes known to it.
 * Once CreateSerialPort opens the port, a background thread reads it. While StationCommand waits
 * for a reply, the bytes go to stationReply; otherwise they are queued to InputBufferStation as
 * node data. StationCommand carries the ping and the EEPROM reads and writes, and station status
 * is read through those. Static helpers probe ports with a ping at candidate baud rates and return
 * a connected station. FindNodes pings a range of node addresses and builds every answering node
 * with its channels, and the station and its nodes save to and load from XML.
 */
#define USE_CIRCULAR_BUFFER

using System;
using System.IO.Ports;
using Ralralin.DocClasses;
using System.Xml;
using System.Xml.Schema;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Globalization;
using System.Diagnostics;
using System.Linq;
using System.Threading;

namespace Ralralin.Document_Forms.Microstrain
{
    public partial class MicrostrainStation : IDisposable
    {
        /// <summary>
        /// Opening at this exact rate marks the station as WSDA, which selects the WSDA forms of
        /// the EEPROM commands.
        /// </summary>
        public const int BaudRateWSDA = 921600;
        /// <summary>
        /// The second rate that port probing tries after the one asked for.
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
        /// <summary>
        /// Copied from serialID by ReadStationStatus.
        /// </summary>
        private uint serialNumber;
        private int firmwareOption;
        private string firmwareBranchLevel;
        private SerialPort port = null;
        private string portName;
        /// <summary>
        /// The rate the next CreateSerialPort opens at and the one SaveSettings writes. It does not
        /// change an open port.
        /// </summary>
        private int baudRate = defaultBaudRate;
        private string modelName;
        private ushort serialID;
        private ushort microcontrollerID;
        private string microcontroller;
        private SerialDataReceivedEventHandler ldcDataReceivedHandler = null;
        private SerialDataReceivedEventHandler syncDataReceivedHandler = null;
        #endregion

        /// <summary>
        /// The first rate FindStationOn tries, and the value used when a saved station has no
        /// BaudRate attribute.
        /// </summary>
        private static int defaultBaudRate = BaudRateWSDA;
        private bool wSDA_Station;
        /// <summary>
        /// Set by CheckStation from the ping alone.
        /// </summary>
        private bool connected;
        /// <summary>
        /// Cleared by StopSearchingNodes, which ends FindNodes before its next address.
        /// </summary>
        private bool isSearching;
        /// <summary>
        /// Null until the first AddNodes call. Every reader in this class checks for null before
        /// use.
        /// </summary>
        private List<MicrostrainNode> nodes;
        private int frequency;
        private CircularBuffer circularBuffer;
        /// <summary>
        /// The node FindNodes is probing or last found. WriteNodeEEPROM, SetDuration and
        /// SweepStepsCount act on it.
        /// </summary>
        private MicrostrainNode currentNode;
        private int packetCount;
        private byte sequenceNumber;
        private byte expectedSequenceNumber;
        internal static uint sweepCount;
        /// <summary>
        /// Running total of the bytes ReadPort has taken from the port.
        /// </summary>
        private int receivedBytes;
        private ushort lastNodeAddress;
        private bool feedbackEnabled;
        private bool samplingStarted;
        private DateTime beaconTime;
        private DateTime samplingStartTime;
        // What the station answers to its own commands, while one waits for its reply
        private readonly List<byte> stationReply = new List<byte>();
        /// <summary>
        /// Volatile because StationCommand sets it on the caller's thread while ReadPort reads it
        /// on its own thread to route incoming bytes.
        /// </summary>
        private volatile bool stationCommandPending;
        private Thread readThread;

        /// <summary>
        /// Keeps defaultBaudRate in baudRate but leaves wSDA_Station false, because only the
        /// BaudRate setter sets that flag.
        /// </summary>
        public MicrostrainStation(string portName)
        {
            this.portName = portName;
        }

        public MicrostrainStation(string portName, int baudRate)
        {
            this.portName = portName;
            // Goes through the property so that WSDA_Station follows the rate.
            BaudRate = baudRate;
        }

        public MicrostrainStation(ushort modelNumber, ushort serialID, string portName)
        {
            this.modelNumber = modelNumber;
            this.serialID = serialID;
            this.portName = portName;
        }

        /// <summary>
        /// Zeroes the identity fields, so a status read that fails partway leaves zeros rather than
        /// values from an earlier read.
        /// </summary>
        private void ResetStationInfo()
        {
            modelNumber = serialID = radioID = microcontrollerID = baseStationAddress = 0;
            firmwareMajVersion = firmwareMinVersion = firmwareDevVersion = 0;
            serialNumber = 0;
            firmwareBranchLevel = null;
            modelName = microcontroller = null;
        }

        /// <summary>
        /// Returns false at the first EEPROM read that fails and keeps the error in rxError; fields
        /// not yet read stay zero.
        /// </summary>
        private bool ReadStationStatus()
        {
            ResetStationInfo();
            try
            {
                ushort value = 0;
                ReadEEPROMWord(StationEEPROM_Maps.FWVersion, ref value);
                // The version word splits into a high-byte major and a low-byte minor: 0x0A03
                // gives 10 and 3.
                firmwareMajVersion = (ushort)(value >> 8);
                firmwareMinVersion = (ushort)(value & 0xFF);
                ReadEEPROMWord(StationEEPROM_Maps.ModelNumber, ref modelNumber);
                ReadEEPROMWord(StationEEPROM_Maps.SerialID, ref serialID);
                ReadEEPROMWord(StationEEPROM_Maps.RadioID, ref radioID);
                ReadEEPROMWord(StationEEPROM_Maps.MicrocontrollerID, ref microcontrollerID);
                ReadEEPROMWord(StationEEPROM_Maps.BaseStationaddress, ref baseStationAddress);
            }
            catch (MSException e)
            {
                rxError = e;
                return false;
            }
            serialNumber = serialID;
            modelName = "Base station " + modelNumber.ToString("X4");
            microcontroller = microcontrollerID.ToString("X4");
            return true;
        }

        /// <summary>
        /// connected reflects the ping alone. A failed status read still leaves the station
        /// connected, with zeroed identity fields.
        /// </summary>
        public bool CheckStation(bool disableBeacon)
        {
            // The station answers a ping with the ping command itself.
            connected = StationCommand(new byte[] { StationCommands.Ping }, 1, 500) != null;
            if (connected)
            {
                ReadStationStatus();
                if (disableBeacon)
                    DisableBeacon();
            }
            return connected;
        }

        public string PortName
        {
            get
            {
                return portName;
            }
        }

        /// <summary>
        /// The node the station is working with.
        /// </summary>
        public MicrostrainNode Node
        {
            get
            {
                return currentNode;
            }
        }

        /// <summary>
        /// The station's address on the wireless network.
        /// </summary>
        public ushort NetworkID
        {
            get
            {
                return baseStationAddress;
            }
        }

        /// <summary>
        /// Sweeps per sampling period of the station's node; 0 when sampling is continuous.
        /// </summary>
        public int SweepStepsCount
        {
            get
            {
                // Needs a current node, which FindNodes sets.
                return currentNode.SweepStepsCount;
            }
        }

        public SerialPort Port
        {
            get
            {
                return port;
            }
        }

        /// <summary>
        /// The getter reports the open port's rate, or 0 without a port. The setter only stores the
        /// rate for the next CreateSerialPort.
        /// </summary>
        public int BaudRate
        {
            get
            {
                return port != null ? port.BaudRate : 0;
            }
            set
            {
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

        /// <summary>
        /// The third part is the branch level when set; otherwise firmwareDevVersion is taken as a
        /// character code.
        /// </summary>
        public string FirmwareVersion
        {
            get
            {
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
            ClosePort();
        }

        /// <summary>
        /// create communication port and open it
        /// </summary>
        public void CreateSerialPort()
        {
            // Closing first sets port to null, which ends the previous read thread because its
            // loop requires port to be the one it captured. If Open throws, port stays set but
            // closed, and StationCommand and SetBeacon then do nothing.
            ClosePort();

            try
            {
                port = new SerialPort(portName, baudRate)
                {
                    ReadBufferSize = 204800
                };
                port.Open();
                // Not every runtime raises DataReceived: a thread reads the port while it is open.
                readThread = new Thread(ReadPort) { IsBackground = true, Name = "Microstrain " + portName };
                readThread.Start();
            }
            catch (Exception e)
            {
                Ralralin.Global_Resources.ClassEXP.HandleException(e);
            }
        }

        /// <summary>
        /// Reads the port while it is open: what answers a station command is kept for it, the rest is cut
        /// into node packets.
        /// </summary>
        private void ReadPort()
        {
            // Captures the port so that closing or replacing it ends this loop.
            SerialPort serialPort = port;
            while (serialPort != null && port == serialPort && serialPort.IsOpen)
            {
                try
                {
                    int count = serialPort.BytesToRead;
                    if (count > 0)
                    {
                        byte[] bytes = new byte[count];
                        // Read may return fewer bytes than BytesToRead reported, so the array is
                        // trimmed to the count actually read.
                        count = serialPort.Read(bytes, 0, count);
                        Array.Resize(ref bytes, count);
                        receivedBytes += count;
                        // Bytes that arrive while a command is pending are all taken as its reply,
                        // including any node data interleaved with it.
                        if (stationCommandPending)
                            lock (stationReply)
                                stationReply.AddRange(bytes);
                        else
                            InputBufferStation.EnqueueBuffer(bytes);
                        // Loops again without sleeping while data keeps arriving, so bursts are
                        // drained at once.
                        continue;
                    }
                }
                catch (Exception)
                {
                    // The port closed while it was read.
                    return;
                }
                Thread.Sleep(2);
            }
        }

        /// <summary>
        /// Sends a command to the station and waits for its reply, which starts with the command byte; null when
        /// it does not come in time.
        /// </summary>
        private byte[] StationCommand(byte[] command, int replyLength, int timeOut)
        {
            if (port == null || !port.IsOpen)
                return null;
            // The reply list is cleared before the pending flag is set, so earlier bytes cannot
            // match this command.
            lock (stationReply)
                stationReply.Clear();
            stationCommandPending = true;
            try
            {
                port.Write(command, 0, command.Length);
                Stopwatch watch = Stopwatch.StartNew();
                while (watch.ElapsedMilliseconds < timeOut)
                {
                    lock (stationReply)
                    {
                        // The reply is the first occurrence of the command byte followed by enough
                        // bytes. For an EEPROM read with replyLength 5, [x, cmd, a, b, c, d]
                        // yields [cmd, a, b, c, d], while [cmd, a, b] keeps waiting.
                        int start = stationReply.IndexOf(command[0]);
                        if (start >= 0 && stationReply.Count - start >= replyLength)
                            return stationReply.GetRange(start, replyLength).ToArray();
                    }
                    // Polls every 2 ms until timeOut milliseconds have passed, then returns null.
                    Thread.Sleep(2);
                }
                return null;
            }
            finally
            {
                // Clearing the flag in finally sends later bytes back to the node buffer even when
                // Write throws.
                stationCommandPending = false;
            }
        }

        /// <summary>
        /// close the communication port
        /// </summary>
        public void ClosePort()
        {
            if (port != null)
            {
                // Setting port to null ends ReadPort's loop.
                port.Close();//it's ok if already closed or impossible to close
                port = null;
            }
        }

        /// <summary>
        /// Find an MSS station by searching first the usb ports and next if no station is found, opening series and gradually increasing their number.
        /// </summary>
        /// <param name="timeOut">in millisendonds</param>
        public static MicrostrainStation FindStation(int timeOut, bool allow2400SeriesStations)
        {
            // Port names are tried in the order the system lists them. A station that answers but
            // is not WSDA is disposed unless 2400-series stations are allowed.
            foreach (string portName in SerialPort.GetPortNames())
            {
                MicrostrainStation station = FindStationOn(portName, timeOut);
                if (station != null && (allow2400SeriesStations || station.WSDA_Station))
                    return station;
                station?.Dispose();
            }
            return null;
        }

        /// <summary>
        /// Probes only at the given rate. Connect then pings again with the full station before
        /// returning it.
        /// </summary>
        public static MicrostrainStation FindStation(int timeOut, int baudRate)
        {
            foreach (string portName in SerialPort.GetPortNames())
                if (CheckStationOn(portName, timeOut, baudRate))
                    return Connect(portName, baudRate);
            return null;
        }

        /// <summary>
        /// The station on the port, connected, at the first rate it answers at; null when none answers.
        /// </summary>
        public static MicrostrainStation FindStationOn(
            string portName, int timeOut)
        {
            int rate = defaultBaudRate;
            // On success, rate holds the rate that answered, and Connect reopens the port at that
            // rate.
            return CheckStationOn(portName, timeOut, ref rate) ? Connect(portName, rate) : null;
        }

        private static MicrostrainStation Connect(string portName, int baudRate)
        {
            MicrostrainStation station = new MicrostrainStation(portName, baudRate);
            station.CreateSerialPort();
            // Connecting also disables the beacon. A station that does not answer the ping here is
            // disposed and null is returned.
            if (station.CheckStation(true))
                return station;
            station.Dispose();
            return null;
        }

        /// <summary>
        /// Whether a station answers on the port at the rate given, else at those of the WSDA and 2400 series
        /// stations; the rate it answered at.
        /// </summary>
        public static bool CheckStationOn(string portName, int timeOut,
            ref int baudRate)
        {
            // Distinct removes repeats, so an input of 921600 tries 921600 and then 115200, not
            // 921600 twice.
            foreach (int rate in new[] { baudRate, BaudRateWSDA, BaudRate2400 }.Distinct())
                if (CheckStationOn(portName, timeOut, rate))
                {
                    baudRate = rate;
                    return true;
                }
            return false;
        }

        /// <summary>Whether a station answers a ping on the port at that rate within the time given (ms).</summary>
        public static bool CheckStationOn(string portName, int timeOut, int baudRate)
        {
            try
            {
                // The probe port is closed by using before any Connect reopens the same name.
                using (SerialPort serialPort = new SerialPort(portName, baudRate) { ReadTimeout = 50 })
                {
                    serialPort.Open();
                    // Discards stale input so that only bytes arriving after the ping count.
                    serialPort.DiscardInBuffer();
                    serialPort.Write(new byte[] { StationCommands.Ping }, 0, 1);
                    Stopwatch watch = Stopwatch.StartNew();
                    while (watch.ElapsedMilliseconds < timeOut)
                    {
                        // Bytes are taken one at a time, and any byte other than the ping is
                        // skipped until timeOut expires.
                        if (serialPort.BytesToRead > 0 && serialPort.ReadByte() == StationCommands.Ping)
                            return true;
                        Thread.Sleep(2);
                    }
                }
            }
            catch (Exception e)
            {
                // A port that is busy, absent or failing only logs and counts as no station.
                MicrostrainNetwork.Logger.Debug("No station on {0}: {1}", portName, e.Message);
            }
            return false;
        }
        #region finding nodes

        /// <summary>
        /// Pings the node addresses of the range, in order, while the callback agrees; each node that answers
        /// is read (model, serial, active channels and rate) and comes with its channels.
        /// </summary>
        public List<MicrostrainNode> FindNodes(int timeout, ushort startNodeAddress, ushort endNodeAddress, TestNodeDlg findNodeCB)
        {
            List<MicrostrainNode> found = new List<MicrostrainNode>();
            isSearching = true;
            // The counter is an int, so an end address of 65535 ends the loop at 65536 instead of
            // wrapping round.
            for (int a = startNodeAddress; a <= endNodeAddress && isSearching; a++)
            {
                ushort nodeAddress = (ushort)a;
                // A callback that returns false ends the whole search, not just this address.
                if (findNodeCB != null && !findNodeCB(nodeAddress))
                    break;
                MicrostrainNode probe = new MicrostrainNode(nodeAddress);
                currentNode = probe;
                if (!probe.ShortPing(port))
                    continue;
                ushort model = 0, serial = 0, mask = 0, rate = 0;
                // A failed read keeps the error in rxError, and the node is still added with the
                // values read so far and zeros for the rest.
                try
                {
                    probe.ReadEEPROM(this, NodeEEPROM_Maps.ModelNumber, ref model);
                    probe.ReadEEPROM(this, NodeEEPROM_Maps.SerialID, ref serial);
                    probe.ReadEEPROM(this, NodeEEPROM_Maps.ActiveChannelMask, ref mask);
                    probe.ReadEEPROM(this, NodeEEPROM_Maps.LDCSampleRate, ref rate);
                }
                catch (MSException e)
                {
                    rxError = e;
                }
                // Only the low byte of the mask is kept: 0x01FF becomes 0xFF.
                MicrostrainNode node = new MicrostrainNode(model, serial, nodeAddress) { ID = nodeAddress, ChannelMask = (byte)mask };
                node.CreateChannels();
                // Rate codes from 102 to 123 map through FrequencyLDC; any other code gives every
                // channel frequency 0.
                float nodeFrequency = rate >= 102 && rate <= 123 ? FrequencyLDC.GetFrequency(rate) : 0;
                foreach (MicrostrainChannel channel in node.Channels)
                    channel.Frequency = nodeFrequency;
                currentNode = node;
                found.Add(node);
            }
            isSearching = false;
            return found;
        }

        public void StopSearchingNodes()
        {
            isSearching = false;
        }
        #endregion

        /// <summary>
        /// The word at eepromAddress itself is not read: the result is the word at the 0x200 block
        /// start plus 0x10, less 2 per block. For 0x2410, the block index is 18, so 0x2400 is read,
        /// then 0x2410 replaces that value, and 36 is subtracted, wrapping below zero as a ushort.
        /// </summary>
        public void ReadEEPROM(ushort eepromAddress, ref ushort value)
        {
            //0 => 2000 2010 value
            //1 => 2200 2210 value
            //2 => 2400 2410 value
            //3 => 2600 2610 value
            ushort addDecal = (ushort)((eepromAddress / 0x200) * 0x200);
            ushort decal = (ushort)((eepromAddress / 0x200) * 2);

            ReadEEPROMWord(addDecal, ref value);
            ReadEEPROMOffsetWord((ushort)(addDecal + 0x10), ref value);
            value -= decal;
        }

        private void ReadEEPROMWord(ushort eepromAddress, ref ushort value)
        {
            // The command, the address (MSB first); the reply: the command, the value (MSB first) and its checksum.
            byte command = wSDA_Station ? StationCommands.ReadEEPROM : StationCommands.ReadEEPROM_2400;
            // The address is sent MSB first, so 0x0102 becomes cmd, 0x01, 0x02. The value comes
            // from reply bytes 1 and 2: 0x12, 0x34 gives 0x1234.
            byte[] reply = StationCommand(new byte[] { command, (byte)(eepromAddress >> 8), (byte)eepromAddress }, 5, 500);
            if (reply == null)
                throw new MSException(MSException.MSS_ErrReadStationEEPROM);
            value = (ushort)((reply[1] << 8) | reply[2]);
        }

        private void ReadEEPROMOffsetWord(ushort eepromAddress, ref ushort value)
        {
            ReadEEPROMWord(eepromAddress, ref value);
        }

        private void WriteStationEEPROM(ushort eepromAddress, ushort value)
        {
            WriteEEPROMWord(eepromAddress, value);
        }

        private void WriteEEPROMWord(ushort eepromAddress, ushort value)
        {
            // The command, the address and the value (MSB first) and the sum of both; the reply echoes the command.
            byte command = wSDA_Station ? StationCommands.WriteEEPROM : StationCommands.WriteEEPROM_2400;
            // The sum wraps at 16 bits: address 0x0100 plus value 0xFF10 sends 0x0010.
            ushort sum = (ushort)(eepromAddress + value);
            byte[] buffer = { command, (byte)(eepromAddress >> 8), (byte)eepromAddress, (byte)(value >> 8), (byte)value, (byte)(sum >> 8), (byte)sum };
            // The reply is only the echoed command byte.
            if (StationCommand(buffer, 1, 500) == null)
                throw new MSException(MSException.MSS_ErrWriteStationEEPROM);
        }

        private void WriteNodeEEPROM(ushort eepromAddress, ushort value)
        {
            // Does nothing when there is no current node.
            currentNode?.WriteEEPROM(this, eepromAddress, value);
        }

        public static DateTime BeaconRefDateTime
        {
            // Parsed with the invariant culture on every get, so the month/day order does not
            // depend on the machine's settings.
            get => DateTime.Parse("1/1/2010 12:00:00 AM", CultureInfo.InvariantCulture);
        }

        public DateTime EnableBeacon()
        {
            DateTime now = DateTime.UtcNow;
            // The cast truncates the seconds toward zero and must fit in 32 bits. The UTC time
            // used is returned to the caller.
            SetBeacon((int)ComputeBeaconTimestamp(now));
            return now;
        }

        /// <summary>Seconds from the beacon's reference date to the time given.</summary>
        public static double ComputeBeaconTimestamp(DateTime utcTime) => (utcTime - BeaconRefDateTime).TotalSeconds;

        /// <summary>
        /// Sends the beacon command with the value 60.
        /// </summary>
        public void DisableBeacon() => SetBeacon(60);

        /// <summary>
        /// Sends the beacon command with the given value and keeps the time it was sent.
        /// </summary>
        private void SetBeacon(int value)
        {
            if (port == null || !port.IsOpen)
                return;
            // The value is sent MSB first: 0x01020304 becomes 01 02 03 04. It is written directly
            // rather than through StationCommand, so no reply is awaited.
            byte[] buffer = { StationCommands.EnableBeacon, (byte)(value >> 24), (byte)(value >> 16), (byte)(value >> 8), (byte)value };
            port.Write(buffer, 0, buffer.Length);
            // beaconTime records when the command was written, not when the station applied it.
            beaconTime = DateTime.UtcNow;
        }

        #region Ping
        public bool ShortPing(ushort nodeAddress)
        {
            // Uses the known node with that address, or a temporary node carrying only the
            // address.
            return (FindNode(nodeAddress) ?? new MicrostrainNode(nodeAddress)).ShortPing(port);
        }

        public bool LongPing(ushort nodeAddress, ref short nodeRSSI, ref short stationRSSI)
        {
            return (FindNode(nodeAddress) ?? new MicrostrainNode(nodeAddress)).LongPing(port, ref nodeRSSI, ref stationRSSI);
        }
        #endregion

        #region stopNode
        public void StopNode(ushort nodeAddress)
        {
            // Errors are kept in rxError rather than thrown, so StopNodes goes on to the next
            // node.
            try
            {
                (FindNode(nodeAddress) ?? new MicrostrainNode(nodeAddress)).StopNode(this, false);
            }
            catch (MSException e)
            {
                rxError = e;
            }
        }
        #endregion

        public void StopNodes(bool waitResponse) => StopNodes(waitResponse, false);

        /// <summary>
        /// Stops every known node, or all nodes at once through the broadcast address.
        /// </summary>
        public void StopNodes(bool waitResponse, bool broadcast)
        {
            // Without a node list, or when broadcast is asked for, a single stop goes to the
            // broadcast address.
            if (broadcast || nodes == null)
                StopNode(MicrostrainNode.BroadcastAddress);
            else
                foreach (MicrostrainNode node in nodes)
                    StopNode(node.Address);
            // Stops are only checked when waiting is asked for and nodes are known.
            if (waitResponse && nodes != null)
                CheckNodesStopped(new CheckNodesStoppedParams(waitResponse, null, nodes));
        }

        #region configuration
        public void SetFrequency(int frequencyIdx)
        {
        }

        /// <summary>
        /// Keeps the frequency the station's RF options are adjusted to.
        /// </summary>
        private void SendAdjustBaseStationRFOptions(int frequency)
        {
            this.frequency = frequency;
        }

        public void EnableFeedback(bool enable)
        {
            feedbackEnabled = enable;
            // Resends the stored frequency so that the RF options follow the new feedback flag.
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
            duration = duration / Time.GetTimeScale("s");

            if (currentNode != null)
            {
                // The scaled duration goes to the current node; with no current node nothing is
                // kept.
                currentNode.duration = duration;
            }
        }

        #region preparing record
        public void PrepareToRecord(double duration)
        {

            SetDuration(duration);
            // int.MaxValue is sent as 7F FF FF FF.
            SetBeacon(int.MaxValue);
        }

        public bool IsSamplingEnded() => true;

        private MicrostrainNode FindNode(ushort nodeAddress)
        {
            // Null when no nodes are known or none has that address.
            return nodes?.Find(node => node.Address == nodeAddress);
        }
        #endregion

        #region stop nodes

        public class CheckNodesStoppedParams
        {
            public bool waitResponse;
            public StopNodesProgressDlg onStopNodesProgressCallback;
            public List<MicrostrainNode> nodesToStop;

            /// <summary>
            /// Leaves nodesToStop null.
            /// </summary>
            public CheckNodesStoppedParams(bool waitResponse, StopNodesProgressDlg onStopNodesProgressCallback)
            {
                this.waitResponse = waitResponse;
                this.onStopNodesProgressCallback = onStopNodesProgressCallback;
                nodesToStop = null;
            }
            public CheckNodesStoppedParams(bool waitResponse, StopNodesProgressDlg onStopNodesProgressCallback, MicrostrainNode nodeToStop)
            {
                this.waitResponse = waitResponse;
                this.onStopNodesProgressCallback = onStopNodesProgressCallback;
                nodesToStop = new List<MicrostrainNode>(new MicrostrainNode[] { nodeToStop });
            }

            public CheckNodesStoppedParams(bool waitResponse, StopNodesProgressDlg onStopNodesProgressCallback, List<MicrostrainNode> nodesToStop)
            {
                this.waitResponse = waitResponse;
                this.onStopNodesProgressCallback = onStopNodesProgressCallback;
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
            // Sets doc on every channel of every known node before adding it. With no nodes the
            // collection is empty.
            MicrostrainChannels channels = new MicrostrainChannels(doc);
            foreach (MicrostrainNode node in nodes ?? new List<MicrostrainNode>())
                foreach (MicrostrainChannel channel in node.Channels)
                {
                    channel.Document = doc;
                    channels.Add(channel);
                }
            return channels;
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
            // A null list changes nothing and returns null.
            if (nodes == null)
                return null;

            if (this.nodes == null)
                this.nodes = nodes;
            else
                this.nodes.AddRange(nodes);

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

            // Adds the station's names and then the node's names.
            CompleteDictionary(dic);
            return dic;
        }
        static public void CompleteDictionary(XmlDictionary dictionary)
        {
            dictionary.Add(MSSt_RootName);
            dictionary.Add("PortName");
            dictionary.Add("BaudRate");
            dictionary.Add("ModelNumber");
            dictionary.Add("SerialID");
            MicrostrainNode.CompleteDictionary(dictionary);
        }

        // the reader's position must be located exactly at the beginning of the station object
        static public MicrostrainStation CreateStationFrom(XmlReader reader)
        {
            reader.MoveToContent();
            // Returns null, without consuming anything, when the content is not a station element.
            if (!reader.IsStartElement(MSSt_RootName))
                return null;
            // A missing ModelNumber or SerialID reads as 0 and a missing BaudRate as
            // defaultBaudRate; non-numeric text throws from XmlConvert. BaudRate goes through the
            // property so that WSDA_Station follows the stored rate.
            MicrostrainStation station = new MicrostrainStation(XmlConvert.ToUInt16(reader.GetAttribute("ModelNumber") ?? "0"),
                XmlConvert.ToUInt16(reader.GetAttribute("SerialID") ?? "0"), reader.GetAttribute("PortName"));
            station.BaudRate = XmlConvert.ToInt32(reader.GetAttribute("BaudRate") ?? defaultBaudRate.ToString());
            // Must be read before ReadStartElement moves past the element. An empty element has no
            // end tag to read.
            bool empty = reader.IsEmptyElement;
            reader.ReadStartElement(MSSt_RootName);
            List<MicrostrainNode> nodes = new List<MicrostrainNode>();
            // Reads node elements while they follow. Any other child element ends the loop, and
            // ReadEndElement then throws.
            while (!empty && reader.IsStartElement(MicrostrainNode.MSN_RootName))
                nodes.Add(MicrostrainNode.CreateNodeFrom(reader));
            if (!empty)
                reader.ReadEndElement();
            // Nodes are added even when the list is empty, so nodes is never null after loading.
            station.AddNodes(nodes);
            return station;
        }

        public void SaveSettings(XmlWriter writer)
        {
            writer.WriteStartElement(MSSt_RootName);
            writer.WriteAttributeString("PortName", portName ?? "");
            // Writes the stored rate rather than the open port's, which matches what
            // CreateStationFrom feeds back through BaudRate.
            writer.WriteAttributeString("BaudRate", XmlConvert.ToString(baudRate));
            writer.WriteAttributeString("ModelNumber", XmlConvert.ToString(modelNumber));
            writer.WriteAttributeString("SerialID", XmlConvert.ToString(serialID));
            // Each node writes its own element inside the station element, in the same order
            // CreateStationFrom reads them back.
            foreach (MicrostrainNode node in nodes ?? new List<MicrostrainNode>())
                node.SaveSettings(writer);
            writer.WriteEndElement();
        }
        #endregion
    }
}
