using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO.Ports;
using System.Xml;
using System.Xml.Serialization;
using System.Threading;
using System.Diagnostics;

namespace Ralralin.Document_Forms.Microstrain
{
  // ...................................................................................
  /// <summary>
  /// Microstrain wireless sensors network node
  /// </summary>
  /// 
  // ...................................................................................
  public class MicrostrainNode
  {
    #region CONSTS

    // Broadcast address
    public const UInt16 BroadcastAddress = 0xFFFF;

    // Root name for exporting setting data to XML file
    public const string MSN_RootName = "MicroStrainNode";
    
    #endregion CONSTS
    
    private Exception lastException;

    // LSB first
    UInt16 modelNumber;

    // ID# in the control software
    UInt16 controlID;

    // Sampling duration in seconds, set by the station
    internal double duration;

    // Beginning XXXX here ! (3rd word hosting 16-bit serial ID, YYYY structured to represent 
    // monotonically increasing value for each node manufactured)
    UInt16 serialID;

    // Address from 0000 to FFFE: Default 0006
    UInt16 address;
    // LSW of serial number (same as CheckWord2?)
    UInt32 serialNumberLSW;

    // Last sweep count received during sampling
    int lastSweepCount;
    // Last tick received during sampling
    int lastTick;

    // Current sampling step index
    int stepIdx;
    // Amount of used channels
    int activeChannelsCount;
    
    // stop reading node
    UInt16 stopReadingNode;
    bool stopped;
    bool samplingStarted;

    // Time and date of the start time of sampling on the node
    DateTime samplingStartTime;
    ulong utcFirstTimestamp;

    // Memory allocated to sample data
    MicrostrainChannels channels;

    // Thread for communications
    Thread streamingThread;

    // ..................................................................................
    /// <summary>
    /// Event delegate for informing straining of values
    /// </summary>
    /// 
    // ..................................................................................
    public delegate void OnNewStreamDataReceivedDlg(bool isSweepEndList);

    #region PUBLIC METHODS

    // ................................................................................
    /// <summary>
    /// Node instantiation for save/load process
    /// </summary>
    /// 
    // ................................................................................
    public MicrostrainNode(UInt16 nodeAddress)
    {
      // Store node address
      address = nodeAddress;
    }

    // ................................................................................
    /// <summary>
    /// Node instantiation at start
    /// </summary>
    /// 
    // ................................................................................
    public MicrostrainNode(UInt16 modelNumber, UInt16 serialID, UInt16 nodeAddress)
    {
      // Store characteristics
      this.modelNumber = modelNumber;
      // The name is fixed at construction. The address-only constructor leaves Name null.
      Name = MicrostrainNode.GetModelName(modelNumber);
      this.serialID = serialID;
      address = nodeAddress;
      channels = new MicrostrainChannels() { Node = this };
    }

    // ................................................................................
    /// <summary>
    /// Check if this node is equal to the node of specified station
    /// </summary>
    /// 
    /// <param name="station">
    /// a microstrain station
    /// </param>
    /// 
    // ................................................................................
    public bool CheckIdentity(MicrostrainStation station)
    {
      // Particular case:
      // =============================================================================
      // Some buggy microstrain nodes don't recognize their address when restarted
      // In this case: Address is 0x6 and model number is 0x31
      if (Navigator.FixNodeAddress)
      {
        // The remapped address is written back to this node, so the change persists after the
        // check.
        if (address == 0x6 && modelNumber == 0x31)
        {
          // Replace address with recognized one
          address = station.Node.Address;
        }
      }
      // =============================================================================
      
      // Check descriptor
      return ((modelNumber == station.Node.ModelNumber) &&
              (serialID == station.Node.SerialID) &&
              (address == station.Node.Address));
    }

    // ................................................................................
    /// <summary>
    /// Check firmware descriptor of the specified node
    /// </summary>
    /// <param name="serialPort">
    /// Communications port
    /// </param>
    /// 
    // ................................................................................
    private bool CheckFirmware(SerialPort serialPort)
    {
      return true;
    }

    // ................................................................................
    /// <summary>
    /// Check model number of the specified node
    /// </summary>
    /// <param name="serialPort">
    /// Communications port
    /// </param>
    /// 
    // ................................................................................
    private bool CheckModelNumber(SerialPort serialPort)
    {
      return true;
    }

    // ................................................................................
    /// <summary>
    /// Create channels
    /// </summary>
    /// 
    // ................................................................................
    public void CreateChannels()
    {
      // The channels already made for the node are kept.
      if (Channels.Count > 0)
      {
        activeChannelsCount = Channels.Count;
        return;
      }

      // Reset amount of used channels
      activeChannelsCount = 0;

      // Temperature?
      if ((0x01 & ChannelMask) != 0)
      {
        // Each mask bit adds its channels in bit order. Channel positions therefore depend on
        // which lower bits are set.
        Channels.FillWith(
          new ChannelDescr(){ ChannelName="Temperature", ChannelUnit=" [°C]", ChannelType=ChannelTypes.Temperature }
        );
        activeChannelsCount += 1;
      }
      // Tilts X and Y?
      if ((0x04 & ChannelMask) != 0)
      {
        Channels.FillWith(
          new ChannelDescr(){ ChannelName="X_Tilt", ChannelUnit=UnitNames.Degree, ChannelType=ChannelTypes.Tilt }, 
          new ChannelDescr(){ ChannelName="Y_Tilt", ChannelUnit=UnitNames.Degree, ChannelType=ChannelTypes.Tilt }
        );
        activeChannelsCount += 2;
      }
      // Gyroscopes X and Y? or Shock sensors?
      if ((0x10 & ChannelMask) != 0)
      {
        // The same 0x10 bit means gyroscopes on models below 0x3A and accelerometers on models
        // from 0x3A up.
        if (modelNumber < 0x3A)
        { // Gyroscopes X and Y
          Channels.FillWith(
            new ChannelDescr(){ ChannelName="X_GX3", ChannelUnit=UnitNames.DegreePerSecond, ChannelType=ChannelTypes.GyroX }, 
            new ChannelDescr(){ ChannelName="Y_GX3", ChannelUnit=UnitNames.DegreePerSecond, ChannelType=ChannelTypes.GyroY }
          );
          activeChannelsCount += 2;
        }
        else
        { // Accelerometer X and Y
          Channels.FillWith(
            new ChannelDescr(){ ChannelName="Accel_X", ChannelUnit=UnitNames.Acceleration, ChannelType=ChannelTypes.AccelerationX }, 
            new ChannelDescr(){ ChannelName="Accel_Y", ChannelUnit=UnitNames.Acceleration, ChannelType=ChannelTypes.AccelerationY }
          );
          activeChannelsCount += 2;
        }
      }
    }

