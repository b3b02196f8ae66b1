namespace VELDENOR
{
	/// <summary>
	/// Defined errors for VELDENOR compilation .exe-no .dll-files.
	/// </summary>
	public enum Errors : int
	{
		/// <summary>
		/// No error occured.
		/// </summary>
		NoError = 0,

		/// <summary>
		/// Singular Matrix1 error while using gaussj.
		/// </summary>
		SingularMat1_gaussj = 1,

		/// <summary>
		/// Singular Matrix2 error while using gaussj.
		/// </summary>
		SingularMat2_gaussj = 2
	}// Errors enumd type
}// Namespace VELDENOR
