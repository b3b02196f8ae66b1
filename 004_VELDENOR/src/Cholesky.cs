using System;

namespace VELDENOR
{
	/// <summary>
	/// Cholesky decomposition of a symmetric positive-definite matrix 
	///
	/// Based on Cholesky calss from Jama package : http://math.nist.gov/javanumerics/jama/
	/// and rewrote from FORTRAN code in the book : Numerical Recipes in C
	/// </summary>
	public class Cholesky
	{
		// internal matrix (used as optimization, so that original matrix is not copied)
		double[][]	a;
		// size of the matrix
		int			n;
		// diagonal vector
		double[]	p;
		// success flag
		bool		success;

		/// <summary>
		/// Constructor - computes Cholesky decomposition of a symmetric positive-definite matrix
		/// </summary>
		public Cholesky( MatrixD mat )
		{
			// Works in place on the caller's matrix: the strict lower triangle is overwritten with
			// L and the diagonal of L is kept in p, so the upper triangle and the diagonal of mat
			// are left as they were.
			a = (double[][]) mat;
			n = mat.Rows;

			// allocate memory
			p = new double[n];

			try
			{
				// decompose
				for ( int i = 0; i < n; i++ )
				{
					for ( int j = i; j < n; j++ )
					{
						double sum = a[i][j];

						for ( int k = i - 1; k >= 0; k-- )
							sum -= a[i][k] * a[j][k];

						// Math.Sqrt of a negative value gives NaN rather than throwing, and
						// dividing by zero gives infinity, so success can still be true for a
						// matrix that is not positive definite.
						if ( i == j )
							p[i] = Math.Sqrt( sum );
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
		public static VectorD Solve( MatrixD mat, VectorD b )
		{
			Cholesky	chol = new Cholesky( mat );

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
		public static bool Solve( MatrixD mat, VectorD b, VectorD x )
		{
			Cholesky	chol = new Cholesky( mat );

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
		public VectorD Solve( VectorD b )
		{
			VectorD	x = new VectorD( n );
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
		public void Solve( VectorD b, VectorD x )
		{
			// Forward substitution L y = b, then back substitution L^T x = y using L stored below
			// the diagonal.
			for ( int i = 0; i < n; i++ )
			{
				double sum = b[i];

				for ( int k = i-1; k >=0; k-- )
					sum -= a[i][k] * x[k];

				x[i] = sum / p[i];
			}

			for ( int i = n - 1; i >= 0; i-- )
			{
				double sum = x[i];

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
		public static MatrixD Inverse( MatrixD mat )
		{
			// The copy keeps the caller's matrix untouched, since decomposition overwrites it.
			MatrixD	returnMatrix = mat.Copy( );

			Cholesky	chol = new Cholesky( returnMatrix );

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
					double	sum = 0;
					for ( int k = i; k < j; k++ )
						sum -= a[j][k] * a[k][i];

					a[j][i] = sum / p[j];
				}
			}

			// form the inverse of A as transpose( inv(L) ) * inv(L), filling both triangles
			for ( int i = 0; i < n; i++ )
			{
				for ( int j = i + 1; j < n; j++ )
				{
					double	sum = 0;
					for ( int k = j; k < n; k++ )
						sum += a[k][i] * a[k][j];

					a[i][j] = sum;
				}

				double	diag = 0;
				for ( int k = i; k < n; k++ )
					diag += a[k][i] * a[k][i];

				a[i][i] = diag;

				for ( int j = i + 1; j < n; j++ )
					a[j][i] = a[i][j];
			}
		}

	}
}
