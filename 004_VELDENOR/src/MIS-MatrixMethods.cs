using System;

namespace VELDENOR
{
	/// <summary>
	/// Provides a set of methods for matrix decomposition via Householder transformations.
	/// </summary>
	public class QR
	{
		#region Fields

		private double[][] a;
		private int n;

		private VectorD c;
		private VectorD d;

		private int sing;

		#endregion Fields

		#region Constructor

		public QR(MatrixD mat)
		{
			int i,j, k;

			// The cast gives the matrix's own row arrays, so the factorization overwrites the
			// caller's matrix in place; only the first n rows and columns are used, so the matrix
			// is taken as square.
			a=(double[][])mat;
			n=mat.Rows;
		
			c=new VectorD(n);
			d=new VectorD(n);

			sing=0;
	
			// Column k is reduced below the diagonal with one Householder reflection; the last
			// column has nothing below it, so the loop stops at n-2.
			for (k=0;k<n-1;k++) 
			{
				double scale=0;

				// Scaling by the largest entry in the column keeps the sum of squares from
				// overflowing or underflowing.
				for (i=k;i<n;i++) 
					scale=Math.Max(scale, Math.Abs(a[i][k]));

				double sigma, sum, tau;
				// An all-zero column needs no reflection but makes the matrix singular; factoring
				// goes on so that C and D stay filled.
				if (scale == 0.0) 
				{
					sing=1;
					c[k]=d[k]=0;
				} 
				else 
				{
					for (i=k;i<n;i++) 
						a[i][k] /= scale;
					sum=0;
					for (i=k;i<n;i++) 
						sum += a[i][k]*a[i][k];
					// Sigma takes the sign of the diagonal entry, so adding it to a[k][k] never
					// cancels. For a column of 3 and 4 the sum is 25, sigma is 5, and the diagonal
					// becomes 8.
					sigma=a[k][k] > 0 ? Math.Abs(Math.Sqrt(sum)) : -Math.Abs(Math.Sqrt(sum));
					a[k][k] += sigma;
					// C[k] is half the squared length of the reflection vector left in column k;
					// it is the divisor for every later column.
					c[k]=sigma*a[k][k];
					// D[k] is the diagonal of R with the scale put back; in the 3, 4 example it is
					// -5.
					d[k] = -scale*sigma;
					for (j=k+1;j<n;j++) 
					{
						sum=0.0;
						for (i=k;i<n;i++) 
							sum += a[i][k]*a[i][j];

						tau=sum/c[k];
						for (i=k;i<n;i++) 
							a[i][j] -= tau*a[i][k];
					}
				}
			}

			// The last diagonal entry of R gets no reflection, so it is read directly; a zero
			// there also marks the matrix as singular.
			d[n-1]=a[n-1][n-1];

			if (d[n-1] == 0) 
				sing=1;
		}

		#endregion Constructor

		#region Properties

		public int Sing
		{
			get{return sing;}
		}

		public VectorD C
		{
			get{return c;}
		}
		public VectorD D
		{
		get{return d;}
		}
		#endregion Properties

		#region Methods

		/// <summary>
		/// The returned vectors belong to the temporary QR object, and the reflection vectors are
		/// left in the caller's matrix.
		/// </summary>
		public static void Decompose(MatrixD mat, out VectorD C, out VectorD D, out int Sing)
		{
			QR qr=new QR(mat);
			C=qr.c;
			D=qr.d;
			Sing=qr.sing;
		}

		#endregion Methods
	}

	/// <summary>
	/// Abstract class for sparse matrices
	/// </summary>
	public abstract class SparseMatrix
	{
		protected int rows;
		protected int columns;
		protected int nnz;

		public SparseMatrix(int rows, int columns)
		{ this.rows = rows;
			this.columns = columns;
		}
		
		public SparseMatrix(MSize mSize)
		{ this.rows = mSize.Lines;
			this.columns = mSize.Columns;
		}

		
		public int Rows
		{ get
			{ return rows;
			}
		}

		public int Columns
		{ get
			{ return columns;
			}
		}

		public MSize MatrixSize
		{ get
			{ return new MSize(rows, columns);
			}
		}

