using System;
using System.Collections.Generic;
using System.IO.Ports;

namespace Ralralin.Document_Forms.Microstrain
{
  /// <summary>
  /// Values carried by the last packet received from a node: one word (ushort) or several
  /// (UInt16[]), and the sweep count of the packet.
  /// </summary>
  public class MicrostrainValues
  {
    public object Value;
    public int SweepCount;
  }

  /// <summary>
  /// Writes command packets to the base station.
  /// </summary>
  public static class OutputBufferStation
  {
    public static void WriteMessage(SerialPort serialPort, byte[] buffer)
    {
      serialPort.Write(buffer, 0, buffer.Length);
    }
  }

  /// <summary>
  /// Bytes received from the base station, cut into node packets:
  /// SOP (0xAA), delivery flags, data type, node address (MSB first), payload length N,
  /// N payload bytes, node RSSI, station RSSI, 16-bit sum of the bytes after the SOP (MSB first).
  /// Each complete packet becomes the last response, read through the members below.
  /// </summary>
  public static class InputBufferStation
  {
    private const int HeaderLength = 6;
    private const int TrailerLength = 4;
    // Data types of sampled-data packets: low duty cycle and synchronized sampling
    private const byte LdcDataType = 0x04;
    private const byte SyncDataType = 0x0A;

    private static readonly object sync = new object();
    private static readonly List<byte> pending = new List<byte>();
    private static volatile bool responseReceived;
    private static volatile bool writeResponseReceived;
    private static MicrostrainValues values = new MicrostrainValues();

    public static ushort NodeAddress { get; private set; }
    public static short NodeRSSI { get; private set; }
    public static short StationRSSI { get; private set; }
    public static ushort EEPROMValue { get; private set; }
    public static ushort SensorValue { get; private set; }
    public static int SweepCount { get; private set; }

    public static void ClearResponseState() { responseReceived = false; }
    public static bool CheckResponseState() { return responseReceived; }
    public static void ClearWriteResponseState() { writeResponseReceived = false; }
    public static bool CheckWriteResponseState() { return writeResponseReceived; }

    public static MicrostrainValues GetValues()
    {
      lock (sync)
        return values;
    }

    public static void EnqueueBuffer(byte[] data)
    {
      lock (sync)
      {
        pending.AddRange(data);
        while (true)
        {
          int sop = pending.IndexOf(NodeCommands.SOP);
          if (sop < 0) { pending.Clear(); return; }
          pending.RemoveRange(0, sop);
          if (pending.Count < HeaderLength) return;
          int length = HeaderLength + pending[5] + TrailerLength;
          if (pending.Count < length) return;
          byte[] packet = pending.GetRange(0, length).ToArray();
          int sum = (int)ChecksumComputer.Compute(packet, 1, length - 2, 0);
          if (sum != ((packet[length - 2] << 8) | packet[length - 1]))
          {
            // Not a packet start: look for the next SOP
            pending.RemoveAt(0);
            continue;
          }
          pending.RemoveRange(0, length);
          Parse(packet);
        }
      }
    }

    private static void Parse(byte[] packet)
    {
      int payloadLength = packet[5];
      NodeAddress = (ushort)((packet[3] << 8) | packet[4]);
      NodeRSSI = Utilities.ComputeRSSI(packet[HeaderLength + payloadLength]);
      StationRSSI = Utilities.ComputeRSSI(packet[HeaderLength + payloadLength + 1]);

      MicrostrainValues received = new MicrostrainValues();
      int first = HeaderLength;
      if (packet[2] == LdcDataType || packet[2] == SyncDataType)
      {
        // Sampled data: channel mask, sample rate, data type, sweep tick (MSB first), then samples
        SweepCount = (packet[first + 3] << 8) | packet[first + 4];
        received.SweepCount = SweepCount;
        first += 5;
      }
      int words = (HeaderLength + payloadLength - first) / 2;
      UInt16[] wordValues = new UInt16[words];
      for (int i = 0; i < words; i++)
        wordValues[i] = (UInt16)((packet[first + 2 * i] << 8) | packet[first + 2 * i + 1]);
      if (words == 1)
      {
        received.Value = wordValues[0];
        EEPROMValue = wordValues[0];
        SensorValue = wordValues[0];
      }
      else
        received.Value = wordValues;
      values = received;

      responseReceived = true;
      writeResponseReceived = true;
    }
  }
}
