using System;
using System.Windows.Forms;

namespace Ralralin.DB.Forms
{
    /// <summary>
    /// Asks for the name of a new list entry. OK is refused while the name is empty.
    /// </summary>
    public class DBListElementName : Form
    {
        readonly TextBox _name_box = new TextBox { Left = 12, Top = 12, Width = 260 };
        readonly Button _ok_btn = new Button { Text = "OK", Left = 116, Top = 44, DialogResult = DialogResult.OK };
        readonly Button _cancel_btn = new Button { Text = "Отмена", Left = 197, Top = 44, DialogResult = DialogResult.Cancel };

        public DBListElementName(string name)
        {
            Text = "Новая запись";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            ClientSize = new System.Drawing.Size(284, 79);
            _name_box.Text = name;
            _name_box.TextChanged += (s, e) => _ok_btn.Enabled = DBElementName.Length > 0;
            _ok_btn.Enabled = DBElementName.Length > 0;
            Controls.AddRange(new Control[] { _name_box, _ok_btn, _cancel_btn });
            AcceptButton = _ok_btn;
            CancelButton = _cancel_btn;
        }

        /// <summary>
        /// The name typed, without surrounding spaces.
        /// </summary>
        public string DBElementName => _name_box.Text.Trim();
    }
}
