/*
 * Wraps one serial connection to a Yost dongle: the private constructor opens the port at the
 * static Baudrate, and SendDongleCommand and SendWirelessCommand build a frame of start byte,
 * payload and checksum and write it after clearing the port's buffers. Incoming bytes are handled
 * only while Listening is true; HandleStreamingData appends them to ReceiveBuffer, cuts complete
 * replies out with YostCmds.CheckRecvBuffer, and either passes streaming packets to
 * PushStreamingData with the wired or wireless header layout or raises CommandReceivedInStream for
 * dongle command replies. Sends are dropped until Present is true and once Dispose sets Closing.
 * The static usedPort list and YostPorts let IsPortUsed and GetPort find ports by name.
 */
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Management;
using Ralralin.WirelessSensor.Yost.API;

namespace Ralralin.WirelessSensor.Yost
{
    /// <summary>
    /// Class for available serial port detecting and Yost sensor COM port communication.
    /// </summary>
    public partial class YostPort : IDisposable
    {
        private SerialPort serialPort;
        /// <summary>
        /// Copy of the last buffer passed to ReadWirelessResponseHeader, kept with debugStartIdx
        /// and debugBufferLength so the input of the latest header parse can be inspected.
        /// </summary>
        private byte[] debugBuffer;
        /// <summary>
        /// Read once in the constructor, so changing it affects only ports created afterwards.
        /// </summary>
        public static int Baudrate = 7372800;
        /// <summary>
        /// A name listed here counts as in use for IsPortUsed even when no YostPort holds it;
        /// Dispose removes the port's own name.
        /// </summary>
        public static List<string> usedPort = new List<string>();
        /// <summary>
        /// Starts null; IsPortUsed and GetPort enumerate it, so it must be assigned before either
        /// is called.
        /// </summary>
        public static List<YostPort> YostPorts = null;
        /// <summary>
        /// Set by SendDongleCommand when the dongle command being sent is one of the two wireless
        /// streaming-data requests, and cleared by any other dongle command.
        /// </summary>
        private bool wirelessStreamingRequested;
        private byte[] wireReceiveBuffer;
        private byte[] wirelessReceiveBuffer;
        private int wireReceiveIdx;
        private int wirelessReceiveIdx;
        private List<YostSensorInfoChecked> sensorInfos;
        private int refCount;
        /// <summary>
        /// Backs Present; while false, both send methods return without writing anything.
        /// </summary>
        private bool present;
        /// <summary>
        /// Backs Closing, which only Dispose sets; it stops sends and makes IsPortUsed ignore this
        /// port.
        /// </summary>
        private bool closing;
        private bool streamingActive;
        private WlSensorList attachedSensors;
        private int debugStartIdx;
        private int debugBufferLength;
        /// <summary>
        /// Number of bytes in ReceiveBuffer waiting to be parsed; each new read is appended at this
        /// index.
        /// </summary>
        public int ReceiveBufferIdx;
        private bool headerOptionsSet;
        private bool wireStreamingRequested;

        /// <summary>
        /// Incremented once per dongle reply handed to PushStreamingData, for either header layout.
        /// </summary>
        public int DataCount { get; private set; }

        /// <summary>
        /// Raised from HandleStreamingData, so handlers run on the thread that delivers
        /// SerialPort.DataReceived, and parsing of the rest of the buffer waits until they return.
        /// </summary>
        public event EventHandler<YostCommandReceivedEventArgs> CommandReceivedInStream;

        public List<YostSensorInfoChecked> SensorInfos { get => sensorInfos; private set => sensorInfos = value; }

        public int RefCount { get => refCount; set => refCount = value; }

        public bool Present { get => present; set => present = value; }

        public bool Closing { get => closing; private set => closing = value; }

        /// <summary>
        /// Gate for incoming data: while false, received bytes are not read and stay in the port's
        /// input buffer, where the next send discards them.
        /// </summary>
        public bool Listening { get; set; }

        public string PortName => serialPort.PortName;

        public SerialPort SerialPort => serialPort;

        public WlSensorList AttachedSensors { get => attachedSensors; private set => attachedSensors = value; }

        public bool StreamingEnabled { get; set; }