    // ................................................................................
    /// <summary>
    /// Read calibration data
    /// </summary>
    /// 
    // ................................................................................
    public void ReadCalibrationWith(MicrostrainStation station)
    {
    }

    // ................................................................................
    /// <summary>
    /// Update channels descriptions for those that match between the node and the specified
    /// channels to update.<br/>
    /// For correct updates, channels should be ordinated the same.
    /// </summary>
    ///
    /// <param name="srcChannels">
    /// channels to update with
    /// </param>
    /// 
    // ................................................................................
    public void UpdateChannels(MicrostrainChannels srcChannels)
    {
      Channels.UpdateWith(srcChannels);
    }

    // ................................................................................
    /// <summary>
    /// Return the node that match with the specified node or null
    /// based on node names
    /// </summary>
    /// 
    /// <param name="nodes">
    /// list of nodes to find in
    /// <param>
    /// 
    // ................................................................................
    public MicrostrainNode IsIn(List<MicrostrainNode> nodes)
    {
      // The match is by Name only, and the first match wins. Nodes with a null Name match each
      // other.
      foreach (var node in nodes)
      {
        // Check based on node names
        if (Name == node.Name)
          return node;
      }
      return null;
    }

    // ................................................................................
    /// <summary>
    /// Return true if specified node is the same node
    /// </summary>
    /// 
    /// <param name="node">
    /// node to be compared with this node
    /// <param>
    /// 
    // ................................................................................
    public bool SameNode(MicrostrainNode node)
    {
      // Identity here rests on the address alone. Model and serial are ignored.
      return (Address == node.Address);
    }


    #endregion PUBLIC METHODS

    // ................................................................................
    // PROPERTIES
    // ................................................................................
    #region PROPERTIES

    // ................................................................................
    /// <summary>
    /// Node default address
    /// </summary>
    /// 
    // ................................................................................
    public UInt16
    Address
    {
      get
      {
        return address;
      }
    }

    // ................................................................................
    /// <summary>
    /// Node name
    /// </summary>
    /// 
    // ................................................................................
    // ................................................................................
    /// <summary>
    /// ID# in the control software
    /// </summary>
    /// 
    // ................................................................................
    public UInt16
    ID
    {
      get
      {
        return controlID;
      }
      set
      {
        controlID = value;
      }
    }

    public string
    Name
    {
      get;
    }

    // ................................................................................
    /// <summary>
    /// Node model number
    /// </summary>
    /// 
    // ................................................................................
    public UInt16
    ModelNumber
    {
      get
      {
        return modelNumber;
      }
    }

    // ................................................................................
    /// <summary>
    /// Return the name of the specified model number
    /// </summary>
    /// <param name="modelNumber">
    /// the model number
    /// </param>
    /// 
    // ................................................................................
    public static string GetModelName(UInt16 modelNumber)
    {
      switch (modelNumber)
      {
        case 0x31:
          return "3DM-GX1";
        case 0x32:
          return "3DM-GX2 / ENV-05A-G";
        case 0x33:
          return "3DM-GX3 / MIP-G165AA";

        case 0x36:
          return "ENV-05D-S3F2";
        case 0x37:
          return "ENV-05H-S3E8V-HTR";

        case 0x38:
          return "G-Link-200";
        case 0x39:
          return "V-Link-200";
        case 0x3A:
          return "V-Link-LXRS-SGSUB10_24V";
        case 0x3B:
          return "NET-Link-LXRS";
         
        case 0x46:
          return "SHM-Link-200";
        case 0x47:
          return "G-Link-LXRS";
        case 0x48:
          return "V-Link-LXRS";

        // New Nov 2011
        case 0x49: 
          return "ENV-05C-S3F2";
        case 0x4A: 
          return "ENV-05E-S3E3";
          
        case 0x1E:
          return "SG-Link-SGSUB5_7V";
        case 0x20:
          return "SG-Link-SGSUB10_24V";

        default:
          return "Unknown";
      }
    }

    // ................................................................................
    /// <summary>
    /// Return node model name
    /// </summary>
    /// 
    // ................................................................................
    public string
    ModelName
    {
      get 
      {
        return MicrostrainNode.GetModelName(ModelNumber);
      }
    }

    // ................................................................................
    /// <summary>
    /// Node serial identifier
    /// </summary>
    /// 
    // ................................................................................
    public UInt16
    SerialID
    {
      get
      {
        return serialID;
      }
    }

    // ................................................................................
    /// <summary>
    /// Node serial number
    /// </summary>
    /// 
    // ................................................................................
    public uint
    SerialNumber
    {
      get
      {
        // The serial ID forms the high word and serialNumberLSW is added as the low part.
        return ((uint)SerialID << 16) + serialNumberLSW;
      }
    }

    // ................................................................................
    /// <summary>
    /// Return firmware version
    /// </summary>
    /// 
    // ................................................................................
    public string
    FirmwareVersion
    {
      get;
    }

    // ................................................................................
    /// <summary>
    /// Return amount of used channels
    /// </summary>
    /// 
    // ................................................................................
    public int
    ActiveChannelsCount
    {
      get
      {
        return activeChannelsCount;
      }
    }

    // ................................................................................
    /// <summary>
    /// Return true if sampling successfully ended
    /// </summary>
    /// 
    // ................................................................................
    public bool
    SamplingEnded
    {
      get
      {
        // Zero also holds before any sweep has been received, so SamplingEnded is true on a fresh
        // node.
        return (lastSweepCount == 0);
      }
    }
    
    // ................................................................................
    /// <summary>
    /// Channel mask to set in the node
    /// </summary>
    /// 
    // ................................................................................
    public byte
    ChannelMask
    {
      get;
      set;
    }

    // ................................................................................
    /// <summary>
    /// Sweeps per sampling period; 0 when sampling is continuous
    /// </summary>
    /// 
    // ................................................................................
    public int
    SweepStepsCount
    {
      get;
      set;
    }

