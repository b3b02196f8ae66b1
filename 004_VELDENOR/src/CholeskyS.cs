namespace VELDENOR
{
	/// <summary>
	/// Cholesky decomposition of a symmetric positive-definite matrix 
	///
	/// Based on Cholesky calss from Jama package : http://math.nist.gov/javanumerics/jama/
	/// and rewrote from FORTRAN code in the book : Numerical Recipes in C
	/// </summary>
	public class CholeskyS
	{
		// internal matrix (used as optimization, so that original matrix is not copied)
		float[][]	a;
		// size of the matrix
		int			n;
		// diagonal vector
		float[]	p;
		// success flag
		bool		success;

		/// <summary>
		/// Constructor - computes Cholesky decomposition of a symmetric positive-definite matrix
		/// </summary>
		public CholeskyS( MatrixS mat )
		{
			// Single-precision twin of Cholesky: it works in place on the caller's matrix, keeps L
			// in the lower triangle and its diagonal in p.
			a = (float[][]) mat;
			n = mat.Rows;

			// allocate memory
			p = new float[n];

			try
			{
				// decompose
				for ( int i = 0; i < n; i++ )
				{
					for ( int j = i; j < n; j++ )
					{
						float sum = a[i][j];

						for ( int k = i - 1; k >= 0; k-- )
							sum -= a[i][k] * a[j][k];

						// NaN from a negative value or infinity from a zero divisor does not
						// throw, so success alone does not prove positive definiteness.
						if ( i == j )
							p[i] = (float)System.Math.Sqrt( sum );
						else
							a[j][i] = sum / p[i];
					}
				}

				success = true;
			}
			catch
			{
				// probably division by zero due to bad denominitor or negative value due to bad radicand
			}
		}

		/// <summary>
		/// Success status
		/// </summary>
		public bool Success
		{
			get { return success; }
		}

		/// <summary>
		/// Solves the equation mat * x = b
		/// </summary>
		/// <param name="mat">The symmetric positive-definite matrix</param>
		/// <param name="b">b vector</param>
		/// <returns></returns>
		/// 
		/// <remarks>
		/// Static method - solves the matrix equation mat * x = b
		/// </remarks>
		/// 
		public static VectorS Solve( MatrixS mat, VectorS b )
		{
			CholeskyS	chol = new CholeskyS( mat );

			if ( chol.success )
			{
				return chol.Solve( b );
			}
			return null;
		}

		/// <summary>
		/// Solves the equation mat * x = b
		/// </summary>
		/// <param name="mat">The symmetric positive-definite matrix</param>
		/// <param name="b">b vector</param>
		/// <param name="x">solution</param>
		/// <returns></returns>
		/// 
		/// <remarks>
		/// Static method - solves the matrix equation mat * x = b. Solution is provided 
		/// in <b>x</b> argument.
		/// </remarks>
		/// 
		public static bool Solve( MatrixS mat, VectorS b, VectorS x )
		{
			CholeskyS	chol = new CholeskyS( mat );

			if ( chol.success )
			{
				chol.Solve( b, x );
				return true;
			}
			return false;
		}


		/// <summary>
		/// Solves the equation A * x = b
		/// </summary>
		/// <param name="b">b vector</param>
		/// 
		/// <remarks>
		/// The method solves the equation 
		/// "A * x = b", where A is the previously decomposed matrix (which is supplied to 
		/// constructor). 
		/// </remarks>
		/// 
		public VectorS Solve( VectorS b )
		{
			VectorS	x = new VectorS( n );
			this.Solve( b, x );
			return x;
		}

		/// <summary>
		/// Solves the equation A * x = b
		/// </summary>
		/// <param name="b">b vector</param>
		/// <param name="x">x vector, containing solution</param>
		/// 
		/// <remarks>
		/// The method solves the equation 
		///	"A * x = b", where A is the previously decomposed matrix (which is supplied to
		/// contructor).
		/// </remarks>
		/// 
		public void Solve( VectorS b, VectorS x )
		{
			// Forward pass with L, then backward pass with L^T read from the lower triangle.
			for ( int i = 0; i < n; i++ )
			{
				float sum = b[i];

				for ( int k = i-1; k >=0; k-- )
					sum -= a[i][k] * x[k];

				x[i] = sum / p[i];
			}

			for ( int i = n - 1; i >= 0; i-- )
			{
				float sum = x[i];

				for ( int k = i + 1; k < n; k++ )
					sum -= a[k][i] * x[k];

				x[i] = sum / p[i];
			}
		}

		/// <summary>
		/// Computes inverse of a symmetric positive-definite matrix
		/// </summary>
		/// <param name="mat">The matrix to compute inversion for</param>
		/// 
		/// <returns>Returns same matrix as provided in <b>mat</b> argument with its
		/// elements replaced with inverted matrix elements</returns>
		/// 
		/// <remarks>
		/// Static method - computes the inversion of the provided matrix.
		/// </remarks>
		/// 
		public static MatrixS Inverse( MatrixS mat )
		{
			// Decomposition overwrites in place, so a copy preserves the argument.
			MatrixS	returnMatrix = mat.Copy( );

			CholeskyS	chol = new CholeskyS( returnMatrix );

			if ( chol.success )
			{
				chol.Inverse( );
				return returnMatrix;
			}
			return null;
		}

		/// <summary>
		/// Computes the inverse of a symmetric positive definite matrix
		/// </summary>
		/// 
		/// <remarks>
		/// The method computes the inverse of Cholesky's decomposed matrix, which was
		/// supplied to the constructor.
		/// </remarks>
		/// 
		public void Inverse( )
		{
			// invert diagonal of L
			for ( int i = 0; i < n; i++ )
			{
				a[i][i] = 1 / p[i];

				for ( int j = i + 1; j < n; j++ )
				{
					float	sum = 0;
					for ( int k = i; k < j; k++ )
						sum -= a[j][k] * a[k][i];

					a[j][i] = sum / p[j];
				}
			}

			// combine inverse of L with its transpose into the symmetric inverse
			float[] d = new float[n];
			for ( int i = 0; i < n; i++ )
			{
				for ( int j = i; j < n; j++ )
				{
					float	sum = 0;
					for ( int k = j; k < n; k++ )
						sum += a[k][i] * a[k][j];

					if ( i == j )
						d[i] = sum;
					else
						a[i][j] = sum;
				}
			}
			for ( int i = 0; i < n; i++ )
			{
				a[i][i] = d[i];
				for ( int j = i + 1; j < n; j++ )
					a[j][i] = a[i][j];
			}
		}

	}
}
