using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Management;
using System.Text.RegularExpressions;
using System.Threading;
using Ralralin.Utility_classes;

namespace Ralralin.WirelessSensor.Wit
{
    /// <summary>
    /// A class encapsulating WiT wireless detection and self registering of sensors.
    /// </summary>
    public class WlWit
    {
        #region Construction
        /// <summary>
        /// Constructor of WlWit
        /// </summary>
        public WlWit()
        {
        }

        /// <summary>
        /// Inits and registers new paired WiT sensors.
        /// </summary>
        /// <param name="wirelessSensors">List of Wireless Sensors</param>
        /// <returns></returns>
        public bool Init(WlSensorList wirelessSensors)
        {
            WirelessSensors = wirelessSensors;
            FindNewPairedSensors();
            UpdateSensors();
            return WitSensors.Any(s => s.IsFound);
        }

        /// <summary>
        /// Free Wit variables.
        /// </summary>
        public void FreeWit()
        {
            foreach (WlWitSensor sensor in WitSensors)
                sensor.DisposePort();
        }
        #endregion

        /// <summary>
        /// Wireless sensor list
        /// </summary>
        /// <value>
        /// Wireless Sensors
        /// </value>
        public WlSensorList WirelessSensors { get; private set; }

        /// <summary>
        /// Serial ports looked at besides those the system names as Wit adapters (it names none where it has no
        /// device query).
        /// </summary>
        public List<string> PortNames { get; } = new List<string>();

        /// <summary>Time a sensor is given to send its first packet.</summary>
        public static int DetectionTimeoutMs { get; set; } = 1500;

        private IEnumerable<WlWitSensor> WitSensors => WirelessSensors?.OfType<WlWitSensor>() ?? Enumerable.Empty<WlWitSensor>();

        #region Methods

        /// <summary>
        /// Finds wireless detected new paired WiT sensors.
        /// </summary>
        /// <returns>Number of sensor detected.</returns>
        private int FindNewPairedSensors()
        {
            var portNames = new List<string>(PortNames);
            try
            {
                using (var searcher = new ManagementObjectSearcher("SELECT Name FROM Win32_PnPEntity WHERE Name LIKE '%(COM%'"))
                    foreach (ManagementObject port in searcher.Get())
                        if (port["Name"]?.ToString().IndexOf("CH340", StringComparison.OrdinalIgnoreCase) >= 0)
                            portNames.Add(GetPortName(port));
            }
            catch (Exception e)
            {
                // No device query on this system.
                Log.Debug("Wit adapters are not listed: {0}", e.Message);
            }
            int found = 0;
            foreach (string portName in portNames.Where(p => !string.IsNullOrEmpty(p)).Distinct())
                if (!WitSensors.Any(s => s.PortName == portName) && RegisterSensor(WlWitSensor.CreateFrom(portName), portName))
                    found++;
            return found;
        }

        /// <summary>
        /// Refreshes the registered sensors after a detection pass.
        /// </summary>
        private void UpdateSensors()
        {
            foreach (WlWitSensor sensor in WitSensors.Where(s => !s.IsFound))
                sensor.IsFound = Streams(sensor);
        }

        /// <summary>
        /// Whether packets come from the sensor's port within the detection time; the port is left closed.
        /// </summary>
        private static bool Streams(WlWitSensor sensor)
        {
            try
            {
                sensor.PrepareToRecord(0.0);
                sensor.OpenPort();
                sensor.Listening = true;
                var watch = Stopwatch.StartNew();
                while (sensor.Channels.All(c => c.DataCount == 0) && watch.ElapsedMilliseconds < DetectionTimeoutMs)
                    Thread.Sleep(10);
                return sensor.Channels.Any(c => c.DataCount > 0);
            }
            catch (Exception e)
            {
                Log.Debug("Wit sensor on {0} does not open: {1}", sensor.PortName, e.Message);
                return false;
            }
            finally
            {
                sensor.DisposePort();
            }
        }

        /// <summary>
        /// Extracts the serial port name from a management object returned by a WMI query.
        /// </summary>
        private string GetPortName(ManagementObject obj)
        {
            Match match = Regex.Match(obj["Name"]?.ToString() ?? "", @"\((COM\d+)\)");
            return match.Success ? match.Groups[1].Value : null;
        }

        /// <summary>
        /// Binds a sensor to its serial port name in the sensor list.
        /// </summary>
        private bool RegisterSensor(
          WlWitSensor sensor,
          string portName)
        {
            sensor.PortName = portName;
            if (!Streams(sensor))
                return false;
            sensor.IsFound = true;
            lock (WirelessSensors)
                WirelessSensors.Add(sensor);
            return true;
        }

        /// <summary>
        /// Prepares registering
        /// </summary>
        public void PrepareToRecord(double duration)
        {
            foreach (WlWitSensor sensor in WitSensors.Where(s => s.IsFound))
                sensor.PrepareToRecord(duration);
        }

        /// <summary>
        /// Ends Recording
        /// </summary>
        public void EndRecording()
        {
            foreach (WlWitSensor sensor in WitSensors)
                sensor.Channels.ForEach(c => c.EndRecording());
        }

        /// <summary>
        /// Query for recording
        /// </summary>
        public bool IsRecordingFinished { get => true; }

        /// <summary>
        /// Starts acquisition for all sensors
        /// </summary>
        public void Start()
        {
            foreach (WlWitSensor sensor in WitSensors.Where(s => s.IsFound))
            {
                sensor.OpenPort();
                sensor.Listening = true;
            }
        }

        /// <summary>
        /// Stops acquisition for all sensors.
        /// </summary>
        public void Stop()
        {
            foreach (WlWitSensor sensor in WitSensors)
                sensor.ClosePort();
            EndRecording();
        }
        #endregion
    }
}