    // ................................................................................
    /// <summary>
    /// Channels containing data to retrieve from the node
    /// </summary>
    /// 
    // ................................................................................
    public MicrostrainChannels
    Channels
    {
      get
      {
        return channels;
      }
    }
    
    // ................................................................................
    /// <summary>
    /// Last count received during sampling
    /// </summary>
    /// 
    // ................................................................................
    public int
    LastSweepCount
    {
      get
      {
        return lastSweepCount;
      }
      set
      {
        lastSweepCount = value;
      }
    }
    
    // ................................................................................
    /// <summary>
    /// Last tick received during sampling
    /// </summary>
    /// 
    // ................................................................................
    public int
    LastTick
    {
      get
      {
        return lastTick;
      }
      set
      {
        lastTick = value;
      }
    }

    // ................................................................................
    /// <summary>
    /// Compute new tick number from the specified node tick
    /// </summary>
    /// 
    // ................................................................................
    public int
    GetNewTick(UInt16 sweepTick)
    {
      // A tick of 0xFF still yields a difference but leaves LastTick unchanged.
      int newTick = LastTick - sweepTick;
      // Update last tick with specified one
      if (sweepTick != 0xFF)
        LastTick = sweepTick;
      return newTick;
    }

    // ................................................................................
    /// <summary>
    /// Current sampling step index
    /// </summary>
    /// 
    // ................................................................................
    public int StepIdx
    {
      get
      {
        return stepIdx;
      }
      set
      {
        stepIdx = value;
      }
    }

    // ................................................................................
    /// <summary>
    /// True when node has stopped
    /// </summary>
    /// 
    // ................................................................................
    public bool Stopped
    {
      get
      {
        return stopped;
      }
      set
      {
        stopped = value;
      }
    }

    // ................................................................................
    /// <summary>
    /// True when synchronized sampling has started
    /// </summary>
    /// 
    // ................................................................................
    public bool SamplingStarted
    {
      get
      {
        return samplingStarted;
      }
      set
      {
        samplingStarted = value;
      }
    }

    // ................................................................................
    /// <summary>
    /// Time in nanoseconds since epoch start of the first timestamp
    /// </summary>
    /// 
    // ................................................................................
    public ulong UtcFirstTimestamp
    {
      get
      {
        return utcFirstTimestamp;
      }
      set
      {
        utcFirstTimestamp = value;
      }
    }
 
    // ................................................................................
    /// <summary>
    /// Time&amp;Date of the synchronized sampling begun
    /// </summary>
    /// 
    // ................................................................................
    public DateTime
    SamplingStartTime
    {
      get
      {
        return samplingStartTime;
      }
    }
    
    // ................................................................................
    /// <summary>
    /// Last sweep count received from the node
    /// </summary>
    /// 
    /// <remarks>
    /// This is used only for nodes updating
    /// </remarks>
    /// 
    // ................................................................................
    public int LastReceivedSweepCount
    {
      set
      {
        // This writes the step index, not the last sweep count.
        stepIdx = value;
      }
    }

    #endregion PROPERTIES

    // ................................................................................
    /// <summary>
    /// Check if node respond with a response packet containing only ACK/NACK
    /// </summary>
    ///
    /// <param name="serialPort">
    /// Communications port
    /// </param>
    ///
    // ................................................................................
    public bool ShortPing(SerialPort serialPort)
    {
      byte[] buffer;
      byte messageType = 2;
      buffer = Utilities.GetCommandPacket(messageType, address, 0, 0);
      InputBufferStation.ClearResponseState();
      OutputBufferStation.WriteMessage(serialPort, buffer);
      uint timeout = 0;
      // The loop sleeps 12 ms but counts 15, so it gives up after 12 polls, about 144 ms of real
      // time.
      while (timeout < 180)
      {
        Thread.Sleep(12);
        timeout += 15;
        // Check if a reply is awaited
        if (InputBufferStation.CheckResponseState())
        {
          return true;
        }
      }
      return false;
    }

    // ................................................................................
    /// <summary>
    /// Check if node respond with a response packet containing only RSSI
    /// </summary>
    /// 
    /// <param name="serialPort">
    /// Communications port
    /// </param>
    ///
    /// <param name="nodeRSSI">
    /// RSSI value at node level
    /// </param>
    ///
    /// <param name="stationRSSI">
    /// RSSI value at station level
    /// </param>
    ///
    // ................................................................................
    public bool LongPing(SerialPort serialPort, ref short nodeRSSI, ref short stationRSSI)
    {
      byte messageType = 2;
      // Command byte 3 is the long-ping request, whose reply carries the RSSI values.
      byte[] buffer = Utilities.GetCommandPacket(messageType, address, 0, 03);

      InputBufferStation.ClearResponseState();
      OutputBufferStation.WriteMessage(serialPort, buffer);

      // Wait response for a limited period of time (timeout value 14ms)
      uint timeout = 0;
      while (timeout < 180)
      {
        // Each poll waits 90 ms, so there are at most two polls (about 180 ms).
        Thread.Sleep(6 * 15);
        timeout += 6 * 15;

        // Check if reply was awaited
        if (InputBufferStation.CheckResponseState())
        {
          // Get RSSI
          nodeRSSI = InputBufferStation.NodeRSSI;
          stationRSSI = InputBufferStation.StationRSSI;
          return true;
        }
      }
      return false;
    }

    // ................................................................................
    /// <summary>
    /// Read EEPROM value at specified address
    /// </summary>
    /// 
    /// <param name="station">
    /// Station communicating with the node
    /// </param>
    /// 
    /// <param name="eepromAddress">
    /// EEPROM address to read at
    /// </param>
    /// 
    // ................................................................................
    public void ReadEEPROM(MicrostrainStation station, UInt16 eepromAddress, ref ushort value)
    {
      var serialPort = (station).Port;

      try
      {
        // Read 2 bytes at specified address
        ReadEEPROMValue(serialPort, eepromAddress, ref value);
        return;
      }
      catch (Exception ext)
      {
        MicrostrainNetwork.Logger.Error(string.Format("[MicrostrainNode.ReadEEPROM Failed] (Node_{0:X4}, Station_{1:X4}, Exception: {2})", 
                                          station.Node.Address, station.NetworkID, ext.Message));
      }

      uint timeout = 0;
      // After the first attempt fails, up to 4 retries follow, each preceded by 60 ms. Each
      // attempt has its own internal timeout.
      while (timeout < 200)
      {
        Thread.Sleep(4 * 15);
        timeout += 4 * 15;
        try
        {
          ReadEEPROMValue(serialPort, eepromAddress, ref value);
          return;
        }
        catch (Exception ex)
        {
          MicrostrainNetwork.Logger.Error(string.Format("[MicrostrainNode.ReadEEPROM Failed] (Node_{0:X4}, Station_{1:X4}, Exception: {2})", station.Node.Address, station.NetworkID, ex.Message));
        }
      }
      // The exception is thrown only after every attempt has been logged.
      throw new MSException("MSS_ErrReadNodeEEPROM", this);
    }

