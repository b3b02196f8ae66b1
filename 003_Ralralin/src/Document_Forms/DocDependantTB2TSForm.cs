/*
 * Adds a second tool strip with Cut and Clear buttons to the toolbar form. Each button's Click
 * handler forwards to a virtual hook, DoCut or DoClear. Both hooks are empty here, so subclasses
 * supply what the buttons do.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Ralralin.Document_Forms
{
	public class DocDependantTB2TSForm : DocDependantTBForm
	{
		private IContainer components;
		protected ToolStrip toolStrip2;
		protected ToolStripButton clearToolStripButton;
		protected ToolStripButton cutToolStripButton;

		public DocDependantTB2TSForm()
		{
			InitializeComponent();
		}

		private void cutToolStripButton_Click(object sender, EventArgs e)
		{
			DoCut();
		}

		/// <summary>
		/// Empty by default; subclasses override it to react to the Cut button.
		/// </summary>
		protected virtual void DoCut()
		{
		}

		private void clearToolStripButton_Click(object sender, EventArgs e)
		{
			DoClear();
		}

		protected virtual void DoClear()
		{
		}

		protected override void Dispose(bool disposing)
		{
			// Disposes only the container created by this class's InitializeComponent, then lets
			// base.Dispose release the inherited parts.
			if (disposing && components != null)
			{
				components.Dispose();
			}

			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.toolStrip2 = new System.Windows.Forms.ToolStrip();
			this.cutToolStripButton = new System.Windows.Forms.ToolStripButton();
			this.clearToolStripButton = new System.Windows.Forms.ToolStripButton();
			this.toolStrip2.SuspendLayout();
			this.SuspendLayout();
//
// toolStrip2
//
			this.toolStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
																						 this.cutToolStripButton,
																						 this.clearToolStripButton});
			this.toolStrip2.Location = new System.Drawing.Point(3, 3);
			this.toolStrip2.Name = "toolStrip2";
			this.toolStrip2.TabIndex = 9;
			this.toolStrip2.TabStop = true;
			this.toolStrip2.Text = "toolStrip2";
//
// cutToolStripButton
//
			this.cutToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.cutToolStripButton.Name = "cutToolStripButton";
			this.cutToolStripButton.Text = "&Cut";
			this.cutToolStripButton.ToolTipText = "Remove all checked";
			this.cutToolStripButton.Click += new System.EventHandler(this.cutToolStripButton_Click);
//
// clearToolStripButton
//
			this.clearToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.clearToolStripButton.Name = "clearToolStripButton";
			this.clearToolStripButton.Text = "C&lear";
			this.clearToolStripButton.ToolTipText = "Clear to default protocol.";
			this.clearToolStripButton.Click += new System.EventHandler(this.clearToolStripButton_Click);
//
// DocDependantTB2TSForm
//
			this.ClientSize = new System.Drawing.Size(12, 34);
			this.Size = new System.Drawing.Size(303, 192);
			this.MinimumSize = new System.Drawing.Size(311, 224);
			this.MaximumSize = new System.Drawing.Size(900, 644);
			this.Controls.Add(this.toolStrip2);
			this.toolStrip2.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion
	}
}
