using System.IO;

namespace Ralralin.Basic
{
    /// <summary>
    /// File name helpers.
    /// </summary>
    public static class BasicFiles
    {
        /// <summary>
        /// The file name alone, without its folder and its extension.
        /// </summary>
        public static string GetFileNameWithoutFolderAndExtension(string fileName)
        {
            return Path.GetFileNameWithoutExtension(fileName);
        }
    }
}
