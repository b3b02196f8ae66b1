namespace Ralralin.Utility_classes
{
    partial class WaitingForm
    {
        private System.ComponentModel.IContainer components = null;

        private void InitializeComponent()
        {
            this.pictureBox = new System.Windows.Forms.PictureBox();
            this.lb_message1 = new System.Windows.Forms.Label();
            this.lb_message2 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // pictureBox
            // 
            this.pictureBox.Location = new System.Drawing.Point(12, 12);
            this.pictureBox.Name = "pictureBox";
            this.pictureBox.Size = new System.Drawing.Size(64, 64);
            this.pictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBox.TabIndex = 0;
            this.pictureBox.TabStop = false;
            // 
            // lb_message1
            // 
            this.lb_message1.Location = new System.Drawing.Point(88, 16);
            this.lb_message1.Name = "lb_message1";
            this.lb_message1.Size = new System.Drawing.Size(260, 24);
            this.lb_message1.TabIndex = 1;
            this.lb_message1.Text = "Please wait...";
            this.lb_message1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lb_message2
            // 
            this.lb_message2.Location = new System.Drawing.Point(88, 48);
            this.lb_message2.Name = "lb_message2";
            this.lb_message2.Size = new System.Drawing.Size(260, 24);
            this.lb_message2.TabIndex = 2;
            this.lb_message2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lb_message2.Visible = false;
            // 
            // WaitingForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(360, 88);
            this.ControlBox = false;
            this.Controls.Add(this.lb_message2);
            this.Controls.Add(this.lb_message1);
            this.Controls.Add(this.pictureBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "WaitingForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.PictureBox pictureBox;
        private System.Windows.Forms.Label lb_message1;
        private System.Windows.Forms.Label lb_message2;
    }
}
