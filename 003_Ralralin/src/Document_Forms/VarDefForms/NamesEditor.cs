/*
 * Shows a text file in a multiline box with one name per line and writes the non-blank lines back
 * to the same file when Save is clicked. The constructor reads the file through
 * UTGeneral.ReadTextFileToListOfStrings and keeps its path in namesListFileName. OkButtonClick
 * later overwrites that same path.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Collections.Generic;

using Ralralin.Utility_classes;

namespace Ralralin.Document_Forms.VarDefForms {
    /// <summary>
    /// Win form for editing a names list 
    /// </summary>
	public class NamesEditor : Form
    {
        /// <summary>
        /// Path of the names file. It is read in the constructor and overwritten in OkButtonClick.
        /// </summary>
        private string namesListFileName = "";
        private System.ComponentModel.IContainer components;

		private Button cancelButton;
        private Button okButton;
        private TextBox namesListBox;
	

		public NamesEditor(string namesListFileName)
		{
			InitializeComponent();
            this.namesListFileName = namesListFileName;
            // Each name is appended with "\r\n", so the box ends with an empty last line.
            // OkButtonClick drops that line when saving.
            List<string> theNameList = UTGeneral.ReadTextFileToListOfStrings(namesListFileName);
            foreach (string name in theNameList)
                this.namesListBox.Text += name + "\r\n";
		}

   void CancelButtonClick(object sender, EventArgs e)
        {
        }

        void OkButtonClick(object sender, EventArgs e)
        {
            List<string> theNameList = new List<string>();
            // Lines that are empty or only whitespace are dropped. Other lines are kept untrimmed,
            // so " Ann " is saved with its spaces.
            foreach (string line in this.namesListBox.Lines)
                if (line.Trim().Length > 0)
                    theNameList.Add(line);
            // WriteAllLines replaces the whole file, so names removed in the box are gone from the
            // file.
            System.IO.File.WriteAllLines(this.namesListFileName, theNameList.ToArray());
            // On a form shown modally, setting DialogResult closes it and returns OK to the
            // ShowDialog caller.
            this.DialogResult = DialogResult.OK;
        }

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.namesListBox = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // okButton
            // 
            this.okButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.okButton.Location = new System.Drawing.Point(120, 219);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(67, 23);
            this.okButton.TabIndex = 5;
            this.okButton.Text = "Save";
            this.okButton.Click += new System.EventHandler(this.OkButtonClick);
            // 
            // cancelButton
            // 
            this.cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cancelButton.Location = new System.Drawing.Point(205, 219);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(67, 23);
            this.cancelButton.TabIndex = 6;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.Click += new System.EventHandler(this.CancelButtonClick);
            // 
            // namesListBox
            // 
            this.namesListBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.namesListBox.Location = new System.Drawing.Point(11, 11);
            this.namesListBox.Multiline = true;
            this.namesListBox.Name = "namesListBox";
            this.namesListBox.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.namesListBox.Size = new System.Drawing.Size(261, 200);
            this.namesListBox.TabIndex = 7;
            // 
            // NamesEditor
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(284, 250);
            this.Controls.Add(this.namesListBox);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.okButton);
            this.Location = new System.Drawing.Point(100,100);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "NamesEditor";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Edit names";
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion
		}

}
