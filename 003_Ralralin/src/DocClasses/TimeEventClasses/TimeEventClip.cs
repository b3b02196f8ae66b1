using System.Drawing;

namespace Ralralin.DocClasses.TimeEventClasses
{
    /// <summary>
    /// The encoded image of one camera at a time event.
    /// </summary>
    public class TimeEventClip
    {
        private readonly byte[] bytes;

        public TimeEventClip(byte[] bytes, Size dim)
        {
            this.bytes = bytes;
            Dim = dim;
        }

        /// <summary>
        /// Size of the video the image comes from.
        /// </summary>
        public Size Dim { get; set; }

        /// <summary>
        /// The encoded image (JPEG, PNG...).
        /// </summary>
        public byte[] GetBytes() => bytes;
    }
}
