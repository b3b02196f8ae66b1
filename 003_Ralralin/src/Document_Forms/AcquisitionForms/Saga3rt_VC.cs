/*
 * Connects to a camera over TCP on a fixed command port and sends it setup values, each as its own
 * small binary command frame. Connect returns a camera only when the connection completes within
 * the time out; the send methods and Disconnect then use the socket that Connect opened, so
 * Connect must succeed first. Saga3rtVCCmd builds each frame: a command byte, an optional
 * sub-command byte, then arguments appended most significant byte first into a buffer that grows
 * in steps of 40 bytes. Send writes only the bytes counted so far. The remaining types hold the
 * codes and field layouts for replies, image batch headers and per-image headers, a service with
 * its own socket and thread fields, and a Direct2D panel for live video.
 */
#nullable disable
using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Net.Sockets;
using System.Net;
using System.Threading;
using unvell.D2DLib;
using unvell.D2DLib.WinForm;

using Ralralin;
using DraleTix;

namespace Ralralin.Document_Forms.AcquisitionForms
{
    #region --- class SagaEthernetCam ----
    /// <summary>
    /// Implements a classical SAGA camera that communicates
    /// through an ethernet connection.
    /// </summary>
    internal class SagaEthernetCam : SagaCam
    {
        private IPAddress ipAddress;
        private Socket socket;
        private ASCIIEncoding asciiEncoding;
        private DeadMan deadMan;
        private int threshold;
        private int videoLiveShutter;
        private int imagesCount;
        private int bytesPerTarget;
        private byte[] receiveBuffer;
        private Saga3rtVCCmd startCaptureCmd;
        private Saga3rtVCCmd requestCaptureCmd;
        private byte[] targetsBuffer;
        private int targetsBufferLength;

        /// <summary>
        /// The port on which a camera takes the PC's commands.
        /// </summary>
        internal const int CommandPort = 5025;

        /// <summary>
        /// A camera found on the network is known by its address.
        /// </summary>
        private SagaEthernetCam(IPAddress ipAddress, Socket socket)
        {
            this.ipAddress = ipAddress;
            this.socket = socket;
            asciiEncoding = new ASCIIEncoding();
            // Sets fields inherited from SagaCam: the flag marks the camera as reached over
            // ethernet, and the id is the address's text form, so two cameras at different
            // addresses get different ids.
            ethernetCamera = true;
            id = ipAddress.ToString();
        }

        /// <summary>
        /// The camera at the address, when it answers within the time out; null otherwise.
        /// </summary>
        public static SagaEthernetCam Connect(IPAddress ipAddress, int timeOutMs)
        {
            // The socket family is taken from the address, so both IPv4 and IPv6 addresses can be
            // used.
            Socket socket = new Socket(ipAddress.AddressFamily, SocketType.Stream, ProtocolType.Tcp);
            try
            {
                // Starting the connect asynchronously and waiting on its handle bounds the wait to
                // timeOutMs; a plain Connect call could block for the system's own time out.
                IAsyncResult connection = socket.BeginConnect(ipAddress, CommandPort, null, null);
                if (connection.AsyncWaitHandle.WaitOne(timeOutMs))
                {
                    // EndConnect completes the connection and throws a SocketException if it was
                    // refused, which the catch below turns into a null result.
                    socket.EndConnect(connection);
                    return new SagaEthernetCam(ipAddress, socket);
                }
            }
            catch (SocketException)
            {
            }
            // Reached on a time out or a socket error; the unconnected socket is closed and the
            // caller gets null.
            socket.Close();
            return null;
        }

        public override IPAddress IpAddress => ipAddress;

        public override void Disconnect()
        {
            socket.Close();
        }

        /// <summary>
        /// The camera shows its number in the system.
        /// </summary>
        public override void DisplayNumber(int number)
        {
            // The number is cast to short, so a value outside -32768..32767 wraps: 70000 is sent
            // as 4464.
            Send(Saga3rtVCCmd.SetupSubCmd.SetCameraNumber, (short)number);
        }

        /// <summary>
        /// The settings loaded go to the camera: frame rate, threshold, markers to find and
        /// distortion correction.
        /// </summary>
        public override void ApplySettings()
        {
            // Each value goes in its own Setup frame, sent in this order; frequency and the other
            // values are truncated to 16 bits by the cast.
            Send(Saga3rtVCCmd.SetupSubCmd.SetFrequency, (short)frequency);
            Send(Saga3rtVCCmd.SetupSubCmd.SetThreshold, (short)base.Threshold);
            Send(Saga3rtVCCmd.SetupSubCmd.SetNumberOfMarkers, (short)nbMarkersToFind);
            // The flag is sent as a short, so enabled becomes the bytes 0x00 0x01 and disabled
            // 0x00 0x00.
            Send(Saga3rtVCCmd.SetupSubCmd.EnableDistorsionCorr, (short)(distorsionCorrEnabled ? 1 : 0));
        }

