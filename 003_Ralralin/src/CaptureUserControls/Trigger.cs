/*
 * A single shared Trigger finds an FTDI USB-serial adapter through WMI and reads its COM port name
 * and serial number from the PnP device ID. It then opens that port at 9600 baud, 8 data bits, no
 * parity and one stop bit. Input arrives on the DSR line and is passed to subscribers through
 * TriggerInEvent. Output is a DTR pulse set through TriggerOut. Both paths read mTriggerPort and
 * the HWTriggerSync user setting, so the port must be open before either is used.
 */
namespace Ralralin.CaptureUserControls
{
    using System;
    using System.IO.Ports;
    using System.Linq;
    using System.Management;
    using System.Threading;
    using static Ralralin.Utility_classes.OSUtilities;

    /// <summary>
    /// Handles the hardware trigger box.
    /// </summary>
    public sealed class Trigger : IDisposable
    {
        private SerialPort mTriggerPort;

        #region Singleton Implementation

        private static Trigger instance = null;

        public static Trigger Instance
        {
            // The instance is created on the first read, and later reads return the same object.
            get => instance ?? (instance = new Trigger());
        }

        private Trigger()
        { instance = this;
        }

        #endregion

        /// <summary>
        /// A null port is skipped; otherwise the port is closed and then disposed.
        /// </summary>
        public void Dispose(

        )
        { if (mTriggerPort != null)
                mTriggerPort.Close();
            mTriggerPort?.Dispose();
        }

        /// <summary>
        /// This text is searched for in each serial port's PnP device ID; it holds the vendor and
        /// product IDs from the FTDI bus device path.
        /// </summary>
        private static string DeviceId = @"FTDIBUS\VID_0403+PID_6001";

        /// <summary>
        /// Only the first matching port is used. Its WMI DeviceID becomes the port name, and the
        /// third backslash-separated part of its PnP ID becomes the serial number. Both are null
        /// when nothing matches.
        /// </summary>
        private (string portName, string sn) GetComportFromFTDIInfo()
        {
            (string portName, string sn) result = (null, null);

            ManagementObjectSearcher procObjs = new ManagementObjectSearcher("Select * From WIN32_SerialPort");
            var ftdiPortNameAndIds = procObjs.Get().Cast<ManagementObject>().Select(mo =>
            {
                PropertyData propData = mo.Properties["PnPDeviceId"];
                // PnPDeviceId is null-checked here, but DeviceID is read directly.
                return new { PnPDeviceId = propData?.Value?.ToString(), Caption = mo.Properties["DeviceID"].Value.ToString() };
            }).Where(pnid => pnid.PnPDeviceId?.Contains(DeviceId) == true).ToList();
            
            if (ftdiPortNameAndIds.Count > 0)
            {
                var ftdiPortNameAndId = ftdiPortNameAndIds.FirstOrDefault();

                // Index 2 is the third part, so a PnP ID with fewer than two backslashes throws
                // IndexOutOfRangeException.
                String[] buffArray = ftdiPortNameAndId.PnPDeviceId.Split('\\');
                result = (ftdiPortNameAndId.Caption, buffArray[2]);
            }

            return result;
        }

        public string PortName
        {
            get; private set;
        }

        public string SN
        {
            get; private set;
        }

        public SerialPort TriggerPort
        { 
            get => mTriggerPort;
        }

        public TriggerInStates TriggerInState
        { 
            get; private set;
        }

        /// <summary>
        /// When no adapter is found, PortName and SN both become null.
        /// </summary>
        private void TriggerInfoUpdate(string name)
        {
            var comPortInfo = GetComportFromFTDIInfo();
            PortName = comPortInfo.portName;
            SN = comPortInfo.sn;
        }

        /// <summary>
        /// The port is opened before the PinChanged handler is attached and before DTR and RTS are
        /// set. Both lines then follow the HWTriggerSync setting. A null PortName makes the
        /// SerialPort setter throw.
        /// </summary>
        private SerialPort GetTriggerPort(string name)
        {
            TriggerInfoUpdate(name);
            SerialPort port = new SerialPort();
            port.PortName = PortName;
            port.Parity = Parity.None;
            port.BaudRate = 9600;
            port.DataBits = 8;
            port.StopBits = StopBits.One;
            port.Open();
            port.PinChanged += Port_PinChanged;
            port.DtrEnable = DraleTix.UserSettings.HWTriggerSync;
            port.RtsEnable = DraleTix.UserSettings.HWTriggerSync;
            return port;
        }

        public event EventHandler<TriggerInEventArgs> TriggerInEvent;

        /// <summary>
        /// SerialPort raises PinChanged on a secondary thread, so subscribers run off the UI
        /// thread. Because the handler returns early when DSR is low, the event fires only while
        /// DSR is held, and the state it passes is always On.
        /// </summary>
        private void Port_PinChanged(object sender, SerialPinChangedEventArgs e)
        { System.Diagnostics.Debug.WriteLine("Trigger.IsDsrStart    " + mTriggerPort.DsrHolding);
            
            /***** HardwareTrigger checkbox needs to be enabled in the UserSettings for this to work *****/
            if (DraleTix.UserSettings.HWTriggerSync == false || mTriggerPort.DsrHolding == false)
                return;

            /***** Receive DSR signal *****/
            TriggerInState = mTriggerPort.DsrHolding ? TriggerInStates.On : TriggerInStates.Off;
            TriggerInEvent?.Invoke(null, new TriggerInEventArgs(TriggerInState));
        }

        /// <summary>
        /// This property is write-only. With HWTriggerSync on, true raises DTR, blocks the caller
        /// for 1000 ms and then lowers it, while false lowers DTR. With the setting off, true still
        /// blocks for a second.
        /// </summary>
        public bool TriggerOut
        { 
            set
            {
                if (value)
                {
                    if (DraleTix.UserSettings.HWTriggerSync)
                        mTriggerPort.DtrEnable = true;
                    // Wait for STIM300; POC
                    System.Threading.Thread.Sleep(1000);
                    if (DraleTix.UserSettings.HWTriggerSync)
                        mTriggerPort.DtrEnable = false;
                }
                else
                {
                    if (DraleTix.UserSettings.HWTriggerSync)
                        mTriggerPort.DtrEnable = false;
                }
            }
        }
    }
}
