namespace Ralralin.CaptureUserControls
{
    using System.ComponentModel;
    using System.IO.Ports;
    using System.Windows.Forms;
    using Trigger = CaptureUserControls.Trigger;

    partial class TriggerInForm
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;

        protected override void Dispose(bool disposing)
        {if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);}
    }
}
