namespace Ralralin.DocClasses.TimeEventClasses
{
    /// <summary>
    /// A text or an image shown with a time event, at a frame and a place of the video.
    /// </summary>
    public class DataItem
    {
        public int Frame;
        public TimeEvent.EventTypes Type;
        public int X;
        public int Y;
        public int Width;
        public int Height;
        public int TextSize;
        public string Value;
    }
}
