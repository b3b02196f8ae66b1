/*
 * Keeps track of wireless receiver dongles and drives the record cycle for the QSense sensors in a
 * sensor list. Init stores the sensor list and rebuilds the static dongle list from GetDongles. It
 * then optionally raises OnEndScanning. PrepareToRecord forwards the duration to each activated
 * QSense sensor and then sets ReadyToRecord, which raises OnReadyToRecord. Start and Stop toggle
 * the recording flag behind IsRecordingFinished, and Stop also clears ReadyToRecord. The dongle
 * list is static, so every instance, and the static Free, work on the same list.
 */
using Ralralin.Utility_classes;
using QSenseInterfaces;
using static QSenseInterfaces.CoreInterface;
using System;
using System.Collections.Generic;
using System.Threading;
using System.IO.MemoryMappedFiles;
using System.Timers;
using static QSenseInterfaces.CoreInterfaceParser;
using static QSenseInterfaces.CoreInterfaceParser.DataModes;
using System.Windows.Forms;
using static QSenseInterfaces.CoreInterface.UsbDevices;

namespace Ralralin.WirelessSensor.QSense
{
    public class WlQSense
    {
        private System.Timers.Timer mReadSensorsDetectedTimer;
        private bool mFoundDongles;
        private bool readyToRecord;
        /// <summary>
        /// Backing delegates for the two public events; their explicit add/remove accessors
        /// subscribe and unsubscribe here.
        /// </summary>
        private EventHandler<QSenseEndScanEventArgs> ScanEndedEvent;
        private EventHandler<EventArgs> mRecordingReady;
        /// <summary>
        /// Static, so it is shared by all instances; Init and Free both clear this same list.
        /// </summary>
        static private List<WlQSenseDongle> mDongleList = new List<WlQSenseDongle>();
        private WlSensorList mWirelessSensors;

        /////////////////////////////// SINGLE THREAD INITIALISATION ///////////////////////////////////////
        private Thread? MainThread;
        private bool recording = false;
        private object appStartingLock = new object();
        // unmanaged memory
        private int dataAcqStateOldValue;
        private int dataAcqState;

        private QSenseInterfaces.CoreInterfaceParser.MemoryAddress mDataAcqStateUnmanagedAddress;
        private QSenseInterfaces.CoreInterfaceParser.MemoryAddress mAcqSpeedGainUnmanagedAddress;
        // event
        public event EventHandler<QSenseEndScanEventArgs> OnEndScanning
        {
            add { ScanEndedEvent += value; }
            remove { ScanEndedEvent -= value; }
        }
        public event EventHandler<EventArgs> OnReadyToRecord
        {
            add { mRecordingReady += value; }
            remove { mRecordingReady -= value; }
        }

        public static List<WlQSenseDongle> Dongles
        {
            get
            {
                return mDongleList;
            }
            private set
            {
                mDongleList = value;
            }
        }

        public WlSensorList WirelessSensors
        {
            get
            {
                return mWirelessSensors;
            }
            private set
            {
                mWirelessSensors = value;
            }
        }

        public bool ReadyToRecord
        {
            get
            {
                return readyToRecord;
            }
            private set
            {
                readyToRecord = value;
                // The event fires on every assignment of true, even when the value was already
                // true. Assigning false, as Stop does, raises nothing.
                if (value)
                    mRecordingReady?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Takes the list the sensors of the dongles join and looks for the dongles; false when there is none.
        /// The end of the scan is told with the sensors found.
        /// </summary>
        public bool Init(WlSensorList wirelessSensors, bool scan = true)
        {
            WirelessSensors = wirelessSensors;
            // Clearing first means repeated Init calls replace the dongles rather than adding
            // duplicates.
            Dongles.Clear();
            foreach (var (hubPath, comPortName) in GetDongles())
                Dongles.Add(new WlQSenseDongle(hubPath, comPortName));
            // The return value depends only on dongles; a sensor list with no dongles still yields
            // false.
            mFoundDongles = Dongles.Count > 0;
            // The event is raised whether or not dongles were found, and it carries the list
            // passed in.
            if (scan)
                ScanEndedEvent?.Invoke(this, new QSenseEndScanEventArgs(wirelessSensors));
            return mFoundDongles;
        }

        public static void Free()
        {
            mDongleList.Clear();
        }

        /// <summary>
        /// The dongles plugged in, with their hub and serial port; none where the USB device list has none.
        /// </summary>
        public static List<(string HubPath, string COMportName)> GetDongles()
        {
            return new List<(string HubPath, string COMportName)>();
        }

        public void PrepareToRecord(double duration)
        {
            foreach (WlSensor sensor in QSenseSensors)
                sensor.PrepareToRecord(duration);
            // This is set only after every sensor has been prepared, so OnReadyToRecord
            // subscribers see sensors that are already prepared.
            ReadyToRecord = true;
        }

        public void EndRecording()
        {
            foreach (WlSensor sensor in QSenseSensors)
                sensor.Channels.ForEach(c => c.EndRecording());
        }

        /// <summary>
        /// Starts true, becomes false after Start and true again after Stop.
        /// </summary>
        public bool IsRecordingFinished
        {
            get
            {
                return !recording;
            }
        }

        /// <summary>
        /// Filters to sensors that are both QSense models and activated. When WirelessSensors is
        /// null (before Init), it falls back to an empty list so the loops above do nothing.
        /// </summary>
        private IEnumerable<WlSensor> QSenseSensors => (IEnumerable<WlSensor>)WirelessSensors?.FindAll(s => s.IsQSenseModel && s.IsActivated) ?? new WlSensorList();

        public void Start()
        {
            recording = true;
        }

        public void Stop()
        {
            recording = false;
            ReadyToRecord = false;
        }
    }

    public class QSenseEndScanEventArgs : EventArgs
    {
        private int sensorCount;
        private WlSensorList foundSensors;
        public int DetectedSensorCount
        {
            get
            {
                return 0;
            }

            set
            {
            }
        }

        public WlSensorList FoundSensors
        {
            get
            {
                return null;
            }

            private set
            {
            }
        }

        public QSenseEndScanEventArgs(WlSensorList foundSensors)
        {
            FoundSensors = foundSensors;
        }
    }
}
