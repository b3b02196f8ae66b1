namespace Ralralin.Utility_classes
{
    /// <summary>
    /// State of the drawing object being drawn: its trackers draw the selection only while it is selected.
    /// </summary>
    public static class clsDrawingObject
    {
        public static bool isSelected { get; set; }
    }
}