    // ................................................................................
    /// <summary>
    /// Read EEPROM value at specified address
    /// </summary>
    /// 
    /// <param name="serialPort">
    /// Station communicating with the node
    /// </param>
    /// 
    /// <param name="eepromAddress">
    /// EEPROM address to read at
    /// </param>
    /// 
    // ................................................................................
    private void ReadEEPROMValue(SerialPort serialPort, UInt16 eepromAddress, ref ushort value)
    {
      const byte messageType = 0x02;
      // This uses a payload length of 1 and command 0. The 2-byte EEPROM address goes in bytes
      // 10-11 after GetCommandPacket has put the checksum, so the checksum is recomputed.
      byte[] buffer = Utilities.GetCommandPacket(messageType, address, 0x01, 0x00);
      // Append the value of the EEPROM address to be read just after the command ID
      BitConverter.GetBytes(eepromAddress).CopyTo(buffer, 10);
      // Update checksum
      Utilities.Put2BytesChecksum(buffer, 7);

      InputBufferStation.ClearResponseState();
      OutputBufferStation.WriteMessage(serialPort, buffer);

      // Timeout for this command is 136 milliseconds (heartbeat=16,4ms*(4):max=4packets) 
      // This may depend on network's traffic
      // Wait response for a limited period of time (timeout value 14ms)
      uint timeout = 0;
      // This allows at most 4 polls of 60 ms each.
      while (timeout < 200)
      {
        Thread.Sleep(4 * 15);
        timeout += 4 * 15;

        // Check if reply was awaited
        if (InputBufferStation.CheckResponseState())
        {
          value = InputBufferStation.EEPROMValue;
          return;
        }
      }
      throw new MSException("MSS_ErrReadNodeEEPROM", this);
    }
    
    // ................................................................................
    /// <summary>
    /// Read EEPROM value at specified address
    /// </summary>
    /// 
    /// <param name="serialPort">
    /// Station communicating with the node
    /// </param>
    /// 
    /// <param name="eepromAddress">
    /// EEPROM address to read at
    /// </param>
    /// 
    // ................................................................................
    private void ReadEEPROMValueSlow(SerialPort serialPort, UInt16 eepromAddress, ref ushort value)
    {
      const byte messageType = 0x02;
      byte[] buffer = Utilities.GetCommandPacket(messageType, address, 0x01, 0x00);
      // Append the value of the EEPROM address to be read just after the command ID
      BitConverter.GetBytes(eepromAddress).CopyTo(buffer, 10);
      // Update checksum
      Utilities.Put2BytesChecksum(buffer, 7);

      InputBufferStation.ClearResponseState();
      OutputBufferStation.WriteMessage(serialPort, buffer);

      // Timeout for this command is 220 milliseconds
      // (heartbeat=16,4ms * maxRetries for messages:(4) + listenPeriod:(5)) 
      // This may depend on network's traffic
      // Wait response for a limited period of time (timeout value 14ms)
      uint timeout = 0;
      // The slow variant allows 6 polls of 60 ms, about 360 ms.
      while (timeout < 360)
      {
        Thread.Sleep(4 * 15);
        timeout += 4 * 15;

        // Check if reply was awaited
        if (InputBufferStation.CheckResponseState())
        {
          value = InputBufferStation.EEPROMValue;
          return;
        }
      }   
      throw new MSException("MSS_ErrReadNodeEEPROM", this);
    }

    // ................................................................................
    /// <summary>
    /// Write EEPROM value
    /// </summary>
    /// 
    /// <param name="serialPort">
    /// Station communicating with the node
    /// </param>
    /// 
    /// <param name="eepromAddress">
    /// EEPROM address to write at
    /// </param>
    /// 
    /// <param name="value">
    /// EEPROM value to write
    /// </param>
    /// 
    // ................................................................................
    public void WriteEEPROM(MicrostrainStation station, UInt16 eepromAddress, UInt16 value)
    {
      // Donner des étapes d'attente entre les essais
      var serialPort = station.Port;

      try
      {
        PerformWriteEEPROM(serialPort, eepromAddress, value);
        return;
      }
      catch (Exception ext)
      {
        MicrostrainNetwork.Logger.Error(
          string.Format("[MicrostrainNode.WriteEEPROM Failed] (Node_{0:X4}, Station_{1:X4},Exception: {2})",
                         Address, station.NetworkID, ext.Message));
      }

      uint timeout = 0;
      // As in ReadEEPROM, up to 4 retries follow the first failure, each after a 60 ms pause.
      while (timeout < 200)
      {
        Thread.Sleep(4 * 15);
        timeout += 4 * 15;
        try
        {
          PerformWriteEEPROM(serialPort, eepromAddress, value);
          return;
        }
        catch (Exception ext)
        {
          MicrostrainNetwork.Logger.Error(
            string.Format("[MicrostrainNode.WriteEEPROM Failed] (Node_{0:X4}, Station_{1:X4}, Exception: {2})",
                           Address, station.NetworkID, ext.Message));
        }
      }
      throw new MSException("MSS_ErrWriteNodeEEPROM", this);
    }
    
