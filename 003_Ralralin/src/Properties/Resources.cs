using System.Drawing;
using System.Text.RegularExpressions;

namespace Ralralin.Properties
{
    /// <summary>
    /// The program's images are not embedded: each one is given as a blank transparent bitmap of the size
    /// its name tells (16, 24, 32, 48 or 64 pixels, 16 otherwise), so that screens drawing them still work.
    /// </summary>
    internal partial class Resources
    {
        private static Bitmap Placeholder(string name)
        {
            int size = 16;
            Match m = Regex.Match(name, @"(16|24|32|48|64)$");
            if (m.Success)
                size = int.Parse(m.Value);
            Bitmap bitmap = new Bitmap(size, size);
            bitmap.MakeTransparent();
            return bitmap;
        }

        /// <summary>
        /// A blank 16x16 icon, written as a 32-bit icon file in memory.
        /// </summary>
        private static Icon PlaceholderIcon()
        {
            const int size = 16;
            int pixels = size * size * 4, mask = size * 4, image = 40 + pixels + mask;
            using (var stream = new System.IO.MemoryStream())
            using (var w = new System.IO.BinaryWriter(stream))
            {
                w.Write((short)0); w.Write((short)1); w.Write((short)1);
                w.Write((byte)size); w.Write((byte)size); w.Write((byte)0); w.Write((byte)0);
                w.Write((short)1); w.Write((short)32); w.Write(image); w.Write(6 + 16);
                w.Write(40); w.Write(size); w.Write(size * 2); w.Write((short)1); w.Write((short)32);
                w.Write(0); w.Write(pixels + mask); w.Write(0); w.Write(0); w.Write(0); w.Write(0);
                w.Write(new byte[pixels + mask]);
                w.Flush();
                stream.Position = 0;
                return new Icon(stream);
            }
        }

        internal static Bitmap _3dots { get => Placeholder("_3dots"); }
        internal static Bitmap _3dotMax { get => Placeholder("_3dotMax"); }
        internal static Bitmap closeMax { get => Placeholder("closeMax"); }
        internal static Bitmap closeMin { get => Placeholder("closeMin"); }

        /// <summary>
        /// Tool tips of the static measures window.
        /// </summary>
        internal static class StaticViewWndResources
        {
            internal static string CompAddActivity => "Add a measure";
            internal static string CompDelActivity => "Delete the measure";
            internal static string CompSendOut => "Send out";
            internal static string CompSendOutClipboard => "Send to the clipboard";
            internal static string CompSendOutPrinter => "Send to the printer";
            internal static string CompSendToReport => "Send to the report";
        }
    }
}
