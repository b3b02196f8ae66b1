using System;
using System.IO.Ports;


namespace Ralralin.Document_Forms.Microstrain
{
  // ...................................................................................
  /// <summary>
  /// Microstrain wireless sensors network utilities
  /// </summary>
  /// 
  // ...................................................................................
  public class Utilities
  {
    // Used to retrieve LDC frequency as a float value from its form code
    static float[] ldcFrequencies =
    { 
      2048, 1024, 512, 256, 128, 64, 32, 16, 8, 4, 2, 1, 
      0.5f, 0.2f, 0.1f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f
    };

    // ...............................................................................
    /// <summary>
    /// Put checksum 2 bytes
    /// </summary>
    ///
    /// <param name="buffer">
    /// buffer containing data for computing
    /// </param>
    /// 
    /// <param name="startIdx">
    /// array read start position
    /// </param>
    /// 
    // ...............................................................................
    public static UInt16 Put2BytesChecksum(byte[] buffer, int startIdx)
    {
      // The two trailing checksum slots are left out of the sum, so it can be put again once the
      // payload is complete.
      uint check = ChecksumComputer.Compute(buffer, startIdx, (int)buffer.Length - 2, 0);
      // Put LSB
      buffer[buffer.Length - 2] = (byte)(check & 0xFF);
      // Put MSB
      buffer[buffer.Length - 1] = (byte)((check >> 8) & 0xFF);
      
      return (UInt16)check;
    }

    // ...............................................................................
    /// <summary>
    /// Check checksum 2 bytes
    /// </summary>
    /// 
    /// <param name="buffer">
    /// buffer containing data for checking
    /// </param>
    /// 
    /// <param name="startIdx">
    /// array read start position
    /// </param>
    ///
    // ...............................................................................
    public static bool Check2BytesChecksum(byte[] buffer, int startIdx)
    {
      return Check2BytesChecksum(buffer, startIdx, (int)buffer.Length);
    }

    // ...............................................................................
    /// <summary>
    /// Check checksum 2 bytes
    /// </summary>
    ///
    /// <param name="buffer">
    /// buffer containing data for checking
    /// </param>
    /// 
    /// <param name="startIdx">
    /// array read start position
    /// </param>
    /// 
    /// <param name="endIdx">
    /// array read end position
    /// </param>
    ///
    // ...............................................................................
    public static bool Check2BytesChecksum(byte[] buffer, int startIdx, int endIdx)
    {
      uint check = ChecksumComputer.Compute(buffer, startIdx, endIdx, 0);
      // The low and high bytes are swapped before testing. The buffer passes only when the swapped
      // sum is zero.
      check = (uint)((check & 0xFF) << 8) | ((check >> 8) & 0xFF);

      return (check == 0);
    }

    // ...............................................................................
    /// <summary>
    /// Check checksum 1 byte
    /// </summary>
    /// 
    /// <param name="buffer">
    /// buffer containing data for checking
    /// </param>
    /// 
    /// <param name="startIdx">
    /// array read start position
    /// </param>
    /// 
    // ...............................................................................
    public static bool Check1ByteChecksum(byte[] buffer, int startIdx)
    {
      // The third argument here is a length relative to startIdx, whereas the two-byte checks pass
      // an end position.
      uint check = ChecksumComputer.Compute(buffer, startIdx, (int)buffer.Length - startIdx, 0);
      // The two bytes are ORed, not added, before the nibbles are summed.
      check = (check & 0xFF) | ((check >> 8) & 0xFF);
      check = (check & 0x0F) + ((check >> 4) & 0x0F);

      return (check == 0);
    }

    // ...............................................................................
    /// <summary>
    /// Get checksum
    /// </summary>
    /// 
    /// <param name="buffer">
    /// buffer containing data for checking
    /// </param>
    /// 
    /// <param name="startIdx">
    /// array read start position
    /// </param>
    /// 
    /// <param name="endIdx">
    /// array read end position
    /// </param>
    /// 
    /// <param name="initialChecksum">
    /// initial checksum value for keeping accumulation
    /// </param>
    ///
    // ...............................................................................
    public static uint GetChecksum(byte[] buffer, int startIdx, int endIdx, uint initialChecksum)
    {
      return ChecksumComputer.Compute(buffer, startIdx, endIdx, initialChecksum);
    }

