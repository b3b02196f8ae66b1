// Stands in for the MBT Bluetooth EMG acquisition library (MBTAPI): the serial link to the MobiEmg box, its
// acquisition parameters and the data it delivers. The port is never opened: no box answers, so commands report
// that nothing was sent and nothing is ever read.
using System;
using System.Collections.Generic;

namespace MBTAPI
{
    /// <summary>Acquisition parameters sent to the box.</summary>
    public class MBTParamAcq
    {
        public bool vBluetoothTransmit, vSDCardSave, vCommonMode, vFrequenceUtilisateur, vEnvelopeEnable, vNotch, vDERI,
            vFilterSpikes, vOffsetCompensation, vDerivation;
        public float vGenScale;
        public ushort vUniqueGain;
        public int vHighPassFilter, vStreamSegment, vFramesParDatagram, vEnvelopeTimeConstant;
    }

    /// <summary>Samples of one channel in a datagram.</summary>
    public class MBTAcqChannel
    {
        public int ChannelNum;
        public short[] Samples = new short[0];
    }

    /// <summary>A datagram: the samples of each channel and when it was received.</summary>
    public class MBTAcqData
    {
        public TimeSpan Time;
        public List<MBTAcqChannel> Channels = new List<MBTAcqChannel>();
    }

    /// <summary>The serial link to the box (port number, baud rate, data bits, parity, stop bits).</summary>
    public class MBTComPort
    {
        public enum eCommand { stateOn, mesLowLevel }

        public bool mFastAcquiring;

        public MBTComPort(int portNumber, int baudRate, int dataBits, bool parity, int stopBits)
        {
            PortNumber = portNumber;
            BaudRate = baudRate;
        }

        public int PortNumber { get; }
        public int BaudRate { get; }
        public bool IsAcquiring { get; protected set; }

        /// <summary>Sends a command with its arguments; the text sent, or null when no box is connected.</summary>
        public string SendingCommand(eCommand command, params double[] arguments) => null;

        /// <summary>Asks the box for its mode; no box answers.</summary>
        public bool DetectMode() => false;

        /// <summary>The next response of the box, or null.</summary>
        public string ReadingNextResponse() => null;

        /// <summary>The last converter frame received.</summary>
        public byte[] getAdc() => new byte[0];

        /// <summary>Splits a converter frame into its code, channel and sample count.</summary>
        public void DecodToShorts(byte[] frame, out char code, out byte channel, out int samples)
        {
            code = frame.Length > 0 ? (char)frame[0] : '\0';
            channel = frame.Length > 1 ? frame[1] : (byte)0;
            samples = frame.Length > 3 ? BitConverter.ToUInt16(frame, 2) : 0;
        }

        public void SendString(byte[] bytes) { }
        public void RAZ() => IsAcquiring = false;
        public void CreateGrid(int rows) { }
    }

    /// <summary>The link as the acquisition forms use it; building one opens nothing.</summary>
    public class BlueCommPort : MBTComPort
    {
        public BlueCommPort(int portNumber, int baudRate, int dataBits, bool parity, int stopBits)
            : base(portNumber, baudRate, dataBits, parity, stopBits) { }
    }
}
