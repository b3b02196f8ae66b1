/*
 * Yes/No/Cancel message dialog: each button carries its DialogResult and closes the form, clicking
 * the message text also closes it, and DoSame reports the check box so a caller can reuse the same
 * answer.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Ralralin.Application_Forms
{
	public class MessageForm : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Panel buttonsPanel;
		private System.Windows.Forms.Button yesButton;
		private System.Windows.Forms.Button noButton;
		private System.Windows.Forms.Button cancelButton;
		private System.Windows.Forms.CheckBox doSameCheckBox;
		private System.Windows.Forms.PictureBox iconPictureBox;
		private System.Windows.Forms.Label messageLabel;

		public MessageForm()
		{
			InitializeComponent();
		}

		/// <summary>
		/// With checkBoxVisible false the check box is hidden, and DoSame then reads its default
		/// unchecked state.
		/// </summary>
		public MessageForm(string title, string message, bool checkBoxVisible=true)
		{
			InitializeComponent();
			Text = title;
			messageLabel.Text = message;
			doSameCheckBox.Visible = checkBoxVisible;
		}

		/// <summary>
		/// The button's designer-set DialogResult becomes the dialog's result.
		/// </summary>
		private void yesButton_Click(object sender, EventArgs e)
		{
			Close();
		}

		private void noButton_Click(object sender, EventArgs e)
		{
			Close();
		}

		private void cancelButton_Click(object sender, EventArgs e)
		{
			Close();
		}

		/// <summary>
		/// Closing from the label sets no DialogResult, so a modal ShowDialog returns Cancel.
		/// </summary>
		private void messageLabel_Click(object sender, EventArgs e)
		{
			Close();
		}

		public bool DoSame
		{
			get { return doSameCheckBox.Checked; }
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.buttonsPanel = new System.Windows.Forms.Panel();
			this.yesButton = new System.Windows.Forms.Button();
			this.noButton = new System.Windows.Forms.Button();
			this.cancelButton = new System.Windows.Forms.Button();
			this.doSameCheckBox = new System.Windows.Forms.CheckBox();
			this.iconPictureBox = new System.Windows.Forms.PictureBox();
			this.messageLabel = new System.Windows.Forms.Label();
			this.buttonsPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.iconPictureBox)).BeginInit();
			this.SuspendLayout();
			// 
			// buttonsPanel
			// 
			this.buttonsPanel.Controls.Add(this.yesButton);
			this.buttonsPanel.Controls.Add(this.noButton);
			this.buttonsPanel.Controls.Add(this.cancelButton);
			this.buttonsPanel.Name = "buttonsPanel";
			// 
			// yesButton
			// 
			this.yesButton.DialogResult = System.Windows.Forms.DialogResult.Yes;
			this.yesButton.Name = "yesButton";
			this.yesButton.Text = "Yes";
			this.yesButton.Click += new System.EventHandler(this.yesButton_Click);
			// 
			// noButton
			// 
			this.noButton.DialogResult = System.Windows.Forms.DialogResult.No;
			this.noButton.Name = "noButton";
			this.noButton.Text = "No";
			this.noButton.Click += new System.EventHandler(this.noButton_Click);
			// 
			// cancelButton
			// 
			this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Text = "Cancel";
			this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
			// 
			// doSameCheckBox
			// 
			this.doSameCheckBox.Name = "doSameCheckBox";
			// 
			// iconPictureBox
			// 
			this.iconPictureBox.Name = "iconPictureBox";
			this.iconPictureBox.TabStop = false;
			// 
			// messageLabel
			// 
			this.messageLabel.Name = "messageLabel";
			this.messageLabel.Click += new System.EventHandler(this.messageLabel_Click);
			// 
			// MessageForm
			// 
			this.CancelButton = this.cancelButton;
			this.Controls.Add(this.messageLabel);
			this.Controls.Add(this.iconPictureBox);
			this.Controls.Add(this.doSameCheckBox);
			this.Controls.Add(this.buttonsPanel);
			this.Name = "MessageForm";
			this.buttonsPanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.iconPictureBox)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion
	}
}
