using Ralralin.DocClasses;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;

namespace Ralralin.UserControls
{
    /// <summary>
    /// Contract for controls placed in a document host.
    /// </summary>
    public interface IHostableControl
    {
        /// <summary>
        /// Kind is settable so a host can mark a control after creating it.
        /// </summary>
        ControlKind Kind { get; set; }
        IDocument Document { get; }
        string Name { get; }
        string Text { get; set; }
        DockStyle Dock { get; set; }
        ContextMenuStrip ContextMenuStrip { get; set; }

        /// <summary>
        /// Writes the control's settings to XML. The matching read side lives in the
        /// implementations.
        /// </summary>
        void PutTo(XmlWriter writer);
    }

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
    }
}
