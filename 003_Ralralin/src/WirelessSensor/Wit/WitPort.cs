using System.IO.Ports;

namespace Ralralin.WirelessSensor.Wit
{
    /// <summary>
    /// A WiT serial port wrapper.
    /// </summary>
    public class WitPort
    {
        /// <summary>
        /// The serial port object
        /// </summary>
        public SerialPort serialPort;
        #region Member variables
        /// <summary>
        /// Baudrate used (specific to WiT sensors)
        /// </summary>
        public static int Baudrate = 115200;

        /// <summary>
        /// Backing field for Present.
        /// </summary>
        private bool present;
        /// <summary>
        /// Backing field for Closing, which can only be set inside this class.
        /// </summary>
        private bool closing;
        /// <summary>
        /// Backing field for Listening.
        /// </summary>
        private bool listening;
        #endregion

        #region Properties
        /// <summary>
        /// Sensor currently present.
        /// </summary>
        public bool Present { get => true; set { } }

        /// <summary>
        /// Query for closing, not used anymore.
        /// </summary>
        public bool Closing { get => true; private set { } }

        /// <summary>
        /// Confirm when port is detecting.
        /// </summary>
        public bool Listening { get => true; set { } }

        /// <summary>
        /// Returns port name.
        /// </summary>
        public string PortName { get => null; }
        #endregion

        #region Construction
        /// <summary>
        /// Constructs from serial port.
        /// </summary>
        public WitPort(SerialPort serialPort)
        {
        }

        /// <summary>
        /// Constructs from port name.
        /// </summary>
        public WitPort(string portName, SerialDataReceivedEventHandler serialPort_DataReceived_Handler = null)
        {
        }
        #endregion

        #region Methods
        /// <summary>
        /// Open port from current
        /// </summary>
        public void OpenPort()
        {
        }

        /// <summary>
        /// Close port
        /// </summary>
        public void ClosePort()
        {
        }

        /// <summary>
        /// Destroys current port
        /// </summary>
        public void DisposePort()
        {
        }
        #endregion
    }
}
