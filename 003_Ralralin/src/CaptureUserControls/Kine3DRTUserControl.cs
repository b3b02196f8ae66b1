namespace Ralralin.CaptureUserControls
{
    using Ralralin.UserControls;

    /// <summary>
    /// The real-time 3D kinegram view: the 3D view of Kine3DUserControl fed during capture.
    /// </summary>
    public partial class Kine3DRTUserControl : Kine3DUserControl
    {
        public Kine3DRTUserControl()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.Name = "Kine3DRTUserControl";
            this.ResumeLayout(false);
        }
    }
}
