namespace Ralralin.CaptureUserControls
{
    using Ralralin.DocClasses;
    using Ralralin.DocClasses.Kine_Class;
    using Ralralin.Document_Forms.Kine_Forms;
    using Ralralin.UserControls;

    partial class Kine3DRTUserControl
    { 
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {if (disposing && components != null)
            {
                components.Dispose();
            }
           base.Dispose(disposing); }}
}
