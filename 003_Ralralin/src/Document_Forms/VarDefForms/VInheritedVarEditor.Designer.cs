namespace Ralralin.Document_Forms.VarDefForms
{
    partial class VInheritedVarEditor
    {
        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.VarComboBox = new System.Windows.Forms.ComboBox();
            this.VarLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            //
            // VarLabel
            //
            this.VarLabel.Location = new System.Drawing.Point(3, 3);
            this.VarLabel.Name = "VarLabel";
            this.VarLabel.Size = new System.Drawing.Size(100, 21);
            this.VarLabel.TabIndex = 0;
            this.VarLabel.Text = "Var";
            this.VarLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // VarComboBox
            //
            this.VarComboBox.Location = new System.Drawing.Point(110, 3);
            this.VarComboBox.Name = "VarComboBox";
            this.VarComboBox.Size = new System.Drawing.Size(155, 21);
            this.VarComboBox.TabIndex = 1;
            this.VarComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            //
            // VInheritedVarEditor
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.VarLabel);
            this.Controls.Add(this.VarComboBox);
            this.Name = "VInheritedVarEditor";
            this.Size = new System.Drawing.Size(290, 33);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
