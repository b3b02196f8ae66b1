/*
 * Builds small C3D files in memory and reads them back with C3DReader. WriteC3D lays out a header
 * block, a parameter section in blocks 2 and 3, and one 512-byte block per frame from byte 1536.
 * Local functions write the header words, the parameter records and the data values. The tests
 * read labels, points, analogs and scaled integer data, convert DEC reals, and refuse a file whose
 * key byte is wrong.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Ralralin.Document_Forms.ImportExport;
using Xunit;

namespace Ralralin.Tests.Forms
{
    public class C3DReaderTests
    {
        /// <summary>
        /// An Intel C3D file: 2 points over 3 frames at 100 Hz stored as floats, one analog channel
        /// sampled twice a frame, and a POINT group with the labels; with events, 3 events in the header (RHS,
        /// LHS, RTO at 0.5, 1 and 1.5 s) and 3 in an EVENT group (Foot Strike at 0.62 s, Foot Off at 1 min 1.1 s,
        /// the program's own label of a left foot strike of the Gait category at 2 s). With analogs, 12 channels
        /// (Fx, Fy, Fz, Mx, My, Mz, then EMG1 to EMG6) at 200 Hz in an ANALOG group: sample s of channel c stored as
        /// (c + 1) * (s + 1) + 1, for (stored - 1) * 10 * 0.5 = 5 * (c + 1) * (s + 1) in its unit. With mid, a third point MID at (50, 2, 3).
        /// </summary>
        internal static byte[] WriteC3D(bool intData, bool events = false, bool analogs = false, bool mid = false, int frames = 3)
        {
            int channels = analogs ? 12 : 1, points = mid ? 3 : 2;
            // Three 512-byte blocks (the header and two parameter blocks) come before the data. A
            // frame takes at most 36 values of 4 bytes, so 512 bytes per frame suffice.
            var file = new byte[1536 + 512 * frames];
            // Header word n, counted from 1, is the 16-bit value at byte (n - 1) · 2.
            void Word(int n, short v) => BitConverter.GetBytes(v).CopyTo(file, (n - 1) * 2);
            // Byte 0 points to the first parameter block, 2; byte 1 is the C3D key 0x50, which the
            // last test clears.
            file[0] = 2; file[1] = 0x50;
            // Words 2 to 6 hold the number of points, the analog values per frame (2 samples of
            // each channel), first frame 1, last frame, and a maximum interpolation gap of 10.
            Word(2, (short)points); Word(3, (short)(2 * channels)); Word(4, 1); Word(5, (short)frames); Word(6, 10);
            // The scale float of words 7 and 8: a negative value marks float data, and 0.5 scales
            // integer data.
            BitConverter.GetBytes(intData ? 0.5f : -1f).CopyTo(file, 12);
            // Word 9 puts the data at block 4, word 10 gives 2 analog samples per frame, and bytes
            // 20 to 23 hold the 100 Hz frame rate.
            Word(9, 4); Word(10, 2);
            BitConverter.GetBytes(100f).CopyTo(file, 20);

            // Parameter section header: first parameter block, the key, 2 blocks, and processor
            // type 84, which is read as PC.
            var p = new List<byte> { 1, 0x50, 2, 84 };
            // Each record is a name length, then an id (negative for a group, the parameter's
            // group number otherwise), then the name. A 16-bit offset to the next record follows,
            // counted from the offset's own first byte, and then the body.
            void Record(sbyte id, string name, byte[] body)
            {
                p.Add((byte)name.Length); p.Add((byte)id); p.AddRange(Encoding.ASCII.GetBytes(name));
                p.AddRange(BitConverter.GetBytes((short)(body.Length + 2))); p.AddRange(body);
            }
            Record(-1, "POINT", new byte[] { 0 });
            // Character array: type -1, 2 dimensions of 4 characters by the number of points, and
            // a zero description length after the text.
            var labels = new List<byte> { unchecked((byte)-1), 2, 4, (byte)points };
            labels.AddRange(Encoding.ASCII.GetBytes(mid ? "HEELTOE MID " : "HEELTOE "));
            labels.Add(0);
            Record(1, "LABELS", labels.ToArray());
            var used = new List<byte> { 2, 0 };
            used.AddRange(BitConverter.GetBytes((short)points)); used.Add(0);
            Record(1, "USED", used.ToArray());
            if (events)
            {
                // Header word 153 gives 3 events; their times, flags and 4-character labels sit at
                // bytes 308, 380 and 396.
                Word(153, 3);
                for (int i = 0; i < 3; i++)
                {
                    BitConverter.GetBytes(0.5f * (i + 1)).CopyTo(file, 308 + 4 * i);
                    file[380 + i] = 1;
                    Encoding.ASCII.GetBytes(new[] { "RHS ", "LHS ", "RTO " }[i]).CopyTo(file, 396 + 4 * i);
                }
                Record(-2, "EVENT", new byte[] { 0 });
                var eventLabels = new List<byte> { unchecked((byte)-1), 2, 20, 3 };
                eventLabels.AddRange(Encoding.ASCII.GetBytes("Foot Strike         Foot Off            ~76~72~83~13~~Gait~2"));
                eventLabels.Add(0);
                Record(2, "LABELS", eventLabels.ToArray());
                // Float array of 2 by 3: each event is a minutes and seconds pair, so (1, 1.1) is
                // 61.1 s.
                var times = new List<byte> { 4, 2, 2, 3 };
                foreach (float t in new[] { 0f, 0.62f, 1f, 1.1f, 0f, 2f })
                    times.AddRange(BitConverter.GetBytes(t));
                times.Add(0);
                Record(2, "TIMES", times.ToArray());
                var eventsUsed = new List<byte> { 2, 0 };
                eventsUsed.AddRange(BitConverter.GetBytes((short)3)); eventsUsed.Add(0);
                Record(2, "USED", eventsUsed.ToArray());
            }
            if (analogs)
            {
                Record(-3, "ANALOG", new byte[] { 0 });
                var analogLabels = new List<byte> { unchecked((byte)-1), 2, 4, 12 };
                analogLabels.AddRange(Encoding.ASCII.GetBytes("Fx  Fy  Fz  Mx  My  Mz  EMG1EMG2EMG3EMG4EMG5EMG6"));
                analogLabels.Add(0);
                Record(3, "LABELS", analogLabels.ToArray());
                var analogUnits = new List<byte> { unchecked((byte)-1), 2, 4, 12 };
                analogUnits.AddRange(Encoding.ASCII.GetBytes("N   N   N   N.m N.m N.m mV  mV  mV  mV  mV  mV  "));
                analogUnits.Add(0);
                Record(3, "UNITS", analogUnits.ToArray());
                var rate = new List<byte> { 4, 0 };
                rate.AddRange(BitConverter.GetBytes(200f)); rate.Add(0);
                Record(3, "RATE", rate.ToArray());
                // Scale is a float array of 12 and offset an integer array of 12, one per channel:
                // 10 and 1 each.
                var scale = new List<byte> { 4, 1, 12 };
                var offset = new List<byte> { 2, 1, 12 };
                for (int c = 0; c < channels; c++)
                {
                    scale.AddRange(BitConverter.GetBytes(10f));
                    offset.AddRange(BitConverter.GetBytes((short)1));
                }
                scale.Add(0); offset.Add(0);
                Record(3, "SCALE", scale.ToArray());
                Record(3, "OFFSET", offset.ToArray());
                var genScale = new List<byte> { 4, 0 };
                genScale.AddRange(BitConverter.GetBytes(0.5f)); genScale.Add(0);
                Record(3, "GEN_SCALE", genScale.ToArray());
            }
            p.CopyTo(file, 512);

            int pos = 1536;
            void Num(float v)
            {
                // Integer data store each value as a truncated 16-bit short, float data as 4
                // bytes.
                byte[] b = intData ? BitConverter.GetBytes((short)v) : BitConverter.GetBytes(v);
                b.CopyTo(file, pos); pos += b.Length;
            }
            for (int f = 0; f < frames; f++)
            {
                // Point 0 is (10f + 1, 2, 3) with residual 0; at frame 1, point 1 is left empty
                // with residual -1.
                Num(10 * f + 1); Num(2); Num(3); Num(0);
                if (f == 1) { Num(0); Num(0); Num(0); Num(-1); }
                else { Num(100); Num(200 + f); Num(300); Num(0); }
                if (mid) { Num(50); Num(2); Num(3); Num(0); }
                // Two analog samples per frame, channel by channel. With one channel, float data
                // give s / 2 + 0.5 for odd s, so sample 5 reads 2.5, while integer data give s /
                // 2.
                for (int s = 2 * f; s < 2 * f + 2; s++)
                    for (int c = 0; c < channels; c++)
                        Num(analogs ? (c + 1) * (s + 1) + 1 : s / 2 + 0.5f * (s % 2) * (intData ? 0 : 1));
            }
            return file;
        }

        [Fact]
        public void ReadsTheLabelsPointsAndAnalogsOfAFile()
        {
            string path = Path.GetTempFileName();
            try
            {
                File.WriteAllBytes(path, WriteC3D(false));
                C3DReader c3d = C3DReader.Read(path);

                Assert.Equal(ProcessorType.PC, c3d.Processor);
                Assert.Equal(3, c3d.Header.NbIm);
                Assert.Equal(100f, c3d.Header.videoFreq);
                Assert.Equal(1, c3d.Header.nbADChannels);
                Assert.Equal(new[] { "HEEL", "TOE" }, c3d.PointLabels);
                Assert.Equal(new[] { 2f }, c3d.GetValues("POINT:USED"));
                // Frame 2 holds point 0 at (10 · 2 + 1, 2, 3).
                Assert.Equal(new[] { 21f, 2f, 3f }, c3d.Points[2][0]);
                Assert.Equal(new[] { 100f, 202f, 300f }, c3d.Points[2][1]);
                // The residual -1 at frame 1 leaves point 1 without coordinates.
                Assert.Null(c3d.Points[1][1]);
                Assert.Equal(2.5f, c3d.Analogs[5][0]);
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void IntegerDataAreScaled()
        {
            var c3d = new C3DReader();
            c3d.Read(WriteC3D(true));

            Assert.False(c3d.Header.dataAreFloats);
            // The stored 21, 2 and 3 are each scaled by 0.5.
            Assert.Equal(new[] { 10.5f, 1f, 1.5f }, c3d.Points[2][0]);
        }

        [Fact]
        public void DecRealsAreReadFromTheirSwappedWords()
        {
            var dec = new C3DBitConverterDEC();
            Assert.Equal(1f, dec.ToSingle(new byte[] { 0x80, 0x40, 0, 0 }, 0));
            Assert.Equal(-2.5f, dec.ToSingle(new byte[] { 0x20, 0xC1, 0, 0 }, 0));
        }

        [Fact]
        public void AFileWithoutTheC3DKeyIsRefused()
        {
            byte[] data = WriteC3D(false);
            // Clearing byte 1, the key, makes Read throw InvalidDataException.
            data[1] = 0;
            Assert.Throws<InvalidDataException>(() => new C3DReader().Read(data));
        }
    }
}
