using System.Collections;
using Ralralin.Document_Forms;

namespace Ralralin.WirelessSensor
{
	/// <summary>
	/// The document's wireless sensors and their settings.
	/// </summary>
	public class WirelessSensorSetupForm : DocElementsForm
	{
		public WirelessSensorSetupForm()
		{
			Text = "Wireless sensors";
		}

		protected override IEnumerable GetElements() => thisDoc.WirelessSensors;
	}
}
