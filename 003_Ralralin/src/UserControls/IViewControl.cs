/*
 * Declares a view's name, its XML as text or bytes, startup visibility, and flags for the media
 * kinds it contains.
 */
using System.Windows.Forms;

namespace Ralralin.UserControls
{
    public interface IViewControl
    {
        string Name { get; }
        string ToXmlString();
        byte[] ToXmlBinary();
        bool VisibleAtStartup { get; }
        bool ContainsVideo { get; }
        bool ContainsGraph { get; }
        bool Contains3D { get; }
        bool ContainsFootscan { get; }
    }
}
