namespace Ralralin
{
    /// <summary>
    /// Messages of the program.
    /// </summary>
    public static partial class Resource
    {
        public static string strNotSupportedInvalid => "Operation not supported or invalid here";
        public static string strBaseVariableNotLoaded => "The base variable is not loaded";

        /// <summary>
        /// Image of an added document (blank, as the program's other images are).
        /// </summary>
        public static System.Drawing.Bitmap doc_document => new System.Drawing.Bitmap(16, 16);

        /// <summary>
        /// Told after the path of an added folder opened from its archive, or opened in the explorer.
        /// </summary>
        public static string doc_zip => " (zip archive)";
        public static string doc_explorer => " (explorer)";
    }
}