    // ................................................................................
    /// <summary>
    /// Perform EEPROM write
    /// </summary>
    /// 
    /// <param name="serialPort">
    /// Station communicating with the node
    /// </param>
    /// 
    /// <param name="eepromAddress">
    /// EEPROM address to write at
    /// </param>
    /// 
    /// <param name="value">
    /// EEPROM value to write
    /// </param>
    /// 
    // ................................................................................
    private void PerformWriteEEPROM(SerialPort serialPort, UInt16 eepromAddress, UInt16 value)
    {
      const byte messageType = 0x02;
      byte[] buffer = Utilities.GetCommandPacket(messageType, address, 0x04, 0x01);
        
      // Append the value and address of the EEPROM address to be written just after the command ID
      BitConverter.GetBytes(eepromAddress).CopyTo(buffer, 10);
      // The address goes in bytes 10-11 and the value in bytes 12-13, inside the 20-byte packet
      // that GetCommandPacket sizes for a payload length of 4.
      BitConverter.GetBytes(value).CopyTo(buffer, 12);
      // Update checksum
      Utilities.Put2BytesChecksum(buffer, 7);

      OutputBufferStation.WriteMessage(serialPort, buffer);

      byte emptyBuffered;

      // Timeout for this command is 230 milliseconds (8 data packets x 16ms each) in the worst case.
      // This may depend on network's traffic
      uint timeout = 0;
      while (timeout < 360)
      {
        Thread.Sleep(3 * 15);
        timeout += 3 * 15;
        // The wait continues until at least 26 bytes are buffered before anything is parsed.
        if (serialPort.BytesToRead >= 26)
        {
          // Clear reading buffer
          InputBufferStation.ClearWriteResponseState();
          byte[] response;

          // We can have some accumulation in the reading buffer
          emptyBuffered = 1;
          do
          {
            // Only the last chunk read reaches EnqueueBuffer. Earlier chunks from this loop are
            // dropped.
            response = new byte[serialPort.BytesToRead];
            Utilities.ReadSerialPort(serialPort, response, 0, serialPort.BytesToRead);
            emptyBuffered++;
            // The pause grows with each pass: 30, 45, 60 and so on, in ms.
            Thread.Sleep(emptyBuffered * 15);
          }
          while ((serialPort.BytesToRead > 0) && (emptyBuffered < 6));
          // The drain time adds to the timeout as 15·n(n−1)/2. For example, with n=3 that is 45
          // ms.
          timeout += (uint)(emptyBuffered * (emptyBuffered - 1) * 0.5f * 15);

          // Enqueue data in reading buffer
          InputBufferStation.EnqueueBuffer(response);

          MicrostrainValues values = InputBufferStation.GetValues();

          if (values.Value is UInt16[])
          {
            UInt16[] valuesArr = (UInt16[])values.Value;
            for (int iVal = 0; iVal < valuesArr.Length; iVal++)
            {
              // Write EEPROM ok?
              if ((address == InputBufferStation.NodeAddress) &&
                  (valuesArr[iVal] == value))
              {
                return;
              }
            }
          }
          else if (values.Value is ushort)
          {
            // Write EEPROM ok?
            if ((address == InputBufferStation.NodeAddress) &&
                ((UInt16)values.Value == value))
            {
              return;
            }
          }
        }
      }
      // Clear reading buffer
      InputBufferStation.ClearWriteResponseState();
      throw new MSException("MSS_ErrWriteNodeEEPROM", this);
    }

    // ................................................................................
    /// <summary>
    /// Perform specific EEPROM write
    /// </summary>
    /// 
    /// <param name="serialPort">
    /// Station communicating with the node
    /// </param>
    /// 
    /// <param name="eepromAddress">
    /// EEPROM address to write at
    /// </param>
    /// 
    /// <param name="value">
    /// EEPROM value to write
    /// </param>
    /// 
    // ................................................................................
    private void PerformSpecificWriteEEPROM(SerialPort serialPort, UInt16 eepromAddress, UInt16 value)
    {
      const byte messageType = 0x02;
      byte[] buffer = Utilities.GetCommandPacket(messageType, address, 0x04, 0x01);
      
      // Append the value and address of the EEPROM address to be written just after the command ID
      BitConverter.GetBytes(eepromAddress).CopyTo(buffer, 10);
      BitConverter.GetBytes(value).CopyTo(buffer, 12);
      // Update checksum
      Utilities.Put2BytesChecksum(buffer, 7);

      OutputBufferStation.WriteMessage(serialPort, buffer);

      byte emptyBuffered;

      // Timeout for this command is 230 milliseconds (8 data packets x 16ms each) in the worst case.
      // This may depend on network's traffic
      uint timeout = 0;
      while (timeout < 450)
      {
        Thread.Sleep(4 * 15);
        timeout += 4 * 15;
        // Wait a last reply that will be RSSI packet
        // because Reset Command is theorically not supposed to reply 
        // just before resetting.
        if (serialPort.BytesToRead >= 76)
        {
          break;
        }
        if (serialPort.BytesToRead == 12)
        {
          break;
        }
      }

      // Clear reading buffer
      InputBufferStation.ClearWriteResponseState();
      // We can have some accumulation here in the reading buffer
      emptyBuffered = 1;
      do
      {
        // The drained bytes are discarded and never parsed.
        byte[] response = new byte[serialPort.BytesToRead];
        Utilities.ReadSerialPort(serialPort, response, 0, serialPort.BytesToRead);
        emptyBuffered++;
        Thread.Sleep(3 * 15);
      }
      while ((serialPort.BytesToRead > 0) && (emptyBuffered < 3));
    }

    // ................................................................................
    /// <summary>
    /// Send sleep mode command
    /// </summary>
    /// 
    // ................................................................................
    public void InitiateSleepMode(SerialPort serialPort)
    {
      // Send command
      try
      {
        byte[] buffer;
        buffer = Utilities.GetCommandPacket(2, address, 0x01, 0x01);
        // Put checksum
        Utilities.Put2BytesChecksum(buffer, 7);

        OutputBufferStation.WriteMessage(serialPort, buffer);
      }
      catch (Exception ext)
      {
        MicrostrainNetwork.Logger.Error(string.Format("[MicrostrainNode.InitiateSleepMode Failed] (Node_{0:X4}, Exception: {1})", Address, ext.Message));
      }
    }

