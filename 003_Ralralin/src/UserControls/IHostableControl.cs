/*
 * Declares what a host needs from a dockable control: kind, document, name, text, dock style,
 * context menu, and XML output through PutTo.
 */
using Ralralin.DocClasses;
using System.Windows.Forms;
using System.Xml;

namespace Ralralin.UserControls
{
    public interface IHostableControl
    {
        ControlKind Kind { get; set; }
        IDocument Document { get; }
        string Name { get; }
        string Text { get; set; }
        DockStyle Dock { get; set; }
        ContextMenuStrip ContextMenuStrip { get; set; }

        void PutTo(XmlWriter writer);
    }
}
