using System.Linq;

namespace Ralralin
{
    public static partial class Resource
    {
        /// <summary>
        /// Texts of the menus by number (the program's resource strings; blank here).
        /// </summary>
        public static string[] StringArray { get; } = Enumerable.Repeat(string.Empty, 1024).ToArray();
    }
}
