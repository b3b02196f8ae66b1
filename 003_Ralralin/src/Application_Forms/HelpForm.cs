using System;
using System.Drawing;
using System.Windows.Forms;

namespace Ralralin.Application_Forms
{
	/// <summary>
	/// A small window that tells about a document opened for editing (its kind's picture, a text and where it lies)
	/// and lets the user take the changed content back (OK) or leave it (Cancel).
	/// </summary>
	public class HelpForm : Form
	{
		/// <summary>The content of the document being edited.</summary>
		public byte[] byteData;
		public bool CheckChanges;
		public bool ModifyPushed;
		public bool Modeless;
		private readonly PictureBox kindPicture = new PictureBox { Dock = DockStyle.Left, Width = 40, SizeMode = PictureBoxSizeMode.CenterImage };
		private readonly Label helpLabel = new Label { Dock = DockStyle.Fill };
		private readonly Label otherInfoLabel = new Label { Dock = DockStyle.Top, AutoEllipsis = true };

		public HelpForm()
		{
			Button okButton = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Right };
			Button cancelButton = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Dock = DockStyle.Right };
			Panel buttons = new Panel { Dock = DockStyle.Bottom, Height = 28 };
			buttons.Controls.Add(okButton);
			buttons.Controls.Add(cancelButton);
			okButton.Click += (s, e) => { ModifyPushed = true; DialogResult = DialogResult.OK; Close(); };
			cancelButton.Click += (s, e) => { DialogResult = DialogResult.Cancel; Close(); };
			Controls.Add(helpLabel);
			Controls.Add(otherInfoLabel);
			Controls.Add(kindPicture);
			Controls.Add(buttons);
			AcceptButton = okButton;
			CancelButton = cancelButton;
		}

		public string HelpText { get => helpLabel.Text; set => helpLabel.Text = value; }

		public Bitmap KindImage { get => (Bitmap)kindPicture.Image; set => kindPicture.Image = value; }

		public string OtherInfo { get => otherInfoLabel.Text; set => otherInfoLabel.Text = value; }
	}
}
