namespace Ralralin.DocClasses.TimeEventClasses
{
    /// <summary>
    /// Which events a document shows when it opens.
    /// </summary>
    public static class TimeEventFilter
    {
        /// <summary>
        /// Categories hidden by default (crossovers of the walkway...).
        /// </summary>
        public static System.Collections.Generic.List<string> HiddenCategories { get; } = new System.Collections.Generic.List<string> { "Crossovers" };

        /// <summary>
        /// Hides the events of the hidden categories and the deleted events; shows the others.
        /// </summary>
        public static void ApplyDefaultVisibility(CTimeEventArray timeEvents, IDocument doc)
        {
            foreach (TimeEvent te in timeEvents)
                te.Visible = !te.Deleted && !HiddenCategories.Exists(c => string.Equals(c, te.Category, System.StringComparison.OrdinalIgnoreCase));
        }
    }
}