        public int Batch { get; set; }

        public int DongleSN { get; set; }

        /// <summary>
        /// Holds partial packets across DataReceived calls. Each read is copied in at
        /// ReceiveBufferIdx and is limited to the space left after the unparsed backlog.
        /// </summary>
        public byte[] ReceiveBuffer { get; set; }

        /// <summary>
        /// Establish connection with a given Yost COM port.
        /// </summary>
        private YostPort(string portName)
        {
            // Eight data bits, no parity, one stop bit and no handshake; the rate is the static
            // Baudrate as it stands when the port is built.
            serialPort = new SerialPort();
            serialPort.Handshake = Handshake.None;
            serialPort.Parity = Parity.None;
            serialPort.StopBits = StopBits.One;
            serialPort.DataBits = 8;
            serialPort.BaudRate = Baudrate;
            serialPort.ReadBufferSize = 1024 * 64;
            serialPort.WriteBufferSize = 1024 * 64;
     
            // Handlers are attached before Open, but received data is still ignored until
            // Listening becomes true.
            serialPort.DataReceived += OnDataReceived;
            serialPort.ErrorReceived += OnErrorReceived;

            this.ReceiveBuffer = new byte[4096]; // if there are 30 wireless sensors, the command reply could be larger than 1024, so use a big enough buffer instead.
            serialPort.PortName = portName;

            // SerialPort.Open throws if the port cannot be opened, so the constructor fails with
            // it and no YostPort is returned.
            serialPort.Open();
            this.Batch = 0;
            this.Listening = false;
        }

        /// <summary>
        /// Check if a give port is already in use.
        /// </summary>
        public static bool IsPortUsed(string portName)
        {
            foreach (string sPortName in usedPort)
            {
                if (sPortName == portName)
                    return true;
            }
            // Ports being disposed are skipped, so a name counts as free as soon as Dispose sets
            // Closing.
            foreach(YostPort yp in YostPorts)
            {
                if (!yp.Closing && yp.PortName == portName)
                    return true;
            }

            return false;
        }
        
        /// <summary>
        /// Unlike IsPortUsed, this also returns a port whose Closing is set; the first match wins,
        /// and null means no port has that name.
        /// </summary>
        public static YostPort GetPort(string portName)
        {
            foreach(YostPort yp in YostPorts)
            {
                if (yp.PortName == portName)
                    return yp;
            }
            return null;
        }

        private void OnErrorReceived(object sender, SerialErrorReceivedEventArgs e)
        {
        }

        // OpenPort's purpose is changed to starting connection with Yost sensor if it is not present before.
        // If it is already present, just update the Listening and streaming state.
        /// <summary>
        /// Start communication with Yost sensor
        /// </summary>
        public void OpenPort()
        {
            // An already open port is kept open and only its Batch, Listening and streaming flags
            // are cleared.
            if (serialPort.IsOpen)
            {
                this.Batch = 0;
                this.Listening = false;
                streamingActive = false;
                return;
            }
            serialPort.PortName = serialPort.PortName;
            serialPort.Open();
            this.Batch = 0;
            this.Listening = false;
            streamingActive = false;
        }

        /// <summary>
        /// End communication between COM port and Yost sensor dongle.
        /// </summary>
        public void ClosePort()
        {
            // Listening is cleared before Close, so incoming data is no longer parsed while the
            // port shuts.
            this.Batch = 0;
            this.Listening = false;
            serialPort.Close();
            streamingActive = false;
        }


        /// <summary>
        /// Close currently open COM port and clear currently allocated memory.
        /// </summary>
        public void Dispose()
        {
            // Closing is set first so that sends return early and IsPortUsed stops counting this
            // port while it is torn down.
            Closing = true;
            if(serialPort.IsOpen)
                ClosePort();
            serialPort.Dispose();
            // Only the name is removed from the static list; this object is not taken out of
            // YostPorts here.
            usedPort.Remove(this.PortName);
        }

        // Stop Listening yost sensor data from streaming;
        public void StopHandlingData()
        {
            // The port stays open; bytes that keep arriving remain unread until the next send
            // discards them.
            Listening = false;
        }

