using System.ComponentModel;
using System.Windows.Forms;

namespace Ralralin.DocClasses.Measure
{
	/// <summary>
	/// The static measures of a document; a bound grid sees rows added and removed.
	/// </summary>
	public class CMeasureArray : BindingList<StaticMeasure>
	{
		/// <summary>
		/// The control that shows the list.
		/// </summary>
		public Control View { get; private set; }

		public void InitControl(Control view)
		{
			View = view;
		}
	}
}
