/*
 * A Windows Forms window declaring a web browser and a status strip with two labels; Dispose
 * releases the component container, when one is set, before the base form.
 */
using System.Windows.Forms;

namespace Ralralin.Application_Forms
{
	public class WebForm : Form
	{
		private System.ComponentModel.IContainer components;
		private WebBrowser webBrowser;
		private StatusStrip statusStrip;
		private ToolStripStatusLabel toolStripStatusLabel1;
		private ToolStripStatusLabel toolStripStatusLabel2;

		public WebForm()
		{
		
		}

		public string Url {
			set { }
		}
		/// <summary>
		/// Clean resources
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
		}
	}
}