    // ...............................................................................
    /// <summary>
    /// Compute RSSI value
    /// </summary>
    /// 
    /// <param name="byteRSSI">
    /// RSSI byte value
    /// </param>
    /// 
    // ...............................................................................
    public static short ComputeRSSI(byte byteRSSI)
    {
      // Bytes of 128 and above are read as signed values, at half a unit per step and offset by
      // -70. For example, 0x80 gives -134 and 0x10 gives -62.
      return (
              (byteRSSI >= 128) ?
                (short)((float)(byteRSSI - 256) * 0.5f - 70.0f) :
                (short)((float)(byteRSSI) * 0.5f - 70.0f)
             );
    }

    // ...............................................................................
    /// <summary>
    /// Retrieve command packet data from command info
    /// </summary>
    /// 
    /// <param name="messageType">
    /// message type<br/>
    /// <ul>
    /// <li> message type 0: base station idle</li>
    /// <li> message type 1: set baud rate</li>
    /// <li> message type 2: node command</li>
    /// <li> message type 3: site wide beacon</li>
    /// <li> message type 4: broadcast system</li>
    /// <li> message type 5: device diagnostic</li>
    /// <li> message type 9: wait for input</li>
    /// </ul>
    /// </param>
    /// 
    /// <param name="nodeAddress">
    /// node address, set to 0xFFFF if broadcast address is needed
    /// </param>
    /// 
    /// <param name="payloadLength">
    /// length in bytes of the payload to send<br/>
    /// set to 0 if nothing to send
    /// </param>
    /// 
    /// <param name="commandID_LSB">
    /// LSB of the command ID<br/>
    /// <ul>
    /// <li>type 1: E-PIN: EEPROM Input Address (Written by the 
    ///                    Node) for Address Configuration</li>
    /// <li>type 1: E-POUT: EEPROM Output Address for Address 
    ///                     Configuration</li>
    /// <li>type 4: 0x00 LED On, 0x01 LED Off, 0x02 AC Stop Wait, 
    ///             0x03 AC Start Wait</li>
    /// </ul>
    /// </param>
    /// 
    // ...............................................................................
    public static byte[] GetCommandPacket(byte messageType, ushort nodeAddress, 
                                          byte payloadLength, byte commandID_LSB)
    {
      // The layout is: bytes 5-6 the node address (LSB first), byte 7 message type, byte 8 payload
      // length, the payload words from byte 9 on, and the last two bytes the checksum.
      byte[] commandPacket = new byte[12 + 2 * payloadLength];

      // Store message type in command info
      commandPacket[7] = messageType;
      
      // Store node address
      BitConverter.GetBytes(nodeAddress).CopyTo(commandPacket, 5);

      // Payload length
      commandPacket[8] = payloadLength;

      // A zero command ID is skipped, which leaves that byte at its default of zero.
      if (commandID_LSB != 0)
        // Store command ID LSB at the first payload byte
        commandPacket[9] = commandID_LSB;

      // Pack value (LSB+MSB) checksum result at the end of the array
      Put2BytesChecksum(commandPacket, 7);

      // Every caller that appends payload bytes must call Put2BytesChecksum again afterwards.
      return commandPacket;
    }

    // ...............................................................................
    /// <summary>
    /// Get timestamp in nanoseconds from the specified buffer
    /// </summary>
    /// 
    /// <param name="buffer">
    /// buffer containing UTC time beacon
    /// </param>
    /// 
    /// <param name="idx">
    /// array read start position
    /// </param>
    /// 
    /// <returns>
    /// time in nanoseconds since epoch start.
    /// </returns>
    ///
    // ...............................................................................
    public static ulong GetUtcTimeInNsec(byte[] buffer, int idx)
    {
      ulong nsec;
      // Prepare unix time microseconds
      ulong secDay = (ulong)buffer[idx + 3] * 24ul * 60ul * 60ul;
      // Byte idx holds hours, idx+1 minutes, idx+2 a sub-second fraction and idx+3 days, so the
      // fields are not read in index order.
      ulong secHour = (ulong)buffer[idx] * 60ul * 60ul;
      ulong secMinute = (ulong)buffer[idx + 1] * 60;
      // Keep only Nanoseconds in last uint (for unsigned)
      ulong secNano = (ulong)buffer[idx + 2] * 1000000000ul / 65535ul;
      // Prepare epoch usec
      nsec = (secDay + secHour + secMinute) * 1000000000ul + secNano;

      // For example, 1 day, 2 h and 3 min gives 93780 s, which is 93780000000000 ns.
      return nsec;
    }

