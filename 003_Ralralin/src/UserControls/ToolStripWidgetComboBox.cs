using System.Windows.Forms;

namespace Ralralin.UserControls
{
    /// <summary>
    /// A tool strip combo box whose entries are Items.
    /// </summary>
    public class ToolStripWidgetComboBox : ToolStripComboBox
    {
    }

    /// <summary>
    /// An entry of a ToolStripWidgetComboBox, shown by its text.
    /// </summary>
    public class Item
    {
        public string Text { get; set; }

        public override string ToString() => Text;
    }
}
