using System.Collections;

namespace Ralralin.Document_Forms.Microstrain
{
	/// <summary>
	/// The document's Microstrain channels and their settings.
	/// </summary>
	public class MicrostrainSetupForm : DocElementsForm
	{
		public MicrostrainSetupForm()
		{
			Text = "Microstrain";
		}

		protected override IEnumerable GetElements() => thisDoc.MicrostrainChannels;
	}
}
