using System;
using System.Globalization;
using System.IO;

namespace Ralralin
{
    public partial class Utilities
    {
        private static readonly NLog.Logger log = NLog.LogManager.GetLogger("Ralralin");

        /// <summary>
        /// Folders of the product's own files.
        /// </summary>
        public static class ProductFolder
        {
            /// <summary>The product's folder in the user's local application data.</summary>
            public static string Local => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), GetProductName());
        }

        /// <summary>
        /// Logs a message under a category ("Error", "Warning", ...): errors and warnings at their level, the rest as information.
        /// </summary>
        public static void LogMessage(string category, string format, params object[] args)
        {
            string message = category + ": " + (args == null || args.Length == 0 ? format : string.Format(format, args));
            string kind = (category ?? "").ToLowerInvariant();
            if (kind.Contains("error"))
                log.Error(message);
            else if (kind.Contains("warning"))
                log.Warn(message);
            else
                log.Info(message);
        }

        public static void ErrorLog(string message)
        {
            log.Error(message);
        }

        /// <summary>
        /// A time in seconds as text: <see cref="TimeFormat.Second4"/> gives seconds with four decimals, the
        /// other formats are those of <see cref="GetTimeString"/>.
        /// </summary>
        public static string FormatTime(double time, TimeFormat format)
        {
            if (format == TimeFormat.Second4)
                return time.ToString("0.0000", CultureInfo.CurrentCulture);
            return GetTimeString(time, format);
        }
    }
}
