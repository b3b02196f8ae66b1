/*
 * Covers three parts of the Saga camera path. Internal parameters read from a binary stream drive
 * the lens undistorder. Numbered targets are turned into an Image2D and copied into a capture
 * reply. A setup command is serialised onto a real loopback TCP socket, and the test checks the
 * exact bytes the camera end receives.
 */
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using Ralralin.DocClasses;
using Ralralin.DocClasses.DataAccess;
using Ralralin.Document_Forms.AcquisitionForms;
using Xunit;

namespace Ralralin.Tests.Cameras
{
    public class SagaCamTests
    {
        [Fact]
        public void UndistorderMovesADistortedPointBackWhereTheLensWouldShowItWithoutDistortion()
        {
            // Older layout: ratio 1, center (320, 240), focal 100 px, skew 0, then k1 0.1 and no other factor.
            var stream = new MemoryStream();
            var writer = new BinaryWriter(stream);
            // The ten doubles are written in the order the comment above lists; GetFrom reads them
            // back from the start of the stream.
            foreach (double d in new[] { 1.0, 320, 240, 100, 0, 0.1, 0, 0, 0, 0 }) writer.Write(d);
            stream.Position = 0;
            var param = new CameraInternalParam();
            // The second argument chooses the stream layout that GetFrom expects, and this test
            // relies on that layout being the ten-double one written above.
            param.GetFrom(new BinaryReader(stream), 0x10100);
            var cam = new SagaCam { CameraInternalParameters = param };
            // The undistorder is created only once the parameters are assigned, so it uses the
            // values read above.
            cam.CreateUndistorder();

            // Normalized (0.6, 0.8) has r = 1, so k1 pushes it out by 10%: seen at (386, 328), (380, 320) without the lens.
            SPoint2D corrected = cam.Undistorder.CorrectDistorsion(new SPoint2D(386, 328, 4, 2));

            // Worked check: (380, 320) normalises to ((380-320)/100, (320-240)/100) = (0.6, 0.8),
            // and r² = 1 scales it by 1 + 0.1 to (0.66, 0.88), which is (386, 328) in pixels; the
            // Number 4 and Size 2 pass through unchanged.
            Assert.Equal(new[] { 380, 320, 4, 2 }, new[] { corrected.X, corrected.Y, corrected.Number, corrected.Size });
        }

        [Fact]
        public void CaptureReplyKeepsTheNumbersOfTheNumberedPoints()
        {
            // Two targets carry numbers 0 and 1, and the third is unnumbered (-1), so the test can
            // check that both kinds survive the copy.
            var targets = new[] { new VCTarget { x = 10, y = 20, size = 3, num = 0 }, new VCTarget { x = 30, y = 40, size = 3, num = 1 }, new VCTarget { x = 50, y = 60, size = 3, num = -1 } };
            Image2D image = VCTarget.TargetsToImage2D(targets);
            var reply = new MarkersCaptureReply(1, 1);
            reply.UpdateTargetsFrom(0, image);

            // With the numbered targets 0 and 1, the image reports 2 as its HighestNumber.
            Assert.Equal(2, image.HighestNumber);
            Assert.Equal(3, reply.targetsCounts[0]);
            // The reply keeps all three targets in their input order, including the -1, and the
            // third target keeps its x of 50.
            Assert.Equal(new short[] { 0, 1, -1 }, System.Array.ConvertAll(reply.targets[0], t => t.num));
            Assert.Equal(50, reply.targets[0][2].x);
        }

        [Fact]
        public void SetupCommandGoesToTheCameraAsCodeSubCodeThenBigEndianArguments()
        {
            // Port 0 lets the system choose a free loopback port, which is then read back from
            // LocalEndpoint.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            using (var client = new TcpClient())
            {
                client.Connect(IPAddress.Loopback, ((IPEndPoint)listener.LocalEndpoint).Port);
                using (Socket camera = listener.AcceptSocket())
                {
                    // The expected bytes are 1 for Setup and 7 for SetFrequency, then the short
                    // 0x0102 as 1, 2 and the int 0x03040506 as 3, 4, 5, 6, so both arguments go
                    // out most significant byte first.
                    var cmd = new Saga3rtVCCmd(Saga3rtVCCmd.Cmd.Setup, (byte)Saga3rtVCCmd.SetupSubCmd.SetFrequency);
                    cmd.Add((short)0x0102);
                    cmd.Add(0x03040506);
                    cmd.Send(client.Client);

                    var received = new byte[16];
                    int count = 0;
                    while (count < 8) count += camera.Receive(received, count, received.Length - count, SocketFlags.None);
                    Assert.Equal(new byte[] { 1, 7, 1, 2, 3, 4, 5, 6 }, received.Take(count).ToArray());
                }
            }
            listener.Stop();
        }
    }
}
