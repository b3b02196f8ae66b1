/*
 * Named indices into three parameter layouts: ScaleRatio to Kk, the pose entries Q1 to t3, and CX
 * to DZ.
 */
namespace Ralralin.Document_Forms.Calibration
{
    public struct ParamsBA
	{
		public const int ScaleRatio	= 0;
		public const int PrincPoint_u0 = 1;
		public const int PrincPoint_v0 = 2;
		public const int Focale = 3;
		public const int Skew = 4;
		public const int Kk	= 5;
		/// <summary>
		/// p1 and p2 start at Kk's index 5, and as static fields rather than constants they can be
		/// reassigned at run time.
		/// </summary>
		public static int p1 = 5;
		public static int p2 = 5;

		public const int Q1	= 0;
		public const int Q2	= 1;
		public const int Q3	= 2;
		public const int t1	= 3;
		public const int t2	= 4;
		public const int t3	= 5;
		/// <summary>
		/// Poses starts at 6, one past t3, which is the count of entries Q1 through t3.
		/// </summary>
		public static int Poses = 6;

		public const int CX	= 0;
		public const int CY	= 1;
		public const int CZ	= 2;
		public const int DX	= 3;
		public const int DY	= 4;
		public const int DZ	= 5;

	}
}
