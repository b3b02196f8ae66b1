using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace IxlaLix
{
    /// <summary>
    /// Look-up tables an AutoCompleteTextBox can offer.
    /// </summary>
    public enum TablesLkUp
    {
        Patient
    }

    /// <summary>
    /// Text box that suggests the rows of a look-up table as the user types, each row shown by its
    /// ToString(); SelectedData is the row whose text is in the box. The rows come from LookUp,
    /// which the program sets to read its tables.
    /// </summary>
    public class AutoCompleteTextBox : TextBox
    {
        private List<object> rows = new List<object>();

        /// <summary>
        /// Reads the rows of a table; null leaves the box with no suggestions.
        /// </summary>
        public static Func<TablesLkUp, IEnumerable<object>> LookUp { get; set; }

        /// <summary>
        /// Loads the rows of a table as the suggestions.
        /// </summary>
        public void Init(TablesLkUp table)
        {
            rows = LookUp?.Invoke(table)?.ToList() ?? new List<object>();
            var source = new AutoCompleteStringCollection();
            source.AddRange(rows.Select(r => r.ToString()).ToArray());
            AutoCompleteCustomSource = source;
            AutoCompleteSource = AutoCompleteSource.CustomSource;
            AutoCompleteMode = AutoCompleteMode.SuggestAppend;
        }

        /// <summary>
        /// Puts a row's description in the box.
        /// </summary>
        public void SetDescr(string descr)
        {
            Text = descr;
        }

        /// <summary>
        /// The row whose description is in the box, or null.
        /// </summary>
        public object SelectedData => rows.FirstOrDefault(r => r.ToString() == Text);
    }
}
