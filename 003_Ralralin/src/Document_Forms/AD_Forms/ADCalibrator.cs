using System.Collections;
using Ralralin.DocClasses.AD_Classes;

namespace Ralralin.Document_Forms.AD_Forms
{
	/// <summary>
	/// The calibration of the document's analog channels (gain, offset, unit of each channel).
	/// </summary>
	public class ADCalibrator : DocElementsForm
	{
		public ADCalibrator()
		{
			Text = "Analog calibration";
			// The channels are calibrated here, not removed.
			removeButton.Visible = false;
		}

		protected override IEnumerable GetElements() => thisDoc.ChanelTab;
	}
}
