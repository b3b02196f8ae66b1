namespace Ralralin.UserControls
{
    partial class FilterUserControl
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
            this.filterOrderLabel = new System.Windows.Forms.Label();
            this.filterOrderNum = new System.Windows.Forms.NumericUpDown();
            this.filterChoice = new System.Windows.Forms.ComboBox();
            this.filterTypeLabel = new System.Windows.Forms.Label();
            this.filterBypass = new System.Windows.Forms.CheckBox();
            this.filterHzCLabel = new System.Windows.Forms.Label();
            this.filterHzC = new IxlaLix.IntegerTextBox();
            this.filterHzHLabel = new System.Windows.Forms.Label();
            this.filterHzH = new IxlaLix.IntegerTextBox();
            this.filterHzLLabel = new System.Windows.Forms.Label();
            this.filterHzL = new IxlaLix.IntegerTextBox();
            this.filterRectifyTypeLabel = new System.Windows.Forms.Label();
            this.filterRectifyTypeChoice = new System.Windows.Forms.ComboBox();
            this.filterTaperLabel = new System.Windows.Forms.Label();
            this.taperWidthNum = new System.Windows.Forms.NumericUpDown();
            this.filterTypeChoice = new System.Windows.Forms.ComboBox();
            this.filterRectifyLabel = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.filterOrderNum)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.taperWidthNum)).BeginInit();
            this.SuspendLayout();
            // 
            // filterOrderLabel
            // 
            this.filterOrderLabel.AutoSize = true;
            this.filterOrderLabel.Location = new System.Drawing.Point(1, 31);
            this.filterOrderLabel.Name = "filterOrderLabel";
            this.filterOrderLabel.Size = new System.Drawing.Size(34, 12);
            this.filterOrderLabel.TabIndex = 0;
            this.filterOrderLabel.Text = "Order";
            // 
            // filterOrderNum
            // 
            this.filterOrderNum.Location = new System.Drawing.Point(38, 29);
            this.filterOrderNum.Maximum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.filterOrderNum.Name = "filterOrderNum";
            this.filterOrderNum.Size = new System.Drawing.Size(120, 21);
            this.filterOrderNum.TabIndex = 1;
            // 
            // filterChoice
            // 
            this.filterChoice.DisplayMember = "Key";
            this.filterChoice.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.filterChoice.FormattingEnabled = true;
            this.filterChoice.Location = new System.Drawing.Point(38, 2);
            this.filterChoice.Name = "filterChoice";
            this.filterChoice.Size = new System.Drawing.Size(120, 20);
            this.filterChoice.TabIndex = 2;
            this.filterChoice.ValueMember = "Value";
            this.filterChoice.SelectedIndexChanged += new System.EventHandler(this.filterChoice_SelectedIndexChanged);
            // 
            // filterTypeLabel
            // 
            this.filterTypeLabel.AutoSize = true;
            this.filterTypeLabel.Location = new System.Drawing.Point(5, 5);
            this.filterTypeLabel.Name = "filterTypeLabel";
            this.filterTypeLabel.Size = new System.Drawing.Size(30, 12);
            this.filterTypeLabel.TabIndex = 3;
            this.filterTypeLabel.Text = "Type";
            // 
            // filterBypass
            // 
            this.filterBypass.AutoSize = true;
            this.filterBypass.Location = new System.Drawing.Point(3, 196);
            this.filterBypass.Name = "filterBypass";
            this.filterBypass.Size = new System.Drawing.Size(66, 16);
            this.filterBypass.TabIndex = 4;
            this.filterBypass.Text = "Bypass";
            this.filterBypass.UseVisualStyleBackColor = true;
            // 
            // filterHzCLabel
            // 
            this.filterHzCLabel.AutoSize = true;
            this.filterHzCLabel.Location = new System.Drawing.Point(10, 57);
            this.filterHzCLabel.Name = "filterHzCLabel";
            this.filterHzCLabel.Size = new System.Drawing.Size(25, 12);
            this.filterHzCLabel.TabIndex = 5;
            this.filterHzCLabel.Text = "Hz C";
            // 
            // filterHzC
            // 
            this.filterHzC.Location = new System.Drawing.Point(38, 56);
            this.filterHzC.Maximum = 5000;
            this.filterHzC.Minimum = 1;
            this.filterHzC.Name = "filterHzC";
            this.filterHzC.Size = new System.Drawing.Size(120, 21);
            this.filterHzC.TabIndex = 6;
            this.filterHzC.Text = null;
            this.filterHzC.ValueChanged += this.filterHzC_ValueChanged;
            this.filterHzC.TextChanged += new System.EventHandler(this.filterHzC_TextChanged);
            // 
            // filterHzHLabel
            // 
            this.filterHzHLabel.AutoSize = true;
            this.filterHzHLabel.Location = new System.Drawing.Point(19, 82);
            this.filterHzHLabel.Name = "filterHzHLabel";
            this.filterHzHLabel.Size = new System.Drawing.Size(16, 12);
            this.filterHzHLabel.TabIndex = 7;
            this.filterHzHLabel.Text = "H";
            // 
            // filterHzH
            // 
            this.filterHzH.Location = new System.Drawing.Point(38, 81);
            this.filterHzH.Maximum = 5000;
            this.filterHzH.Minimum = 1;
            this.filterHzH.Name = "filterHzH";
            this.filterHzH.Size = new System.Drawing.Size(120, 21);
            this.filterHzH.TabIndex = 8;
            this.filterHzH.Text = null;
            this.filterHzH.ValueChanged += this.filterHzH_ValueChanged;
            this.filterHzH.TextChanged += new System.EventHandler(this.filterHzH_TextChanged);
            // 
            // filterHzLLabel
            // 
            this.filterHzLLabel.AutoSize = true;
            this.filterHzLLabel.Location = new System.Drawing.Point(18, 109);
            this.filterHzLLabel.Name = "filterHzLLabel";
            this.filterHzLLabel.Size = new System.Drawing.Size(17, 12);
            this.filterHzLLabel.TabIndex = 9;
            this.filterHzLLabel.Text = "L";
            // 
            // filterHzL
            // 
            this.filterHzL.Location = new System.Drawing.Point(38, 108);
            this.filterHzL.Maximum = 500;
            this.filterHzL.Minimum = 1;
            this.filterHzL.Name = "filterHzL";
            this.filterHzL.Size = new System.Drawing.Size(120, 21);
            this.filterHzL.TabIndex = 10;
            this.filterHzL.Text = null;
            this.filterHzL.ValueChanged += this.filterHzL_ValueChanged;
            this.filterHzL.TextChanged += new System.EventHandler(this.filterHzL_TextChanged);
            // 
            // filterRectifyTypeLabel
            // 
            this.filterRectifyTypeLabel.AutoSize = true;
            this.filterRectifyTypeLabel.Location = new System.Drawing.Point(1, 219);
            this.filterRectifyTypeLabel.Name = "filterRectifyTypeLabel";
            this.filterRectifyTypeLabel.Size = new System.Drawing.Size(41, 12);
            this.filterRectifyTypeLabel.TabIndex = 11;
            this.filterRectifyTypeLabel.Text = "Rectify";
            // 
            // filterRectifyTypeChoice
            // 
            this.filterRectifyTypeChoice.DisplayMember = "Key";
            this.filterRectifyTypeChoice.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.filterRectifyTypeChoice.FormattingEnabled = true;
            this.filterRectifyTypeChoice.Location = new System.Drawing.Point(44, 216);
            this.filterRectifyTypeChoice.Name = "filterRectifyTypeChoice";
            this.filterRectifyTypeChoice.Size = new System.Drawing.Size(114, 20);
            this.filterRectifyTypeChoice.TabIndex = 12;
            this.filterRectifyTypeChoice.ValueMember = "Value";
            // 
            // filterTaperLabel
            // 
            this.filterTaperLabel.AutoSize = true;
            this.filterTaperLabel.Location = new System.Drawing.Point(2, 137);
            this.filterTaperLabel.Name = "filterTaperLabel";
            this.filterTaperLabel.Size = new System.Drawing.Size(33, 12);
            this.filterTaperLabel.TabIndex = 13;
            this.filterTaperLabel.Text = "Taper";
            // 
            // taperWidthNum
            // 
            this.taperWidthNum.Location = new System.Drawing.Point(38, 135);
            this.taperWidthNum.Maximum = new decimal(new int[] {
            200,
            0,
            0,
            0});
            this.taperWidthNum.Name = "taperWidthNum";
            this.taperWidthNum.Size = new System.Drawing.Size(120, 21);
            this.taperWidthNum.TabIndex = 14;
            this.taperWidthNum.ValueChanged += new System.EventHandler(this.taperWidthNum_ValueChanged);
            // 
            // filterTypeChoice
            // 
            this.filterTypeChoice.DisplayMember = "Key";
            this.filterTypeChoice.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.filterTypeChoice.FormattingEnabled = true;
            this.filterTypeChoice.Location = new System.Drawing.Point(39, 162);
            this.filterTypeChoice.Name = "filterTypeChoice";
            this.filterTypeChoice.Size = new System.Drawing.Size(120, 20);
            this.filterTypeChoice.TabIndex = 15;
            this.filterTypeChoice.ValueMember = "Value";
            this.filterTypeChoice.SelectedIndexChanged += new System.EventHandler(this.filterTypeChoice_SelectedIndexChanged);
            // 
            // filterRectifyLabel
            // 
            this.filterRectifyLabel.AutoSize = true;
            this.filterRectifyLabel.Location = new System.Drawing.Point(29, 163);
            this.filterRectifyLabel.Name = "filterRectifyLabel";
            this.filterRectifyLabel.Size = new System.Drawing.Size(10, 12);
            this.filterRectifyLabel.TabIndex = 16;
            this.filterRectifyLabel.Text = "_";
            // 
            // FilterUserControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.filterRectifyLabel);
            this.Controls.Add(this.filterTypeChoice);
            this.Controls.Add(this.taperWidthNum);
            this.Controls.Add(this.filterTaperLabel);
            this.Controls.Add(this.filterRectifyTypeChoice);
            this.Controls.Add(this.filterRectifyTypeLabel);
            this.Controls.Add(this.filterHzL);
            this.Controls.Add(this.filterHzLLabel);
            this.Controls.Add(this.filterHzH);
            this.Controls.Add(this.filterHzHLabel);
            this.Controls.Add(this.filterHzC);
            this.Controls.Add(this.filterHzCLabel);
            this.Controls.Add(this.filterBypass);
            this.Controls.Add(this.filterTypeLabel);
            this.Controls.Add(this.filterChoice);
            this.Controls.Add(this.filterOrderNum);
            this.Controls.Add(this.filterOrderLabel);
            this.Margin = new System.Windows.Forms.Padding(1);
            this.Name = "FilterUserControl";
            this.Size = new System.Drawing.Size(166, 240);
            ((System.ComponentModel.ISupportInitialize)(this.filterOrderNum)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.taperWidthNum)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label filterOrderLabel;
        private System.Windows.Forms.NumericUpDown filterOrderNum;
        private System.Windows.Forms.ComboBox filterChoice;
        private System.Windows.Forms.Label filterTypeLabel;
        private System.Windows.Forms.CheckBox filterBypass;
        private System.Windows.Forms.Label filterHzCLabel;
        private IxlaLix.IntegerTextBox filterHzC;
        private System.Windows.Forms.Label filterHzHLabel;
        private IxlaLix.IntegerTextBox filterHzH;
        private System.Windows.Forms.Label filterHzLLabel;
        private IxlaLix.IntegerTextBox filterHzL;
        private System.Windows.Forms.Label filterRectifyTypeLabel;
        private System.Windows.Forms.ComboBox filterRectifyTypeChoice;
        private System.Windows.Forms.Label filterTaperLabel;
        private System.Windows.Forms.NumericUpDown taperWidthNum;
        private System.Windows.Forms.ComboBox filterTypeChoice;
        private System.Windows.Forms.Label filterRectifyLabel;
    }
}
