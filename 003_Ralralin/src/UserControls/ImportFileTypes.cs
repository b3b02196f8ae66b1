namespace Ralralin.UserControls
{
    /// <summary>
    /// ImportFileTypes is used to imitialize the filter of the file open dialog
    /// </summary>
    public enum ImportFileTypes
    {
        /// <summary>
        /// Explicit values so the numbers stay stable if members are reordered.
        /// </summary>
        none = 0, c3d = 1, saga = 2, Ivan = 3, CameraMix = 4, Video = 5,
        DemographicsFile = 6
    }
}
