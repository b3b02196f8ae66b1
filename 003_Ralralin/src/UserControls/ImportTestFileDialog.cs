using System.Windows.Forms;

namespace Ralralin.UserControls
{
    /// <summary>
    /// Picks the test files to import: test records (XML) or any file.
    /// </summary>
    public class ImportTestFileDialog
    {
        public OpenFileDialog OpenFileDialog { get; } = new OpenFileDialog
        {
            Title = "Import tests",
            Multiselect = true,
            Filter = "Test records (*.xml)|*.xml|All files (*.*)|*.*",
        };

        public int FilterIndex
        {
            get => OpenFileDialog.FilterIndex;
            set => OpenFileDialog.FilterIndex = value;
        }

        public DialogResult ShowDialog()
        {
            return OpenFileDialog.ShowDialog();
        }
    }
}