		public virtual int NNZ
		{ get
			{ return nnz;
			}
			set 
			{ nnz = value;
			}
		}
	}

	/// <summary>
	/// Provides a set of methods for singular value decomposition.
	/// </summary>
	public class SVD
	{
		#region Fields

		private double[][] a;
		private double[][] u;
		private double[][] v;

		private VectorD w;
		private MatrixD matV;

		private int m;
		private int n;
		private bool success;

		#endregion Fields

		#region Constructor

		/// <summary>
		/// m and n give the rows and columns to factor; A is overwritten and becomes U.
		/// </summary>
		public SVD(MatrixD A, int m, int n)
		{
			DoSVD(A, m, n);
		}

		public SVD(MatrixD A)
		{
			DoSVD(A, A.Rows, A.Columns);
		}

		#endregion Constructor

		#region Properties

		public MatrixD U
		{
			get{return new MatrixD(u);}
		}
		public VectorD W
		{
			get{return w;}
		}
		public MatrixD VT
		{
			get{return matV.Transpose2();}
		}

		public MatrixD V
		{
			get{return matV;}
		}
		#endregion Properties

		private void DoSVD(MatrixD A, int m, int n)
		{
			// The indices l and nm carry over from one phase to the next, so the order of the
			// phases must stay as it is.
			int i,its,
				j,jj,k;
		    int l=0, nm=0;

			a=(double[][])A;
			this.m=m;
			this.n=n;
			// W holds the n singular values; V is n by n and is filled as the right rotations are
			// gathered.
			w=new VectorD(n);
			matV=new MatrixD(n, n);
			v=(double[][])matV;

			bool LoopComplete;
			double c,f,h,s,x,y,z;
			VectorD rv1=new VectorD(n);

			double anorm=0;
			double g=0;
			double scale=0;

			// Householder reduction to bidiagonal form.
			for (i=0;i<n;i++) 
			{
				l=i+1;
				// rv1 holds the superdiagonal of the bidiagonal form and is set from the previous
				// step's scale and g.
				rv1[i]=scale*g;
				g = s = scale = 0.0;
				if (i < m) 
				{
					for (k=i;k<m;k++) 
						scale += Math.Abs(a[k][i]);
					if (scale != 0.0) 
					{
						for (k=i;k<m;k++) 
						{
							a[k][i] /= scale;
							s += a[k][i]*a[k][i];
						}
						f=a[i][i];

						// g takes the sign opposite to the pivot, which avoids cancellation in f -
						// g.
						g = -Util.SIGN(Math.Sqrt(s), f);
						h=f*g-s;
						a[i][i]=f-g;
						for (j=l;j<n;j++) 
						{
							s=0.0;
							for (k=i;k<m;k++) 
								s += a[k][i]*a[k][j];
							
							f=s/h;
							for (k=i;k<m;k++) 
								a[k][j] += f*a[k][i];
						}
						for (k=i;k<m;k++) 
							a[k][i] *= scale;
					}
				}
				w[i]=scale *g;
				g=s=scale=0.0;
				if (i < m && i != n-1) 
				{
					for (k=l;k<n;k++) 
						scale += Math.Abs(a[i][k]);
					if (scale != 0.0) 
					{
						for (k=l;k<n;k++) 
						{
							a[i][k] /= scale;
							s += a[i][k]*a[i][k];
						}
						f=a[i][l];
						g = -Util.SIGN(Math.Sqrt(s),f);
						h=f*g-s;
						a[i][l]=f-g;
						for (k=l;k<n;k++) 
							rv1[k]=a[i][k]/h;
						for (j=l;j<m;j++) 
						{
							s=0.0;
							for (k=l;k<n;k++) 
								s += a[j][k]*a[i][k];
							for (k=l;k<n;k++) 
								a[j][k] += s*rv1[k];
						}
						for (k=l;k<n;k++) 
							a[i][k] *= scale;
					}
				}
				// anorm is the largest bidiagonal entry; later tests treat any value v as zero
				// when v + anorm == anorm.
				anorm=Math.Max(anorm,(Math.Abs(w[i])+Math.Abs(rv1[i])));
			}

			// Accumulation of right-hand transformations.
			for (i=n-1;i>=0;i--) 
			{
				if (i < n-1) 
				{
					// g here is the superdiagonal entry saved on the previous pass, not the value
					// of the current row.
					if (g != 0.0) 
					{
						for (j=l;j<n;j++)
							v[j][i]=(a[i][j]/a[i][l])/g;

						for (j=l;j<n;j++) 
						{
							s=0;
							for (k=l;k<n;k++) 
								s += a[i][k]*v[k][j];
							for (k=l;k<n;k++) 
								v[k][j] += s*v[k][i];
						}
					}
					for (j=l;j<n;j++) 
						v[i][j]=v[j][i]=0.0;
				}
				v[i][i]=1.0;
				g=rv1[i];
				l=i;
			}

			//Accumulation of left-hand transformations.
			for (i=Math.Min(m,n)-1;i>=0;i--) 
			{
				l=i+1;
				g=w[i];
				for (j=l;j<n;j++) 
					a[i][j]=0.0;
				if (g != 0.0) 
				{
					g=1.0/g;
					for (j=l;j<n;j++) 
					{
						s=0.0;
						for (k=l;k<m;k++) 
							s += a[k][i]*a[k][j];
						f=(s/a[i][i])*g;
						for (k=i;k<m;k++) 
							a[k][j] += f*a[k][i];
					}
					for (j=i;j<m;j++) 
						a[j][i] *= g;
				} 
				else 
				{
					for (j=i;j<m;j++) 
						a[j][i]=0.0;
				}
				// Adding one to the diagonal completes each column of U, including columns whose
				// singular value is zero.
				++a[i][i];
			}

			//Diagonalization of the bidiagonal form: Loop over singular values and over allowed iterations
			for (k=n-1;k>=0;k--) 
			{
				// Each singular value gets at most 30 implicit-shift QR sweeps.
				for (its=1;its<=30;its++) 
				{
					LoopComplete=true;
					for (l=k;l>=0;l--) 
					{
						nm=l-1;
						// rv1[0] is always zero, so the scan stops at l = 0 and nm never goes
						// below zero when it is used.
						if ((double)(Math.Abs(rv1[l])+anorm) == anorm) 
						{
							LoopComplete=false;
							break;
						}
						if (nm >= 0 && (double)(Math.Abs(w[nm])+anorm) == anorm) 
							break;
					}
					if (LoopComplete)		//Cancellation of rv1[l], if l > 0.
					{	
						c=0.0;
						s=1.0;
						for (i=l;i<=k;i++) 
						{
							f=s*rv1[i];
							rv1[i]=c*rv1[i];
							if ((double)(Math.Abs(f)+anorm)== anorm) break;
							g=w[i];
							h=Util.Pythag(f,g);
							w[i]=h;
							h=1.0/h;
							c=g*h;
							s = -f*h;
							for (j=0;j<m;j++) 
							{
								y=a[j][nm];
								z=a[j][i];
								a[j][nm]=y*c+z*s;
								a[j][i]=z*c-y*s;
							}
						}
					}
					z=w[k];
					if (l == k) //Convergence.
					{		
						if (z < 0.0) 
						{
							//Singular value is made nonnegative.
							w[k] = -z;
							for (j=0;j<n;j++) 
								v[j][k] = -v[j][k];
						}
						break;
					}
					// When the sweeps run out, the method returns with success left false, and U
					// stays unassigned.
					if (its == 30) 
						return;//No convergence in 30 iterations.
					x=w[l];
					nm=k-1;
					y=w[nm];
					g=rv1[nm];
					h=rv1[k];
					// The shift comes from the trailing 2x2 block of the bidiagonal matrix.
					f=((y-z)*(y+z)+(g-h)*(g+h))/(2.0*h*y);
					g=Util.Pythag(f,1.0);
					f=((x-z)*(x+z)+h*((y/(f+Util.SIGN(g,f)))-h))/x;
					c=s=1.0;	//Next QR transformation:
					for (j=l;j<=nm;j++) 
					{
						i=j+1;
						g=rv1[i];
						y=w[i];
						h=s*g;
						g=c*g;
						z=Util.Pythag(f,h);
						rv1[j]=z;
						c=f/z;
						s=h/z;
						f=x*c+g*s;
						g = g*c-x*s;
						h=y*s;
						y *= c;
						for (jj=0;jj<n;jj++) 
						{
							x=v[jj][j];
							z=v[jj][i];
							v[jj][j]=x*c+z*s;
							v[jj][i]=z*c-x*s;
						}
						z=Util.Pythag(f,h);
						// A zero z leaves c and s from the previous rotation in use, and any
						// rotation is valid there.
						w[j]=z;		//Rotation can be arbitrary if z = 0.
						if (z != 0.0) 
						{
							z=1.0/z;
							c=f*z;
							s=h*z;
						}
						f=c*g+s*y;
						x=c*y-s*g;
						for (jj=0;jj<m;jj++) 
						{
							y=a[jj][j];
							z=a[jj][i];
							a[jj][j]=y*c+z*s;
							a[jj][i]=z*c-y*s;
						}
					}
					rv1[l]=0.0;
					rv1[k]=f;
					w[k]=x;
				}
			}

			// Success is set only when every singular value has converged.
			success=true;
			u=a;
		}

