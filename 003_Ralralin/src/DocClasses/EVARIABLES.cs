namespace Ralralin.DocClasses
{
    /// <summary>
    /// Values variables give where they have none.
    /// </summary>
    public static class EVARIABLES
    {
        /// <summary>
        /// Missing value.
        /// </summary>
        public const double DNAN = double.NaN;
    }
}
