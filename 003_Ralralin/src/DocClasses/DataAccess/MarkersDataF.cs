namespace Ralralin.DocClasses.DataAccess
{
	/// <summary>
	/// The markers of one frame as a matrix: rows x, y and number, one column per marker.
	/// </summary>
	public class MarkersDataF
	{
		public MarkersDataF(int nbMarkers)
		{
			Mat = new double[3, nbMarkers];
		}

		public double[,] Mat { get; }
	}
}