		public bool Success
		{
			get{return success;}
		}

		/// <summary>
		/// Solves the simultaneous linear equations A*X = B where the MatrixD mat is the decomposed from of A.
		/// </summary>
		/// <param name="mat">SVD of A consisting of 2 rotation matrices U, V and the diagonal scaling matrix W. 
		/// These factors are in the return matrix as "U W V".</param>
		/// <param name="b">A VectorD to turn into B.</param>
		/// <returns>X or null if the SVD solution was unsuccessful.</returns>
		public static VectorD Solve(MatrixD mat, VectorD b)
		{
			SVD svd= new SVD(mat);
			if (svd.success)
				return svd.Solve(b);
			else
				return null;
		}

		/// <summary>
		/// Solves the simultaneous linear equations A*X = B where the MatrixD used in SVD was the decomposed form of A.
		/// </summary>
		/// <param name="b">A VectorD to turn into B.</param>
		/// <returns>X </returns>
		public VectorD Solve(VectorD b)
		{
			int jj,j,i;
			double s;

			VectorD x=new VectorD(n);
			double[] tmp; 
			tmp=new double[n];

			for (j=0;j<n;j++) 
			{
				s=0.0;
				// Singular values of zero are skipped, which makes this the least-squares,
				// minimum-norm solution; set small values in W to zero before calling to drop
				// them.
				if (w[j] != 0.0) 
				{
					for (i=0;i<m;i++) 
						s += u[i][j]*b[i];
					s /= w[j];
				}
				tmp[j]=s;
			}
			for (j=0;j<n;j++) 
			{
				s=0.0;
				for (jj=0;jj<n;jj++) 
					s += v[j][jj]*tmp[jj];

				x[j]=s;
			}

			return x;
		}

