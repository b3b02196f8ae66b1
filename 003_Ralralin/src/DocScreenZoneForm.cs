using System.Windows.Forms;

namespace Ralralin
{
    public partial class DocScreenZoneForm
    {
        /// <summary>Name of the thread and window that shows a document of the given kind.</summary>
        private static string AppName(object docType)
        {
            return Utilities.GetProductName() + " - " + docType;
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.FormBorderStyle = FormBorderStyle.None;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.Manual;
            this.Name = "DocScreenZoneForm";
            this.Text = "DocScreenZoneForm";
            this.ResumeLayout(false);
        }
    }
}
