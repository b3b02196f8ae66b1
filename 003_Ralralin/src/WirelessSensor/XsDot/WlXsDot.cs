/*
 * Wraps the SDK connection manager in a lazily created singleton that finds wireless motion
 * sensors from Bluetooth advertisements and over USB, opens connections to them, and routes SDK
 * callbacks back onto the application's sensor list. Initialize creates the shared manager and
 * registers this object as its callback handler, and Init supplies the WlSensorList that every
 * callback matches devices against, by sensor ID or by port number. onAdvertisementFound collects
 * unique port infos and turns detection off once every expected sensor has been seen, while
 * connectDots, run from ScanSensors, adds and opens those devices. Start captures the connected
 * devices and arms recording, after which live packets are appended to each matching sensor's
 * BufferedPackets and fatal errors set the stopped flag that IsRecordingFinished reports.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MovellaDotPcSdk;
using System.Collections;
using System.Threading;

namespace Ralralin.WirelessSensor.XsDot
{
    /// <summary>
    /// The constructor is private, so instances come only from XsDotManager, and because the
    /// manager field is static, all instances share one SDK connection.
    /// </summary>
    public class WlXsDot : XsDotCallback
    {
        /// <summary>
        /// Backing field for XsDotManager. Free and Cleanup set it to null, so the next access
        /// builds a new object whose fields are back at their defaults.
        /// </summary>
        private static WlXsDot theInstance;
        private Thread scanThread;
        /// <summary>
        /// True when the number of connected devices equals the number of detected port infos;
        /// connectDots sets it and returns early on it.
        /// </summary>
        private bool deviceCreated = false;
        private long scandur = 0;
        /// <summary>
        /// Every callback iterates this list, so Init or WirelessSensors must assign it before
        /// detection or streaming starts.
        /// </summary>
        private WlSensorList theSensors;
        private static XsDotConnectionManager manager;
        /// <summary>
        /// Held by connectDots while it copies, adds and opens the detected ports.
        /// </summary>
        private object sensorLock = new Object();
        /// <summary>
        /// Gates onLiveDataAvailable. Start sets it, and EndRecording and Stop clear it.
        /// </summary>
        private bool recording = false;
        /// <summary>
        /// Set by onError for fatal result codes, cleared by Start, and returned by
        /// IsRecordingFinished.
        /// </summary>
        private bool stopped = false;
        private bool error = false;
        /// <summary>
        /// Guards stopScan so that detection is turned off at most once per scan in connectDots,
        /// detectUsbDevices and Stop.
        /// </summary>
        private bool scanInProgress = false;
        private int packetCnt = 0;
        /// <summary>
        /// onDeviceStateChanged appends to this list on every state change, so one device can
        /// appear many times.
        /// </summary>
        private List<XsDotDevice> xsDotDevices = new List<XsDotDevice>();
        private List<XsDotUsbDevice> xsDotUsbDevices = new List<XsDotUsbDevice>();
        /// <summary>
        /// Starts true. PrepareToRecord clears it, and the Bluetooth onRecordedDataDone sets it
        /// again.
        /// </summary>
        private bool exportDone = true;
        private int nodeCnt = 0;
        private int lastPos = -1;
        private uint maxBuffSec;
        /// <summary>
        /// Unique advertisements seen during scanning. It is null until Initialize runs, and each
        /// call to Initialize replaces it with an empty array.
        /// </summary>
        private XsPortInfoArray portInfoArray;
        private List<XsPortInfo> dots = new List<XsPortInfo>();

        /// <summary>
        /// These three dictionaries are keyed by Bluetooth address and are reallocated by
        /// PrepareToRecord, which must run before PacketAvailable, GetNextPacket,
        /// addDeviceToProgressBuffer or progress use them.
        /// </summary>
        private Dictionary<string, uint> mapTimer;
        private Dictionary<string, Queue<XsDataPacket>> incomingData;
        private Dictionary<string, int> progressList;
        /// <summary>
        /// True while advertisements are accepted. wl_xsdot_ScanSensors sets it, and stopScanning
        /// or detectUsbDevices clear it.
        /// </summary>
        private bool scan = true;
        private EventHandler<WlXsDotEndScanEventArgs> endSensorScanning;
        private EventHandler<WlXsDotEndScanEventArgs> sensorsConnected;
        private Thread stopScanThread;
        private static XsString profileType;
        #region Properties

        /// <summary>
        /// Creates the instance on first access with the constructor's default buffer of 5 and
        /// returns the same object until Free or Cleanup clears it.
        /// </summary>
        public static WlXsDot XsDotManager
        {
            get
            {
                if (theInstance == null)
                    theInstance = new WlXsDot();
                return theInstance;
            }
        }

        /// <summary>
        /// Start multiplies this by 1200 into scandur, so a value of 5 gives 6000.
        /// </summary>
        public long ScanDuration { get; set; }

        public WlSensorList WirelessSensors
        {
            get { return theSensors; }
            set { theSensors = value; }
        }

        /// <summary>
        /// Refers to the same object as manager after a successful Initialize, and is null again
        /// after close, Free or Cleanup.
        /// </summary>
        public static XsDotConnectionManager ConnectionManager { get; private set; }
        public bool ErrorReceived { get; private set; } = false;
        public bool ExportDone { get => exportDone; private set => exportDone = value; }
        public bool UpdateDone { get; set; } = false; 
        public bool RecordingStopped { get; set; } = false;
        /// <summary>
        /// bufferPacket increments it and Start resets it to zero.
        /// </summary>
        public int PacketsReceived { get; private set; } = 0;
        /// <summary>
        /// Start replaces this list with the manager's device list, and connectDots compares its
        /// count with the number of detected ports.
        /// </summary>
        public List<XsDotDevice> ConnectedDots { get; private set; } = new List<XsDotDevice>();
        public List<XsDotUsbDevice> ConnectedUsbDots { get; private set; } = new List<XsDotUsbDevice>();

        private int NodeCount { get => nodeCnt; set => nodeCnt = value; }
        private int LastPosition { get => lastPos; set => lastPos = value; }
        private uint MaxBufferSeconds { get => maxBuffSec; set => maxBuffSec = value; }
        private XsPortInfoArray PortInfoArray { get => portInfoArray; set => portInfoArray = value; }

        public List<XsPortInfo> DetectedDots2
        {
            get => dots;
            // Assigning a list also resets nodeCnt to that list's length.
            set { dots = value; nodeCnt = dots.Count; }
        }
        public XsPortInfoArray LockedDetectedDots
        {
            // Returns the live detection array itself, so callers see later additions from
            // onAdvertisementFound.
            get { return portInfoArray; }
        }

        private Dictionary<string, uint> MapTimer { get => mapTimer; set => mapTimer = value; }
        private Dictionary<string, Queue<XsDataPacket>> IncomingData { get => incomingData; set => incomingData = value; }
        private Dictionary<string, int> ProgressList { get => progressList; set => progressList = value; }
        #endregion
        #region Event Declarations
        /// <summary>
        /// detectUsbDevices applies this to each USB port info before adding it.
        /// </summary>
        public bool SynchronisationEnabled { get; set; } = true;

        public event EventHandler<WlXsDotEndScanEventArgs> SensorsScanComplete
        {
            // Skips a handler that is already in the invocation list, so subscribing the same
            // delegate twice still produces one call per raise.
            add
            {
                bool eventContains = false;
                if (endSensorScanning != null)
                {
                    foreach (EventHandler<WlXsDotEndScanEventArgs> dlgt in endSensorScanning.GetInvocationList())
                    {
                        eventContains = eventContains || dlgt == value;
                    }
                }
                if (!eventContains)
                {
                    endSensorScanning += value;
                }
            }
            remove
            {
                // Removes one occurrence, which with the duplicate check above empties that
                // handler entirely.
                endSensorScanning -= value;
            }
        }
        public event EventHandler<WlXsDotEndScanEventArgs> SensorsConnected
        {
            // Uses the same duplicate check as SensorsScanComplete. This event is raised from
            // connectDots when its caller asks for it.
            add
            {
                bool eventContains = false;
                if (sensorsConnected != null)
                {
                    foreach (EventHandler<WlXsDotEndScanEventArgs> dlgt in sensorsConnected.GetInvocationList())
                    {
                        eventContains = eventContains || dlgt == value;
                    }
                }
                if (!eventContains)
                {
                    sensorsConnected += value;
                }
            }
            remove
            {
                sensorsConnected -= value;
            }
        }
        #endregion

        #region Initialization
        /// <summary>
        /// maxBufferSize is stored in maxBuffSec, and XsDotManager passes no argument, so the value
        /// is 5.
        /// </summary>
        private WlXsDot(uint maxBufferSize = 5)
        {
            maxBuffSec = maxBufferSize;
        }

        /// <summary>
        /// Creates the manager and registers this object as callback handler, making up to three
        /// attempts. On success it also installs an empty detection array, discarding any earlier
        /// advertisements.
        /// </summary>
        public bool Initialize()
        {
            uint retryCount = 0U;
            // For example, failures on attempts 0 and 1 followed by success on attempt 2 break
            // with retryCount at 2 and return true, while three failures leave it at 3 and return
            // false.
            while (retryCount < 3U)
            {
                try
                {
                    manager = new XsDotConnectionManager();
                    manager.addCallbackHandler(this);
                    ConnectionManager = manager;
                    break;
                }
                catch (Exception)
                {
                    // Tears down any partly built manager so the next attempt starts from null,
                    // then waits 500 ms.
                    close();
                    Task.Delay(500).Wait();
                    ++retryCount;
                }
            }
            if (retryCount >= 3U)
            {
                return false;
            }
            portInfoArray = new XsPortInfoArray();
            return true;
        }

        /// <summary>
        /// Unregisters this object, destructs the SDK manager and clears both static references.
        /// It is safe to call when no manager exists.
        /// </summary>
        private void close()
        {
            // Also used between retries in Initialize and at the end of Stop. Afterwards
            // Initialize must run again before any method that touches manager.
            if (manager != null)
            {
                manager.removeCallbackHandler(this);
                manager.destruct();
            }
            manager = null;
            ConnectionManager = null;
        }

        /// <summary>
        /// Drops the static references without unregistering or destructing the manager, unlike
        /// Stop, which goes through close.
        /// </summary>
        public static void Free()
        {
            manager = null;
            ConnectionManager = null;
            theInstance = null;
        }
        #endregion
        #region regularScan
        /// <summary>
        /// Same effect as the static Free, reachable through an instance.
        /// </summary>
        public void Cleanup()
        {
            manager = null;
            ConnectionManager = null;
            theInstance = null;
        }

        /// <summary>
        /// Turns off advertisement scanning. This object stays registered, so live data and state
        /// callbacks still reach it.
        /// </summary>
        private void stopScan()
        {
            // Requires a non-null manager, so it must run before close.
            manager.disableDeviceDetection();
        }


        public bool Init(WlSensorList wirelessSensors)
        {
            // Only stores the list; returns true unconditionally.
            theSensors = wirelessSensors;
            return true;
        }

        private void EndSensorScanningCB(object sender, WlXsDotEndScanEventArgs e)
        {
            // Raises the event with this object as sender, whatever sender is passed in.
            if (null != endSensorScanning)
            {
                endSensorScanning(this, e);
            }
        }

        public void ScanSensors(bool scanInSeparateThread = true)
        {
            // By default returns at once and the outcome arrives through SensorsScanComplete.
            // Passing false blocks the caller through connectDots' sleeps.
            if (scanInSeparateThread)
            {
                scanThread = new Thread(new ThreadStart(wl_xsdot_ScanSensors))
                {
                    IsBackground = true,
                    Name = "WlXsdot_scanSensors"
                };
                scanThread.Start();
            }
            else
            {
                wl_xsdot_ScanSensors();
            }
        }



        private void wl_xsdot_ScanSensors()
        {
            // Resets the scan flags before enabling detection, so advertisements from this scan
            // are accepted by onAdvertisementFound.
            scan = true;
            scanInProgress = true;
            manager.enableDeviceDetection();
            // Passes false so that SensorsConnected is not raised during this scan.
            // SensorsScanComplete at the end reports the result instead.
            uint result = connectDots(false);

            if ((result == 3U && ConnectedDots.Count > 0))
            {
                UpdateDone = BioDot_fw_updater.UpdateSensors(manager, ConnectedDots);
                if (result == 3.0)
                {
                    EndSensorScanningCB(this, new WlXsDotEndScanEventArgs(ConnectedDots.Count, 
                    theSensors.Count > 0 ? (float)(((double)ConnectedDots.Count / theSensors.Count) * 100.0) : 100f));
                }
                Stop();
                Initialize();
                result = connectDots();
                Initialize();
            }
            // The percentage is connected over expected: 3 connected of 4 expected gives 75.0, and
            // an empty expected list reports 100 instead of dividing by zero.
            EndSensorScanningCB(this, new WlXsDotEndScanEventArgs(ConnectedDots.Count, 
                theSensors.Count > 0 ? (float)(((double)ConnectedDots.Count / theSensors.Count) * 100.0) : 100f));
            return;
        }
        /// <summary>
        /// False on the first pass of connectDots over detected ports and true afterwards, which is
        /// what lets a later pass compare device counts.
        /// </summary>
        private bool connected { get; set; } = false;
        #endregion
        #region Connect
        public static XsString ProfileType
        {
            get { return profileType; }
            set { profileType = value; }
        }

        /// <summary>
        /// Each pass clears the snapshot, sleeps 1 s, then under sensorLock copies the detected
        /// ports. Tracing result: the first pass runs with result 0, and if it does not return,
        /// result becomes 1 and the next pass returns 1 right after clearing DetectedDots2. The
        /// method therefore makes at most two passes and returns 0 or 1.
        /// </summary>
        public uint connectDots(bool fireSensorsConnectedEvent = true)
        {
            uint result = 0U;
            bool clientConnected;
            do
            {
                DetectedDots2.Clear();
                if (0U != result)
                {
                    return result;
                }
                Thread.Sleep(1000);

                lock (sensorLock)
                {
                    // Thanks to short-circuit evaluation, ScanAgain's extra half-second wait only
                    // happens when nothing has been detected yet.
                    if ((portInfoArray.getSize() != 0U || ScanAgain()))
                    {
                        DetectedDots2 = portInfoArray.get().ToList<XsPortInfo>();
                        // For example, two connected devices and two detected ports finish here
                        // with 0, without adding or opening anything again.
                        deviceCreated = ConnectedDots.Count == portInfoArray.getSize();
                        if (deviceCreated)
                        {
                            if (fireSensorsConnectedEvent)
                            {
                                sensorsConnected?.Invoke(this, new WlXsDotEndScanEventArgs(ConnectedDots.Count,
                                    theSensors.Count > 0 ? (float)(((double)ConnectedDots.Count / theSensors.Count) * 100.0) : 100f));
                            }
                            return 0U;
                        }
                        // All ports are registered with the manager before any connection is
                        // opened.
                        foreach (XsPortInfo portInfo in portInfoArray.get())
                        {
                            manager.addDevice(portInfo);
                        }
                        foreach (XsPortInfo info in portInfoArray.get())
                        {
                            manager.openDotConnection(info);
                        }

                        // On the first pass connected is still false, so clientConnected is false
                        // whatever the counts.
                        if (connected)
                            clientConnected = ConnectedDots.Count == portInfoArray.getSize();
                        else
                            clientConnected = false;
                        connected = true;

                        if (!scan && clientConnected && !deviceCreated)
                        {
                            deviceCreated = ConnectedDots.Count == portInfoArray.getSize();
                            detectUsbDevices();
                            if (scanInProgress)
                            {
                                stopScan();
                                scanInProgress = false;
                                connected = false;
                            }
                            return 0U;
                        }
                    }
                }
                ++result;
            }
            while (result <= 2U);
            result = 4U;
            if (DetectedDots2.Count == 0)
                sensorsConnected?.Invoke(this, new WlXsDotEndScanEventArgs(ConnectedDots.Count,
                theSensors.Count > 0 ? (float)(((double)ConnectedDots.Count / theSensors.Count) * 100.0) : 100f));

            return 0U;
        }

        /// <summary>
        /// Refreshes DetectedDots2 from the detection array, asks the manager to look for USB
        /// devices, then registers and opens each one found. Finally it recomputes connected and
        /// turns detection off if advertisement scanning has already ended.
        /// </summary>
        public void detectUsbDevices()
        {
            XsPortInfo portInfo;
            if(scan)
                DetectedDots2.Clear();
            DetectedDots2 = portInfoArray.get().ToList();
            // Nothing to do when no Bluetooth ports were detected and no USB sensors are expected.
            if (DetectedDots2.Count == 0 && theSensors.UsbSensors.Count == 0)
            {
                return;
            }
            if (manager.manuallyDetectUsbDevice())
            {
                foreach (XsDotUsbDevice xsDotUsbDevice in manager.getDetectedUsbDevices())
                {
                    portInfo = manager.detectUsbDevice();
                    portInfo.setSyncEnabled(SynchronisationEnabled);
                    manager.addDevice(portInfo);
                    // The pause is taken once per USB device, so three devices add at least 1.5 s.
                    Thread.Sleep(500);
                    manager.openUsbConnection(xsDotUsbDevice);
                }
            }

            // True when anything was detected over Bluetooth or any USB sensor is expected.
            connected = LockedDetectedDots.getSize() != 0 || theSensors.UsbSensors.Count != 0;
            if (!scan && connected)
            {
                connected = ConnectedDots.Count == portInfoArray.getSize();

                if (scanInProgress)
                {
                    this.stopScan();
                    this.scan = false;
                    connected = false;
                }
            }
        }
        #endregion
        #region Recording
        private bool ScanAgain()
        {
            // Called while connectDots holds sensorLock, so the lock stays held during this half
            // second.
            Thread.Sleep(500);
            return portInfoArray.getSize() != 0U;
        }

        public void PrepareToRecord(double duration)
        {
            // Fresh dictionaries discard the queues and counters left over from any earlier
            // recording.
            mapTimer = new Dictionary<string, uint>();
            incomingData = new Dictionary<string, Queue<XsDataPacket>>();
            progressList = new Dictionary<string, int>();
            exportDone = false;

            foreach (var sensor in theSensors)
            {
                sensor.PrepareToRecord(duration);
                sensor.BufferedPackets.Clear();
            }
            // The duration is compared as a float against the listed values, so 30 sets a
            // recording length of 30 while 45 or 30.5 start recording without setting one here.
            if (new float[] { 10, 20, 30, 40, 60, 120, 300, 1200, 3600, 7200 }.Contains((float)duration))
                manager.setRecordingLength((uint)duration);
            manager.startFileRecording();
            // lastPos goes back to -1 for the new recording.
            lastPos = -1;
        }

        public void EndRecording()
        {
            // Clearing the flag first stops onLiveDataAvailable from buffering before the manager
            // stops recording.
            recording = false;
            manager.stopRecording();
        }

        public bool IsRecordingFinished
        {
            get
            {
                // Reading this property has side effects: for each sensor with a queued packet in
                // incomingData, it moves one packet into BufferedPackets and bumps that sensor's
                // progress counters through PacketAvailable.
                foreach (WlXsDotSensor sensor in theSensors)
                {
                    if (!XsDotManager.PacketAvailable(sensor.BluetoothAddress))
                        continue;
                    XsDataPacket packet = XsDotManager.GetNextPacket(sensor.BluetoothAddress);
                    if (packet != null)
                        this.bufferPacket(sensor, packet);
                }
                return stopped;
            }
        }

        public void Start()
        {
            // Captures the manager's current Bluetooth and USB device lists. connectDots compares
            // against the first of these lists.
            ConnectedDots = manager.getDevices();
            ConnectedUsbDots = manager.getDetectedUsbDevices();
            foreach (XsDotUsbDevice device in ConnectedUsbDots)
            {
                device.addCallbackHandler(this);
            }
            if (ConnectedUsbDots.Count > 0)
                this.ConnectedUsbDots[0].setUsbSyncRole(XsDotUsbSyncRole.XUSR_Master);
            packetCnt = 0;
            PacketsReceived = 0;
            scandur = Convert.ToInt64(ScanDuration*1200);
            // Resets the per-run flags, so an error from an earlier run does not end this one.
            stopped = false;
            error = false;
            recording = true;
            ErrorReceived = error;

            foreach (WlSensor sensor in theSensors)
            {
                sensor.Progress = 0;
            }
        }

        public void Stop()
        {
            // Stops buffering, turns off detection if a scan is still running, then destructs the
            // manager through close.
            recording = false;
            if (scanInProgress)
            {
                stopScan();
                scanInProgress = false;
            }
            close();
        }

        /// <summary>
        /// Callback for receiving data from the sensor in real-time
        /// </summary>
        /// <param name="device"></param>
        /// <param name="packet"></param>
        protected override void onLiveDataAvailable(XsDotDevice device, XsDataPacket packet)
        {
            // The same packet is buffered into every sensor that matches, and only while
            // recording. Bluetooth sensors match on device ID ignoring case, and USB sensors match
            // on port number.
            foreach (WlXsDotSensor sensor in theSensors)
            {
                if (!sensor.HasUsb) //Bluetooth
                {
                    if (String.Compare(device.getDeviceId().toStdString(), sensor.SensorID, true) == 0 && recording)
                        this.bufferPacket(sensor, packet);
                }
                else //USB
                {
                    if ((long)device.getPortNumber() == sensor.LocationID && recording)
                        this.bufferPacket(sensor, packet);
                }
            }
        }

        private void bufferPacket(WlXsDotSensor sensor, XsDataPacket packet)
        {
            // Counts packets across all sensors, not per sensor.
            sensor.BufferedPackets.Add(packet);
            PacketsReceived++;
        }

        public bool PacketsAvailable
        {
            // An empty sensor list yields false. Otherwise this is true only when every sensor has
            // at least one buffered packet.
            get { return theSensors.Count > 0 && theSensors.All(sensor => sensor.BufferedPackets.Count > 0); }
        }

        public bool PacketAvailable(string bluetoothAddress)
        {
            // Registers an empty queue for an unknown address, so the call still returns false but
            // later calls find the key.
            if (!incomingData.ContainsKey(bluetoothAddress))
            {
                incomingData.Add(bluetoothAddress, new Queue<XsDataPacket>());
            }

            // The counters are bumped on each call that sees queued data, not on dequeue. mapTimer
            // is incremented only for addresses that already have an entry.
            if (incomingData[bluetoothAddress].Count > 0)
            {
                if (progressList.ContainsKey(bluetoothAddress))
                {
                    progressList[bluetoothAddress]++;
                }
                else
                {
                    progressList.Add(bluetoothAddress, 1);
                }


                if (mapTimer.ContainsKey(bluetoothAddress))
                {
                    mapTimer[bluetoothAddress]++;
                }
                return true;
            }
            else
            {
                return false;
            }
        }

        public XsDataPacket GetNextPacket(string bluetoothAddress)
        {

            // The indexer throws KeyNotFoundException for an address that was never registered
            // through PacketAvailable or addDeviceToProgressBuffer.
            if (incomingData[bluetoothAddress].Count > 0)
            {
                return incomingData[bluetoothAddress].Dequeue();
            }
            else
            {
                return null;
            }
        }

        public void addDeviceToProgressBuffer(string bluetoothAddress)
        {
            if (!incomingData.ContainsKey(bluetoothAddress))
            {
                incomingData.Add(bluetoothAddress, new Queue<XsDataPacket>());
            }
        }
        public int progress(string bluetoothAddress)
        {
            // Returns 0 when either counter is missing or the timer count is 0, so the division
            // never runs on zero.
            if (!progressList.ContainsKey(bluetoothAddress) || !mapTimer.ContainsKey(bluetoothAddress))
            {
                return 0;
            }

            if (mapTimer[bluetoothAddress] > 0)
            {
                // Truncates toward zero: a progress count of 2 with a timer count of 3 gives 66,
                // and 3 with 4 gives 75.
                return (int)(progressList[bluetoothAddress] / (mapTimer[bluetoothAddress] * 1.0d) * 100);
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Callback for scanning for available sensors in real-time
        /// </summary>
        /// <param name="portInfo"></param>
        protected override void onAdvertisementFound(XsPortInfo portInfo)
        {
            // Advertisements arriving after the scan has ended are ignored.
            if (!scan) return;

            // Counts the expected sensors seen in this or earlier advertisements, so the scan
            // stops once every expected sensor has been seen.
            nodeCnt = 0;

            foreach (WlSensor sensor in theSensors)
            {
                // Stops counting once the count reaches the number of expected sensors.
                if (nodeCnt >= theSensors.Count)
                    break;
                // For example, with expected sensors A and B, an advertisement from A counts 1. A
                // later advertisement from B counts A, because A is already in the array, plus B,
                // giving 2 and triggering the stop.
                if (String.Compare(portInfo.getBluetoothAddress().toStdString(), sensor.SensorID, true) == 0 ||
                    portInfoArray.get().Any(info => String.Compare(info.getBluetoothAddress().toStdString(), sensor.SensorID, true) == 0))
                    nodeCnt++;
            }

            bool already = false;
            foreach (XsPortInfo info in portInfoArray.get())
            {
                // This duplicate check compares addresses exactly, including case, while the
                // matching above ignores case.
                if (info.getBluetoothAddress().toStdString() == portInfo.getBluetoothAddress().toStdString())
                    already = true;
            }
            if (!already)
                portInfoArray.push_back(portInfo);

            if (nodeCnt >= theSensors.Count)
            {
                // Detection is turned off from a new thread rather than inside this callback.
                stopScanThread = new Thread(new ThreadStart(stopScanning));
                stopScanThread.Start();
            }

            return;
        }

        private void stopScanning()
        {
            stopScan();
            // Clearing scan makes onAdvertisementFound ignore any further advertisements.
            scan = false;
        }
        /// <summary>
        /// Callback for receiving info about the battery state of the sensor in real-time
        /// </summary>
        /// <param name="device"></param>
        /// <param name="batteryLevel"></param>
        /// <param name="chargingStatus"></param>
        protected override void onBatteryUpdated(XsDotDevice device, int batteryLevel, int chargingStatus)
        {
            // Bluetooth sensors are matched by exact, case-sensitive ID here, unlike
            // onLiveDataAvailable, and USB sensors by port number.
            foreach (WlSensor sensor in theSensors)
            {
                if (!sensor.HasUsb) //Bluetooth
                {
                    if (device.getDeviceId().toStdString() == sensor.SensorID)
                        sensor.BatteryLevel = batteryLevel;
                }
                else //USB
                {
                    if ((long)device.getPortNumber() == sensor.LocationID)
                        sensor.BatteryLevel = batteryLevel;
                }
            }
        }

        /// <summary>
        /// Errors from the sensors are received here.
        /// </summary>
        /// <param name="result"></param>
        /// <param name="error"></param>
        protected override void onError(XsResultValue result, XsString error)
        {
            // Timeouts, generic errors, device not found and invalid output mode or settings set
            // both stopped and error. Could-not-connect and invalid-message codes set only error.
            // Invalid-instance, invalid-period and unlisted codes change nothing, and the error
            // text is not read.
            switch (result)
            {
                case XsResultValue.XRV_TIMEOUT:
                    stopped = true;
                    this.error = true;
                    break;
                case XsResultValue.XRV_TIMEOUTNODATA:
                    stopped = true;
                    this.error = true;
                    break;
                case XsResultValue.XRV_ERROR:
                    stopped = true;
                    this.error = true;
                    break;
                case XsResultValue.XRV_INVALIDINSTANCE:
                    break;
                case XsResultValue.XRV_DI_DEVICENOTFOUND:
                    this.error = true;
                    stopped = true;
                    break;
                case XsResultValue.XRV_DI_COULDNOTCONNECT:
                    this.error = true;
                    break;
                case XsResultValue.XRV_OUTPUTMODEINVALID:
                    this.error = true;
                    stopped = true;
                    break;
                case XsResultValue.XRV_OUTPUTSETTINGSINVALID:
                    this.error = true;
                    stopped = true;
                    break;
                case XsResultValue.XRV_INVALIDPERIOD:
                    break;
                case XsResultValue.XRV_INVALIDMESSAGE:
                    this.error = true;
                    break;
            }
        }

        /// <summary>
        /// Ignores reports without a Bluetooth address. Only success sets UpdateDone, and other
        /// results leave it unchanged.
        /// </summary>
        protected override void onDeviceUpdateDone(XsPortInfo portInfo, XsDotFirmwareUpdateResult result)
        {
            if (portInfo.getBluetoothAddress().empty())
                return;
            switch (result)
            {
                case XsDotFirmwareUpdateResult.FUR_Success:
                    UpdateDone = true;
                    break;
                case XsDotFirmwareUpdateResult.FUR_DeviceIncompatibleError:
                    break;
                case XsDotFirmwareUpdateResult.FUR_FileError:
                    break;
                case XsDotFirmwareUpdateResult.FUR_Timeout:
                    break;
            }
        }

        /// <summary>
        /// Callback for the progress of a sensor
        /// </summary>
        /// <param name="device"></param>
        /// <param name="current"></param>
        /// <param name="total"></param>
        /// <param name="remark"></param>
        protected override void onProgressUpdated(XsDotDevice device, int current, int total, XsString remark)
        {
            // Treating a total of 0 as 1 avoids dividing by zero. For example, current 3 of total
            // 4 gives 75, and a device whose ID matches no sensor is ignored.
            if (total == 0)
                total = 1;
            WlSensor sensor = theSensors.Where<WlSensor>(o =>
                string.Compare(device.getDeviceId().toStdString(), o.SensorID, true) == 0).FirstOrDefault<WlSensor>();
            if (sensor != null)
            {
                sensor.Progress = (uint)((current / (float)total) * 100f);
            }
        }

        /// <summary>
        /// Flags StopRecording on the matching sensor, matched by ID for Bluetooth and by port
        /// number for USB.
        /// </summary>
        protected override void onRecordingStopped(XsDotDevice device)
        {
            foreach (WlXsDotSensor sensor in theSensors)
            {
                if (!sensor.HasUsb)
                {
                    if (device.getDeviceId().toStdString() == (sensor as WlXsDotSensor).SensorID)
                        (sensor as WlXsDotSensor).StopRecording = true;
                }
                else
                {
                    if ((sensor as WlXsDotSensor).LocationID == device.getPortNumber())
                        (sensor as WlXsDotSensor).StopRecording = true;
                }
            }
        }

        /// <summary>
        /// Callback for sensor state changed
        /// </summary>
        /// <param name="device"></param>
        /// <param name="newState"></param>
        /// <param name="oldState"></param>
        protected override void onDeviceStateChanged(XsDotDevice device, XsDeviceState newState, XsDeviceState oldState)
        {
            // Links the device to the detection entry with the same address, then maps the new
            // state onto the matching sensor's RunningStatus. Any exception sets error instead of
            // leaving the callback.
            try
            {
                xsDotDevices.Add(device);

                foreach (XsPortInfo deviceInfo in portInfoArray.get())
                {
                    if (portInfoArray.isEmpty())
                        continue;
                    if (device.getDeviceId().toStdString() == deviceInfo.getBluetoothAddress().toStdString())
                    {
                        deviceInfo.setDevice(device);
                    }
                }

                foreach (WlXsDotSensor sensor in theSensors)
                {
                    WlXsDotSensor _sensor = sensor;
                    if (!_sensor.HasUsb)
                    {
                        if (string.Compare(device.getDeviceId().toStdString(), sensor.SensorID, true) == 0)
                        {
                            // Streaming maps to Running, Stopped to Stopped, Recording to
                            // Recording, and any other state to Error.
                            if (newState == XsDeviceState.XDS_Streaming)
                                _sensor.RunningStatus = WlXsDotSensor.RunningStatuses.Running;
                            else if (newState == XsDeviceState.XDS_Stopped)
                                _sensor.RunningStatus = WlXsDotSensor.RunningStatuses.Stopped;
                            else if (newState == XsDeviceState.XDS_Recording)
                                _sensor.RunningStatus = WlXsDotSensor.RunningStatuses.Recording;
                            else
                                _sensor.RunningStatus = WlXsDotSensor.RunningStatuses.Error;
                        }
                    }
                    else
                    {
                        XsPortInfo dev;
                        // A USB sensor is matched through the first detected port whose address
                        // equals the device ID, then by comparing that port's number with the
                        // sensor's own port info.
                        if (0U < (uint)portInfoArray.get().
                            Where<XsPortInfo>(o => o.getBluetoothAddress().toStdString() == device.getDeviceId().toStdString()).Count())
                        {
                            dev = portInfoArray.get().
                                Where<XsPortInfo>(o => o.getBluetoothAddress().toStdString() == device.getDeviceId().toStdString()).First();
                            if(sensor.DevicePortInfo != null)
                                if ((long)dev.getPortNumber() == sensor.DevicePortInfo.getPortNumber())
                                {
                                    if (newState == XsDeviceState.XDS_Streaming)
                                        _sensor.RunningStatus = WlXsDotSensor.RunningStatuses.Running;
                                    else if (newState == XsDeviceState.XDS_Stopped)
                                        _sensor.RunningStatus = WlXsDotSensor.RunningStatuses.Stopped;
                                    else if (newState == XsDeviceState.XDS_Recording)
                                        _sensor.RunningStatus = WlXsDotSensor.RunningStatuses.Recording;
                                    else
                                        _sensor.RunningStatus = WlXsDotSensor.RunningStatuses.Error;
                                }
                        }
                    }
                }
            }
            catch (Exception)
            {
                this.error = true;
            }
        }

        /// <summary>
        /// Callback for pressing the sensor button
        /// </summary>
        /// <param name="device"></param>
        /// <param name="timestamp"></param>
        protected override void onButtonClicked(XsDotDevice device, uint timestamp)
        {
            // Marks the button press. RunningStatus becomes Running when the device is recording
            // or streaming, or when this class is recording, and Stopped otherwise.
            foreach (WlXsDotSensor sensor in theSensors)
            {
                if (!sensor.HasUsb)
                {
                    if (device.getDeviceId().toStdString() == sensor.SensorID)
                    {
                        sensor.ButtonPressed = true;

                        if ((device.state() == XsDeviceState.XDS_Recording || device.state() == XsDeviceState.XDS_Streaming) ||
                            recording)
                            sensor.RunningStatus = WlXsDotSensor.RunningStatuses.Running;
                        else
                            sensor.RunningStatus = WlXsDotSensor.RunningStatuses.Stopped;
                    }
                }
                else
                {
                    XsPortInfo dev;
                    if (0U < (uint)portInfoArray.get().
                        Where<XsPortInfo>(o => o.getBluetoothAddress().toStdString() == device.getDeviceId().toStdString()).Count())
                    {
                        dev = portInfoArray.get().
                            Where<XsPortInfo>(o => o.getBluetoothAddress().toStdString() == device.getDeviceId().toStdString()).First();
                        if(sensor.DevicePortInfo != null)
                            if ((long)dev.getPortNumber() == sensor.DevicePortInfo.getPortNumber())
                            {
                                sensor.ButtonPressed = true;

                                if ((device.state() == XsDeviceState.XDS_Recording || device.state() == XsDeviceState.XDS_Streaming) || recording)
                                    sensor.RunningStatus = WlXsDotSensor.RunningStatuses.Running;
                                else
                                    sensor.RunningStatus = WlXsDotSensor.RunningStatuses.Stopped;
                            }
                    }
                }
            }
        }
        #endregion
        #region USBData
        /// <summary>
        /// Same percentage as the Bluetooth overload, but the sensor is looked up among UsbSensors
        /// by port number.
        /// </summary>
        protected override void onProgressUpdated(XsDotUsbDevice device, int current, int total, XsString identifier)
        {
            if (total == 0)
                total = 1;
            WlUsbSensor sensor = theSensors.UsbSensors.Where<WlUsbSensor>(o =>
                o.PortNumber == device.getPortNumber()).FirstOrDefault<WlUsbSensor>();
            if (sensor != null)
            {
                sensor.Progress = (uint)((current / (float)total) * 100f);
            }
        }

        /// <summary>
        /// Recorded packets delivered here are discarded.
        /// </summary>
        protected override void onRecordedDataAvailable(XsDotUsbDevice device, XsDataPacket packet)
        {
        }

        protected override void onRecordedDataDone(XsDotUsbDevice device)
        {
        }

        protected override void onRecordedDataAvailable(XsDotDevice device, XsDataPacket packet)
        {
        }

        /// <summary>
        /// Only this Bluetooth overload sets exportDone; the USB overload above leaves it
        /// unchanged.
        /// </summary>
        protected override void onRecordedDataDone(XsDotDevice device)
        {
            exportDone = true;
        }
        #endregion

    }
}