        // Resyncronize with Yost dongle, if out-of-bound params are send to the dongle.
        public void Synchronize()
        {
            // Refreshing sensors will make sure device response to every command sent by this software
            var wireversion = new byte[] { 0 };
            // The reply is matched in HandleStreamingData and counts as succeeded only when its
            // payload is 4 bytes.
            SendDongleCommand(YostDongleCmds.YostDongleGetWirelessVersion, wireversion, 1);
        }
        
        public void Reset(int delay=2000, bool openAgain = false)
        {
            // Reset goes through SendDongleCommand, so nothing is written unless Present is true
            // and Closing is false.
            SendDongleCommand(YostDongleCmds.YostResetDongle);
            Batch = 0;
            Listening = false;
            streamingActive = false;
            // Blocks the calling thread for delay milliseconds, 2000 by default.
            System.Threading.Thread.Sleep(delay);
            // The port is not closed above, so OpenPort here normally finds it open and only
            // clears the same flags again.
            if (openAgain)
                OpenPort();
        }

        public static ResponseHeaderOptions StreamingHeaderOptions { get; private set; } =
            ResponseHeaderOptions.SuccessFailure | ResponseHeaderOptions.Timestamp | ResponseHeaderOptions.CommandEcho |
            ResponseHeaderOptions.LogicalId | ResponseHeaderOptions.DataLength;

        public ResponseHeaderIndexes WireRHI { get; private set; }
        public ResponseHeaderIndexes WirelessRHI { get; private set; }

        public bool WireResponseHeaderEnabled { get; set; }
        /// <summary>
        /// Set wired streaming (response header) data options.
        /// </summary>
        public void SetWireResponseHeader(ResponseHeaderOptions options)
        {
            // Setting the flag makes HandleStreamingData route dongle streaming-data replies to
            // PushStreamingData with this layout; while it is false, WireRHI is not used.
            WireRHI = new ResponseHeaderIndexes(options);
            this.WireResponseHeaderEnabled = true;
        }

        public bool WirelessResponseHeaderEnabled { get; set; }

        /// <summary>
        /// Set wireless streaming (response header) data options.
        /// </summary>
        public void SetWirelessResponseHeader(ResponseHeaderOptions options)
        {
            // This layout is used for dongle replies carrying the YostGetData id once the flag is
            // set.
            WirelessRHI = new ResponseHeaderIndexes(options);
            this.WirelessResponseHeaderEnabled = true;
        }


        /// <summary>
        /// Send a command to Yost dongle.
        /// </summary>
        public void SendDongleCommand(YostDongleCmds cmd, byte[] data = null, int dataLength = -1)
        {
            // A command sent while not Present or while Closing is dropped without any error to
            // the caller.
            if (!this.Present)
                return;
            if(Closing)
                return;
            SerialPort port = serialPort;

            // The frame is the command's payload size plus three bytes for start byte, command
            // byte and checksum; a payload size of 1 gives 4 bytes, laid out as 250, command,
            // data, checksum.
            int writeLen = YostCmds.DongleCmdSize(cmd, dataLength) + 3;
            byte[] txCmd = new byte[writeLen];

            txCmd[0] = 250;
            txCmd[1] = (byte)cmd;
            if (data != null)
            {
                // With the default dataLength of -1 nothing is copied; otherwise data must hold at
                // least dataLength bytes.
                for (int i = 0; i < dataLength; ++i)
                    txCmd[2 + i] = data[i];
            }
            // PackageChecksum receives the whole frame array, whose last slot is still zero at
            // this point.
            txCmd[2+YostCmds.DongleCmdSize(cmd, dataLength)] = YostCmds.PackageChecksum(txCmd);
            
            wirelessStreamingRequested = (cmd== YostDongleCmds.YostDongleGetWirelessStreamingData||cmd==YostDongleCmds.YostDongleGetWirelessStreamingDataSlim);

            port.RtsEnable = false;
            // Both port buffers are cleared before writing, so reply bytes not yet read from the
            // port are lost; bytes already copied into ReceiveBuffer are kept.
            port.DiscardInBuffer();
            port.DiscardOutBuffer();
            port.Write(txCmd, 0, writeLen);
        }

