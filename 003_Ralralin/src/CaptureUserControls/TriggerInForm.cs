/*
 * Lays out a form with two labels and two buttons, adding all four while layout is suspended and
 * resuming it once at the end.
 */
namespace Ralralin.CaptureUserControls
{
    using System.Windows.Forms;

    /// <summary>
    /// The external trigger input box: two labels and two buttons.
    /// </summary>
    public partial class TriggerInForm : Form
    {
        public TriggerInForm()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.button1 = new Button();
            this.button2 = new Button();
            this.label1 = new Label();
            this.label2 = new Label();
            this.SuspendLayout();
            this.label1.Name = "label1";
            this.label2.Name = "label2";
            this.button1.Name = "button1";
            this.button2.Name = "button2";
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.button2);
            this.Name = "TriggerInForm";
            this.ResumeLayout(false);
        }
    }
}
