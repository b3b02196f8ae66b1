using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.Reflection;
using System.Resources;
using System.Text.RegularExpressions;

namespace IxlaLix
{
    /// <summary>
    /// Resource manager of the library's Resources class that stands in for entries the assembly
    /// does not carry: a missing image is a blank (transparent) bitmap, sized from its name
    /// ("FullBody19x32" is 19x32, "checkAll16" is 16x16, the body views and their muscle overlays
    /// all 150x255, others 16x16); a missing string is its name split into words
    /// ("LeftDeltoid" is "Left Deltoid").
    /// </summary>
    internal class PlaceholderResourceManager : ResourceManager
    {
        public PlaceholderResourceManager(string baseName, Assembly assembly) : base(baseName, assembly)
        {
        }

        public override object GetObject(string name, CultureInfo culture)
        {
            object obj = null;
            try { obj = base.GetObject(name, culture); }
            catch (MissingManifestResourceException) { }
            return obj ?? BlankImage(name);
        }

        public override string GetString(string name, CultureInfo culture)
        {
            string text = null;
            try { text = base.GetString(name, culture); }
            catch (MissingManifestResourceException) { }
            return text ?? Regex.Replace(name, "(?<=[a-z])(?=[A-Z])", " ");
        }

        internal static Size SizeFromName(string name)
        {
            Match m = Regex.Match(name, @"(\d+)x(\d+)$");
            if (m.Success)
                return new Size(int.Parse(m.Groups[1].Value), int.Parse(m.Groups[2].Value));
            m = Regex.Match(name, @"(\d+)$");
            if (m.Success)
                return new Size(int.Parse(m.Groups[1].Value), int.Parse(m.Groups[1].Value));
            if (name.StartsWith("FullBody") || name.EndsWith("Front") || name.EndsWith("Back"))
                return new Size(150, 255);
            return new Size(16, 16);
        }

        private static Bitmap BlankImage(string name)
        {
            Size size = SizeFromName(name);
            return new Bitmap(size.Width, size.Height, PixelFormat.Format32bppArgb);
        }
    }
}