        /// <summary>
        /// Send a command to Yost wireless sensor.
        /// </summary>
        public void SendWirelessCommand(YostSensorCmds cmd, byte id, byte[] data = null, int dataLength = -1)
        {
            if (!this.Present)
                return;
            // Besides the Present and Closing checks, nothing is sent while DongleSN is 0.
            if (Closing || DongleSN == 0)
                return;

            SerialPort port = serialPort;

            // Four bytes surround the payload: start byte 246, address byte, command byte and
            // checksum.
            int writeLen = YostCmds.SensorCmdSize(cmd, dataLength) + 4;
            byte[] txCmd = new byte[writeLen];

            txCmd[0] = 246;
            txCmd[1] = id;
            if (DongleSN != id && cmd != YostSensorCmds.YostGetSensorConfigWireless && cmd != YostSensorCmds.YostGetTimerAbsolute && cmd != YostSensorCmds.YostSetTimerAbsolute)
                txCmd[1] = (byte)((byte)cmd & 0x3F); // wireless command if DongleSN != id
            if (cmd == YostSensorCmds.YostGetMultipurposeTimer)
                txCmd[1] = id;

            // Sensor ID only need 6 bit
            txCmd[1] = (byte)((uint)txCmd[1] & 0x3F);
            // After masking to 6 bits the two top bits are set, so id 5 goes out as 0xC5 and id 70
            // (0x46) as 0xC6; ids above 63 share addresses with lower ones.
            txCmd[1] = (byte)((uint)txCmd[1] | 0xC0);

            txCmd[2] = (byte)cmd;
            if (data != null)
            {
                for (int i = 0; i < dataLength; ++i)
                    txCmd[3 + i] = data[i];
            }
            // As with dongle commands, the checksum slot is still zero when PackageChecksum reads
            // the array.
            txCmd[3+YostCmds.SensorCmdSize(cmd, dataLength)] = YostCmds.PackageChecksum(txCmd);
            
            port.RtsEnable = false;
            port.DiscardInBuffer();
            port.DiscardOutBuffer();
            port.Write(txCmd, 0, writeLen);
        }

        
        /// <summary>
        /// Handle serial port data received event.
        /// </summary>
        private void OnDataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            // SerialPort raises DataReceived on a secondary thread, so all parsing and
            // CommandReceivedInStream handlers run there, not on the thread that sent the command.
            if (!Listening)
                return;

            HandleStreamingData(sender, e);
        }

