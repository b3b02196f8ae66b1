using System.Drawing.Printing;

namespace Ralralin.UserControls
{
    /// <summary>
    /// Shared printing resources.
    /// </summary>
    public static class AppResources
    {
        /// <summary>
        /// A document for the default printer, or for the preview; null when there is no printer
        /// to print on.
        /// </summary>
        public static PrintDocument PrintDocument(bool preview)
        {
            PrintDocument printDocument = new PrintDocument();
            if (!preview && !printDocument.PrinterSettings.IsValid)
            {
                printDocument.Dispose();
                return null;
            }
            return printDocument;
        }
    }
}
