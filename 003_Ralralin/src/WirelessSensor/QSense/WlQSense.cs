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
        private EventHandler<QSenseEndScanEventArgs> ScanEndedEvent;
        private EventHandler<EventArgs> mRecordingReady;
        /// <summary>
        /// Static, so every WlQSense instance shares one dongle list, as do the static Dongles,
        /// Free and GetDongles members.
        /// </summary>
        static private List<WlQSenseDongle> mDongleList = new List<WlQSenseDongle>();
        private WlSensorList mWirelessSensors;

        /////////////////////////////// SINGLE THREAD INITIALISATION ///////////////////////////////////////
        private Thread? MainThread;
        private bool recording = false;
        /// <summary>
        /// Dedicated lock object, kept private so no outside code can take the same lock.
        /// </summary>
        private object appStartingLock = new object();
        // unmanaged memory
        private int dataAcqStateOldValue;
        /// <summary>
        /// Paired with dataAcqStateOldValue so that a change in acquisition state can be detected
        /// by comparing the two.
        /// </summary>
        private int dataAcqState;

        private QSenseInterfaces.CoreInterfaceParser.MemoryAddress mDataAcqStateUnmanagedAddress;
        private QSenseInterfaces.CoreInterfaceParser.MemoryAddress mAcqSpeedGainUnmanagedAddress;
        // event
        public event EventHandler<QSenseEndScanEventArgs> OnEndScanning
        {
            add { }
            remove { }
        }
        public event EventHandler<EventArgs> OnReadyToRecord
        {
            add { }
            remove { }
        }
        /////////////////////////////// end SINGLE THREAD INITIALISATION ///////////////////////////////////////

        public static List<WlQSenseDongle> Dongles
        {
            get
            {
                return null;
            }
            private set
            {
            }
        }

        public WlSensorList WirelessSensors
        {
            get
            {
                return null;
            }
            private set
            {
            }
        }

        public bool ReadyToRecord
        {
            get
            {
                return true;
            }
            private set
            {
            }
        }

        /// <summary>
        /// Scanning for sensors is on by default; pass scan = false to take the given sensor list
        /// without a new scan.
        /// </summary>
        public bool Init(WlSensorList wirelessSensors, bool scan = true)
        {
            return true;
        }

        public static void Free()
        {
        }

        /// <summary>
        /// Each entry pairs a hub path with the COM port name of one receiver.
        /// </summary>
        public static List<(string HubPath, string COMportName)> GetDongles()
        {
            return null;
        }

        /////////////////////////////// ACQUISITION /////////////////////////////////////////////
        public void PrepareToRecord(double duration)
        {
        }

        public void EndRecording()
        {
        }

        public bool IsRecordingFinished
        {
            get
            {
                return true;
            }
        }

        ///////////////////////////////////////// STEP BY STEP ACQUISITION

        public void Start()
        {
        }

        public void Stop()
        {
        }
    }

    /////////////////////////EVENT ARGS CLASS//////////////////////////////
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

        /// <summary>
        /// The found sensor list is assigned through the private setter, so it can only be set at
        /// construction.
        /// </summary>
        public QSenseEndScanEventArgs(WlSensorList foundSensors)
        {
            FoundSensors = foundSensors;
        }
    }
}
