using System.IO;

namespace Ralralin.Managers
{
    /// <summary>
    /// Folders the program keeps its working files in.
    /// </summary>
    public static class PathManager
    {
        /// <summary>
        /// Name of the folder that holds the unpacked database blobs (the default blobs folder's name).
        /// </summary>
        public const string BLOB_STORAGE_DIR_NAME = "DBbLobs";

        /// <summary>
        /// The temporary folder, ending with a separator.
        /// </summary>
        public static string TempPath
        {
            get { return Path.GetTempPath(); }
        }

        /// <summary>
        /// Deletes a file, or a folder with all it holds; nothing when the path is absent.
        /// </summary>
        public static void DeleteFileOrDir(string path)
        {
            if (File.Exists(path))
                File.Delete(path);
            else if (Directory.Exists(path))
                Directory.Delete(path, true);
        }
    }
}
