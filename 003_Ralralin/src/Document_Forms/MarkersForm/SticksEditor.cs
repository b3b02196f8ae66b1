using System.Collections;
using Ralralin.DocClasses.Markers_Classes;

namespace Ralralin.Document_Forms.MarkersForm
{
	/// <summary>
	/// The document's sticks (segments joining two markers).
	/// </summary>
	public class SticksEditor : DocElementsForm
	{
		public SticksEditor()
		{
			Text = "Sticks";
		}

		protected override IEnumerable GetElements() => thisDoc.Segments;

		protected override void RemoveElement(object element)
		{
			thisDoc.Segments.Remove(thisDoc, (Baton)element);
		}
	}
}
