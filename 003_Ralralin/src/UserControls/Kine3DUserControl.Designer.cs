namespace Ralralin.UserControls
{
    partial class Kine3DUserControl
    {
        /// <summary>
        /// The 3D view adds no control of its own to those of KineUserControl.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.Name = "Kine3DUserControl";
            this.ResumeLayout(false);
        }
    }
}
