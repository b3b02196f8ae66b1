using System.Collections.Generic;
using Ralralin.DocClasses.Graph_Classes;
using Ralralin.DocClasses.Markers_Classes;

namespace Ralralin.DocClasses.Variable_Classes
{
	/// <summary>A unit of analog data (name and symbol) a variable array is expressed in.</summary>
	public class CDataAnalogUnit
	{
		public CDataAnalogUnit(string name, string symbol)
		{
			Name = name;
			Symbol = symbol;
		}
		public string Name { get; }
		public string Symbol { get; }
	}

	public partial class CVarArray : IGraphParent
	{
		/// <summary>IndexedVariable of an array of marker speeds.</summary>
		public const string MarkerSpeed = "MarkerSpeed";

		bool ready = true;

		/// <summary>
		/// A named array of the variables of one kind (IndexedVariable) over the markers of a path.
		/// </summary>
		public CVarArray(string name, string indexedVariable, List<Marker> pathElements, CDataAnalogUnit unit) : this((IDocument)null)
		{
			Name = name;
			IndexedVariable = indexedVariable;
			PathElements = pathElements ?? new List<Marker>();
			Unit = unit;
		}

		public string Name { get; set; }
		public string IndexedVariable { get; set; }
		public List<Marker> PathElements { get; set; } = new List<Marker>();
		public CDataAnalogUnit Unit { get; set; }
		public CCurve OwnerGraph { get; set; }
		public object RootElement => Document?.RootElement;
		public bool Ready => ready;

		/// <summary>The values must be computed again before the next drawing.</summary>
		public void SetNotReady()
		{
			ready = false;
			foreach (CVariable v in this)
				v.Ready = false;
		}

		public void Repaint()
		{
			foreach (System.Windows.Forms.Form f in OwnerGraph?.FormGraphs ?? new List<System.Windows.Forms.Form>())
				f.Invalidate();
		}
	}
}
