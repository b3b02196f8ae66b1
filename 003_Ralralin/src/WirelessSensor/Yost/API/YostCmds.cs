namespace Ralralin.WirelessSensor.Yost.API
{
    /// <summary>
    /// Who a reply comes from: the dongle, or a broadcast; other values are the logical ids of the sensors.
    /// </summary>
    public enum YostSenderIDs : byte
    {
        YostReplyIDDongle = 250,
        YostReplyIDBroadcast = 255
    }

    /// <summary>
    /// Framing of the Yost serial protocol. A command is the start byte (250 for the dongle, 246 for a wireless
    /// sensor, then the sensor address), the command byte, its payload and a checksum. A reply is the sender id,
    /// the command echo, the payload length, the payload and a checksum. A checksum is the sum, modulo 256, of the
    /// bytes between the leading byte and the checksum.
    /// </summary>
    public static class YostCmds
    {
        /// <summary>Payload length of a dongle command; no length given means none.</summary>
        public static int DongleCmdSize(YostDongleCmds cmd, int dataLength = -1) => dataLength < 0 ? 0 : dataLength;

        /// <summary>Payload length of a sensor command; no length given means none.</summary>
        public static int SensorCmdSize(YostSensorCmds cmd, int dataLength = -1) => dataLength < 0 ? 0 : dataLength;

        /// <summary>Checksum of a frame whose last byte is the checksum slot.</summary>
        public static byte PackageChecksum(byte[] frame)
        {
            int sum = 0;
            for (int i = 1; i < frame.Length - 1; ++i)
                sum += frame[i];
            return (byte)sum;
        }

        /// <summary>
        /// Looks for a whole reply in buffer from recvIdx on. On success recvIdx points past the reply and bufLen
        /// holds the count of bytes after it; bytes that cannot start a valid reply are skipped. False when no
        /// whole reply is there yet (recvIdx then points at the first byte still to parse).
        /// </summary>
        public static bool CheckRecvBuffer(byte[] buffer, ref int bufLen, ref int recvIdx, out int senderID, out int dataID, out int dataSize)
        {
            senderID = dataID = dataSize = 0;
            while (bufLen - recvIdx >= 4)
            {
                int size = buffer[recvIdx + 2];
                if (bufLen - recvIdx < size + 4)
                    return false;
                int sum = 0;
                for (int i = recvIdx + 1; i < recvIdx + 3 + size; ++i)
                    sum += buffer[i];
                if ((byte)sum != buffer[recvIdx + 3 + size])
                {
                    ++recvIdx;
                    continue;
                }
                senderID = buffer[recvIdx];
                dataID = buffer[recvIdx + 1];
                dataSize = size;
                recvIdx += size + 4;
                bufLen -= recvIdx;
                return true;
            }
            return false;
        }
    }
}
