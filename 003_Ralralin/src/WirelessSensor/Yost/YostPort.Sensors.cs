using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO.Ports;
using System.Linq;
using System.Threading;
using Ralralin.WirelessSensor.Yost.API;

namespace Ralralin.WirelessSensor.Yost
{
    public partial class YostPort
    {
        private Thread pollThread;

        /// <summary>
        /// Opens a dongle's port and registers it. A thread polls the port and hands what arrives to the same
        /// handler as DataReceived, since not every runtime raises that event.
        /// </summary>
        public static YostPort Open(string portName)
        {
            if (YostPorts == null)
                YostPorts = new List<YostPort>();
            var port = new YostPort(portName) { Present = true };
            YostPorts.Add(port);
            port.pollThread = new Thread(port.Poll) { IsBackground = true, Name = "Yost " + portName };
            port.pollThread.Start();
            return port;
        }

        private void Poll()
        {
            while (!Closing)
            {
                try
                {
                    if (Listening && serialPort.IsOpen && serialPort.BytesToRead > 0)
                    {
                        lock (ReceiveBuffer)
                            OnDataReceived(serialPort, null);
                        continue;
                    }
                }
                catch (System.InvalidOperationException)
                {
                    // The port closed while it was read.
                }
                Thread.Sleep(2);
            }
        }

        /// <summary>Digits of the port name.</summary>
        public string NumID => new string(PortName.Where(char.IsDigit).ToArray());

        public string ComPortNamePnP => PortName;

        /// <summary>Times the recordings.</summary>
        public readonly Stopwatch recordingSw = new Stopwatch();

        /// <summary>Bits of the data the sensors are asked to stream.</summary>
        [Flags]
        public enum OutputDataAvailableControlFlags : uint { ORIENTATION = 1, CALIBRATED = 2 }

        private int accelRange, gyroRange, compassRange, embeddedOrientationAlgorithmNum, axisDirections, oversampleRate, calibrationMode;
        private uint outputMode;

        /// <summary>
        /// Settings of the sensors of the dongle: each one set is sent to all of them, and read back as last set.
        /// </summary>
        public int AccelRange { get => accelRange; set => SendToSensors(YostSensorCmds.SetAcceleroRange, accelRange = value); }
        public int GyroRange { get => gyroRange; set => SendToSensors(YostSensorCmds.SetGyroRange, gyroRange = value); }
        public int CompassRange { get => compassRange; set => SendToSensors(YostSensorCmds.SetCompassRange, compassRange = value); }
        public int EmbeddedOrientationAlgorithmNum { get => embeddedOrientationAlgorithmNum; set => SendToSensors(YostSensorCmds.SetFilterMode, embeddedOrientationAlgorithmNum = value); }
        public int AxisDirections { get => axisDirections; set => SendToSensors(YostSensorCmds.SetAxisDirection, axisDirections = value); }
        public int OversampleRate { get => oversampleRate; set => SendToSensors(YostSensorCmds.SetOversampleRate, oversampleRate = value); }
        public bool CompassEnabled { get => compassEnabled; set => SendToSensors(YostSensorCmds.SetCompassEnabled, (compassEnabled = value) ? 1 : 0); }
        private bool compassEnabled = true;
        public int CalibrationMode { get => calibrationMode; set => SendToSensors(YostSensorCmds.SetCalibMode, calibrationMode = value); }

        /// <summary>
        /// YostOutputModes bits; sets the streaming slots: the tared orientation as a quaternion and as Euler angles
        /// (ORIENT), then all the normalized vectors (CAL). Unused slots are 0xFF.
        /// </summary>
        public uint OutputMode
        {
            get => outputMode;
            set
            {
                outputMode = value;
                var slots = new List<byte>();
                if ((value & (uint)YostOutputModes.ORIENT) != 0)
                    slots.AddRange(new[] { (byte)YostDataCmds.GetTaredOrientAsQuat, (byte)YostDataCmds.GetTaredOrientAsEuler });
                if ((value & (uint)YostOutputModes.CAL) != 0)
                    slots.Add((byte)YostDataCmds.GetAllNormComponents);
                while (slots.Count < 8)
                    slots.Add(0xFF);
                SendToSensors(YostSensorCmds.SetStreamingSlots, slots.ToArray());
            }
        }

        /// <summary>Data the port hands on; the rest of the stream is counted only.</summary>
        public uint OutputDataAvailableControl { get; set; }

        /// <summary>Whether what arrived before a recording is dropped when it starts.</summary>
        public bool FlushingControl { get; set; } = true;

