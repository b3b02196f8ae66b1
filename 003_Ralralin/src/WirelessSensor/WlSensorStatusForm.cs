using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Ralralin.Utility_classes;


namespace Ralralin.WirelessSensor
{
	public class WlSensorStatusForm : Form
	{
		private IContainer components;
		private Button button1;
		private ListBox listBox;
		private PictureBox pictureBox;
		private Label label;
		private Button btnFreeDongles;

		public List<string> Messages
		{
			set
			{
				listBox.Items.Clear();
				if (value == null) return;  // Okay on initialization.
				value.ForEach(msg => listBox.Items.Add(msg));
			}
		}
		public string MainMessage
		{
			set
			{
				label.Text = value;
				Refresh();
			}
		}

		public WlSensorStatusForm(List<string> messages = null, string mainMessage = null)
		{
			InitializeComponent();
			Messages = messages;
			label.Text = mainMessage;
#if UEYE
			if (!AppPrefs.IsUnivOfWeltedex)
			{
				btnFreeDongles.Enabled = true;
				btnFreeDongles.Text = "F3, Close USB ports.";
				btnFreeDongles.Focus();
				button1.Text = "F3 / ESC, Ignore Error";
				KeyPreview = true;	// Pass key presses to form first.
				KeyPress += WlSensorStatusForm_KeyPress;
			}
#endif
		}

		private void btnFreeDongles_Click(object a, EventArgs b)
		{
			// User has selected to free the ports after WL Sync server fails to detect
			// any systems.
			WlSensorList.Yost?.FreePorts();
		}

		private void WlSensorStatusForm_KeyPress(object a, EventArgs b)
		{
			if (b is KeyPressEventArgs key && key.KeyChar == (char)Keys.Escape)
				Close();  // Ignore error.
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null) components.Dispose();
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			components = new Container();
			button1 = new Button();
			listBox = new ListBox();
			pictureBox = new PictureBox();
			label = new Label();
			btnFreeDongles = new Button();
			((ISupportInitialize)pictureBox).BeginInit();
			SuspendLayout();
			button1.DialogResult = DialogResult.OK;
			button1.FlatStyle = FlatStyle.Flat;
			button1.Font = new Font("Microsoft Sans Serif", 10f, FontStyle.Regular, GraphicsUnit.Point, 0);
			button1.Location = new Point(292, 157);
			button1.Name = "button1";
			button1.Size = new Size(160, 30);
			button1.TabIndex = 2;
			button1.Text = "Ignore Error";
			button1.Click += (s, e) => { if (!Modal) Close(); };  // Ignore error.
			listBox.BorderStyle = BorderStyle.FixedSingle;
			listBox.Enabled = false;
			listBox.Font = new Font("Microsoft Sans Serif", 10f, FontStyle.Regular, GraphicsUnit.Point, 0);
			listBox.FormattingEnabled = true;
			listBox.HorizontalExtent = 500;
			listBox.HorizontalScrollbar = true;
			listBox.ItemHeight = 16;
			listBox.Location = new Point(6, 31);
			listBox.Name = "listBox";
			listBox.SelectionMode = SelectionMode.None;
			listBox.Size = new Size(446, 114);
			listBox.TabIndex = 0;
			pictureBox.Location = new Point(9, 8);
			pictureBox.Name = "pictureBox";
			pictureBox.Size = new Size(28, 28);
			pictureBox.SizeMode = PictureBoxSizeMode.AutoSize;
			pictureBox.TabIndex = 2;
			pictureBox.TabStop = false;
			label.AutoSize = true;
			label.BackColor = Color.Transparent;
			label.Location = new Point(46, 8);
			label.Name = "label";
			label.Size = new Size(205, 13);
			label.TabIndex = 3;
			label.Text = "Trying to sync wireless sensors. Please wait." +
				"";
			btnFreeDongles.Enabled = false;
			btnFreeDongles.FlatStyle = FlatStyle.Flat;
			btnFreeDongles.Font = new Font("Microsoft Sans Serif", 10f, FontStyle.Regular, GraphicsUnit.Point, 0);
			btnFreeDongles.Location = new Point(6, 157);
			btnFreeDongles.Name = "btnFreeDongles";
			btnFreeDongles.Size = new Size(280, 30);
			btnFreeDongles.TabIndex = 4;
			btnFreeDongles.Text = "<disabled>";
			btnFreeDongles.UseVisualStyleBackColor = true;
			btnFreeDongles.Click += btnFreeDongles_Click;
			AcceptButton = button1;
			AutoScaleDimensions = new SizeF(8f, 17f);
			AutoScaleMode = AutoScaleMode.Font;
			ClientSize = new Size(458, 192);
			Controls.Add(btnFreeDongles);
			Controls.Add(button1);
			Controls.Add(label);
			Controls.Add(pictureBox);
			Controls.Add(listBox);
			Font = new Font("Microsoft Sans Serif", 13.8f, FontStyle.Regular, GraphicsUnit.Point, 0);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			Location = new Point(-500, -100);
			Margin = new Padding(4);
			MaximizeBox = false;
			MinimizeBox = false;
			Name = "WlSensorStatusForm";
			ShowIcon = false;
			StartPosition = FormStartPosition.CenterParent;
			Text = "Ralralin Wireless Sync";
			((ISupportInitialize)pictureBox).EndInit();
			ResumeLayout(false);
			PerformLayout();
		}

	}
}
