using System.Collections.Specialized;
using System.Linq.Expressions;

namespace Ralralin.Document_Forms.ImportExport
{
	/// <summary>
	/// Parameter block for the SUBJECTS group. The collections start out null.
	/// </summary>
	public class SUBJECTS_PARAMS
	{
		/// <summary>
		/// True if using anatomical marker sets -> new files based only in v4
		/// </summary>
		public bool IsStatic;
		/// <summary>
		/// To use a prefix to a group of set of markers
		/// </summary>
		public bool UsePrefix;
		
		/// <summary>
		/// Label prefix to identify a subject -> not in use
		/// </summary>
		public StringCollection LabelPrefixes;
		/// <summary>
		/// Subject/person name. multiple people names to collect  => not in use
		/// </summary>
		public StringCollection MarkerSets;
		/// <summary>
		/// People/Subject collections's name - default subjects
		/// </summary>
		public StringCollection Names;

		/// <summary>
		/// Not in use.
		/// </summary>
		public short Used { set; get; }
		short alignment; // alignment

		/// <summary>
		/// Remove prefix name and return label with out it,
		/// </summary>
		/// <param name="label"></param>
		/// <returns></returns>
		public string RemovePrefix(string label) {
			// i is declared outside the loop so it still holds the index of the first colon once
			// the loop ends.
			int i;
			for(i=0;i<label.Length;i++)
				if(label[i]==':')
					break;
			// With no colon the label is returned unchanged. Only the first colon splits, so
			// "A:B:C" gives "B:C", and a trailing colon gives an empty string.
			if(i==label.Length)
				return label;
			return label.Substring(i+1);
		}

	}
}
