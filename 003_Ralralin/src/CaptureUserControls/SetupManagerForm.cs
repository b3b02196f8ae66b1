/*
 * Lays out a form with a grid docked along its top edge and two buttons, the grid's setup
 * bracketed by BeginInit and EndInit.
 */
namespace Ralralin.CaptureUserControls
{
    using System.Windows.Forms;

    /// <summary>
    /// The capture setups in a grid, with its two buttons.
    /// </summary>
    public partial class SetupManagerForm : Form
    {
        public SetupManagerForm()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.button1 = new Button();
            this.button2 = new Button();
            this.dataGridView = new DataGridView();
            ((System.ComponentModel.ISupportInitialize)this.dataGridView).BeginInit();
            this.SuspendLayout();
            this.dataGridView.Name = "dataGridView";
            this.dataGridView.Dock = DockStyle.Top;
            this.button1.Name = "button1";
            this.button2.Name = "button2";
            this.Controls.Add(this.dataGridView);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.button2);
            this.Name = "SetupManagerForm";
            ((System.ComponentModel.ISupportInitialize)this.dataGridView).EndInit();
            this.ResumeLayout(false);
        }
    }
}
