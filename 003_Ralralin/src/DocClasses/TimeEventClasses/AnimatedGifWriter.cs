using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace Ralralin.DocClasses.TimeEventClasses
{
    /// <summary>
    /// Writes an animated GIF: each frame is encoded as a GIF by GDI+ and its image block is appended, after a
    /// graphic control extension giving the frame's delay; the file loops for ever.
    /// </summary>
    public class AnimatedGifWriter : IDisposable
    {
        private readonly Stream stream;
        private readonly int width, height;
        private bool headerWritten;

        /// <summary>
        /// Delay between frames, in hundredths of a second.
        /// </summary>
        public int Delay { get; set; } = 10;

        public AnimatedGifWriter(string fileName, int width, int height)
        {
            stream = new FileStream(fileName, FileMode.Create, FileAccess.Write);
            this.width = width;
            this.height = height;
        }

        public void AddFrame(Image image)
        {
            byte[] gif;
            using (Bitmap frame = new Bitmap(width, height))
            {
                using (Graphics g = Graphics.FromImage(frame))
                    g.DrawImage(image, 0, 0, width, height);
                using (MemoryStream ms = new MemoryStream())
                {
                    frame.Save(ms, ImageFormat.Gif);
                    gif = ms.ToArray();
                }
            }

            // header (6), logical screen descriptor (7), global colour table
            int flags = gif[10];
            int globalTable = (flags & 0x80) != 0 ? 3 * (1 << ((flags & 7) + 1)) : 0;
            int pos = 13 + globalTable;
            if (!headerWritten)
            {
                stream.Write(gif, 0, pos);
                // Netscape application extension: loop for ever
                stream.Write(new byte[] { 0x21, 0xFF, 0x0B }, 0, 3);
                byte[] app = System.Text.Encoding.ASCII.GetBytes("NETSCAPE2.0");
                stream.Write(app, 0, app.Length);
                stream.Write(new byte[] { 0x03, 0x01, 0x00, 0x00, 0x00 }, 0, 5);
                headerWritten = true;
            }

            // graphic control extension with the delay
            stream.Write(new byte[] { 0x21, 0xF9, 0x04, 0x00, (byte)(Delay & 0xFF), (byte)(Delay >> 8), 0x00, 0x00 }, 0, 8);

            // the frame's own blocks, without its extensions nor its trailer
            while (pos < gif.Length && gif[pos] != 0x3B)
            {
                if (gif[pos] == 0x21)
                {
                    pos += 2;
                    while (gif[pos] != 0)
                        pos += gif[pos] + 1;
                    pos++;
                }
                else if (gif[pos] == 0x2C)
                {
                    int start = pos;
                    int local = gif[pos + 9];
                    pos += 10 + ((local & 0x80) != 0 ? 3 * (1 << ((local & 7) + 1)) : 0);
                    // if the frame has no local table, its palette is the global one: copy it as a local table
                    pos++; // LZW minimum code size
                    while (gif[pos] != 0)
                        pos += gif[pos] + 1;
                    pos++;
                    if ((local & 0x80) == 0 && globalTable > 0)
                    {
                        stream.Write(gif, start, 9);
                        stream.WriteByte((byte)(0x80 | (flags & 7)));
                        stream.Write(gif, 13, globalTable);
                        stream.Write(gif, start + 10, pos - start - 10);
                    }
                    else
                        stream.Write(gif, start, pos - start);
                }
                else
                    break;
            }
        }

        public void Close()
        {
            if (headerWritten)
                stream.WriteByte(0x3B);
            stream.Close();
        }

        public void Dispose() => Close();
    }
}
