/*
 * OK/Cancel message box with an optional picture. The static helpers build a form from a title and
 * text, show it modally and return the DialogResult of the button that closed it. The Cancel
 * button is hidden unless the caller asks for it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Ralralin.Application_Forms
{
	public class MessageOkCancelForm : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label messageLabel;
		private System.Windows.Forms.PictureBox imagePictureBox;
		private System.Windows.Forms.Button okButton;
		private System.Windows.Forms.Button cancelButton;

		public MessageOkCancelForm()
		{
			InitializeComponent();
		}

		public MessageOkCancelForm(string title, string message, bool cancelButtonVisible = false)
		{
			InitializeComponent();
			Text = title;
			messageLabel.Text = message;
			cancelButton.Visible = cancelButtonVisible;
		}

		/// <summary>
		/// Builds a fresh form on each call; with cancelButtonVisible false, only OK is shown.
		/// </summary>
		static public DialogResult Show(string title, string message, bool cancelButtonVisible = false)
		{
			MessageOkCancelForm messageOkCancelForm = new MessageOkCancelForm(title, message, cancelButtonVisible);
			return messageOkCancelForm.ShowDialog();
		}

		/// <summary>
		/// Shares its name with the inherited instance method, and the argument-free call inside
		/// resolves to that instance ShowDialog. The bitmap is placed in the picture box before the
		/// form is shown.
		/// </summary>
		static public DialogResult ShowDialog(string title, string message, Bitmap image, bool cancelButtonVisible = false)
		{
			MessageOkCancelForm messageOkCancelForm = new MessageOkCancelForm(title, message, cancelButtonVisible);
			messageOkCancelForm.imagePictureBox.Image = image;
			return messageOkCancelForm.ShowDialog();
		}

		/// <summary>
		/// Write-only, so a caller holding an instance can set the picture before showing the form.
		/// </summary>
		public System.Drawing.Bitmap Image
		{
			set
			{
				imagePictureBox.Image = value;
			}
		}

		/// <summary>
		/// The OK button's DialogResult is what the modal show returns.
		/// </summary>
		private void okButton_Click(object sender, EventArgs e)
		{
			Close();
		}

		private void cancelButton_Click(object sender, EventArgs e)
		{
			Close();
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
			this.messageLabel = new System.Windows.Forms.Label();
			this.imagePictureBox = new System.Windows.Forms.PictureBox();
			this.okButton = new System.Windows.Forms.Button();
			this.cancelButton = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.imagePictureBox)).BeginInit();
			this.SuspendLayout();
			// 
			// messageLabel
			// 
			this.messageLabel.Name = "messageLabel";
			// 
			// imagePictureBox
			// 
			this.imagePictureBox.Name = "imagePictureBox";
			this.imagePictureBox.TabStop = false;
			// 
			// okButton
			// 
			this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.okButton.Name = "okButton";
			this.okButton.Text = "OK";
			this.okButton.Click += new System.EventHandler(this.okButton_Click);
			// 
			// cancelButton
			// 
			this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Text = "Cancel";
			this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
			// 
			// MessageOkCancelForm
			// 
			this.AcceptButton = this.okButton;
			this.CancelButton = this.cancelButton;
			this.Controls.Add(this.cancelButton);
			this.Controls.Add(this.okButton);
			this.Controls.Add(this.imagePictureBox);
			this.Controls.Add(this.messageLabel);
			this.Name = "MessageOkCancelForm";
			((System.ComponentModel.ISupportInitialize)(this.imagePictureBox)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion
	}
}
