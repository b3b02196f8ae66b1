using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace Ralralin
{
    /// <summary>
    /// Small conversions the database save paths share.
    /// </summary>
    public static class CStd
    {
        /// <summary>The image encoded in the given format.</summary>
        public static byte[] ImageToByteArray(Image image, ImageFormat format)
        {
            using (var ms = new MemoryStream())
            {
                image.Save(ms, format);
                return ms.ToArray();
            }
        }

        /// <summary>The extension of a file name, without its dot and in lower case ("" when it has none).</summary>
        public static string getExtension(string fileName)
        {
            return (Path.GetExtension(fileName ?? "") ?? "").TrimStart('.').ToLowerInvariant();
        }
    }
}
