using System.Linq.Expressions;

namespace Ralralin.Document_Forms.ImportExport
{
	/// <summary>
	/// Parameter block for the SEG group. DataLimits is null until assigned.
	/// </summary>
	public class SEG_PARAMS
	{
		/// <summary>
		/// x and y marker diameters in millimiters
		/// </summary>
		public float MarkerDiameter;
		/// <summary>
		/// Data volume limits.
		/// </summary>
		public float[,] DataLimits;
	}
}
