namespace Ralralin.DocClasses
{
    /// <summary>
    /// Gait events that open and close a foot contact.
    /// </summary>
    public static class Event
    {
        /// <summary>
        /// FirstContact + 1 is the number of supports in one gait cycle.
        /// </summary>
        public enum GaitType
        {
            None,
            FirstContact,
            ToeOff,
        }
    }
}