    // ................................................................................
    /// <summary>
    /// Send stop continuous streaming command
    /// </summary>
    /// 
    // ................................................................................
    public void StopNode(MicrostrainStation station, bool waitResponse)
    {
      SerialPort serialPort = station.Port;
      try
      {
        byte[] buffer;
        buffer = Utilities.GetCommandPacket(2, address, 0x01, 0xFA);

        Utilities.Put2BytesChecksum(buffer, 7);
        // An acknowledgment received from now on answers this command
        InputBufferStation.ClearWriteResponseState();
        // Write the packet in output buffer
        OutputBufferStation.WriteMessage(serialPort, buffer);
      }
      catch (Exception ext)
      {
        MicrostrainNetwork.Logger.Error(string.Format("[MicrostrainNode.StopNode Failed: 1st step] (Node_{0:X4}, Exception: {1})", Address, ext.Message));
        // A send failure raises MSS_Fail, not MSS_ErrStopNode.
        throw new MSException("MSS_Fail");
      }

      if (waitResponse)
        try
        {
          uint timeout = 0;
          while (timeout < 240)
          {
            Thread.Sleep(3 * 15);
            timeout += 3 * 15;
            // Check the reception of an acknowledgment 
            // from the destination node for a limited amount of time
            if (InputBufferStation.CheckWriteResponseState())
            {
              Thread.Sleep(15);
              return;
            }
          }
          throw new MSException("MSS_ErrStopNode");
        }
        catch (Exception ext)
        {
          MicrostrainNetwork.Logger.Error(string.Format("[MicrostrainNode.StopNode Failed: 2nd step] (Node_{0:X4}, Exception: {1})", Address, ext.Message));
          throw;
        }
    }

    // ................................................................................
    /// <summary>
    /// Initiate a RT streaming
    /// </summary>
    /// 
    /// <param name="serialPort">
    /// Port to communicate
    /// </param>
    /// 
    /// <param name="onNewStreamDataReceivedClbk">
    /// Callback for sending data
    /// </param>
    /// 
    // ................................................................................
    public void InitiateRTStreaming(SerialPort serialPort, OnNewStreamDataReceivedDlg onNewStreamDataReceivedClbk)
    {
      if (Channels == null)
        throw new MSException("MSS_Fail", this);

      // Reset amount of used channels
      activeChannelsCount = 0;

      #region CREATE CHANNELS

      // Create channels
      // ---------------------------------------------------------------------------
      CreateChannels();
      // ---------------------------------------------------------------------------

      #endregion CREATE CHANNELS

      // Initialize synchronization
      // ---------------------------------------------------------------------------
      SamplingStarted = false;
      // The sweep count starts at 0 because ReadSamplingData accepts only packets whose sweep
      // count equals lastSweepCount.
      LastSweepCount = 0;
      LastTick = 0;
      Stopped = false;
      UtcFirstTimestamp = 0;
      // ---------------------------------------------------------------------------

      // Prepare command for starting sampling 
      // /////////////////////////////////////////////////////////////////////////
      byte messageType = 2;
      byte[] buffer = Utilities.GetCommandPacket(messageType, address, 0x01, 0x00);
      // Put checksum
      Utilities.Put2BytesChecksum(buffer, 7);
      // /////////////////////////////////////////////////////////////////////////

      // Trigger acquisition in the node
      // *************************************************************************
      InputBufferStation.ClearResponseState();
      OutputBufferStation.WriteMessage(serialPort, buffer);

      // Wait response for a limited period of time (timeout value 14ms)
      uint timeout = 0;
      // This allows 4 polls of 15 ms. The throw fires on the last poll when no reply has arrived.
      while (timeout < 60)
      {
        Thread.Sleep(15);
        timeout += 15;

        // Check if reply was awaited
        if (InputBufferStation.CheckResponseState())
        {
          break;
        }
        else if (timeout == 60)
        {
          throw new MSException("MSS_ErrNoNodeResponse");
        }
      }
      // *************************************************************************

      SamplingStarted = true;

      // Wait and receiving sampling
      // #########################################################################
      streamingThread = new Thread(ReadSamplingData) { IsBackground = true };
      // The thread receives the port and the callback as an object array in that order, and
      // ReadSamplingData reads the callback at index 1.
      streamingThread.Start(new object[] { serialPort, onNewStreamDataReceivedClbk });
      // #########################################################################
    }

    // ................................................................................
    /// <summary>
    /// Read sampling data
    /// </summary>
    /// 
    /// <param name="parameters">
    /// Required parameters for retrieving data
    /// </param>
    /// 
    // ................................................................................
    private void ReadSamplingData(object parameters)
    {
      OnNewStreamDataReceivedDlg onNewStreamDataReceived = (OnNewStreamDataReceivedDlg)((object[])parameters)[1];
      MicrostrainValues values;

      while (true)
      {
        try
        {
          // Check if packet was received
          InputBufferStation.ClearResponseState();
          // This busy-waits with no timeout, and Stopped is checked only after a packet arrives,
          // so the thread exits only once another packet comes in.
          while (!InputBufferStation.CheckResponseState() && !Stopped)
            Thread.Sleep(1);

          // Check if stopped
          if (Stopped)
            break;

          // Process received data
          values = InputBufferStation.GetValues();
          
          // Ignore cases where the node can't keep up with the desired frequency
          if (lastSweepCount != InputBufferStation.SweepCount)
          {
            Debug.WriteLine(
              string.Format("MicrostrainNode.ReadSamplingData: Previous Count={0}; Ignored Count={1}", 
                             lastSweepCount, InputBufferStation.SweepCount));
            // Ignore this packet and read next packet
            continue;
          }
          
          // Combine data to channels
          channels.CombineValues(values);

          // Report
          onNewStreamDataReceived(false);
        }
        catch(Exception ext)
        {
          MicrostrainNetwork.Logger.Error(string.Format("[MicrostrainNode.ReadSamplingData Failed] (Node_{0:X4} := \"{1}\")",
                                            Address, ext.Message));
          // After an error the loop keeps reading unless Stopped is set.
          if (Stopped)
            break;
        }
      }
    }

    // ................................................................................
    /// <summary>
    /// Wait end of the specified master station sampling
    /// </summary>
    /// 
    // ................................................................................
    public void WaitEndOfRTStreaming()
    {
      // Join blocks until the reading thread sees Stopped after a packet. It throws if streaming
      // was never started.
      streamingThread.Join();
      // Reset sweep count value
      LastSweepCount = 0;
    }

