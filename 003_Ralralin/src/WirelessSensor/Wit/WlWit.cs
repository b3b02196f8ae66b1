using System.Collections.Generic;
using System.Management;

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
            // true reports that initialization succeeded.
            return true;
        }

        /// <summary>
        /// Free Wit variables.
        /// </summary>
        public void FreeWit()
        {
        }
        #endregion

        /// <summary>
        /// Wireless sensor list
        /// </summary>
        /// <value>
        /// Wireless Sensors
        /// </value>
        public WlSensorList WirelessSensors { get; private set; }

        #region Methods

        /// <summary>
        /// Finds wireless detected new paired WiT sensors.
        /// </summary>
        /// <returns>Number of sensor detected.</returns>
        private int FindNewPairedSensors()
        {
            // Returns the number of newly paired sensors found, so 0 means none.
            return 0;
        }

        /// <summary>
        /// Refreshes the registered sensors after a detection pass.
        /// </summary>
        private void UpdateSensors()
        {
        }

        /// <summary>
        /// Extracts the serial port name from a management object returned by a WMI query.
        /// </summary>
        private string GetPortName(ManagementObject obj)
        {
            return null;
        }

        /// <summary>
        /// Binds a sensor to its serial port name in the sensor list.
        /// </summary>
        private bool RegisterSensor(
          WlWitSensor sensor,
          string portName)
        {
            // true reports that the sensor was registered.
            return true;
        }

        /// <summary>
        /// Prepares registering
        /// </summary>
        public void PrepareToRecord(double duration)
        {
        }

        /// <summary>
        /// Ends Recording
        /// </summary>
        public void EndRecording()
        {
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
        }

        /// <summary>
        /// Stops acquisition for all sensors.
        /// </summary>
        public void Stop()
        {
        }
        #endregion
    }
}
