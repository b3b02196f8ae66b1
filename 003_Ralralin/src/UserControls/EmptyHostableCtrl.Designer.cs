using Ralralin.Localisation;

namespace Ralralin.UserControls
{
    partial class EmptyHostableCtrl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.label1 = new System.Windows.Forms.Label();
            this.imageButton1 = new System.Windows.Forms.Button();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(28, 15);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(189, 23);
            this.label1.TabIndex = 1;
            this.label1.Text = Strings.hstCtlKindEmptyLabel;
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // imageButton1
            // 
            this.imageButton1.ImageAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.imageButton1.BackColor = System.Drawing.Color.FromArgb(225, 225, 225);
            this.imageButton1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.imageButton1.Location = new System.Drawing.Point(3, 15);
            this.imageButton1.Name = "imageButton1";
            this.imageButton1.Size = new System.Drawing.Size(26, 27);
            this.imageButton1.TabIndex = 2;
            this.toolTip1.SetToolTip(this.imageButton1, Strings.hstCtlKindEmpty_DeleteButtonHint);
            this.imageButton1.UseVisualStyleBackColor = true;
            this.imageButton1.Click += new System.EventHandler(this.ImageButton1_Click);
            // 
            // EmptyHostableCtrl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.Controls.Add(this.imageButton1);
            this.Controls.Add(this.label1);
            this.Margin = new System.Windows.Forms.Padding(1, 6, 1, 6);
            this.Name = "EmptyHostableCtrl";
            this.Size = new System.Drawing.Size(219, 56);
            this.Load += new System.EventHandler(this.EmptyHostableCtrl_Load);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button imageButton1;
        private System.Windows.Forms.ToolTip toolTip1;
    }
}