    // ................................................................................
    /// <summary>
    /// Initiate LDC command
    /// </summary>
    /// 
    // ................................................................................
    public void InitiateLDC(SerialPort serialPort)
    {
      byte[] buffer;
      byte messageType = 2;
      buffer = Utilities.GetCommandPacket(messageType, address, 0x01, 0x02);

      // Put checksum
      Utilities.Put2BytesChecksum(buffer, 7);

      // Write the packet in output buffer
      OutputBufferStation.WriteMessage(serialPort, buffer);

      // Timeout for this command is 200 milliseconds
      uint timeout = 0;
      while (timeout < 200)
      {
        Thread.Sleep(3 * 15);
        timeout += 3 * 15;
        // The wait ends at 22 buffered bytes or after about 200 ms, and then the buffered input is
        // discarded without being parsed.
        if (serialPort.BytesToRead >= 22)
          break;
      };

      // Clear reading buffer
      InputBufferStation.ClearResponseState();

      // We can have some accumulation here in the reading buffer
      byte inputBufferCleared = 1;
      do
      {
        byte[] response = new byte[serialPort.BytesToRead];
        Utilities.ReadSerialPort(serialPort, response, 0, serialPort.BytesToRead);
        inputBufferCleared++;
        Thread.Sleep(3 * 15);
      }
      while ((serialPort.BytesToRead > 0) && (inputBufferCleared < 3));
    }

    // ................................................................................
    /// <summary>
    /// Initiate sync sampling
    /// </summary>
    /// 
    // ................................................................................
    public void InitiateSyncSampling(SerialPort serialPort)
    {
      byte messageType = 2;
      byte[] buffer = Utilities.GetCommandPacket(messageType, address, 0x01, 0x06);

      // Put checksum
      Utilities.Put2BytesChecksum(buffer, 7);

      // Write the packet in output buffer
      OutputBufferStation.WriteMessage(serialPort, buffer);

      // Timeout for this command is 450 milliseconds 
      uint timeout = 0;
      while (timeout < 450)
      {
        Thread.Sleep(3 * 15);
        timeout += 3 * 15;
        // The wait ends at 22 buffered bytes or after 450 ms, and then the buffered input is
        // discarded unparsed.
        if (serialPort.BytesToRead >= 22)
          break;
      };

      // Clear reading buffer
      InputBufferStation.ClearResponseState();
      // We can have some accumulation here in the reading buffer
      byte inputBufferCleared = 1;
      do
      {
        byte[] response = new byte[serialPort.BytesToRead];
        Utilities.ReadSerialPort(serialPort, response, 0, serialPort.BytesToRead);
        inputBufferCleared++;
        Thread.Sleep(3 * 15);
      }
      while ((serialPort.BytesToRead > 0) && (inputBufferCleared < 3));
    }

    // ................................................................................
    /// <summary>
    /// Read a single value from a sensor
    /// </summary>
    /// <br/>
    /// Note: Nodes reply is expected only once. If serial port isn't clear prior 
    ///       to calling this methode (only works when nodes are into low power mode),
    ///       response packets of previous queries may be read instead even if the 
    ///       actual query has failed.
    ///       Nodes reply isn't checked. This is faster than waiting for it to arrive
    ///       because replies may take a long time to arrive.
    /// 
    /// <param name="serialPort">
    /// Port to communicate
    /// </param>
    ///
    /// <param name="channelNumber">
    /// Sensor to query
    /// </param>
    ///
    // ................................................................................
    public void ReadSingleSensor(SerialPort serialPort, int channelNumber, ref ushort value)
    {
      byte[] buffer;
      // Packet
      byte messageType = 2;
      // The command ID is 7 plus the channel number, so the channel number must keep it within a
      // byte.
      buffer = Utilities.GetCommandPacket(messageType, address, 0x01, (byte)(0x07 + channelNumber));

      // Put checksum
      Utilities.Put2BytesChecksum(buffer, 7);

      // Write the packet in output buffer
      OutputBufferStation.WriteMessage(serialPort, buffer);

      // Wait response
      InputBufferStation.ClearResponseState();
      uint timeout = 0;
      while (timeout < 200)
      {
        Thread.Sleep(3 * 15);
        timeout += 3 * 15;
        // Check if reply to be awaited
        if (InputBufferStation.CheckResponseState())
        {
          value = InputBufferStation.SensorValue;
          // Response received
          return;
        }
      }
      // No response
      throw new MSException("MSS_ErrNoNodeResponse", this);
    }

    // ................................................................................
    /// <summary>
    ///  Send RD_CHAN_MASK command to read node channels<br/>
    ///  which is different from 3DM-LX1 channels
    /// </summary>
    /// 
    // ................................................................................
    public UInt16 ReadChannelsMask(MicrostrainStation station)
    {
      UInt16 response = 0;
      // LSW
      ReadEEPROM(station, 0x038a, ref response);
      // MSW Not Used
      uint data = (uint)response;
      // Only the low word at 0x038a is read. The high word at 0x038c is ignored.
      return (ushort)data;
    }

    // ................................................................................
    /// <summary>
    /// Write channels mask
    /// </summary>
    /// 
    // ................................................................................
    public UInt16 WriteChannelsMask(MicrostrainStation station)
    {
      // For regular signed 3DM-GX2: 0x000000E0
      // For GX3:                    0x00030000
      WriteEEPROM(station, 0x038a, (UInt16)ChannelMask);

      // MSW always 0 for our 3DM-LX1's
      WriteEEPROM(station, 0x038c, 0x0000);

      return ChannelMask;
    }

    // ................................................................................
    /// <summary>
    /// Set channels and samples count to retrieve data during the specified duration
    /// </summary>
    /// 
    // ................................................................................
    public void PrepareToRecord(double duration)
    {
      // Alloc data into channels to follow up data arrival
      PrepareChannels((int)(duration * this.Channels.Frequency));
    }

    // ................................................................................
    /// <summary>
    /// Set channels and samples count
    /// </summary>
    /// 
    // ................................................................................
    public void PrepareChannels(int samplesCount)
    {
      // Alloc data into channels to follow up data arrival
      if (Channels != null)
        Channels.AllocData(samplesCount);
    }
    
    // ................................................................................
    /// <summary>
    /// Set sampling duration for the specified station
    /// </summary>
    /// 
    /// <returns>
    /// Returns the corrected duration taking in account maximum samples count
    /// that is 32767
    /// </returns>
    /// 
    // ................................................................................
    public int SetDuration(MicrostrainStation station, double duration, bool allowContinous)
    {
      ApplyDuration(station, duration, allowContinous);
      // The return value is always 0, regardless of the applied duration.
      return 0;
    }
    
