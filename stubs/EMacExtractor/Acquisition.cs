// Stand-in for the EMacExtractor library (acquisition data file extractor), which can't be had here.
// Only the member the gait reference builder calls; no acquisition is running, so there is no current file.
namespace EMacExtractor
{
    public static class Acquisition
    {
        /// <summary>
        /// The data file of the acquisition in progress; null when there is none.
        /// </summary>
        public static string CurDataFile()
        {
            return null;
        }
    }
}