		/// <summary>
		/// Gets the computed singular values w.
		/// </summary>
		public VectorD EigenValues
		{
			get{return w;}
		}

		/// <summary>
		/// Sorts Eigen-values of W and all corresponding columns in U and rows in V in descending order.
		/// </summary>
		public void EigenSort()
		{
			int i,j,k;
			double p;

			for (i=0;i<n;i++) 
			{
				// This is a selection sort that moves the largest remaining value to place i. The
				// >= test picks the last of equal values.
				p=w[k=i];
				for (j=i+1;j<n;j++)
					if (w[j] >= p) p=w[k=j];

				if (k != i) 
				{
					w[k] = w[i];
					w[i] = p;
					// U and V columns move with their singular value, so U W V-transpose keeps its
					// value.
					for (j=0;j<m;j++) 
					{
						p=u[j][i];
						u[j][i]=u[j][k];
						u[j][k]=p;
					}
					for (j=0;j<n;j++) 
					{
						p=v[j][i];
						v[j][i]=v[j][k];
						v[j][k]=p;
					}
				}
			}
		}

		/// <summary>
		/// Gets the pseudo-inverse of an M by N matrix after SVD
		/// </summary>
		public MatrixD PseudoInverse
		{
			// w.Inverse turns zeros back into zeros, so zero singular values do not lead to
			// division by zero.
			get{return matV.MatByDiagMat(w.Inverse)*U.Transpose2();}
		}
	}
}
