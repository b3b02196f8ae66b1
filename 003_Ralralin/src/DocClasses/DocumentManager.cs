using System;
using System.IO;
using Ralralin.DocClasses;

namespace Ralralin
{
    /// <summary>
    /// The document of the front window, which tools and preferences act on.
    /// </summary>
    public static class DocumentManager
    {
        /// <summary>
        /// Set by a document when its window comes to the front (CDocument.ThisDocIsTheFrontDoc).
        /// </summary>
        public static IDocument CurrentDocument { get; set; }

        /// <summary>
        /// Folder of the current document's file; the working folder while it has none.
        /// </summary>
        public static string CurrentDir
        {
            get
            {
                string fileName = CurrentDocument?.FileName;
                return string.IsNullOrEmpty(fileName) ? Environment.CurrentDirectory : Path.GetDirectoryName(Path.GetFullPath(fileName));
            }
        }
    }
}
