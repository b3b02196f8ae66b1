using System;
using System.Drawing;
using System.Windows.Forms;
using Ralralin.Application_classes;

namespace Ralralin.Application_Forms
{
	/// <summary>
	/// The program's name, version, copyright and the level of its licence.
	/// </summary>
	public class AboutForm : Form
	{
		public AboutForm()
		{
			Text = "About " + Utilities.GetProductName();
			FormBorderStyle = FormBorderStyle.FixedDialog;
			StartPosition = FormStartPosition.CenterParent;
			MaximizeBox = MinimizeBox = ShowInTaskbar = false;
			ClientSize = new Size(360, 150);
			Label infoLabel = new Label
			{
				Location = new Point(12, 12),
				Size = new Size(336, 90),
				Text = Utilities.GetProductName() + " " + Utilities.GetProductVersion() + Environment.NewLine
					+ Utilities.GetCopyright() + Environment.NewLine + Environment.NewLine
					+ "Level " + GetLevel(),
			};
			Button okButton = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(273, 115) };
			Controls.Add(infoLabel);
			Controls.Add(okButton);
			AcceptButton = CancelButton = okButton;
		}

		/// <summary>
		/// The level of the licence in use, 0 to 3 (codes <see cref="BioSoftware.SoftL0Code"/> to
		/// <see cref="BioSoftware.SoftL3Code"/>). No licence comes with this program: it answers the
		/// lowest level.
		/// </summary>
		public static int GetLevel()
		{
			return 0;
		}
	}
}
