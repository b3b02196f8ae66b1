// Stands in for the Movella DOT PC SDK (MovellaDotPcSdk): the connection manager, devices, port information and
// callback base the program calls. No Bluetooth or USB is used: detection finds only the devices a test places
// in XsDotConnectionManager.Available, and no device streams by itself.
using System.Collections.Generic;
using System.Linq;

namespace MovellaDotPcSdk
{
    public enum XsDeviceState { XDS_Initial, XDS_Measurement, XDS_Streaming, XDS_Recording, XDS_Stopped, XDS_Destructing }

    public enum XsResultValue
    {
        XRV_OK, XRV_ERROR, XRV_TIMEOUT, XRV_TIMEOUTNODATA, XRV_INVALIDINSTANCE, XRV_DI_DEVICENOTFOUND,
        XRV_DI_COULDNOTCONNECT, XRV_OUTPUTMODEINVALID, XRV_OUTPUTSETTINGSINVALID, XRV_INVALIDPERIOD, XRV_INVALIDMESSAGE
    }

    public enum XsDotFirmwareUpdateResult { FUR_Success, FUR_DeviceIncompatibleError, FUR_FileError, FUR_Timeout }

    public enum XsDotUsbSyncRole { XUSR_None, XUSR_Master, XUSR_Slave }

    public enum XsPayloadMode { HighFidelitywMag, ExtendedQuaternion, CompleteQuaternion, OrientationEuler, OrientationQuaternion, FreeAcceleration, CustomMode1 }

    public class XsString
    {
        readonly string text;
        public XsString(string text = "") { this.text = text ?? ""; }
        public string toStdString() => text;
        public bool empty() => text.Length == 0;
        public override string ToString() => text;
    }

    /// <summary>A packet of measured data.</summary>
    public class XsDataPacket { }

    public class XsDotDevice
    {
        readonly XsPortInfo port;
        readonly List<XsDotCallback> handlers = new List<XsDotCallback>();
        public XsDotDevice(XsPortInfo port) { this.port = port; }
        public XsString getDeviceId() => port.getBluetoothAddress();
        public int getPortNumber() => port.getPortNumber();
        /// <summary>
        /// Always XDS_Initial, whatever has been done with the device, whereas the SDK reports the
        /// device's current state.
        /// </summary>
        public XsDeviceState state() => XsDeviceState.XDS_Initial;
        public void addCallbackHandler(XsDotCallback handler) => handlers.Add(handler);
    }

    public class XsDotUsbDevice
    {
        readonly XsPortInfo port;
        readonly List<XsDotCallback> handlers = new List<XsDotCallback>();
        public XsDotUsbDevice(XsPortInfo port) { this.port = port; }
        public XsDotUsbSyncRole SyncRole { get; private set; }
        public int getPortNumber() => port.getPortNumber();
        public void addCallbackHandler(XsDotCallback handler) => handlers.Add(handler);
        public void setUsbSyncRole(XsDotUsbSyncRole role) => SyncRole = role;
    }

    public class XsPortInfo
    {
        readonly XsString address;
        readonly int portNumber;
        public XsPortInfo(string bluetoothAddress = "", int portNumber = 0) { address = new XsString(bluetoothAddress); this.portNumber = portNumber; }
        public XsDotDevice Device { get; private set; }
        public bool SyncEnabled { get; private set; }
        public XsString getBluetoothAddress() => address;
        public int getPortNumber() => portNumber;
        public void setDevice(XsDotDevice device) => Device = device;
        public void setSyncEnabled(bool enabled) => SyncEnabled = enabled;
    }

    public class XsPortInfoArray
    {
        readonly List<XsPortInfo> items = new List<XsPortInfo>();
        public XsPortInfo[] get() => items.ToArray();
        public uint getSize() => (uint)items.Count;
        public bool isEmpty() => items.Count == 0;
        public void push_back(XsPortInfo info) => items.Add(info);
    }

