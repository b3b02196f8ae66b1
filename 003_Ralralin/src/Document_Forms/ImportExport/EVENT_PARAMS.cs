using System.Collections.Specialized;
using System.Linq.Expressions;

namespace Ralralin.Document_Forms.ImportExport
{
	/// <summary>
	/// Parameter block for the EVENT group. The arrays and collections start out null.
	/// </summary>
	public class EVENT_PARAMS
	{
		/// <summary>
		/// Private and never read or written in the shown code.
		/// </summary>
		short alignment; // alignment

		/// <summary>
		/// Event labels.
		/// </summary>
		public StringCollection labels;
		/// <summary>
		/// Event descriptions.
		/// </summary>
		public StringCollection descriptions;
		/// <summary>
		/// Event subject names.
		/// </summary>
		public StringCollection subjects;
		/// <summary>
		/// Event contexts. Event out of context are not editable and may represent invalid estimated state.
		/// </summary>
		public StringCollection contexts;
		/// <summary>
		/// Event time fields.
		/// </summary>
		public float[,] times;
		/// <summary>
		/// Event absolute time in Unix sample time.
		/// </summary>
		public double[] absTimes; // relative to trial start time
		/// <summary>
		/// Not in use.
		/// </summary>
		public short[] iconIDs;
		/// <summary>
		/// Not in use.
		/// </summary>
		public byte[] genericFlags;
		/// <summary>
		/// Display format of each event (its grey level in row 0).
		/// </summary>
		public short[,] displayFormats;


		/// <summary>
		/// flag and push alignment boundary to a 16 byte... actually 4 bytes
		/// </summary>
		public short Used { set; get; }


		/// <summary>
		/// Not in use.
		/// </summary>
		public void CreateAbsoluteTimes(float startTime, float cameraRate) { }
	}
}
