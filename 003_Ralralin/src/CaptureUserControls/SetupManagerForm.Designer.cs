namespace Ralralin.CaptureUserControls
{
    using Ralralin.DB;
    using static Ralralin.Utility_classes.OSUtilities;
    using System.ComponentModel;
    using System.Management;
    using System.Windows.Forms;

    partial class SetupManagerForm
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.DataGridView dataGridView;

        protected override void Dispose(bool disposing)
        {if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);}
    }
}
