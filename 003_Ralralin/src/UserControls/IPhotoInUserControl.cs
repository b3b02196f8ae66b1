using System.Drawing;

namespace Ralralin.UserControls
{
    /// <summary>
    /// Provide a standard field "Photo" of type Image so that images can be transferred
    /// from docstack to document forms whats ever their implementation"
    /// </summary>
    public interface IPhotoInUserControl
    {
        /// <summary>
        /// Get and set allow an image to be passed in either direction.
        /// </summary>
        Image Photo { get; set; }

        /// <summary>
        /// The picture shown while no photo is set.
        /// </summary>
        Image DefaultImage { get; set; }

        /// <summary>
        /// True while the default picture is shown.
        /// </summary>
        bool ImageIsDefault { get; set; }

        void SetImage(Image image);
    }
}
