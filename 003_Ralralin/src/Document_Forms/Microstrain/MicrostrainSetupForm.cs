using System.Collections;
using System.Windows.Forms;

namespace Ralralin.Document_Forms.Microstrain
{
	/// <summary>
	/// The document's Microstrain channels; Add node asks for a node to add.
	/// </summary>
	public class MicrostrainSetupForm : DocElementsForm
	{
		private readonly Button addNodeButton = new Button { Text = "Add node...", Dock = DockStyle.Bottom };

		public MicrostrainSetupForm()
		{
			Text = "Microstrain";
			addNodeButton.Click += (s, e) =>
			{
				using (AddNodeForm addNodeForm = new AddNodeForm())
					addNodeForm.ShowDialog(this);
				FillList();
			};
			Controls.Add(addNodeButton);
		}

		protected override IEnumerable GetElements() => thisDoc.MicrostrainChannels;
	}
}