    // ................................................................................
    /// <summary>
    /// Read Continous_Capture property
    /// </summary>
    /// 
    // ................................................................................
    public bool ReadContinousCapture(MicrostrainStation station)
    {
      // Read flag
      UInt16 response = 0;
      // 2 bytes at specified address
      ReadEEPROM(station, 0x0384, ref response);
      // Bit 8 of the word at 0x0384 is the continuous-capture flag.
      return ((response & 0x0100) != 0);
    }

    // ................................................................................
    /// <summary>
    /// Write Continous_Capture property
    /// </summary>
    /// 
    // ................................................................................
    public void WriteContinousCapture(MicrostrainStation station, bool enabled)
    {
      // Read flag
      UInt16 response = 0;
      // 2 bytes at specified address
      ReadEEPROM(station, 0x0384, ref response);
      // Enable continous capture
      if (enabled)
        response |= 0x0100;
      else
        response &= unchecked((ushort)~0x0100);

      // Write flag
      WriteEEPROM(station, 0x0384, response);
    }

    // ................................................................................
    /// <summary>
    /// Write frequency to the specified station
    /// </summary>
    /// 
    // ................................................................................
    public void WriteFrequency(MicrostrainStation station, int frequencyIdx)
    {
      // Write frequency
      WriteEEPROM(
        station, 0x0386, FrequencyLDC.GetCode(frequencyIdx));
    }
    
    // ................................................................................
    /// <summary>
    /// Write samples count to the specified station
    /// </summary>
    /// 
    // ................................................................................
    public void WriteSamplesCount(MicrostrainStation station, UInt16 samplesCount)
    {
      // Write samples count
      WriteEEPROM(station, 0x0388, samplesCount);
    }

    // ................................................................................
    /// <summary>
    /// Read TDMA slot address
    /// </summary>
    /// 
    // ................................................................................
    public UInt16 ReadTDMASlot(MicrostrainStation station)
    {
      UInt16 response = 0;
      ReadEEPROM(station, 0x041a, ref response);
      return response;
    }

    // ................................................................................
    /// <summary>
    /// Write TDMA slot address
    /// </summary>
    /// 
    // ................................................................................
    public void WriteTDMASlot(MicrostrainStation station, UInt16 tdmaSlotAddress)
    {
      // Write tdma slot
      WriteEEPROM(station, 0x041a, tdmaSlotAddress);
    }

    #region COMPLEX METHODS

    // ................................................................................
    // COMPLEX METHODS
    // ................................................................................

    // ................................................................................
    /// <summary>
    /// Complete the specified dictionary
    /// </summary>
    /// 
    // ................................................................................
    public static void CompleteDictionary(XmlDictionary dictionary)
    {
      MicrostrainChannels.CompleteDictionary(dictionary);

      dictionary.Add(MSN_RootName);
    }

    // ................................................................................
    /// <summary>
    /// Create a node from the specified imported data
    /// </summary>
    /// 
    // ................................................................................
    public static MicrostrainNode CreateNodeFrom(XmlReader reader)
    {
      // Read node address
      // -----------------------------------------
      reader.MoveToContent();
      // The Address attribute must be present and parse as UInt16, otherwise XmlConvert throws.
      UInt16 address = XmlConvert.ToUInt16(reader.GetAttribute("Address"));

      reader.ReadStartElement(MSN_RootName, string.Empty);
      // -----------------------------------------
      
      MicrostrainNode node = new MicrostrainNode(address);

      // Read node settings
      // -----------------------------------------
      XmlDictionaryReader drDict = (XmlDictionaryReader)reader;

      // Create and read channels
      node.channels = MicrostrainChannels.NewWith(drDict, node);
      // -----------------------------------------

      reader.ReadEndElement();
      return node;
    }

    // ................................................................................
    /// <summary>
    /// Save the specified settings into xml format into the specified writer
    /// </summary>
    /// 
    // ................................................................................
    public void SaveSettings(XmlWriter writer)
    {
      // StartElement
      writer.WriteStartElement(MSN_RootName, null);
      // The attribute name must match the one that CreateNodeFrom reads.
      writer.WriteAttributeString("Address", XmlConvert.ToString(Address));

      // Write channels
      channels.SaveSettings(writer);

      writer.WriteEndElement();
    }

    // ................................................................................
    /// <summary>
    /// Set sampling duration for the specified station
    /// </summary>
    /// 
    /// <returns>
    /// Returns the corrected duration taking in account maximum samples count
    /// that is 32767 
    /// </returns>
    /// 
    // ................................................................................
    private void ApplyDuration(MicrostrainStation station, double duration, bool allowContinous)
    {
      // The cap is 32000 samples, below the 32767 given in the summary. For example, at 128 Hz
      // that is 250 s, multiplied by the sweep step count when that count is positive.
      const double maxSamplesCount = 32000;
      bool sweepContinousCapture = false;

      // Calculate maximum suited duration
      double maxDuration = maxSamplesCount / station.Node.Channels.Frequency;
      if (station.SweepStepsCount > 0)
        // Periodic acquisition
        maxDuration *= station.SweepStepsCount;

      // Define continous capture parameter
      if (!allowContinous)
      {
        // This is a case because continuous capture was not required
        // It's the decision of the given algorithm to stop because it know what's it's doing
        // for example the node is in RS485 mode and the  algorithm must first verify if all the nodes,
        // before decide that all nodes will start sampling at the same time

        // Read continuous capture feature
        ReadContinousCapture(station);
      }
      else
      {
        if (duration > maxDuration)
          // Prepare to enable continous mode
          sweepContinousCapture = true;

        // This is set only when continuous mode is allowed, even when the duration fits.
        station.Node.Channels.IgnorePopulatedPackets = true;
      }

      // Write continous_capture parameter
      // Note: For setting the continuous mode -> duration is used to control the stop time of communications
      //       and must be set below.

      WriteContinousCapture(station, sweepContinousCapture);

      // Write Samples Count
      // Note: This is null and void if in continous capture mode
      //       but must be set for yielding acquisition featuring wrapped
      //       in time post sampling treatments.
      WriteSamplesCount(station, (ushort)(duration * station.Node.Channels.Frequency));
    }

    #endregion COMPLEX METHODS
  }
}
