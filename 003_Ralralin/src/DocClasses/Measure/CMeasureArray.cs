using System.Collections.Generic;

namespace Ralralin.DocClasses.Measure
{
	/// <summary>
	/// The static measures of a document.
	/// </summary>
	public class CMeasureArray : List<StaticMeasure>
	{
	}
}