        /// <summary>
        /// Builds and sends one four-byte frame: for SetThreshold with 200 the bytes are 1, 5, 0,
        /// 200 (Setup code, sub-command, high byte, low byte).
        /// </summary>
        private void Send(Saga3rtVCCmd.SetupSubCmd subCmd, short value)
        {
            Saga3rtVCCmd cmd = new Saga3rtVCCmd(Saga3rtVCCmd.Cmd.Setup, (byte)subCmd);
            cmd.Add(value);
            cmd.Send(socket);
        }
    }
    #endregion


    #region --- Class DeadMan

        /// <summary>
        /// Class that implements a DeadMan service
        /// </summary>
        public class DeadMan
    {
        private Thread thread;
        private int sleepTime;
        private bool deadManEnabled;
        private Socket socket;
        /// <summary>
        /// The static counter is shared by every DeadMan object, while instanceId and counter
        /// belong to each object.
        /// </summary>
        private static int instanceCount;
        private int instanceId;
        private int counter;
    }
    #endregion

    #region --- Class Saga3rtVCCmd
    /// <summary>
    /// Implements a command for the PC-Saga communication.
    /// </summary>
    public class Saga3rtVCCmd
        {
        /// <summary>
        /// These byte values are written at index 0 of a frame and select what the camera does.
        /// </summary>
        public enum Cmd : byte
            {
            Setup = 1,
            CaptureBitmap = 2,
            CaptureJpeg = 3,
            GetHistogram = 4,
            FindThreshold = 5,
            CaptureRT = 6,
            SaveInterCameraParam = 7,
            ReadInterCameraParam = 8,
            SetDeadMan = 253,
            Idle = 254,
            End = 255
            }

        /// <summary>
        /// These values go at index 1 of a Setup frame and select which setting the following
        /// argument changes.
        /// </summary>
        public enum SetupSubCmd : byte
            {
            SetMaster = 1,
            SetMasterSync = 2,
            SetProcessMode = 3,
            SetMagnification = 4,
            SetThreshold = 5,
            SetTrigger = 6,
            SetFrequency = 7,
            SetLedCurrent = 8,
            SetCaptureShutter = 9,
            SetVideoLiveShutter = 10,
            SetFlash = 11,
            AdaptFlashToFrameRate = 12,
            EnableFlash = 13,
            SetCameraNumber = 14,
            DisplayErrNumber = 15,
            SetMarkerSizeLimits = 16,
            SetNumberOfMarkers = 17,
            subCmdSelectSamllOrBigMarkers = 18,
            DefineDeadZones = 19,
            UseDeadZones = 20,
            EnableDistorsionCorr = 21,
            SetMinNbImByBatch = 22,
        }

        /// <summary>
        /// Sub-command values used with the CaptureRT command.
        /// </summary>
        public enum CaptureRTSubCmd : byte
            {
            Start = 0,
            Request = 1,
            Stop = 2
            }

        /// <summary>
        /// Index 0 holds the command code and arguments start at index 1; lengthForArgs counts the
        /// bytes after the code, including a sub-command.
        /// </summary>
        private byte[] source;
        private int lengthForArgs;

        public Saga3rtVCCmd(Cmd cmd)
            {
            source = new byte[40];
            source[0] = (byte)cmd;
            lengthForArgs = 0;
            }

        /// <summary>
        /// The sub-command counts as the first argument byte, so a new frame has lengthForArgs 1
        /// and Length 2.
        /// </summary>
        public Saga3rtVCCmd(Cmd cmd, byte subCmd)
            {
            source = new byte[40];
            source[0] = (byte)cmd;
            source[1] = subCmd;
            lengthForArgs = 1;
            }

        /// <summary>
        /// Returns the whole buffer including unused trailing bytes; only the first Length bytes
        /// belong to the frame.
        /// </summary>
        public byte[] Bytes
            {
            get
                {
                return source;
                }
            }

        public int Length
            {
            get
                {
                return 1 + lengthForArgs;
                }
            }

        /// <summary>
        /// The setter changes the count without touching the buffer, so Length and Send follow the
        /// new value even if those bytes were never written.
        /// </summary>
        public int LengthForArgs
            {
            get
                {
                return lengthForArgs;
                }

            set
                {
                lengthForArgs = value;
                }
            }


        public void Add(byte value)
            {
            tryToAddAByte();
            // Writes at 1 plus the old count, then increments it, so each Add lands right after
            // the previous byte.
            source[1 + lengthForArgs++] = value;
            }

        public void Add(sbyte value)
            {
            tryToAddAByte();
            source[1 + lengthForArgs++] = (byte)value;
            }

        /// <summary>
        /// Big-endian: 0x1234 is stored as 0x12 then 0x34.
        /// </summary>
        public void Add(short value)
            {

            tryToAddAByte();
            source[1 + lengthForArgs++] = (byte)((value >> 8) & 0xFF);
            tryToAddAByte();
            source[1 + lengthForArgs++] = (byte)(value & 0xFF);
            }