        public void FlushInput()
        {
            lock (ReceiveBuffer)
            {
                serialPort.DiscardInBuffer();
                ReceiveBufferIdx = 0;
            }
        }

        /// <summary>Streams with the streaming response header, on the wire and from the sensors.</summary>
        public void ConfigureDataOutputsTimestamps()
        {
            SetWireResponseHeader(StreamingHeaderOptions);
            SendDongleCommand(YostDongleCmds.SetWireResponseHeader, BitConverter.GetBytes((uint)StreamingHeaderOptions), 4);
            SendToSensors(YostSensorCmds.SetWirelessResponseHeader, BitConverter.GetBytes((uint)StreamingHeaderOptions));
        }

        public void AutoCalibrateGyro() => SendToSensors(YostSensorCmds.BeginGyroAutoCalib, new byte[0]);

        public void StartStreaming()
        {
            Listening = true;
            streamingActive = true;
            SendToSensors(YostSensorCmds.StartStreaming, new byte[0]);
        }

        public void Stop()
        {
            SendToSensors(YostSensorCmds.StopStreming, new byte[0]);
            Listening = false;
            streamingActive = false;
        }

        /// <summary>
        /// Sends a command to the sensors of the dongle; the number of sensors it went to, -1 when none.
        /// </summary>
        public int SafeReadCommand(byte cmd, byte[] parameters, int length, out uint readCount, uint timeout, bool wait, DateTime time)
        {
            readCount = 0;
            byte[] data = new byte[length];
            Array.Copy(parameters, data, Math.Min(length, parameters.Length));
            int sent = SendToSensors((YostSensorCmds)cmd, data);
            return sent > 0 ? sent : -1;
        }

        private void SendToSensors(YostSensorCmds cmd, int value) => SendToSensors(cmd, new[] { (byte)value });

        private int SendToSensors(YostSensorCmds cmd, byte[] data)
        {
            if (sensorInfos == null)
                return 0;
            foreach (YostSensorInfoChecked info in sensorInfos)
                SendWirelessCommand(cmd, info.Id, data, data.Length);
            return sensorInfos.Count;
        }

        /// <summary>Logical id whose sensor serial number was asked for last.</summary>
        public byte SerialRequestId { get; private set; }

        /// <summary>Asks the dongle for the serial number of the sensor at a logical id (0: none there).</summary>
        public void RequestSerialAt(byte logicalId)
        {
            SerialRequestId = logicalId;
            SendDongleCommand(YostDongleCmds.GetSNatID, new[] { logicalId }, 1);
        }

        /// <summary>Streams the sensor's samples to it, in place of the one a former scan found at its logical id.</summary>
        public void Attach(WlYostSensor sensor, YostSensorInfoChecked info)
        {
            DongleSN = info.DongleSN;
            if (SensorInfos == null)
                SensorInfos = new List<YostSensorInfoChecked>();
            if (AttachedSensors == null)
                AttachedSensors = new WlSensorList();
            SensorInfos.RemoveAll(i => i.Id == info.Id);
            AttachedSensors.RemoveAll(s => ((WlYostSensor)s).LogicalId == info.Id);
            SensorInfos.Add(info);
            AttachedSensors.Add(sensor);
        }

        /// <summary>
        /// Hands a streamed sample to the sensor its header names. The reply holds the sender, the command echo and
        /// the length, then the response header, the sample and the checksum.
        /// </summary>
        private void PushStreamingData(byte[] reply, int dataSize, ResponseHeaderIndexes rhi)
        {
            int offset = 3 - rhi.HeaderStart;
            uint timestamp = rhi.Timestamp != 0 ? BitConverter.ToUInt32(reply, offset + rhi.Timestamp) : (uint)DataCount;
            int logicalId = rhi.LogicalID != 0 ? BitConverter.ToInt32(reply, offset + rhi.LogicalID) : 0;
            int start = offset + rhi.HeaderLength;
            foreach (YostSensorInfoChecked info in sensorInfos ?? new List<YostSensorInfoChecked>())
                if (info.Id == logicalId)
                    info.dataCount++;
            foreach (WlYostSensor sensor in AttachedSensors?.OfType<WlYostSensor>() ?? Enumerable.Empty<WlYostSensor>())
                if (sensor.LogicalId == logicalId)
                    sensor.PushRealtimeData(reply, start, 3 + dataSize - start, timestamp);
        }

        /// <summary>Closes the port and forgets it.</summary>
        public void Close()
        {
            Dispose();
            YostPorts?.Remove(this);
        }
    }
}
