using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Xml.Linq;

namespace Ralralin
{
    /// <summary>
    /// Sections of the program's configuration file.
    /// </summary>
    public enum ConfigFolder
    {
        Screen,
        Document
    }

    /// <summary>
    /// Configuration of the screen-zone windows: their size, colour and the kind of document shown, read
    /// from AppConfig.xml in the product's folder (one element a section, one child a value) when it exists.
    /// </summary>
    public static class AppConfig
    {
        private static readonly Dictionary<ConfigFolder, Dictionary<string, string>> values = Load(Path.Combine(Utilities.ProductFolder.Local, "AppConfig.xml"));

        public static int ScreenWidth => GetValue("width", ConfigFolder.Screen, 640);
        public static int ScreenHeight => GetValue("height", ConfigFolder.Screen, 480);

        /// <summary>The program runs as a plain Windows Forms client, without screen zones.</summary>
        public static bool IsWinForm => GetValue("winForm", ConfigFolder.Screen, 0) != 0;

        /// <summary>Frame of the screen zone: 0 beside the form, 1 to 3 inside it with growing margins.</summary>
        public static int UseSgGDIFrame => GetValue("frame", ConfigFolder.Screen, 0);

        public static Color WindowBackColor => Color.FromArgb(GetValue("backColor", ConfigFolder.Screen, Color.Black.ToArgb()));

        public static string DocType => GetValue("type", ConfigFolder.Document, "Document");

        public static int GetValue(string key, ConfigFolder folder, int defaultValue)
        {
            return int.TryParse(GetValue(key, folder, (string)null), out int value) ? value : defaultValue;
        }

        public static string GetValue(string key, ConfigFolder folder, string defaultValue)
        {
            return values.TryGetValue(folder, out Dictionary<string, string> section) && section.TryGetValue(key, out string value) ? value : defaultValue;
        }

        private static Dictionary<ConfigFolder, Dictionary<string, string>> Load(string fileName)
        {
            var result = new Dictionary<ConfigFolder, Dictionary<string, string>>();
            if (!File.Exists(fileName))
                return result;
            foreach (XElement section in XDocument.Load(fileName).Root.Elements())
            {
                if (!Enum.TryParse(section.Name.LocalName, out ConfigFolder folder))
                    continue;
                var entries = new Dictionary<string, string>();
                foreach (XElement entry in section.Elements())
                    entries[entry.Name.LocalName] = entry.Value;
                result[folder] = entries;
            }
            return result;
        }
    }
}