        /// <summary>
        /// Big-endian: 0x01020304 is stored as the bytes 1, 2, 3, 4.
        /// </summary>
        public void Add(int value)
            {

            tryToAddAByte();
            source[1 + lengthForArgs++] = (byte)((value >> 24) & 0xFF);
            tryToAddAByte();
            source[1 + lengthForArgs++] = (byte)((value >> 16) & 0xFF);
            tryToAddAByte();
            source[1 + lengthForArgs++] = (byte)((value >> 8) & 0xFF);
            tryToAddAByte();
            source[1 + lengthForArgs++] = (byte)(value & 0xFF);
            }

        public void Add(double value)
            {

            tryToAddAByte();
            // The double's raw IEEE 754 bits are read as a ulong and written most significant
            // first, so the byte order does not depend on the machine; 1.0 becomes 3F F0 00 00 00
            // 00 00 00.
            ulong val = BitConverter.ToUInt64(BitConverter.GetBytes(value), 0);
            source[1 + lengthForArgs++] = (byte)((val >> 56) & 0xFF);
            tryToAddAByte();
            source[1 + lengthForArgs++] = (byte)((val >> 48) & 0xFF);
            tryToAddAByte();
            source[1 + lengthForArgs++] = (byte)((val >> 40) & 0xFF);
            tryToAddAByte();
            source[1 + lengthForArgs++] = (byte)((val >> 32) & 0xFF);
            tryToAddAByte();
            source[1 + lengthForArgs++] = (byte)((val >> 24) & 0xFF);
            tryToAddAByte();
            source[1 + lengthForArgs++] = (byte)((val >> 16) & 0xFF);
            tryToAddAByte();
            source[1 + lengthForArgs++] = (byte)((val >> 8) & 0xFF);
            tryToAddAByte();
            source[1 + lengthForArgs++] = (byte)(val & 0xFF);
            }

        /// <summary>
        /// Grows the buffer before the next write would fall past its end: with 40 bytes, writes
        /// reach index 39 when the count is 38, and when the count reaches 39 the buffer is copied
        /// into one of 80 bytes.
        /// </summary>
        private void tryToAddAByte()
            {
            if (1 + lengthForArgs >= source.Length)
                {
                byte[] newSource = new byte[source.Length + 40];
                for (int i = 0; i < source.Length; i++)
                    {
                    newSource[i] = source[i];
                    }

                source = newSource;
                }
            }

        public void Send(Socket socket)
            {
            // Sends from offset 0 for Length bytes, so the code, sub-command and all added
            // arguments go out together in one call.
            socket.Send(source, 0, Length, SocketFlags.None);
            }
        }
    #endregion

    #region --- Class Saga3rtVCCmds
    /// <summary>
    /// List of commands for the PC-Saga communication.
    /// </summary>
    public class Saga3rtVCCmds : System.Collections.Generic.List<Saga3rtVCCmd>
        {
        }
    #endregion

    #region --- Struct VCSagaCamReply
    /// <summary>
    /// Reply sent by the camera to the PC.
    /// </summary>
    public struct VCSagaCamReply
        {
        /// <summary>
        /// Reply codes, compared against the Code byte of a reply.
        /// </summary>
        public enum RepCode : int
            {
            NoError = 0,
            Histogram = 1,
            ImagThreshold = 2,
            InterCameraParam = 3
            }

        public byte Code;
        public byte[] Data;
        private int readIndex;
        }
    #endregion

    #region --- Struct PrefixImagBatch
    /// <summary>
    /// Header of a batch of images sent by the camera.
    /// </summary>
    public struct PrefixImagBatch
        {
        public int BytesCount;
        public int ImagesCount;
        public int BytesPerTarget;
        public int Magnification;
        public int FramePeriod;
        /// <summary>
        /// Matches the five 4-byte int fields above: 5 × 4 = 20 bytes.
        /// </summary>
        public const int Bytes = 20;
        }
    #endregion

    #region --- Struct ImHeader
    /// <summary>
    /// Header of one image inside a batch.
    /// </summary>
    public struct ImHeader
        {
        public int ImNumber;
        public int TargetsCount;
        public long TimeStamp;
        /// <summary>
        /// Matches the field sizes: two 4-byte ints plus one 8-byte long give 16 bytes.
        /// </summary>
        public const int Bytes = 16;
        }
    #endregion

    #region --- Class VideoCapturePanel
    /// <summary>
    /// Panel that displays a live video.
    /// </summary>
    public class VideoCapturePanel : D2DControl
        {
        /// <summary>
        /// The panel derives from D2DControl, so its drawing goes through the unvell.D2DLib
        /// Direct2D wrapper rather than GDI+.
        /// </summary>
        private VideoCaptureGraph videoCaptureGraph;
        private VideoCapturerContextMenu videoCapturerCntxMenu;
        private int videoId;
        private bool updating;
        private Rectangle sourceRect;
        private Rectangle destRect;
        private Thread refreshThread;
        private bool stopRefresh;
        private Bitmap lastImage;
        private Ralralin.CaptureUserControls.DirectShowSupplementarySettings supplementarySettings;
        private int refreshLatency;
        }
    #endregion
}
#nullable restore
