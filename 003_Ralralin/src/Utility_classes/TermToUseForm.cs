using System.Collections.Generic;
using System.Windows.Forms;

namespace Ralralin.Utility_classes
{
    /// <summary>
    /// Lets the user choose the term shown for each fixed gait term (for example "Stance" or "Support").
    /// The chosen terms are read back through Terms once the form closes.
    /// </summary>
    public class TermToUseForm : Form
    {
        private readonly DataGridView termsGridView = new DataGridView();

        public TermToUseForm(IEnumerable<KeyValuePair<string, string>> terms)
        {
            Text = "Terms";
            termsGridView.Dock = DockStyle.Fill;
            termsGridView.AllowUserToAddRows = false;
            termsGridView.AllowUserToDeleteRows = false;
            termsGridView.Columns.Add("Key", "Term");
            termsGridView.Columns.Add("Term", "Term to use");
            termsGridView.Columns[0].ReadOnly = true;
            foreach (var term in terms)
                termsGridView.Rows.Add(term.Key, term.Value);
            Controls.Add(termsGridView);
        }

        /// <summary>
        /// The fixed terms and the terms chosen for them, in the order given.
        /// </summary>
        public List<KeyValuePair<string, string>> Terms
        {
            get
            {
                var terms = new List<KeyValuePair<string, string>>();
                foreach (DataGridViewRow row in termsGridView.Rows)
                    terms.Add(new KeyValuePair<string, string>((string)row.Cells[0].Value, (string)row.Cells[1].Value));
                return terms;
            }
        }
    }
}