        /// <summary>
        /// Handle serial port data received in streaming mode event.
        /// </summary>
        private void HandleStreamingData(object sender, SerialDataReceivedEventArgs e)
        {
            if (!Listening)
                return;
            // Clear dongle / wireless sensor new raw data count
            if (this.sensorInfos != null)
            {
                // Each sensor's dataCount is zeroed on every receive event, before any packet in
                // it is parsed.
                foreach (YostSensorInfoChecked ysi in this.sensorInfos)
                {
                    ysi.dataCount = 0;
                }
            }

            // Read streaming data
            SerialPort port = serialPort;
            // Reads at most the free space after the backlog; with 4000 bytes buffered and 300
            // waiting, 96 are read and 204 stay in the port for a later event.
            int bytesRead = Math.Min(port.BytesToRead, this.ReceiveBuffer.Length - ReceiveBufferIdx);
            byte[] buffer = new byte[bytesRead];
            port.Read(buffer, 0, bytesRead);
            Buffer.BlockCopy(buffer, 0, this.ReceiveBuffer, ReceiveBufferIdx, bytesRead);
            ReceiveBufferIdx += bytesRead;

            int senderID = 0, dataID = 0, dataSize = 0;
            int recvIdx = 0;
            // Replies are taken one at a time from the front of ReceiveBuffer until it empties or
            // no complete reply is found.
            while(ReceiveBufferIdx>0 && recvIdx < ReceiveBufferIdx)
            {
                // When this returns false the loop ends and the remaining bytes stay buffered for
                // the next receive event.
                if (!YostCmds.CheckRecvBuffer(ReceiveBuffer, ref ReceiveBufferIdx, ref recvIdx, out senderID, out dataID, out dataSize))
                    break;

                // The reply being handled, which the checks below read from its start.
                buffer = new byte[dataSize + 4];
                // A reply is dataSize + 4 bytes ending just before recvIdx, three bytes before the
                // payload and one after it, so the payload starts at index 3 of buffer.
                Buffer.BlockCopy(ReceiveBuffer, recvIdx - dataSize - 4, buffer, 0, dataSize + 4);

                // Move remained data to the left-most of buffer
                for(int i=0;i<ReceiveBufferIdx;++i)
                {
                    // Shifts ReceiveBufferIdx bytes starting at recvIdx down to index 0; with
                    // recvIdx 20 and ReceiveBufferIdx 10, bytes 20 to 29 move to 0 to 9.
                    ReceiveBuffer[i] = ReceiveBuffer[recvIdx++];
                }
                // Parsing restarts at the front of the compacted buffer.
                recvIdx = 0;

                switch (senderID)
                {
                    case (int)YostSenderIDs.YostReplyIDDongle: // 250, from dongle
                        {
                            {
                                int dataStartIdx = 3;
                                // These ids count as streaming data only after the matching
                                // Set...ResponseHeader call; before that they fall to the
                                // command-reply branch.
                                if (this.WireResponseHeaderEnabled && dataID == (int)YostDongleCmds.YostDongleStreamingData)
                                {
                                    DataCount++;
                                    PushStreamingData(buffer, dataSize, WireRHI);
                                }
                                else if (this.WirelessResponseHeaderEnabled && dataID == (int)YostSensorCmds.YostGetData)
                                {
                                    DataCount++;
                                    PushStreamingData(buffer, dataSize, WirelessRHI);
                                }
                                else // Handle command reply
                                {
                                    // Set replies raise the event with Succeeded left true, Get
                                    // replies set Succeeded from a size or content check, and ids
                                    // not listed raise nothing.
                                    if ((YostDongleCmds)dataID == YostDongleCmds.YostDongleSetOperationMode)
                                    {
                                        CommandReceivedInStream?.Invoke(this, new YostCommandReceivedEventArgs(this, YostDongleCmds.YostDongleSetOperationMode));
                                    }
                                    else if ((YostDongleCmds)dataID == YostDongleCmds.YostDongleGetOperationMode)
                                    {
                                        YostCommandReceivedEventArgs yostCmd = new YostCommandReceivedEventArgs(this, YostDongleCmds.YostDongleGetOperationMode);
                                        // Succeeds only for a 3-byte payload whose second and
                                        // third bytes are equal.
                                        yostCmd.Succeeded = dataSize == 3 && buffer[dataStartIdx + 1] == buffer[dataStartIdx + 2];
                                        CommandReceivedInStream?.Invoke(this, yostCmd);
                                    }
                                    else if ((YostDongleCmds)dataID == YostDongleCmds.YostDongleSetPanid)
                                    {
                                        CommandReceivedInStream?.Invoke(this, new YostCommandReceivedEventArgs(this, YostDongleCmds.YostDongleSetPanid));
                                    }
                                    else if ((YostDongleCmds)dataID == YostDongleCmds.YostDongleGetPanid)
                                    {
                                        YostCommandReceivedEventArgs yostCmd = new YostCommandReceivedEventArgs(this, YostDongleCmds.YostDongleGetPanid);
                                        yostCmd.Succeeded = dataSize == 4;
                                        CommandReceivedInStream?.Invoke(this, yostCmd);
                                    }
                                    else if ((YostDongleCmds)dataID == YostDongleCmds.YostDongleSetAddress)
                                    {
                                        CommandReceivedInStream?.Invoke(this, new YostCommandReceivedEventArgs(this, YostDongleCmds.YostDongleSetAddress));
                                    }
                                    else if ((YostDongleCmds)dataID == YostDongleCmds.YostDongleGetAddress)
                                    {
                                        YostCommandReceivedEventArgs yostCmd = new YostCommandReceivedEventArgs(this, YostDongleCmds.YostDongleGetAddress);
                                        // Succeeds only for a 12-byte payload whose byte 1 equals
                                        // byte 7 or byte 8, counting from 0.
                                        yostCmd.Succeeded = (dataSize == 12 && (buffer[dataStartIdx + 1] == buffer[dataStartIdx + 7] || buffer[dataStartIdx + 1] == buffer[dataStartIdx + 8]));
                                        CommandReceivedInStream?.Invoke(this, yostCmd);
                                    }
                                    else if ((YostDongleCmds)dataID == YostDongleCmds.YostDongleSetBaudRate)
                                    {
                                        CommandReceivedInStream?.Invoke(this, new YostCommandReceivedEventArgs(this, YostDongleCmds.YostDongleSetBaudRate));
                                    }
                                    else if ((YostDongleCmds)dataID == YostDongleCmds.YostDongleGetBaudRate)
                                    {
                                        YostCommandReceivedEventArgs yostCmd = new YostCommandReceivedEventArgs(this, YostDongleCmds.YostDongleGetBaudRate);
                                        // Succeeds only for a 3-byte payload whose third byte
                                        // equals 4.
                                        yostCmd.Succeeded = (dataSize == 3 && buffer[dataStartIdx + 2] == 4);
                                        CommandReceivedInStream?.Invoke(this, yostCmd);
                                    }
                                    else if ((YostDongleCmds)dataID == YostDongleCmds.YostDongleGetWirelessVersion)
                                    {
                                        YostCommandReceivedEventArgs yostCmd = new YostCommandReceivedEventArgs(this, YostDongleCmds.YostDongleGetWirelessVersion);
                                        yostCmd.Succeeded = (dataSize == 4);
                                        CommandReceivedInStream?.Invoke(this, yostCmd);
                                    }
                                    else if ((YostDongleCmds)dataID == YostDongleCmds.YostDongleTransmitData)
                                    {
                                        CommandReceivedInStream?.Invoke(this, new YostCommandReceivedEventArgs(this, YostDongleCmds.YostDongleTransmitData));
                                    }
                                    else if ((YostDongleCmds)dataID == YostDongleCmds.YostDongleGetDeviceState)
                                    {
                                        YostCommandReceivedEventArgs yostCmd = new YostCommandReceivedEventArgs(this, YostDongleCmds.YostDongleGetDeviceState);
                                        yostCmd.Succeeded = (dataSize == 25);
                                        CommandReceivedInStream?.Invoke(this, yostCmd);
                                    }
                                    else if ((YostDongleCmds)dataID == YostDongleCmds.YostDongleSetActiveSensors)
                                    {
                                        CommandReceivedInStream?.Invoke(this, new YostCommandReceivedEventArgs(this, YostDongleCmds.YostDongleSetActiveSensors));
                                    }
                                    else if ((YostDongleCmds)dataID == YostDongleCmds.YostDongleGetActiveSensors)
                                    {
                                        YostCommandReceivedEventArgs yostCmd = new YostCommandReceivedEventArgs(this, YostDongleCmds.YostDongleGetActiveSensors);
                                        // Payload byte 2 doubled must equal byte 1: bytes 6 and 3
                                        // pass, and any byte 2 above 127 fails because the doubled
                                        // int exceeds 255.
                                        yostCmd.Succeeded = dataSize == 3 && ((buffer[dataStartIdx + 2] * 2) == (buffer[dataStartIdx + 1] + 0));
                                        CommandReceivedInStream?.Invoke(this, yostCmd);
                                    }
                                    else if ((YostDongleCmds)dataID == YostDongleCmds.YostDongleStartWirelessStreaming)
                                    {
                                        CommandReceivedInStream?.Invoke(this, new YostCommandReceivedEventArgs(this, YostDongleCmds.YostDongleStartWirelessStreaming));
                                    }
                                    else if ((YostDongleCmds)dataID == YostDongleCmds.YostResetDongle)
                                    {
                                        CommandReceivedInStream?.Invoke(this, new YostCommandReceivedEventArgs(this, YostDongleCmds.YostResetDongle));
                                    }
                                    else if ((YostDongleCmds)dataID == YostDongleCmds.YostDongleHeartbeat)
                                    {
                                        CommandReceivedInStream?.Invoke(this, new YostCommandReceivedEventArgs(this, YostDongleCmds.YostDongleHeartbeat));
                                    }
                                    else if ((YostDongleCmds)dataID == YostDongleCmds.GetSN || (YostDongleCmds)dataID == YostDongleCmds.GetSNatID)
                                    {
                                        // A serial number: the dongle's, or that of the sensor at the logical id asked for.
                                        YostCommandReceivedEventArgs yostCmd = new YostCommandReceivedEventArgs(this, (YostDongleCmds)dataID);
                                        // Data receives the payload even when it is not 4 bytes
                                        // long, so Succeeded tells whether it has the expected
                                        // size; a 0-byte payload gives an empty array.
                                        yostCmd.Succeeded = dataSize == 4;
                                        yostCmd.Data = new byte[dataSize];
                                        Buffer.BlockCopy(buffer, dataStartIdx, yostCmd.Data, 0, dataSize);
                                        CommandReceivedInStream?.Invoke(this, yostCmd);
                                    }
                                }
                            }
                        }
                        break;
                    // Broadcast replies have already been cut from the buffer and raise nothing.
                    case (int)YostSenderIDs.YostReplyIDBroadcast: //255
                        {
                        }
                        break;
                    // Replies from any other sender id raise no event.
                    default:
                        {
                            switch ((YostSensorCmds)dataID)
                            {
                                case YostSensorCmds.YostGetData:
                                case YostSensorCmds.YostGetAccelerometerAndGyroscopeData:
                                case YostSensorCmds.YostGetMagnetometerData:
                                case YostSensorCmds.YostGetQuaternionData: // Wired data
                                        // Clearing the whole backlog also ends the while loop,
                                        // whose condition needs ReceiveBufferIdx above 0, and any
                                        // bytes after this reply are dropped.
                                        ReceiveBufferIdx = 0; // Data > Max will reset responseheader buffer
                                        break;
                            }
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Read wireless data response header encoding data (base on yost dongle command protocol)
        /// </summary>
        private int ReadWirelessResponseHeader(byte[] buf, int startIdx, int bufLen)
        {
            // Every call clones the full buffer into debugBuffer, even when no wireless layout is
            // set.
            debugBuffer = (byte[])buf.Clone();
            debugStartIdx = startIdx;
            debugBufferLength = bufLen;

            // Without a wireless layout the header is taken as empty and startIdx comes back
            // unchanged.
            if (WirelessRHI == null)
                return startIdx;

            // Walks header slots from HeaderList.First to Last inclusive, adding each slot's byte
            // length; slots of 1, 4 and 1 bytes starting at index 3 return 9.
            for (int i = (int)WirelessRHI.HeaderList.First; i <= (int)WirelessRHI.HeaderList.Last; ++i)
            {
                // The bound is checked before each slot is added, so a last slot that runs past
                // bufLen still returns an index beyond it without throwing.
                if (startIdx >= bufLen)
                    throw new Exception("Unexpected wireless streaming data");

                startIdx += WirelessRHI.SlotLength(i);
            }

            return startIdx;
        }

        /// <summary>
        /// Read wired data response header encoding data (base on yost dongle command protocol)
        /// </summary>
        private string FormatWiredResponseHeader(byte[] buf, int startIdx, byte senderID, WlYostSensor sensor)
        {
            // Three unsigned 32-bit values follow the sender id, decoded in the machine's byte
            // order; fewer than 12 bytes after startIdx makes BitConverter throw.
            string text = senderID +
                " " + BitConverter.ToUInt32(buf, startIdx + 0) +
                " " + BitConverter.ToUInt32(buf, startIdx + 4) +
                " " + BitConverter.ToUInt32(buf, startIdx + 8) + ", ";

            startIdx += 12;

            // The four floats are appended only if 16 bytes remain, measured against the whole
            // array; otherwise the text ends in a comma and space.
            if (startIdx + 16 <= buf.Length)
            {
                text += BitConverter.ToSingle(buf, startIdx) +
                    ", " + BitConverter.ToSingle(buf, startIdx + 4) +
                    ", " + BitConverter.ToSingle(buf, startIdx + 8) +
                    ", " + BitConverter.ToSingle(buf, startIdx + 12);
            }

            return text;
        }
    }
}
