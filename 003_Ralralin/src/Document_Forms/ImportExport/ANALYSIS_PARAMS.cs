/*
 * Holds analysis parameter data: five public string collections, a float array of values and a
 * settable Used short, with no methods.
 */
using System.Collections.Specialized;
using System.Linq.Expressions;

namespace Ralralin.Document_Forms.ImportExport
{
	public class ANALYSIS_PARAMS
	{
		short alignment; // alignment

		public StringCollection names;
		public StringCollection descriptions;
		public StringCollection subjects;
		public StringCollection contexts;
		public StringCollection units;
		public float[] values;


		public short Used { set; get; }
	}
}
