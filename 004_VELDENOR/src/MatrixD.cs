/*
 * Stores a dense matrix of doubles as a jagged array A, where A[i] is row i, together with cached
 * row and column counts, and builds on it the arithmetic, factor and conversion routines used
 * elsewhere. Most operations either return a fresh MatrixD or write into, or add to, a
 * caller-supplied matrix, vector or array, so the caller chooses between allocating and reusing
 * storage. Shapes are not checked, so callers must pass compatible sizes, and mismatches show up
 * as IndexOutOfRangeException or as partly filled results. The implicit cast to double[][], the
 * row indexer and the double[][] constructor share the backing array with callers, so writes
 * through any of them change the matrix. Determinant keeps recursion state in the field T, inverse
 * and large determinants go to LU, square roots go to a Jacobi eigen decomposition, and WriteTo
 * and ReadFrom move matrices through XML.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace VELDENOR
{
	/// <summary>
	/// Summary description for Matrix.
	/// </summary> 
	public class MatrixD
	{
		#region 3x3 elements (1-based: M12 is row 1, column 2)
		/// <summary>
		/// These properties read and write A directly, so they need at least three rows and three
		/// columns; on a smaller matrix they throw IndexOutOfRangeException.
		/// </summary>
		public double M11 { get => A[0][0]; set => A[0][0] = value; }
		public double M12 { get => A[0][1]; set => A[0][1] = value; }
		public double M13 { get => A[0][2]; set => A[0][2] = value; }
		public double M21 { get => A[1][0]; set => A[1][0] = value; }
		public double M22 { get => A[1][1]; set => A[1][1] = value; }
		public double M23 { get => A[1][2]; set => A[1][2] = value; }
		public double M31 { get => A[2][0]; set => A[2][0] = value; }
		public double M32 { get => A[2][1]; set => A[2][1] = value; }
		public double M33 { get => A[2][2]; set => A[2][2] = value; }
		#endregion

		#region member variables
		/// <summary>
		/// Jagged storage: A[i] is row i. It is handed out by the implicit cast and by this[int],
		/// and it is adopted without copying by the double[][] constructor, so any holder of these
		/// references sees later changes.
		/// </summary>
		private double[][] A;
		/// <summary>
		/// The counts must match A's shape, because every loop bounds itself by these fields rather
		/// than by the array lengths.
		/// </summary>
		private int rows, columns;
		/// <summary>
		/// Marks the rows already used by the cofactor recursion, with 1 for used and 0 for free;
		/// Determinant() allocates it again before each expansion.
		/// </summary>
		private int[] T;		// For Determinant
		#endregion

		#region constructor
		/// <summary> 
        /// 
        /// rows, columns
        /// 
        /// m00 .... m0columns
        /// .................
        /// mrows0 . mrowscolumns
        /// 
        /// </summary>
        /// <param name="rows">int rows</param>
        /// <param name="columns">int columns</param>
		public MatrixD(int rows, int columns)
		{
			// C# zero-initializes the new rows, so a fresh matrix is all zeros.
			this.rows = rows;
			this.columns = columns;
			
			// Initialize the matrix 
			this.A = new double[rows][];
			for (int i=0; i<rows; ++i)
				this.A[i] = new double[columns];
		}

        /// <summary>
        /// constructor with n x n double array
        /// </summary>
        /// <param name="m">n x n double array</param>
		public MatrixD(double[][] m)
		{
			// The caller's array becomes the storage as is, so later edits through either
			// reference are shared.
			A = m;
			rows = m.Length;
			// The column count comes from the first row only, so every row is assumed to have that
			// length, and an empty m throws here.
			columns = m[0].Length;
		}

        /// <summary>
        /// constructor with msize
        /// </summary>
        /// <param name="mSize">msize</param>
        public MatrixD(MSize mSize)
        {
            // MSize.Lines gives the row count.
            rows = mSize.Lines;
            columns = mSize.Columns;

            // initialize the matrix
            A = new double[rows][];
            for (int i = 0; i < rows; ++i)
                A[i] = new double[columns];
        }

        /// <summary>
        /// constructor with vector
        /// </summary>
        /// <param name="v">vector</param>
        /// <param name="rows">int rows</param>
        /// <param name="columns">int columns</param>
		public MatrixD(VectorD v, int rows, int columns)
		{
			this.rows = rows;
			this.columns = columns;
			
			// Initialize the matrix 
			A = new double[rows][];
			int dim = v.Dim;
			for (int i = 0; i < rows; i++) {
				A[i] = new double[columns];

				for (int j = 0; j < columns; j++) {
					// Row-major fill: for a 2x3 matrix, element (1,0) comes from v[3]. Unlike
					// From, there is no bound test, so v needs at least rows*columns entries.
					int idx = i * columns + j;
					A[i][j] = v[idx];
				}
			}
		}
		#endregion

		#region member methods
		/// <summary>
		/// Deep copy: new row arrays are filled element by element, so the result shares no storage
		/// with this matrix.
		/// </summary>
		public MatrixD Copy()
		{
			MatrixD dstMatrix = new MatrixD (this.rows, this.columns);
			for (int i = 0; i < this.rows; i++)
				for (int j = 0; j < this.columns; j++)
					dstMatrix.A[i][j] = this.A[i][j];

			return dstMatrix;
		}

        /// <summary>
		/// Copy the matrix to a matrix passed to the method.
		/// </summary> 
		/// <param name="dstMatrix">matrix 
		/// Matrix to return</param>
		public void CopyTo(MatrixD dstMatrix)
		{
			// The loops use this matrix's shape; dstMatrix must be at least as large, and its
			// extra cells are left untouched.
			for (int i = 0; i < rows; i++)
				for (int j = 0; j < columns; j++)
					dstMatrix.A[i][j] = this.A[i][j];

		}

		public void CopyFrom(MatrixD srcMatrix)
		{

			// The loops use the source's shape, so this matrix must be at least as large as
			// srcMatrix.
			for (int i = 0; i < srcMatrix.rows; i++)
				for (int j = 0; j < srcMatrix.columns; j++)
					A[i][j] = srcMatrix.A[i][j];
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="startRow">int startRow : 
		/// Initial row index</param>
		/// <param name="startColumn">int startColumn : 
		/// Initial column index</param> 
		/// <param name="nbRows">int nbRows : 
		/// Final alignment number</param>
        /// <param name="nbColumns">int nbColumn :
        /// Final column number</param>
        /// <returns></returns>
		public MatrixD GetSubMatrix(int startRow, int startColumn, int nbRows, int nbColumns)
		{
			// nbRows and nbColumns are counts, not end indexes: GetSubMatrix(1, 1, 2, 2) on a 3x3
			// matrix copies rows 1–2 and columns 1–2. The block must lie inside the matrix.
			MatrixD dstMatrix  = new MatrixD(nbRows, nbColumns);
			for (int i = 0; i < nbRows; i++)
				for (int j = 0; j < nbColumns; j++) 
					dstMatrix.A[i][j] = A[i+startRow][j+startColumn];
	
			return dstMatrix;
		}

		/// <summary>
		/// 
		/// </summary> 
		/// <param name="subMatrix">MatrixD subMatrix : 
		/// Matrix to insert</param>
		/// <param name="startRow">int startRow : 
		/// Initial row index</param> 
		/// <param name="startColumn">int startColumn : 
		/// Initial column index</param>
		public void PutSubMatrix(MatrixD subMatrix, int startRow, int startColumn)
		{
			// Overwrites the block whose top-left corner is (startRow, startColumn) with the whole
			// of subMatrix; the block must fit inside this matrix.
			int subMatrixRows = subMatrix.rows;
			int subMatrixColumns = subMatrix.columns;
			
			for (int i = 0; i < subMatrixRows; i++)
				for (int j = 0; j < subMatrixColumns; j++)
					A[i+startRow][j+startColumn] = subMatrix.A[i][j];
		}

		public void Clear()
		{
			for (int i = 0; i < rows; i++)
				for (int j = 0; j < columns; j++)
					A[i][j] = 0.0;
		}

		/// <summary>
		/// 
		/// </summary> 
		/// <param name="top">Top</param>
		/// <param name="left">Left</param>
		/// <param name="bottom">Bottom</param>
		/// <param name="right">Right</param>
		public void Clear( int top, int left, int bottom, int right)
		{
			// The bounds are inclusive, so Clear(0, 0, 1, 2) zeroes two rows of three cells each.
			for (int i = top; i <= bottom; i++)
				for (int j = left; j <= right; j++)
					A[i][j] = 0.0;
		}

        /// <summary>
        /// rows of matrix
        /// </summary>
		public int Rows
		{
			get { return rows; }
		}

        /// <summary>
        /// columns of matrix
        /// </summary>
		public int Columns
		{
			get { return columns; }
		}

		/// <summary>
		/// 
		/// </summary> 
		/// <returns>msize (struct element : 
		/// Lines; 
		/// Column 
		/// </returns>
		public MSize MatrixSize 
		{
			get {
				// A new MSize is built on each read and takes the line count from rows.
				return new MSize ( rows, columns );
			}
		}
		
		public double[] this[int i] 
		{
			get {
				// Returns the live row array, not a copy, so writing to its elements changes the
				// matrix.
				return A[i];
			}
		}
		
		public double this[int i, int j] 
		{
			get {
				return A[i][j];
			}
			set {
				A[i][j] = value;
			}
		}
		#endregion

		#region operator overloading 
		/// <summary>
		/// 
		/// </summary>
		/// <param name="m1">matrix</param> 
		/// <param name="m2">matrix</param> 
		/// <returns>MatrixD </returns>
		public static MatrixD operator + (MatrixD m1, MatrixD m2) 
		{
	
			// The result takes m1's shape, so m2 must have at least as many rows and columns.
			MatrixD m = new MatrixD(m1.rows, m1.columns);
	
			for (int i = 0; i < m1.rows; i++)
				for (int j = 0; j < m1.columns; j++)
					m.A[i][j] = m1.A[i][j] + m2.A[i][j];
	
			return m;
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="m1">matrix</param> 
		/// <param name="m2">matrix</param> 
		/// <returns></returns>
		public static MatrixD operator - (MatrixD m1, MatrixD m2) 
		{
	
			MatrixD m = new MatrixD(m1.rows, m1.columns);
	
			for (int i = 0; i < m1.rows; i++)
				for (int j = 0; j < m1.columns; j++)
					m.A[i][j] = m1.A[i][j] - m2.A[i][j];
	
			return m;
		}

		/// <summary>
		/// Matrix Multiplication
		/// </summary> 
		/// <param name="m1">matrix</param>
		/// <param name="m2">matrix</param>
		/// <returns>MatrixD : object</returns>
		public static MatrixD operator * (MatrixD m1, MatrixD m2) 
		{
			// Standard product: the result is m1.rows by m2.columns, and each cell sums m1.columns
			// products. A 2x3 times a 3x4 gives a 2x4 with three terms per cell, so m2 needs at
			// least m1.columns rows.
			MatrixD m = new MatrixD(m1.rows, m2.columns);
	
			for (int i = 0; i < m1.rows; i++)
				for (int j = 0; j < m2.columns; j++)
				{
					double suma = 0;
					for (int k = 0; k < m1.columns; k++) {
						suma += m1.A[i][k] * m2.A[k][j];
					}
					m.A[i][j] = suma;
				}
			return m;
		}

		/// <summary> 
		/// </summary> 
		/// <param name="s"> s</param>
		/// <param name="m"> matrix</param> 
		/// <returns>MatrixD</returns> 
		public static MatrixD operator * (double s, MatrixD m) 
		{
			// Only the scalar-first form s * m is declared in this class, and it returns a new
			// matrix.
			MatrixD p = new MatrixD(m.rows, m.columns);

			for (int i = 0; i < m.rows; i++)
				for (int j = 0; j < m.columns; j++)
					p.A[i][j] = s * m.A[i][j];

			return p;
		}

		/// <summary>
		/// casting from MatrixD to double[][]
		/// </summary>
		/// <param name="m">matrix</param>
		/// <returns>double[][] (A[][])</returns>
		public static implicit operator double[][](MatrixD m) 
		{ 
			// Returns the internal array itself, not a copy. From, FromRows, FromColumns and the
			// static Mult rely on this to fill a new matrix directly.
			return m.A;
		}
		#endregion

		#region member static methods
		/// <summary>
		/// 
		/// </summary>
		/// <param name="r">dimension of matrix (r x r)</param>
		/// <returns></returns>
		public static MatrixD Identity(int r)
		{
			// The local A is a new matrix and shadows the field, so A.A is that matrix's storage;
			// the off-diagonal cells are already zero.
			MatrixD A = new MatrixD(r, r);
			for (int i = 0; i < r; i++)
				A.A[i][i] = 1;
			return A;
		}

		/// <summary>
		/// 
		/// </summary> 
		/// <param name="v">vector</param> 
		/// <param name="rows">int rows</param> 
		/// <param name="columns">int columns</param> 
		/// <returns> MatrixD</returns>
		public static MatrixD From(VectorD v, int rows, int columns)
		{
			// Row-major fill that stops at the end of v, with the remaining cells left zero. A
			// 4-element v into 2x3 gives row 0 = v0, v1, v2 and row 1 = v3, 0, 0.
			MatrixD m = new MatrixD(rows, columns);
			double[][] A = (double[][])m;
			int dim = v.Dim;

			for(int i = 0; i < rows; i++)
				for(int j = 0; j < columns; j++)
				{
                    int idx = i * columns + j;
                    if( idx < dim)
                        A[i][j] = v[idx];
				}
			return m;	
		}

        /// <summary>
        /// rows to matrix
        /// </summary>
        /// <param name="rows">vector[] rows</param>
        /// <returns>MatrixD</returns>
		public static MatrixD FromRows(VectorD[] rows)
		{
			// GetLength(0) is simply the array length. The row width comes from the first vector,
			// so an empty array throws, and every vector needs at least that many entries.
			int rowsCount = rows.GetLength(0);
			int rowLength = rows[0].Dim;
			
			MatrixD m = new MatrixD(rowsCount, rowLength);
			double[][] A = (double[][])m;
			
			for(int i = 0; i < rowsCount; ++i)
				for(int j = 0; j < rowLength; ++j)
					A[i][j] = rows[i][j];

			return m;

		}

        /// <summary>
        /// columns to matrix
        /// </summary>
        /// <param name="columns">vector[] columns</param>
        /// <returns>MatrixD</returns>
		public static MatrixD FromColumns(VectorD[] columns)
		{
			int columnsCount = columns.GetLength(0);
			int columnLength = columns[0].Dim;
			
			// The result is columnLength by columnsCount, and the write A[j][i] puts vector i down
			// column i.
			MatrixD m = new MatrixD(columnLength, columnsCount);
			double[][] A = (double[][])m;
			
			for(int i = 0; i < columnsCount; ++i)
				for(int j = 0; j < columnLength; ++j)
					A[j][i] = columns[i][j];

			return m;
		}

		/// <summary> 
		/// </summary> 
		/// <param name="v">vector</param> 
		/// <returns>MatrixD</returns>
		public static MatrixD DiagonalMatrix(VectorD v)
		{
			// The result is a square matrix of size v.Dim with v on the diagonal and zeros
			// elsewhere.
			int rows =v.Dim;
			MatrixD m = new MatrixD(rows, rows);
			for (int i = 0; i < rows; i++)
				m.A[i][i] = v[i];
			return m;
		}

        /// <summary>
        /// diagonal matrix with a constant value
        /// </summary>
        /// <param name="r">dimension of matrix (r x r)</param>
        /// <param name="value">diagonal value</param>
        /// <returns>MatrixD</returns>
		public static MatrixD DiagonalMatrix(int r, double value)
		{
			MatrixD A = new MatrixD(r, r);
			for (int i = 0; i < r; i++)
				A.A[i][i] = value;
			return A;
		}

		
		/// <summary>
		/// 
		/// </summary>
		/// <param name="v">vector</param>
		/// <returns>MatrixD</returns>
		public static MatrixD MakeSkewSymetricMatrix(VectorD v)
		{
			// Builds the cross-product matrix [v]x, so that [v]x times w equals v × w. For v = (1,
			// 2, 3), row 0 is (0, -3, 2). Vex reads v back out of these cells.
			MatrixD A = new MatrixD(3, 3);
			
			for (int i = 0; i < 3; i++)
				A.A[i][i] = 0;

			A.A[0][1] = -v[2];
			A.A[0][2] = +v[1];
			A.A[1][0] = +v[2];
			A.A[1][2] = -v[0];
			A.A[2][0] = -v[1];
			A.A[2][1] = +v[0];
			
			return A;
		}
		/// <summary>
		/// Rotation matrix (column-vector form) of a Rodrigues vector: the rotation of angle |r|
		/// about r. R = I cos t + (1 - cos t) k kT + sin t [k]x, with k = r / |r|; the identity for
		/// a null vector.
		/// </summary>
		public static MatrixD Rodrigues(VectorD r)
		{
			// When the angle is below 1e-15 the identity is returned, which avoids dividing by a
			// near-zero norm.
			double theta = r.Norm();
			if (theta < 1e-15)
				return Identity(3);
			VectorD k = r / theta;
			double c = Math.Cos(theta), s = Math.Sin(theta);
			// R starts as sin(t)·[k]x; the loop then adds (1 - c)·k_i·k_j to each cell and c on
			// the diagonal. For r = (0, 0, π/2): c = 0 and s = 1, so R = [[0, -1, 0], [1, 0, 0],
			// [0, 0, 1]], which sends x to y.
			MatrixD R = MakeSkewSymetricMatrix(k).MulByScalar(s);
			for (int i = 0; i < 3; i++)
				for (int j = 0; j < 3; j++)
					R.A[i][j] += (1 - c) * k[i] * k[j] + (i == j ? c : 0);
			return R;
		}

		/// <summary>
		/// New matrix made of this one with the columns of m added on its right.
		/// </summary>
		public MatrixD AddColToRight(MatrixD m)
		{
			// The row count comes from this matrix. m must not have more rows than that; if it has
			// fewer, the cells below it on the right stay zero.
			MatrixD res = new MatrixD(rows, columns + m.columns);
			res.PutSubMatrix(this, 0, 0);
			res.PutSubMatrix(m, 0, columns);
			return res;
		}

		/// <summary>Use this matrix to calculate the cross product with a vector
		/// </summary>
		/// <returns>Returns the unhatted vector</returns>
		public VectorD Vex
		{
			get
			{
				// Reads cells (2,1), (0,2) and (1,0), where MakeSkewSymetricMatrix stores +v0, +v1
				// and +v2, so skew(1, 2, 3).Vex returns (1, 2, 3).
				VectorD vector = new VectorD(3);
				vector[0] = this[2,1];
				vector[1] = this[0,2];
				vector[2] = this[1,0];
				return vector;
			}
		}

		/// <summary>
		/// Create a homogeneous translation matrix from a translation vector
		/// </summary>
		/// <param name="translation">n-element translation vector</param>
		/// <returns>(n+1)x(n+1) translation matrix</returns>
		public static MatrixD TranslationFrom(VectorD translation)
		{
			// Identity of size n+1 with the translation written into the first n cells of the last
			// column; the corner cell stays 1. A translation (tx, ty) gives a 3x3 whose last
			// column is (tx, ty, 1).
			MatrixD result = Identity(translation.Dim + 1);
			result.PutColumn(translation, translation.Dim);
			return result;
		}

		/// <summary>Create a 3x3 rotation matrix from a 2x2 rotation matrix
		/// </summary>
		/// <param name="rotation">2x2 rotation matrix</param>
		/// <returns>3x3 rotation matrix</returns>
		public static MatrixD RotationFrom(MatrixD rotation)
		{
			// Works for any square input, not just 2x2: it embeds the rotation in the top-left of
			// an identity one size larger.
			MatrixD result = Identity(rotation.Rows + 1);
			result.PutSubMatrix(rotation, 0, 0);
			return result;
		}

		/// <summary>
		/// Adds in place over this matrix's shape; b must be at least as large.
		/// </summary>
		public void Add(MatrixD b)
		{
			for (int i = 0; i < rows; i++)
				for (int j = 0; j < columns; j++)
					A[i][j] = A[i][j] + b.A[i][j];
		}

		public void Sub(MatrixD b)
		{
			for (int i = 0; i < rows; i++)
				for (int j = 0; j < columns; j++)
					A[i][j] = A[i][j] - b.A[i][j];
		}

		/// <summary>
		/// Gives the same result as operator * and allocates a rows by b.columns matrix.
		/// </summary>
		public MatrixD Mult(MatrixD b)
		{
			MatrixD C = new MatrixD(rows, b.columns);
			for (int i = 0; i < rows; i++)
				for (int j = 0; j < b.columns; j++)
				{
					double suma = 0;
					for (int k = 0; k < columns; k++)
						suma += A[i][k] * b.A[k][j];

					C.A[i][j] = suma;
				}
			return C;
		}

		/// <summary> 
		/// 
		/// </summary>
		/// <param name="b">matrix</param> 
		/// <param name="result">matrix</param>
		public void Mult(MatrixD b, MatrixD result)
		{
			// Overwrites the cells of result. result must be a different object from this and from
			// b, because cells already written would be read again by later sums.
			for (int i = 0; i < rows; i++)
				for (int j = 0; j < b.columns; j++)
				{
					double suma = 0;
					for (int k=0; k < columns; k++) 
						suma += A[i][k] * b.A[k][j];
					result.A[i][j] = suma;
				}
		}

		/// <summary> 
		/// 
		/// </summary> 
		/// <param name="v">double[]</param>
		/// <param name="result">vector</param> 
		/// <param name="start_r">int start_r</param> 
		public void Mult(VectorD v, VectorD result, int start_r)
		{	
			// Adds A·v into result starting at index start_r. The existing contents are kept, so
			// zero result first to get a plain product.
			double[] v1 = (double[])v;
			double[] ret = (double[])result;
			for (int i = 0; i < rows; i++) {
				double suma = 0;
				for (int k=0; k < columns; k++) 
					suma += A[i][k] * v1[k];
				ret[i+start_r] += suma;
			}	
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="v">double []</param>
		/// <param name="result">vector</param>
		public void Mult(VectorD v, VectorD result)
		{
			// Same accumulation as the overload above, with the offset fixed at 0.
			double[] v1 = (double[])v;
			double[] ret = (double[])result;
			
			for (int i = 0; i < rows; i++) 
			{
				double suma = 0;
				for (int k = 0; k < columns; k++) 
					suma += A[i][k] * v1[k];
				ret[i] += suma;
			}	
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="v">v[]: double[]</param> 
		/// <param name="start_v">int 	start_v</param>
		/// <param name="result">vector result</param>
		/// <param name="start_r">int start_r</param>
		public void SumMult(VectorD v, int start_v, VectorD result, int start_r)
		{
			// Reads v from start_v onwards. For a 2x3 matrix with start_v = 3 and start_r = 2,
			// ret[2] gains row 0 · v[3..5] and ret[3] gains row 1 · v[3..5].
			double[] v1 = (double[])v;
			double[] ret = (double[])result;
			
			for (int i = 0; i < rows; i++) 
			{
				double suma = 0;
				for (int k = 0; k < columns; k++) 
					suma += A[i][k] * v1[k+start_v];
				ret[i+start_r] += suma;
			}	
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="v">v[]: double[]</param> 
		/// <param name="start_v">int 	start_v</param>
		/// <param name="result">vector result</param>
		/// <param name="start_r">int start_r</param>		
		public void SubMult(VectorD v, int start_v, VectorD result, int start_r) {
			// Mirror of SumMult that subtracts each row product from result instead of adding it.
			double[] v1 = (double[])v;
			double[] ret = (double[])result;
			
			for (int i = 0; i < rows; i++) 
			{
				double suma = 0;
				for (int k = 0; k < columns; k++) 
					suma += A[i][k] * v1[k+start_v];
				ret[i+start_r] -= suma;
			}	
		}

		/// <summary>
		/// 
		/// </summary> 
		/// <param name="triangMat">MatrixD triangMat</param>
		/// <returns>returns matrix</returns> 
		public MatrixD UpTriangMatByMat(MatrixD triangMat)
		{

			// Computes triangMat · this, reading only the upper triangle of triangMat because k
			// starts at i. The result has this matrix's shape; if triangMat has fewer rows, the
			// extra result rows stay zero.
			int t_rows = triangMat.rows;
			MatrixD C = new MatrixD(rows, columns);

			for (int i = 0; i < t_rows; i++)
				for (int j = 0; j < columns; j++)
				{
					double suma = 0;
					for (int k = i; k < t_rows; k++)
						suma += triangMat.A[i][k] * A[k][j];

					C.A[i][j] = suma;
				}

			return C;

		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="vect">vector vect</param>
		/// <returns>vector</returns>
		public VectorD UpTriangMatByVect(VectorD vect)
		{
			// Computes this · vect, treating this matrix as upper triangular by skipping the cells
			// below the diagonal. The result length is vect.Dim, which must cover rows.
			VectorD vrect_result = new VectorD(vect.Dim);
			
			for (int i = 0; i < rows; i++)
			{
				double accum = 0;
				for (int j = i; j < columns; j++)
					accum += A[i][j] * vect[j];

				vrect_result[i] = accum;
			}
			
			return vrect_result;

		}

		/// <summary>
		/// 
		/// </summary> 
		/// <param name="triangMat">MatrixD triangMat</param>
		/// <returns>MatrixD : </returns> 
		public MatrixD MatByUpTriangMat(MatrixD triangMat)
		{
			// Computes this · triangMat, reading only the upper triangle of triangMat because k ≤
			// j. The result is square, sized by triangMat's rows.
			double tmp;
			int t_rows = triangMat.rows ;
			MatrixD C = new MatrixD(t_rows, t_rows);
            
			for (int i = 0; i < t_rows; i++)
				for (int j = 0; j < t_rows; j++)
				{
					tmp = 0;
					for (int k = 0; k <= j; k++)
					{
						tmp += this.A[i][k] * triangMat.A[k][j];
					}

					C.A[i][j] = tmp;
				}
			return C;
		}

		/// <summary> 
		/// 
		/// </summary> 
		/// <param name="diagMat">matrix diagonal diagMat</param>
		/// <returns>MatrixD</returns>
		public MatrixD MatByDiagonalMat(MatrixD diagMat)
		{
			// Right-multiplying by a diagonal matrix scales column j by diagMat[j][j], so there is
			// no full product. The result is square, sized by diagMat's rows.
			int t_rows = diagMat.rows;
			MatrixD C = new MatrixD(t_rows, t_rows) ;

			for (int i = 0; i < t_rows; i++)
				for (int j = 0; j < t_rows; j++)
					C.A[i][j] = A[i][j] * diagMat.A[j][j];

			return C;
		}

		/// <summary>
		/// 
		/// </summary> 
		/// <param name="diagMat">vector diagonal diagMat</param>
		/// <returns>MatrixD</returns>
		public MatrixD MatByDiagMat(VectorD diagMat)
		{
			// Same column scaling as MatByDiagonalMat, taking the diagonal from a vector.
			int dim = diagMat.Dim;
			MatrixD C = new MatrixD(dim, dim) ;

			for (int i = 0; i < dim; i++) 
				for (int j = 0; j < dim; j++) 
					C.A[i][j] = A[i][j] * diagMat[j];

			return C;
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="diagMat"> matrix diagMat</param>
		/// <returns>MatrixD</returns>
		public MatrixD DiagonalMatByMat(MatrixD diagMat)
		{
			// Left-multiplying by a diagonal matrix scales row i by diagMat[i][i]; the result is
			// square, sized by diagMat's rows.
			int dim = diagMat.rows;
			MatrixD C = new MatrixD(dim,dim) ;

			for (int i = 0; i < dim; i++)
				for (int j = 0; j < dim; j++)
					C.A[i][j] = diagMat.A[i][i] * A[i][j];
 
			return C;
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="diagMat"> vector diagMat</param>
		/// <returns>MatrixD</returns>
		public MatrixD DiagMatByMat(VectorD diagMat)
		{
			// Same row scaling as DiagonalMatByMat, taking the diagonal from a vector.
			int dim = diagMat.Dim;
			MatrixD C = new MatrixD(dim, dim) ;

			for (int i = 0; i < dim; i++)
				for (int j = 0; j < dim; j++)
					C.A[i][j] = diagMat[i] * A[i][j];

			return C;
		}

        /// <summary>
        /// scaled matrix
        /// </summary>
        /// <param name="s">double s</param>
		public void Scale(double s)
		{
			// Scales in place, whereas MulByScalar leaves this matrix unchanged and returns a
			// scaled copy.
			for (int i = 0; i < rows; i++)
				for (int j = 0; j < columns; j++)
					A[i][j] *= s;
		}

        /// <summary>
        /// 
        /// </summary>
        /// <param name="s"> s: double</param>
        /// <returns>returns matrix</returns>
		public MatrixD MulByScalar(double s)
		{
			// Initialize rows and columns
			int t_rows = rows;
			int t_cols = columns;
			MatrixD C = new MatrixD(t_rows,t_cols);

			// Process the matrix
			for (int i = 0; i < t_rows; i++)
				for (int j = 0; j < t_cols; j++)
					C.A[i][j] = A[i][j] * s;

			// Return object dest
			return C;
		}

		/// <summary>
		/// Copies the upper triangle into the lower one. For i=0, j=1 the loop sets A[1][0] =
		/// A[0][1], and the later visit to (1,0) writes back the same value. The matrix must be
		/// square.
		/// </summary>
		public void SymetricDown()
		{
			for (int i = 0; i < rows; i++)
				for (int j = 0; j < columns; j++)
					A[j][i] = A[i][j];
		}

		/// <summary>
		/// Copies the lower triangle into the upper one, the reverse of SymetricDown; the matrix
		/// must be square.
		/// </summary>
		public void SymetricUp()
		{
			for (int i = 0; i < rows; i++)
				for (int j = 0; j < columns; j++)
					A[i][j] = A[j][i];
		}

		/// <summary>
		/// In-place transpose swaps each pair above the diagonal once; a non-square matrix is
		/// replaced by its transposed copy.
		/// </summary>
		public void Transpose()
		{
			// A non-square transpose swaps in a new array, so rows obtained earlier through
			// this[i] or the double[][] cast no longer track this matrix.
			if (rows != columns)
			{
				MatrixD t = Transpose2();
				A = t.A; rows = t.rows; columns = t.columns;
				return;
			}
			for (int i = 0; i < rows; i++)
				for (int j = i + 1; j < columns; j++)
				{
					double temp = A[i][j];
					A[i][j] = A[j][i];
					A[j][i] = temp ;
				}
		}

		#region Transpose
		public MatrixD Transpose2()
		{
			// Returns a new columns by rows matrix and leaves this one unchanged.
			MatrixD destMatrix = new MatrixD(columns, rows);
			
			for (int i = 0; i < rows; i++)
				for (int j = 0; j < columns; j++)
					destMatrix.A[j][i] = A[i][j];

			return destMatrix;
		}

		public void Transpose2(MatrixD m)
		{
			// m must already be columns by rows and must not be this matrix, because cells would
			// be overwritten before they are read.
			for (int i = 0; i < rows; i++)
				for (int j = 0; j < columns; j++)
					m.A[j][i] = A[i][j];
		}
		#endregion
		#region ATxA

		/// <summary>
		/// Computes Aᵀ·A, a columns by columns matrix.
		/// </summary>
		public MatrixD ATxA()
		{
			MatrixD ATA = new MatrixD(columns, columns);
			ATxA(ATA);
			return ATA;
		}

		public void ATxA(MatrixD ATA)
		{
			// Only j ≥ i is summed and each result is mirrored, because AᵀA is symmetric. For a
			// 3x2 matrix, cell (0,1) = Σ_k A[k][0]·A[k][1] is also stored at (1,0).
			for (int i = 0; i < columns; i++)
			{
				for (int j = i; j < columns; j++)
				{
					double sum = 0;
					for (int k = 0; k < rows; k++)
						sum += A[k][i] * A[k][j];
					ATA.A[i][j] = ATA.A[j][i] = sum;
				}
			}
		}
		#endregion
		#region ATxB

		public MatrixD ATxB(MatrixD B)
		{
			// Computes Aᵀ·B; B must have the same number of rows as this matrix.
			MatrixD ATB = new MatrixD(columns, B.columns);
			ATxB(B, ATB);
			return ATB;
		}

		public void ATxB(MatrixD B, MatrixD ATB)
		{
			for (int i = 0; i < columns; i++)
			{
				for (int j = 0; j < B.columns; j++)
				{
					double sum = 0;
					for (int k = 0; k < rows; k++)
						sum += A[k][i] * B[k, j];
					ATB.A[i][j] = sum;
				}
			}
		}
		#endregion
		#region AxBT

		public MatrixD AxBT(MatrixD B)
		{
			// Computes A·Bᵀ; B must have the same number of columns as this matrix.
			MatrixD ABT = new MatrixD(rows, B.rows);
			AxBT(B, ABT);
			return ABT;
		}

		public void AxBT(MatrixD B, MatrixD ABT)
		{
			for (int i = 0; i < rows; i++)
			{
				for (int j = 0; j < B.rows; j++)
				{
					double sum = 0;
					for (int k = 0; k < columns; k++)
						sum += A[i][k] * B[j, k];
					ABT.A[i][j] = sum;
				}
			}
		}
		#endregion
		#region ATxA ATxB ATxV

		public MatrixD ATxA(int nbRows, int nbColumns)
		{
			// Same symmetric Aᵀ·A, limited to the top-left nbRows by nbColumns block.
			MatrixD ATA = new MatrixD(nbColumns, nbColumns);

			for (int i = 0; i < nbColumns; i++)
			{
				for (int j = i; j < nbColumns; j++)
				{
					double sum = 0;
					for (int k = 0; k < nbRows; k++)
						sum += A[k][i] * A[k][j];
					ATA.A[i][j] = ATA.A[j][i] = sum;
				}
			}
			return ATA;
		}

		public VectorD ATxV(VectorD V)
		{
			// Computes Aᵀ·V; V needs at least rows entries.
			VectorD ATV = new VectorD(columns);
			for (int i = 0; i < columns; i++)
			{
				double sum = 0;
				for (int k = 0; k < rows; k++)
					sum += A[k][i] * V[k];
				ATV[i] = sum;
			}
			return ATV;
		}

		public void ATxV(VectorD V, VectorD ATxV)
		{
			for (int i = 0; i < columns; i++)
			{
				double sum = 0;
				for (int k = 0; k < rows; k++)
					sum += A[k][i] * V[k];
				ATxV[i] = sum;
			}
		}

		/// <summary>
		/// Works on raw arrays: it reads V[from .. from+rows-1] and adds Aᵀ·that slice into sumATxV
		/// starting at sumAtxVidx.
		/// </summary>
		public void AddATxV(double[] V, int from, double[] sumATxV, int sumAtxVidx)
		{
			for (int i = 0; i < columns; i++)
			{
				double sum = 0;
				for (int k = 0; k < rows; k++)
					sum += A[k][i] * V[from + k];
				sumATxV[sumAtxVidx + i] += sum;
			}
		}

		/// <summary>
		/// Same as AddATxV but subtracts the product.
		/// </summary>
		public void SubATxV(double[] V, int from, double[] subATxV, int subAtxVidx)
		{
			for (int i = 0; i < columns; i++)
			{
				double sum = 0;
				for (int k = 0; k < rows; k++)
					sum += A[k][i] * V[from + k];
				subATxV[subAtxVidx + i] -= sum;
			}
		}

		public VectorD ATxV(VectorD V, int nbRows, int nbColumns)
		{
			// Aᵀ·V over only the top-left nbRows by nbColumns block.
			VectorD ATV = new VectorD(nbColumns);
			for (int i = 0; i < nbColumns; i++)
			{
				double sum = 0;
				for (int k = 0; k < nbRows; k++)
					sum += A[k][i] * V[k];
				ATV[i] = sum;
			}
			return ATV;
		}
		#endregion
		#region Put||Get Column||Row

		/// <summary>
		/// 
		/// </summary>
		/// <param name="col">column: int</param>
		/// <returns></returns>
		public VectorD GetColumn(int col)
		{
			// Returns a new vector, so editing it does not change the matrix.
			VectorD v = new VectorD(rows);
			for (int i = 0; i < rows; i++) v[i] = A[i][col];
			return v;
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="v"> v: vector</param> 
		/// <param name="col">column: int</param>
		public void PutColumn(VectorD v, int col)
		{
			// Writes min(v.Dim, rows) cells. A 2-element v into a 3-row matrix leaves cell 2 of
			// that column unchanged, and any extra vector entries are ignored.
			int n = v.Dim < rows ? v.Dim : rows;
			for (int i = 0; i < n; i++) A[i][col] = v[i];
		}

		public void FillColum(int col, double value = 0.0)
		{
			for (int i = 0; i < rows; i++) A[i][col] = value;
		}

		public VectorD GetRow(int row)
		{
			// Returns a copy, unlike this[row], which returns the live row.
			VectorD v = new VectorD(columns);
			for (int i = 0; i < columns; i++) v[i] = A[row][i];
			return v;
		}

		public void PutRow(VectorD v, int row)
		{
			// Writes min(v.Dim, columns) cells of the row and leaves the rest unchanged.
			int n = v.Dim < columns ? v.Dim : columns;
			for (int i = 0; i < n; i++) A[row][i] = v[i];
		}

		public void FillRow(int row, double value = 0.0)
		{
			for (int i = 0; i < columns; i++) A[row][i] = value;
		}
		#endregion

		#region Swap Rows||Columns

		/// <summary>
		/// Swaps the values cell by cell, so the row arrays themselves stay in place.
		/// </summary>
		public void SwapRows(int r1, int r2)
		{
			double temp;
			for (int j = 0; j < columns; j++)
			{
				temp = A[r1][j];
				A[r1][j] = A[r2][j];
				A[r2][j] = temp;
			}
		}

		public void SwapColumns(int c1, int c2)
		{
			double temp;
			for (int i = 0; i < rows; i++)
			{
				temp = A[i][c1];
				A[i][c1] = A[i][c2];
				A[i][c2] = temp;
			}
		}
		#endregion

		#region Diagonal Elements

		public VectorD GetDiag()
		{
			// The diagonal length is min(rows, columns), so a 3x5 matrix yields 3 values.
			int dim = rows > columns ? columns : rows;
			VectorD diag = new VectorD(dim);
			for (int i = 0; i < dim; i++) diag[i] = A[i][i];
			return diag;
		}

		public void GetDiag(double[] diag, int offset)
		{
			int dim = rows > columns ? columns : rows;
			for (int i = 0; i < dim; i++) diag[offset + i] = A[i][i];
		}

		public void SetDiag(VectorD diag)
		{
			// Writes as many diagonal cells as both the vector and min(rows, columns) allow.
			int dim = rows > columns ? columns : rows;
			if (diag.Dim < dim) dim = diag.Dim;
			for (int i = 0; i < dim; i++) A[i][i] = diag[i];
		}

		public void SetDiag(double[] diag, int offset = 0)
		{
			// This overload does not clip: diag must hold min(rows, columns) values from offset
			// onwards.
			int dim = rows > columns ? columns : rows;
			for (int i = 0; i < dim; i++) A[i][i] = diag[offset + i];
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="diagElem">double </param>
		/// <param name="startIdx">int</param> 
		/// <param name="endIdx">int</param>
		public void PutDiag(double diagElem, int startIdx = 0, int endIdx = -1)
		{
			// A negative endIdx means the last diagonal index, and the range is inclusive. On a
			// 3x5 matrix the default fills (0,0) through (2,2).
			if (endIdx < 0) endIdx = rows > columns ? columns - 1 : rows - 1;
			for (int i = startIdx; i <= endIdx; i++)
				A[i][i] = diagElem;
		}

		public void AddToDiag(double increment)
		{
			// Adds the increment to each of the min(rows, columns) diagonal cells.
			int dim = rows > columns ? columns : rows;
			for (int i = 0; i < dim; i++) A[i][i] += increment;
		}
		#endregion

		#region Static-MultByMatrix

		public static MatrixD Mult(MatrixD A, int a_rows, int a_cols,
		   MatrixD B, int b_rows, int b_cols)
		{
			// Multiplies the top-left a_rows by a_cols block of A by the first a_cols rows and
			// b_cols columns of B, using the raw arrays from the implicit cast.
			MatrixD C = new MatrixD(a_rows, b_cols);
			double[][] _A = (double[][])A;
			double[][] _B = (double[][])B;
			double[][] _C = (double[][])C;

			for (int i = 0; i < a_rows; i++)
				for (int j = 0; j < b_cols; j++)
				{
					double suma = 0;
					for (int k = 0; k < a_cols; k++)
						suma += _A[i][k] * _B[k][j];

					_C[i][j] = suma;
				}
			return C;
		}
		#endregion

		#region Trace Determinant LU Inverse

		public double Trace()
		{
			// Starts from A[0][0], so a matrix with no rows or columns throws; the loop needs
			// columns ≥ rows.
			double trace = A[0][0];
			for (int i = 1; i < rows; i++) trace += A[i][i];
			return trace;
		}

		public double Determinant() 
		{
			// Matrices above 5x5 go to LU; smaller ones use cofactor expansion, which needs a
			// fresh all-zero T. The row count is taken as the size, so the matrix must be square.
			if (rows > 5) return LU.Determinant(this);
			T = new int[rows];
			return Determinant(0, 0);
		}

		/// <summary>
		/// Expands along column c over the rows not yet marked in T, with l being the row chosen
		/// one level up. For a 2x2 matrix, i=0 adds A00·A11 and i=1 adds -A10·A01.
		/// </summary>
		private double Determinant(int l, int c)
		{
			double det = 0.0;
			if (rows - c > 1)
			{
                // cofactor expression
                int sign = 1;
                // The sign flips only after a free row is used, so it follows each row's position
                // among the remaining rows, as the cofactor signs of the minor require.
                for (int i = 0; i < rows; i++)
				{
					if (T[i] == 0)
					{
						T[i] = 1;
						// The row is marked before recursing and unmarked afterwards, so T is back
						// in its earlier state for the next branch.
						det += sign * A[i][c] * Determinant(i, c + 1);
						T[i] = 0;
						sign = -sign;
					}
				}
				return det;
			}
            // cofactor of last element multiplied by element
			int k = l + 1;
			while (T[k % rows] == 1) k++;
			k = k % rows;
			det = A[k][rows - 1];
			return det;
		}

		public MatrixD Inverse()
		{
            // The work is done entirely by LU.Inverse on this matrix.
            return LU.Inverse(this);
		}
		#endregion

		#region SqrtSym Sqrt
		public MatrixD SqrtSym()
		{
			// Builds V·S·Vᵀ, where V holds Jacobi's eigen vectors and S holds the square roots of
			// the absolute eigen values; for diag(4, 9) this gives diag(2, 3). The method returns
			// null when Jacobi does not report Success.
			Jacobi jacobi = new Jacobi(this);

			if (jacobi.Success)
			{
				MatrixD V = jacobi.EigenVectors;
				MatrixD sigma2 = DiagonalMatrix(jacobi.EigenValues);
				MatrixD Vinv = V.Transpose2();
				if (Vinv != null)
				{
					// Negative eigen values are made positive before the square root, so the
					// result does not reproduce this matrix when it has such values.
					for (int i = 0; i < Rows; i++)
						sigma2[i][i] = Math.Sqrt(Math.Abs(sigma2[i][i]));

					return V * sigma2 * Vinv;
				}
			}

			return null;
		}
		
		/// <summary>
		/// The square root of a matrix.
		/// </summary>
		/// <returns>The square root of a matrix.</returns>
		public MatrixD Sqrt()
		{
			// Same construction as SqrtSym, but V is inverted through LU on a copy rather than
			// transposed. It returns null when Jacobi fails or when Inverse yields null.
			Jacobi jacobi = new Jacobi(this);

			if (jacobi.Success)
			{
				MatrixD V = jacobi.EigenVectors;
				MatrixD sigma2 = DiagonalMatrix(jacobi.EigenValues);
				MatrixD Vinv = V.Copy().Inverse();
				if (Vinv != null)
				{
					for (int i = 0; i < Rows; i++)
						sigma2[i][i] = Math.Sqrt(Math.Abs(sigma2[i][i]));

					return V * sigma2 * Vinv;
				}
			}

			return null;
		}
		#endregion

		#region ToString

		public override string ToString()
		{
			// Each value is followed by " , " and each row by a newline, so a 1x2 matrix of 1 and
			// 2 prints "1 , 2 , " followed by a newline. Values use the current culture's format.
			string sA = "";
			for (int i = 0; i < rows; i++)
			{
				for (int j = 0; j < columns; j++)
					sA += A[i][j].ToString() + " , ";
				sA += "\n";
			}
			return sA;
		}
		#endregion

		public static MatrixD Cov(VectorD X, VectorD Y)
		{
			return Cov((double[])X, (double[])Y);
		}

		/// <summary>
		/// Returns null for unequal lengths. The off-diagonal cell divides by N; for X = (1, 3) and
		/// Y = (2, 6), the means are 2 and 4, the sum is 4, and the covariance is 2. The diagonal
		/// takes whatever variance VectorD.AveVar returns.
		/// </summary>
		public static MatrixD Cov(double[] X, double[] Y)
		{
			if (X.Length != Y.Length)
				return null;

			double varianceX;
			double ave_X = VectorD.AveVar(X, out varianceX);
			double varianceY;
			double ave_Y = VectorD.AveVar(Y, out varianceY);

			MatrixD cov = new MatrixD(2, 2);
			int N = X.Length;
			double sum = 0;

			for (int i = 0; i < N; i++)
				sum += (X[i] - ave_X) * (Y[i] - ave_Y);
			sum /= N;
			cov[0][1] = cov[1][0] = sum;
			cov[0][0] = varianceX;
			cov[1][1] = varianceY;
			return cov;
		}

		/// <summary>
		/// Same computation as the array overload, for lists.
		/// </summary>
		public static MatrixD Cov(List<double> X, List<double> Y)
		{
			if (X.Count != Y.Count) 
				return null;
			
			double varianceX;
			double ave_X = VectorD.AveVar(X, out varianceX);
			double varianceY;
			double ave_Y = VectorD.AveVar(Y, out varianceY);

			MatrixD cov = new MatrixD(2, 2);
			int N = X.Count;
			double sum = 0;
			
			for (int i = 0; i < N; i++)
				sum += (X[i] - ave_X) * (Y[i] - ave_Y);
			sum /= N;
			cov[0][1] = cov[1][0] = sum;
			cov[0][0] = varianceX;
			cov[1][1] = varianceY;
			return cov;
		}

		public static MatrixD Cov(VectorD X, VectorD Y, VectorD Z)
		{
			return Cov((double[])X, (double[])Y, (double[])Z);
		}

		/// <summary>
		/// 3x3 form: the three cross sums are divided by N and mirrored, and the diagonal holds the
		/// AveVar variances. It returns null if any length differs.
		/// </summary>
		public static MatrixD Cov(double[] X, double[] Y, double[] Z)
		{
			if (X.Length != Y.Length || X.Length != Z.Length)
				return null;

			double varianceX;
			double ave_X = VectorD.AveVar(X, out varianceX);
			double varianceY;
			double ave_Y = VectorD.AveVar(Y, out varianceY);
			double varianceZ;
			double ave_Z = VectorD.AveVar(Z, out varianceZ);

			MatrixD cov = new MatrixD(3, 3);
			int N = X.Length;
			double sumXY = 0;
			double sumXZ = 0;
			double sumYZ = 0;

			for (int i = 0; i < N; i++)
			{
				double dx = X[i] - ave_X;
				double dy = Y[i] - ave_Y;
				double dz = Z[i] - ave_Z;
				sumXY += dx * dy;
				sumXZ += dx * dz;
				sumYZ += dy * dz;
			}
			sumXY /= N;
			sumXZ /= N;
			sumYZ /= N;
			cov[0][1] = cov[1][0] = sumXY;
			cov[0][2] = cov[2][0] = sumXZ;
			cov[1][2] = cov[2][1] = sumYZ;
			cov[0][0] = varianceX;
			cov[1][1] = varianceY;
			cov[2][2] = varianceZ;

			return cov;
		}

		/// <summary>
		/// Same computation as the 3-array overload, for lists.
		/// </summary>
		public static MatrixD Cov(List<double> X, List<double> Y, List<double> Z)
		{
			if (X.Count != Y.Count || X.Count != Z.Count)
				return null;

			double varianceX;
			double ave_X = VectorD.AveVar(X, out varianceX);
			double varianceY;
			double ave_Y = VectorD.AveVar(Y, out varianceY);
			double varianceZ;
			double ave_Z = VectorD.AveVar(Z, out varianceZ);

			MatrixD cov = new MatrixD(3, 3);
			int N = X.Count;
			double sumXY = 0;
			double sumXZ = 0;
			double sumYZ = 0;

			for (int i = 0; i < N; i++)
			{
				double dx = X[i] - ave_X;
				double dy = Y[i] - ave_Y;
				double dz = Z[i] - ave_Z;
				sumXY += dx * dy;
				sumXZ += dx * dz;
				sumYZ += dy * dz;
			}
			sumXY /= N;
			sumXZ /= N;
			sumYZ /= N;
			cov[0][1] = cov[1][0] = sumXY;
			cov[0][2] = cov[2][0] = sumXZ;
			cov[1][2] = cov[2][1] = sumYZ;
			cov[0][0] = varianceX;
			cov[1][1] = varianceY;
			cov[2][2] = varianceZ;

			return cov;
		}

		/// <summary>
		/// Returns (w, x, y, z) from the column-vector rotation form that QuaternionToRotatMatrix
		/// writes, so x = (A21 - A12)/(4w), the opposite sign to ToQuaternion. The identity gives
		/// (1, 0, 0, 0).
		/// </summary>
		public VectorD RotatMatrixToQuaternion()
		{
			VectorD qquat = new VectorD(4);
			double tempQuat = A[0][0] + A[1][1] + A[2][2];
			
			if (tempQuat > 0)
			{
				qquat[0] = Math.Sqrt((tempQuat + 1) / 4);						// w=q(0) x=q(1) y=q(2) z=q(3)
				
				if (qquat[0] != 0)
				{
					qquat[1] = (A[2][1] - A[1][2]) / (4 * qquat[0]);
					qquat[2] = (A[0][2] - A[2][0]) / (4 * qquat[0]);
					qquat[3] = (A[1][0] - A[0][1]) / (4 * qquat[0]);
				}
				else
				{
					double diagQuat = (1 + 2 * A[0][0] - tempQuat) / 4;
					if (diagQuat != 0)
					{
						qquat[1] = Math.Sqrt(diagQuat);
						qquat[2] = (A[1][0] + A[0][1]) / (4 * qquat[1]);
						qquat[3] = (A[2][0] + A[0][2]) / (4 * qquat[1]);
					}
					else
					{
						diagQuat = (1 + 2 * A[1][1] - tempQuat) / 4;
						if (diagQuat != 0)
						{
							qquat[2] = Math.Sqrt(diagQuat);
							qquat[3] = (A[2][1] + A[1][2]) / (4 * qquat[2]);
						}
						else
						{
							qquat[3] = (1 + 2 * A[2][2] - tempQuat) / 4;
							if (qquat[3] != 0)
								qquat[3] = Math.Sqrt(qquat[3]);
						}
					}
				}
			}
			else 
			{
				// With a non-positive trace, the largest diagonal cell picks the branch so that S
				// stays away from zero. For diag(1, -1, -1), S = 4, x = 1, and the other parts are
				// 0, which is a half turn about x.
				if (A[0][0] > A[1][1] && A[0][0] > A[2][2]) 
				{
					double S = 2 * Math.Sqrt(1 + A[0][0] - A[1][1] - A[2][2]); 
					qquat[1] = S / 4;
					qquat[2] = (A[0][1] + A[1][0]) / S;
					qquat[3] = (A[0][2] + A[2][0]) / S;
					qquat[0] = (A[2][1] - A[1][2]) / S;
				}
				else if (A[1][1] > A[2][2]) 
				{
					double S = 2 * Math.Sqrt(1 + A[1][1] - A[2][2] - A[0][0]); 
					qquat[1] = (A[0][1] + A[1][0]) / S;
					qquat[2] = S / 4;
					qquat[3] = (A[1][2] + A[2][1]) / S;
					qquat[0] = (A[0][2] - A[2][0]) / S;
				} 
				else 
				{
					double S = 2 * Math.Sqrt(1 + A[2][2] - A[0][0] - A[1][1]); 
					qquat[1] = (A[0][2] + A[2][0]) / S;
					qquat[2] = (A[1][2] + A[2][1]) / S;
					qquat[3] = S / 4;
					qquat[0] = (A[1][0] - A[0][1]) / S;
				}
			}
			return qquat;
		}
		/// <summary>
		/// Quaternion from rotation matrix.
		/// </summary>
		/// <returns>Quaternion from rotation matrix.</returns>
		public QuaternionD ToQuaternion()
		{
			QuaternionD q = new QuaternionD();

			// The branch is chosen by a positive trace or else the largest diagonal value, and S
			// comes from that term. The matrix is read in the row-vector form of
			// QuaternionD.ToRotationMatrix (M12 - M21 = 4wx).
			double tr = A[0][0] + A[1][1] + A[2][2];
			if (tr > 0)
			{
				// S equals 4w here; for the identity, tr = 3, S = 4 and w = 1.
				double S = 2 * Math.Sqrt(1 + tr);

				q[0] = S * 0.25;
				q[1] = (A[1][2] - A[2][1]) / S;
				q[2] = (A[2][0] - A[0][2]) / S;
				q[3] = (A[0][1] - A[1][0]) / S;
			}
			else if (A[0][0] > A[1][1] && A[0][0] > A[2][2]) 
			{
				double S = 2 * Math.Sqrt(1 + A[0][0] - A[1][1] - A[2][2]); 

				q[0] = (A[1][2] - A[2][1]) / S;
				q[1] = S * 0.25;
				q[2] = (A[0][1] + A[1][0]) / S;
				q[3] = (A[0][2] + A[2][0]) / S;
			} 
			else if (A[1][1] > A[2][2]) 
			{
				double S = 2 * Math.Sqrt(1 + A[1][1] - A[2][2] - A[0][0]); 

				q[0] = (A[2][0] - A[0][2]) / S;
				q[1] = (A[0][1] + A[1][0]) / S;
				q[2] = S * 0.25;
				q[3] = (A[1][2] + A[2][1]) / S;
			} 
			else 
			{
				double S = 2 * Math.Sqrt(1 + A[2][2] - A[0][0] - A[1][1]); 

				q[0] = (A[0][1] - A[1][0]) / S;
				q[1] = (A[0][2] + A[2][0]) / S;
				q[2] = (A[1][2] + A[2][1]) / S;
				q[3] = S * 0.25;
			}
			return q;
		} 

		/// <summary>
		/// 
		/// </summary> 
		/// <param name="q">vector</param>
		public void QuaternionToRotatMatrix(VectorD q)
		{
			// Uses q as (w, x, y, z) and writes only the top-left 3x3. The diagonal form 2w² + 2x²
			// - 1 equals the usual formula only for a unit quaternion, so q should be normalized.
			double q1q1_x2 = 2*q[0]*q[0];
			A[0][0] = q1q1_x2 + 2*q[1]*q[1] - 1;
			A[1][1] = q1q1_x2 + 2*q[2]*q[2] - 1;
			A[2][2] = q1q1_x2 + 2*q[3]*q[3] - 1;
		
			// Each off-diagonal pair starts from the same product and then gets ± 2w times the
			// third part; here A10 - A01 = 4wz, which RotatMatrixToQuaternion inverts.
			A[0][1] = A[1][0] = 2*q[1]*q[2];
			double q0q3_x2 = 2*q[0]*q[3];
			A[0][1] -= q0q3_x2;
			A[1][0] += q0q3_x2;
					  
			A[0][2] = A[2][0] = 2*q[1]*q[3];
			q0q3_x2 = 2*q[0]*q[2];
			A[0][2] += q0q3_x2;
			A[2][0] -= q0q3_x2;
		
			A[1][2] = A[2][1] = 2*q[2]*q[3];
			q0q3_x2 = 2*q[0]*q[1];
			A[1][2] -= q0q3_x2;
			A[2][1] += q0q3_x2;
		}

		
		/// <summary>
		/// 
		/// </summary>
		/// <param name="q">vector</param>
		/// <returns> MatrixD matrix</returns>
		public static MatrixD FromQuaternion(VectorD q)
		{
			// Allocates a 3x3 and fills it through QuaternionToRotatMatrix.
			MatrixD A = new MatrixD(3, 3);
			A.QuaternionToRotatMatrix(q);
			return A;
		}
		#endregion

		#region Save in pure .Net format - XmlFile
		
		/// <summary> XML tag of MatrixD serialization.
		/// </summary>
		public static string XmlElm_MatrixD = "MatrixD";

		/// <summary> XML attribute for name
		/// </summary>
		static private string XmlAtt_Name = "name";		

		/// <summary> XML tag of row line
		/// </summary>
		static private string XmlElm_Row = "Row";		

		/// <summary>
		/// Writes one MatrixD element carrying a name attribute, with one Row element per row. A
		/// matrix with no rows or columns writes nothing at all.
		/// </summary>
		public void WriteTo(	
				System.Xml.XmlWriter writer,		// Output file stream.
			string matrixName,					// Name of the MatrixD.
			   System.Globalization.NumberFormatInfo format = null)  // Output format.
		{
			if (rows == 0 || columns == 0)
				return ;

			writer.WriteStartElement(XmlElm_MatrixD);
			writer.WriteAttributeString(XmlAtt_Name, matrixName);

			for (int i = 0; i < rows; ++i)
			{
				writer.WriteStartElement(XmlElm_Row);

				if (format == null)
				{
					// Without a format, the whole row array is passed to the writer as one typed
					// value.
					writer.WriteValue(A[i]);
				}
				else
				{
					// The R format keeps full precision and adds no group separators.
					writer.WriteValue(A[i][0].ToString("R", format));
					// The values are separated by single spaces so that ReadFrom can parse the row
					// as a list of doubles; the early return guarantees that A[i][0] exists.
					for (int j=1; j < columns; ++j)
					{
						writer.WriteValue(" " + A[i][j].ToString("R", format));
					}
				}
				
				writer.WriteEndElement();
			}
			writer.WriteEndElement();
		}

        /// <summary>
        /// 
        /// </summary> 
        /// <param name="reader"></param> 
        /// <param name="matrixName"></param> 
        /// <returns>MatrixD</returns>
		public static MatrixD ReadFrom(
			System.Xml.XmlReader reader,
			out string matrixName)
		{
			// The reader must be positioned on the MatrixD start element, since the name is read
			// from its attributes. The method stops with the reader on the matching end tag,
			// without consuming it.
			matrixName = reader.GetAttribute(XmlAtt_Name);
			reader.Read();					// Read start tag of "MatrixD".

			List<double[]> rows = new List<double[]>();
			while ( ! ( reader.NodeType == System.Xml.XmlNodeType.EndElement && 
						reader.Name.Equals( XmlElm_MatrixD ) ) )
			{
				if ( reader.NodeType == System.Xml.XmlNodeType.Element)
				{
					if ( reader.Name.Equals(XmlElm_Row) ) {
						reader.MoveToContent();
						// ReadElementContentAs moves the reader past the end of the Row, so this
						// branch needs no extra Read.
						double[] row = (double[])reader.ReadElementContentAs( typeof(double[]), null);	// Read element.
						rows.Add(row);
					} else {
						reader.Read();
					}
				} else {
					reader.Read();
				}
			}

			double[][] A = new double[rows.Count][];
			// Row lengths are not compared, and the constructor takes the width from the first
			// row. If no Row elements were read, the constructor throws when it reads the first
			// row.
			rows.CopyTo(A);
			return new MatrixD( A );
		}
		#endregion
	}
}