    // ...............................................................................
    /// <summary>
    /// Retrieve LDC frequency as a float value from its form code
    /// </summary>
    /// 
    // ...............................................................................
    public static float GetFrequencyFrom(byte sampleRateCode)
    {
      // Codes beyond the table return 0. Codes 15 and up also map to 0 inside the table.
      if (sampleRateCode < ldcFrequencies.Length)
        return ldcFrequencies[sampleRateCode];
      else
        return 0.0f;
    }
    
    // ...............................................................................
    /// <summary>
    /// Get float value from the specified buffer
    /// </summary>
    /// 
    /// <param name="buffer">
    /// buffer containing data
    /// </param>
    /// 
    /// <param name="idx">
    /// array read start position
    /// </param>
    /// 
    /// <returns>
    /// float value in LSB first.
    /// </returns>
    ///
    // ...............................................................................
    public static float FloatFromLE(byte[] buffer, int idx)
    {
      // The two 16-bit words are read little-endian and then passed to FloatFrom with the high
      // word first.
      ushort msw = BitConverter.ToUInt16(buffer, idx + 2);
      ushort lsw = BitConverter.ToUInt16(buffer, idx);
      return Utilities.FloatFrom(msw, lsw);
    }

    // ...............................................................................
    /// <summary>
    /// Get float value from msw and lsw
    /// </summary>
    /// 
    /// <param name="msw">
    /// msw of buffer value
    /// </param>
    /// 
    /// <param name="lsw">
    /// lsw of buffer value
    /// </param>
    /// 
    /// <returns>
    /// float value in LSB first.
    /// </returns>
    ///
    // ...............................................................................
    public static float FloatFrom(ushort msw, ushort lsw)
    {
      uint mantissaBits;

      // Compute 32bits value MSB and LSB swapped
      uint dword = BitConverter.ToUInt32(BitConverter.GetBytes(lsw), 0) << 16;
      dword += BitConverter.ToUInt32(BitConverter.GetBytes(msw), 0);

      // Compute sign
      float sign = ((dword & (1 << 31)) == 0) ? 1.0f : -1.0f;
      // Compute exponent (2 to the power of exponent)
      int exponent = (int)((dword >> 23) & 0xff) - 127;
      // The exponent is forced to 127 so that the decoded value equals the mantissa in the range
      // [1,2). Sign and exponent are then reapplied separately.
      mantissaBits = (uint)((((dword) & ~(0xff << 23)) | (127 << 23)));
      // Compute mantissa
      float mantissa = BitConverter.ToSingle(BitConverter.GetBytes(mantissaBits), 0);
      // Compute float value
      return (float)(sign * Math.Pow(2, exponent) * mantissa);
    }

    // ...............................................................................
    /// <summary>
    /// Read serial port
    /// </summary>
    /// 
    /// <param name="serialPort">
    /// Serial port to read
    /// </param>
    /// 
    /// <param name="buffer">
    /// Buffer for saving data
    /// </param>
    /// 
    /// <param name="offset">
    /// Offset in buffer for saving reading data
    /// </param>
    /// 
    /// <param name="count">
    /// Bytes count to read
    /// </param>
    /// 
    // ...............................................................................
    public static void ReadSerialPort(SerialPort serialPort, byte[] buffer, int offset, int count)
    {
      try
      {
        // Read errors are swallowed, and fewer than count bytes may arrive, so callers cannot tell
        // that a read was short.
        serialPort.Read(buffer, offset, count);
      }
      catch
      { }
    }
  }
}