    /// <summary>Events of the SDK; the program overrides those it handles.</summary>
    public class XsDotCallback
    {
        protected virtual void onLiveDataAvailable(XsDotDevice device, XsDataPacket packet) { }
        protected virtual void onAdvertisementFound(XsPortInfo portInfo) { }
        protected virtual void onBatteryUpdated(XsDotDevice device, int batteryLevel, int chargingStatus) { }
        protected virtual void onError(XsResultValue result, XsString error) { }
        protected virtual void onDeviceUpdateDone(XsPortInfo portInfo, XsDotFirmwareUpdateResult result) { }
        protected virtual void onProgressUpdated(XsDotDevice device, int current, int total, XsString remark) { }
        protected virtual void onProgressUpdated(XsDotUsbDevice device, int current, int total, XsString identifier) { }
        protected virtual void onRecordingStopped(XsDotDevice device) { }
        protected virtual void onDeviceStateChanged(XsDotDevice device, XsDeviceState newState, XsDeviceState oldState) { }
        protected virtual void onButtonClicked(XsDotDevice device, uint timestamp) { }
        protected virtual void onRecordedDataAvailable(XsDotUsbDevice device, XsDataPacket packet) { }
        protected virtual void onRecordedDataDone(XsDotUsbDevice device) { }
        protected virtual void onRecordedDataAvailable(XsDotDevice device, XsDataPacket packet) { }
        protected virtual void onRecordedDataDone(XsDotDevice device) { }

        internal void AdvertisementFound(XsPortInfo portInfo) => onAdvertisementFound(portInfo);
    }

    public class XsDotConnectionManager
    {
        /// <summary>Devices in reach: none, unless a test places some.</summary>
        public static List<XsPortInfo> Available { get; } = new List<XsPortInfo>();

        readonly List<XsDotCallback> handlers = new List<XsDotCallback>();
        readonly List<XsDotDevice> devices = new List<XsDotDevice>();
        readonly List<XsDotUsbDevice> usbDevices = new List<XsDotUsbDevice>();
        public uint RecordingLength { get; private set; }
        public bool Recording { get; private set; }

        public void addCallbackHandler(XsDotCallback handler) => handlers.Add(handler);
        public void removeCallbackHandler(XsDotCallback handler) => handlers.Remove(handler);

        /// <summary>Reports each device in reach to the handlers.</summary>
        public void enableDeviceDetection()
        {
            // Handlers are called synchronously on the calling thread, before this method returns.
            // The SDK instead reports advertisements from its own scanning as devices are found.
            foreach (var port in Available.Where(p => !p.getBluetoothAddress().empty()))
                foreach (var handler in handlers.ToArray())
                    handler.AdvertisementFound(port);
        }

        public void disableDeviceDetection() { }

        public bool addDevice(XsPortInfo portInfo) => Available.Contains(portInfo);

        public bool openDotConnection(XsPortInfo portInfo)
        {
            if (!Available.Contains(portInfo))
                return false;
            var device = new XsDotDevice(portInfo);
            portInfo.setDevice(device);
            devices.Add(device);
            return true;
        }

        public bool openUsbConnection(XsDotUsbDevice device)
        {
            if (!usbDevices.Contains(device))
                usbDevices.Add(device);
            return true;
        }

        public bool manuallyDetectUsbDevice() => Available.Any(p => p.getBluetoothAddress().empty());

        public XsPortInfo detectUsbDevice() => Available.FirstOrDefault(p => p.getBluetoothAddress().empty());

        public List<XsDotDevice> getDevices() => new List<XsDotDevice>(devices);

        public List<XsDotUsbDevice> getDetectedUsbDevices() =>
            Available.Where(p => p.getBluetoothAddress().empty()).Select(p => new XsDotUsbDevice(p)).ToList();

        public void setRecordingLength(uint length) => RecordingLength = length;
        public bool startFileRecording() => Recording = devices.Count > 0;
        public bool stopRecording() => !(Recording = false);

        public void destruct()
        {
            handlers.Clear();
            devices.Clear();
            usbDevices.Clear();
        }
    }

    /// <summary>Firmware updater of the DOTs: with no device there is nothing to update.</summary>
    public static class BioDot_fw_updater
    {
        public static bool UpdateSensors(XsDotConnectionManager manager, List<XsDotDevice> devices) => devices.Count == 0;
    }
}
