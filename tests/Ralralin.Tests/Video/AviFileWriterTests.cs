/*
 * Writes small Mono8 test frames to AVI files with AviFileWriter and checks the bytes by walking
 * the RIFF chunk tree. WriteFrames allocates the frames in unmanaged memory and records them in
 * the caller's list. Dispose frees that list and deletes the temporary folder after each test. One
 * test reads the header fields and the first uncompressed frame back. The other writes with the
 * Bic0 Bayer compressor and checks that decoding the first compressed chunk gives the first frame
 * exactly.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using BioGenICam;
using Xunit;

namespace Ralralin.Tests.Video
{
    public unsafe class AviFileWriterTests : IDisposable
    {
        /// <summary>
        /// Unmanaged frame buffers; they stay allocated until Dispose frees them, and the Bic0 test
        /// reads the first one after writing.
        /// </summary>
        private readonly List<IntPtr> frames = new List<IntPtr>();
        private readonly string dir = Path.Combine(Path.GetTempPath(), "avi-" + Guid.NewGuid().ToString("N"));

        public AviFileWriterTests() => Directory.CreateDirectory(dir);

        public void Dispose()
        {
            frames.ForEach(Marshal.FreeHGlobal);
            Directory.Delete(dir, true);
        }

        /// <summary>
        /// Writes count Mono8 frames (frame k: pixel value k*50 + x + y) and returns the file.
        /// </summary>
        internal static string WriteFrames(string fileName, int w, int h, int count, List<IntPtr> frames, Action<AviFileWriter> setup = null)
        {
            for (int k = 0; k < count; k++)
            {
                IntPtr f = Marshal.AllocHGlobal(w * h);
                for (int i = 0; i < w * h; i++)
                    ((byte*)f)[i] = (byte)(k * 50 + i % w + i / w);
                frames.Add(f);
            }
            using var writer = new AviFileWriter(w, h) { PixelFormat = PixelFormatGenICam.Mono8, FrameRate = 25, ShowError = false };
            setup?.Invoke(writer);
            // The writer receives the raw pointers of the collected frames and the count to write.
            writer.PrepareImagPtrArray(new List<nint>(frames.ConvertAll(p => (nint)p)), count);
            // WriteToAviFile must return 0 for the written file to be checked.
            Assert.Equal(0, writer.WriteToAviFile(fileName));
            return fileName;
        }

        /// <summary>
        /// The chunks of the file, walked through the RIFF lists: (id, data offset, size).
        /// </summary>
        private static List<(string id, int offset, int size)> Chunks(byte[] avi)
        {
            var chunks = new List<(string, int, int)>();
            void Walk(int start, int end)
            {
                // Each chunk starts with a four-byte id and a 32-bit size ahead of its data; the
                // loop stops when fewer than eight bytes remain before end.
                for (int p = start; p + 8 <= end;)
                {
                    string id = Encoding.ASCII.GetString(avi, p, 4);
                    int size = BitConverter.ToInt32(avi, p + 4);
                    chunks.Add((id, p + 8, size));
                    if (id == "LIST" || id == "RIFF")
                        Walk(p + 12, p + 8 + size);
                    // Data is padded to an even length, so a chunk of size 5 advances 8 + 5 + 1 =
                    // 14 bytes.
                    p += 8 + size + (size & 1);
                }
            }
            Walk(0, avi.Length);
            return chunks;
        }

        [Fact]
        public void WrittenAviReadsBackWithItsSizeFrameCountAndFirstFrame()
        {
            const int w = 30, h = 20;
            byte[] avi = File.ReadAllBytes(WriteFrames(Path.Combine(dir, "a.avi"), w, h, 3, frames));
            var chunks = Chunks(avi);

            Assert.Equal("AVI ", Encoding.ASCII.GetString(avi, 8, 4));
            var avih = chunks.Find(c => c.id == "avih");
            // The main AVI header holds the total frame count at data offset 16, the width at 32
            // and the height at 36.
            Assert.Equal(3, BitConverter.ToInt32(avi, avih.offset + 16));
            Assert.Equal(w, BitConverter.ToInt32(avi, avih.offset + 32));
            Assert.Equal(h, BitConverter.ToInt32(avi, avih.offset + 36));
            var strf = chunks.Find(c => c.id == "strf");
            // Offset 14 of the stream format is the bitmap header's bit count, which is 8 for
            // Mono8.
            Assert.Equal(8, BitConverter.ToInt16(avi, strf.offset + 14));

            var images = chunks.FindAll(c => c.id == "00db");
            Assert.Equal(3, images.Count);
            // Each idx1 entry takes 16 bytes, so three frames give a 48-byte index.
            Assert.Equal(3, chunks.Find(c => c.id == "idx1").size / 16);
            // Rows are padded to a multiple of four bytes: width 30 gives a stride of 32.
            int stride = (w + 3) & ~3;
            // Rows are stored bottom-up, so image row y sits at stored row h - 1 - y; frame 0
            // holds x + y.
            for (int y = 0; y < h; y++)
                for (int x = 0; x < w; x++)
                    Assert.Equal((byte)(x + y), avi[images[0].offset + (h - 1 - y) * stride + x]);
        }

        [Fact]
        public void FramesCodedByABayerCompressorDecodeToTheFrames()
        {
            const int w = 32, h = 24;
            byte[] avi = File.ReadAllBytes(WriteFrames(Path.Combine(dir, "b.avi"), w, h, 2, frames,
                writer => writer.BayerCompressor = BayerCompressors.Bic0));
            var chunks = Chunks(avi);
            var strh = chunks.Find(c => c.id == "strh");
            // Offset 4 of the stream header is the handler code, which must name the compressor.
            Assert.Equal("BIC0", Encoding.ASCII.GetString(avi, strh.offset + 4, 4));

            // Compressed frames are stored as 00dc chunks instead of the 00db chunks of raw
            // frames.
            var first = chunks.Find(c => c.id == "00dc");
            var back = new byte[w * h];
            fixed (byte* src = &avi[first.offset])
            fixed (byte* dst = back)
                Assert.True(new Bic0Decompressor().Decompress(src, dst));
            var expected = new byte[w * h];
            // The expected pixels are copied straight from the first unmanaged frame.
            Marshal.Copy(frames[0], expected, 0, w * h);
            Assert.Equal(expected, back);
        }
    }
}
