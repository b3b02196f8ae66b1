using System;
using System.IO;
using System.Xml;

namespace DraleTix
{
    /// <summary>
    /// Where the program keeps its data, and how it writes its XML files.
    /// </summary>
    public static class Bio
    {
        public static string mySeparator = Path.DirectorySeparatorChar.ToString();

        /// <summary>
        /// Data folder of the program, ending with a separator.
        /// </summary>
        public static string BsDataDir { get; set; } =
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Ralralin") + mySeparator;

        public static XmlWriterSettings wrSetts = new XmlWriterSettings { Indent = true };
    }
}
