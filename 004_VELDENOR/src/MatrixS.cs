using System;
using System.Collections.Generic;
using System.Xml;
using System.Globalization;


namespace VELDENOR
{
    public class MatrixS
    {
        public static string XmlElm_MatrixD = "Matrix";
        static string XmlAtt_Name = "name";
        static string XmlElm_Row = "Row";

        /// <summary>
        /// Jagged storage lets the row indexer and the float[][] conversion hand out live rows
        /// without copying.
        /// </summary>
        float[][] A;
        int rows, columns;
        /// <summary>
        /// Scratch flags for the cofactor recursion: 1 means a row is already used by an outer
        /// column.
        /// </summary>
        int[] T; // memory for Determinant computing

        ///<summary>constructor initializing to 0</summary>
        ///<param name="rows">the number of rows of the new MatrixS</param>
        ///<param name="columns">the number of columns of the new MatrixS</param>
        public MatrixS(int rows, int columns)
        {
            this.rows = rows;
            this.columns = columns;
            A = new float[rows][];
            for (int i = 0; i < rows; ++i)
            {
                A[i] = new float[columns];
            }
        }

        /// <summary>constructor referencing an existing array</summary>
        /// <param name="m">A two-dimensional array</param>
        /// <remarks>The array is only assigned. No copying is performed.</remarks>
        public MatrixS(float[][] m)
        {
            A = m;
            rows = m.Length;
            columns = m[0].Length;
        }

        public MatrixS(MSize mSize)
        {
            rows = mSize.Lines;
            columns = mSize.Columns;
            A = new float[rows][];
            for (int i = 0; i < rows; ++i)
            {
                A[i] = new float[columns];
            }
        }

        ///<summary>copy constructor</summary>
        ///<param name="v">the vector that must be copied</param>
        ///<param name="rows">the number of rows of the new MatrixS</param>
        ///<param name="columns">the number of columns of the new MatrixS</param>
        public MatrixS(VectorS v, int rows, int columns)
        {
            this.rows = rows;
            this.columns = columns;
            A = new float[rows][];
            int dim = v.Dim;
            for (int i = 0; i < rows; ++i)
            {
                A[i] = new float[columns];
                for (int j = 0; j < columns; ++j)
                {
                    // For a 2x3 matrix, element (1, 2) reads v[1*3 + 2] = v[5].
                    int indice = i * columns + j;
                    A[i][j] = v[indice];
                }
            }
        }

        /// <summary>copies current MatrixS</summary>
        /// <returns>the new copy</returns>
        public MatrixS Copy()
        {
            MatrixS C = new MatrixS(rows, columns);
            for (int i = 0; i < rows; ++i)
                for (int j = 0; j < columns; ++j)
                    C.A[i][j] = A[i][j];
            return C;
        }

        ///<summary>copies the caller to the object referenced by the parameter</summary>
        ///<param name="dstMatrix">the MatrixS that must receive the copy</param>
        ///<exception cref="IndexOutOfRangeException">if dstMatrix do not have the same size than the caller</exception>
        public void CopyTo(MatrixS dstMatrix)
        {
            for (int i = 0; i < rows; ++i)
                for (int j = 0; j < columns; ++j)
                    dstMatrix.A[i][j] = A[i][j];
        }

        ///<summary>copies the parameter to the caller
        ///		<para>the caller must have been created at the right size</para></summary>
        ///<param name="srcMatrix">the source MatrixS</param>
        public void CopyFrom(MatrixS srcMatrix)
        {
            for (int i = 0; i < srcMatrix.rows; ++i)
                for (int j = 0; j < srcMatrix.columns; ++j)
                    A[i][j] = srcMatrix.A[i][j];
        }

        /// <summary>
        /// Copies a block starting at (startRow, startColumn). The block must lie inside this
        /// matrix, otherwise the indexing throws.
        /// </summary>
        public MatrixS GetSubMatrix(int startRow, int startColumn, int nbRows, int nbColumns)
        {
            MatrixS result = new MatrixS(nbRows, nbColumns);

            for (int i = 0; i < nbRows; ++i)
            {
                for (int j = 0; j < nbColumns; ++j)
                {
                    result.A[i][j] = A[i + startRow][j + startColumn];
                }
            }
            return result;
        }

        /// <summary>
        /// Overwrites the block at the given offset and leaves the rest unchanged. This is how
        /// RotationFrom embeds a rotation in an identity.
        /// </summary>
        public void PutSubMatrix(MatrixS subMatrix, int startRow, int startColumn)
        {
            int nbRows = subMatrix.rows, nbColumns = subMatrix.columns;

            for (int i = 0; i < subMatrix.rows; ++i)
            {
                for (int j = 0; j < subMatrix.columns; ++j)
                {
                    A[i + startRow][j + startColumn] = subMatrix.A[i][j];
                }
            }
        }

        ///<summary>zeros all coefficients of the MatrixS</summary> 
        public void Clear()
        {
            for (int i = 0; i < rows; ++i)
            {
                for (int j = 0; j < columns; ++j)
                {
                    A[i][j] = (float)0.0;
                }
            }
        }

        /// <summary>
        /// clears coefficients of the MatrixS from (top, left) to (bottom, right)
        /// </summary>
        public void Clear(int top, int left, int bottom, int right)
        {
            for (int i = top; i <= bottom; ++i)
            {
                for (int j = left; j <= right; ++j)
                {
                    A[i][j] = (float)0.0;
                }
            }
        }

        public int Rows { get { return rows; } }

        public int Columns { get { return columns; } }

        public MSize MatrixSize { get { return new MSize(rows, columns); } }

        ///<summary>
        /// indexer starting with 0
        ///</summary>     
        ///<param name="i">index i</param>
        ///<param name="j">index j</param>
        ///<exception cref="System.IndexOutOfRangeException" />           
        public float this[int i, int j]
        {
            get { return A[i][j]; }
            set { A[i][j] = value; }
        }

        ///<summary>
        /// indexer returning row i
        ///</summary>        
        ///<exception cref="System.IndexOutOfRangeException" />           
        public float[] this[int i]
        {
            get { return A[i]; }
        }

        /// <summary>addition</summary>
        ///<param name="m1">a first MatrixS</param>
        ///<param name="m2">a second MatrixS</param>
        ///<returns>the sum of the two MatrixS</returns>
        ///<exception cref="IndexOutOfRangeException">if the two MatrixS do not have the same size</exception>
        public static MatrixS operator +(MatrixS m1, MatrixS m2)
        {
            MatrixS m3 = new MatrixS(m1.rows, m1.columns);
            for (int i = 0; i < m1.rows; ++i)
            {
                for (int j = 0; j < m1.columns; ++j)
                {
                    m3.A[i][j] = m1.A[i][j] + m2.A[i][j];
                }
            }
            return m3;
        }

        /// <summary>subtraction</summary>
        ///<param name="m1">a first MatrixS</param>
        ///<param name="m2">a second MatrixS</param>
        ///<returns>the difference of the two MatrixS</returns>
        ///<exception cref="IndexOutOfRangeException">if the two MatrixS do not have the same size</exception>
        public static MatrixS operator -(MatrixS m1, MatrixS m2)
        {
            MatrixS m3 = new MatrixS(m1.rows, m1.columns);
            for (int i = 0; i < m1.rows; ++i)
            {
                for (int j = 0; j < m1.columns; ++j)
                {
                    m3.A[i][j] = m1.A[i][j] - m2.A[i][j];
                }
            }
            return m3;
        }

        /// <summary>multiplication</summary>
        ///<param name="m1">a first MatrixS</param>
        ///<param name="m2">a second MatrixS</param>
        ///<returns>the product of the two MatrixS</returns>
        public static MatrixS operator *(MatrixS m1, MatrixS m2)
        {
            MatrixS result = new MatrixS(m1.rows, m2.columns);
            for (int i = 0; i < m1.rows; ++i)
            {
                for (int j = 0; j < m2.columns; ++j)
                {
                    float sum = 0.0f;
                    for (int k = 0; k < m1.columns; ++k) sum += m1.A[i][k] * m2.A[k][j];
                    result.A[i][j] = sum;
                }
            }
            return result;
        }

        /// <summary>scalar multiplication</summary>
        ///<param name="s">the scale</param>
        ///<param name="m">the MatrixS that must be scaled</param>
        ///<returns>a new MatrixS</returns>
        public static MatrixS operator *(float s, MatrixS m)
        {
            MatrixS result = new MatrixS(m.rows, m.columns);
            for (int i = 0; i < m.rows; ++i)
            {
                for (int j = 0; j < m.columns; ++j)
                {
                    result.A[i][j] = s * m.A[i][j];
                }
            }
            return result;
        }

        ///<summary>
        /// conversion to float[][]
        ///</summary>
        public static implicit operator float[][](MatrixS m)
        {
            return m.A;
        }

        /// <summary>
        /// Creates an identity MatrixS with a given number of rows.
        /// </summary>
        ///<param name="r">The number of rows (and columns) of the identity MatrixS</param>
        ///<returns>The Identity MatrixS of size r*r</returns>
        public static MatrixS Identity(int r)
        {
            MatrixS m = new MatrixS(r, r);
            for (int i = 0; i < r; ++i)
            {
                m.A[i][i] = 1.0f;
            }
            return m;
        }


        /// <summary>
        /// Creates a matrix with a vector, given the number of rows and columns.
        /// </summary>
        ///   <param name="v">vector of the matrix, dim must be >= rows*columns</param>
        ///   <param name="rows">number of rows</param>
        ///   <param name="columns">number of columns</param>
        ///   <returns>the matrix of the vector</returns>
        public static MatrixS From(VectorS v, int rows, int columns)
        {
            MatrixS matrix = new MatrixS(rows, columns);
            float[][] a = matrix;

            int vDim = v.Dim;
            for (int i = 0; i < rows; ++i)
            {
                for (int j = 0; j < columns; ++j)
                {
                    int indice = i * columns + j;
                    // The break leaves only this row, but every later index is larger, so the
                    // following rows also stop at once.
                    if (indice >= vDim) break;  // we have finish to fill with v values, remaining is already init to 0
                    a[i][j] = v[indice];
                }
            }

            return matrix;
        }


        /// <summary>
        /// Sets a vector as a collection of rows.
        /// They must be of the same dim, which will be the number of columns, and the rowsNb is the number of them
        /// </summary>
        ///   <param name="rows">rows that must define the MatrixS</param>
        ///   <returns>
        ///   the MatrixS
        /// </returns>
        public static MatrixS FromRows(VectorS[] rows)
        {
            int rowsNb = rows.Length;
            int colNb = rows[0].Dim;
            MatrixS M = new MatrixS(rowsNb, colNb);
            float[][] Ma = M;
            for (int r = 0; r < rowsNb; ++r)
                for (int c = 0; c < colNb; ++c)
                    Ma[r][c] = rows[r][c];

            return M;
        }

        /// <summary>
        /// Makes a MatrixS from a vector of columns
        /// </summary>
        ///   <param name="columns">vector of columns vectors</param>
        ///   <returns>the MatrixS, the number of rows is given by the columns dimension</returns>
        public static MatrixS FromColumns(VectorS[] columns)
        {
            int colNb = columns.Length;
            int rowsNb = columns[0].Dim;
            MatrixS M = new MatrixS(rowsNb, colNb);
            float[][] Ma = M;
            for (int c = 0; c < colNb; ++c)
                for (int r = 0; r < rowsNb; ++r)
                    Ma[r][c] = columns[c][r];

            return M;
        }


        /// <summary>
        ///   <para>Returns a diagonal MatrixS filled with argument vector's data.</para>
        /// </summary>
        /// <param name="v">Vector containing coefficients</param>
        /// <returns>
        ///   <para>The new diagonal MatrixS.</para>
        /// </returns>
        public static MatrixS DiagonalMatrix(VectorS v)
        {
            int len = v.Dim;
            MatrixS result = new MatrixS(len, len);
            for (int i = 0; i < len; ++i)
                result.A[i][i] = v[i];
            return result;
        }

        /// <summary>
        ///   <para>Returns a diagonal MatrixS filled with a given value.</para>
        /// </summary>
        /// <param name="r">The number of rows (and columns) of the diagonal MatrixS. </param>
        /// <param name="value">The value placed on the diagonal</param>
        /// <returns>
        ///   <para> The new diagonal MatrixS.</para>
        /// </returns>
        public static MatrixS DiagonalMatrix(int r, float value)
        {
            MatrixS m = new MatrixS(r, r);
            for (int i = 0; i < r; ++i)
            {
                m.A[i][i] = value;
            }
            return m;
        }

        /// <summary>
        /// Returns the <b>skew-symmetric</b> MatrixS of a vector
        /// </summary>
        /// <param name="v">a 3D vector</param>
        /// <returns>a matrix</returns>
        public static MatrixS MakeSkewSymetricMatrix(VectorS v)
        {
            MatrixS result = new MatrixS(3, 3);
            for (int i = 0; i < 3; ++i) result.A[i][i] = 0.0f;
            result.A[0][1] = -v[2]; result.A[0][2] = v[1];
            result.A[1][0] = v[2]; result.A[1][2] = -v[0];
            result.A[2][0] = -v[1]; result.A[2][1] = v[0];
            return result;
        }

        /// <summary>
        /// Gets the vex vector (as in MATLAB) from a skew symmetric matrix
        /// </summary>
        public VectorS Vex
        {
            get
            {
                // Inverse of MakeSkewSymetricMatrix: it reads (2,1), (0,2) and (1,0), so it
                // assumes a skew-symmetric layout and ignores the mirrored cells.
                return new VectorS(3) { [0] = this[2][1], [1] = this[0][2], [2] = this[1][0] };
            }
        }

        /// <summary>
        /// Creates a transformation MatrixS from a normally <i>3</i> dimensional translation vector.
        /// </summary>
        /// <param name="translation">The translation vector</param>
        /// <returns>The corresponding translation MatrixS.</returns>
        public static MatrixS TranslationFrom(VectorS translation)
        {
            MatrixS m = MatrixS.Identity(translation.Dim + 1);
            m.PutColumn(translation, translation.Dim);
            return m;
        }

        /// <summary>
        /// Creates a transformation MatrixS from a rotation MatrixS.
        /// <para>The rotation MatrixS must be a normally <i>3</i> dimensional unity orthogonal MatrixS.</para>
        /// </summary>
        /// <param name="rotation">The rotation MatrixS</param>
        /// <returns>The corresponding rotation MatrixS.</returns>
        public static MatrixS RotationFrom(MatrixS rotation)
        {
            MatrixS m = MatrixS.Identity(rotation.Rows + 1);
            m.PutSubMatrix(rotation, 0, 0);
            return m;
        }

        /// <summary>Add b to the caller.</summary>
        ///<param name="b">The MatrixS to be added </param>
        ///<exception cref="System.IndexOutOfRangeException">if b is not the same dimension</exception> 
        public void Add(MatrixS b)
        {
            for (int i = 0; i < rows; ++i)
            {
                for (int j = 0; j < columns; ++j)
                {
                    A[i][j] = A[i][j] + b.A[i][j];
                }
            }
        }
        /// <summary>Subtract b to the caller.</summary>
        ///<param name="b">The MatrixS to be subtracted</param>
        ///<exception cref="System.IndexOutOfRangeException">if b is not the same dimension</exception> 
        public void Sub(MatrixS b)
        {
            for (int i = 0; i < rows; ++i)
            {
                for (int j = 0; j < columns; ++j)
                {
                    A[i][j] = A[i][j] - b.A[i][j];
                }
            }
        }
        ///<summary>returns the product of this MatrixS by b. b can be any MatrixS as far as this.Column is b.Rows</summary> 
        ///<param name="b">the multiplier MatrixS</param>  
        public MatrixS Mult(MatrixS b)
        {
            MatrixS result = new MatrixS(rows, b.columns);
            for (int i = 0; i < rows; ++i)
            {
                for (int j = 0; j < b.columns; ++j)
                {
                    float sum = (float)0.0;
                    for (int k = 0; k < columns; ++k) sum += A[i][k] * b.A[k][j];
                    result.A[i][j] = sum;
                }
            }
            return result;
        }

        ///<summary>places thge product of this MatrixS by b in result. b can be any MatrixS as far as this.Column is b.Rows, result of the correct size</summary> 
        ///<param name="b">the multiplier MatrixS</param>  
        ///<param name="result">the resulting MatrixS</param>  
        public void Mult(MatrixS b, MatrixS result)
        {
            // result must be pre-sized rows x b.Columns and must not be this or b, because cells
            // are written while others are still being read.
            for (int i = 0; i < rows; ++i)
            {
                for (int j = 0; j < b.columns; ++j)
                {
                    float sum = (float)0.0;
                    for (int k = 0; k < columns; ++k) sum += A[i][k] * b.A[k][j];
                    result.A[i][j] = sum;
                }
            }
        }

        /// <summary>
        /// Partial matrix multiplication of a matrix by a vector
        /// </summary>
        /// <param name="v">vector to mutliply by</param>
        /// <param name="result">in/out result vector</param>
        /// <param name="start_r">row start index in result vector</param>
        public void Mult(VectorS v, VectorS result, int start_r)
        {
            float[] Vd = (float[])v;
            float[] rd = (float[])result;
            for (int r = 0; r < rows; ++r)
            {
                float el = 0.0f;
                for (int c = 0; c < columns; ++c) el += A[r][c] * Vd[c];
                // Writes rows start_r .. start_r + Rows - 1 of result, so a tall result vector can
                // be filled block by block.
                rd[r + start_r] += el;
            }
        }

        /// <summary>
        /// Matrix multiplication of a matrix by a vector
        /// </summary>
        /// <param name="v">vector to mutliply by, N*1, N==this.Columns</param>
        /// <param name="result">in/out result vector, this.Rows*1</param>
        public void Mult(VectorS v, VectorS result)
        {
            float[] Vd = (float[])v;
            float[] rd = (float[])result;
            for (int r = 0; r < rows; ++r)
            {
                float el = 0.0f;
                for (int c = 0; c < columns; ++c) el += A[r][c] * Vd[c];
                rd[r] += el;
            }
        }

        /// <summary>
        /// Partial matrix sum of multiplication of a matrix by a vector
        /// </summary>
        /// <param name="v">vector to mutliply by</param>
        /// <param name="start_v">starting coefficient in vector</param>
        /// <param name="result">in/out result vector</param>
        /// <param name="start_r">row start index in result vector</param>
        public void SumMult(VectorS v, int start_v, VectorS result, int start_r)
        {
            float[] Vd = (float[])v;
            float[] rd = (float[])result;
            for (int r = 0; r < rows; ++r)
            {
                float el = 0.0f;
                for (int c = 0; c < columns; ++c) el += A[r][c] * Vd[c + start_v];
                rd[r + start_r] += el;
            }
        }

        /// <summary>
        /// Same as SumMult but subtracts the block product from result at start_r.
        /// </summary>
        public void SubMult(VectorS v, int start_v, VectorS result, int start_r)
        {
            float[] Vd = (float[])v;
            float[] rd = (float[])result;
            for (int r = 0; r < rows; ++r)
            {
                float el = 0.0f;
                for (int c = 0; c < columns; ++c) el += A[r][c] * Vd[c + start_v];
                rd[r + start_r] -= el;
            }
        }

        /// <summary>
        /// Optimized version of multiplication by a UpTriangular MatrixS
        /// </summary>
        /// <param name="triangMat">a up-triangular MatrixS T, means Ti,j == 0 for all j&lt;i</param>
        /// <returns>the result of MatrixS multiplication this*T</returns>
        public MatrixS UpTriangMatByMat(MatrixS triangMat)
        {
            int dim = triangMat.rows;
            MatrixS result = new MatrixS(rows, columns);
            for (int l = 0; l < dim; ++l)
            {
                for (int c = 0; c < columns; ++c)
                {
                    float sum = (float)0.0;
                    for (int k = l; k < dim; ++k) sum += triangMat.A[l][k] * A[k][c];
                    result.A[l][c] = sum;
                }
            }
            return result;
        }

        /// <summary>
        /// Optimized version of multiplication by a given UpTriangular MatrixS
        /// </summary>
        /// <param name="vect">vector</param>
        /// <returns>the result of vector multiplication T*this.</returns>
        public VectorS UpTriangMatByVect(VectorS vect)
        {
            // The result takes vect's length. It skips entries left of the diagonal of this,
            // treating this as upper triangular.
            VectorS result = new VectorS(vect.Dim);

            for (int l = 0; l < rows; ++l)
            {
                float sum = (float)0.0;
                for (int k = l; k < columns; ++k) sum += A[l][k] * vect[k];
                result[l] = sum;
            }
            return result;
        }

        /// <summary>
        /// Optimized version of multiplication by a UpTriangular MatrixS
        /// </summary>
        /// <param name="triangMat">a up-triangular square MatrixS</param>
        /// <returns>the result of this*triangMat.</returns>
        public MatrixS MatByUpTriangMat(MatrixS triangMat)
        {
            float sum;
            int dim = triangMat.rows;
            MatrixS result = new MatrixS(dim, dim);

            for (int l = 0; l < dim; ++l)
            {
                for (int c = 0; c < dim; ++c)
                {
                    sum = (float)0.0;
                    for (int k = 0; k <= c; ++k) sum += A[l][k] * triangMat.A[k][c];
                    result.A[l][c] = sum;
                }
            }
            return result;
        }

        /// <summary>
        /// Optimized version of multiplication by a DiagonalMatrix
        /// </summary>
        /// <param name="diagMat">a diagonal MatrixS with the MatrixSulation dim</param>
        /// <returns>the result of MatrixS multiplication this*diagMat</returns>
        public MatrixS MatByDiagonalMat(MatrixS diagMat)
        {
            int dim = diagMat.rows;
            MatrixS result = new MatrixS(dim, dim);
            for (int i = 0; i < dim; ++i)
            {
                for (int j = 0; j < dim; ++j)
                {
                    result.A[i][j] = A[i][j] * diagMat.A[j][j];
                }
            }
            return result;
        }

        /// <summary>
        /// Optimized version of multiplication by a DiagonalMatrix
        /// </summary>
        /// <param name="diagMat">a diagonal MatrixS with the MatrixSulation dim</param>
        /// <returns>the result of MatrixS multiplication this*diagMat</returns>
        public MatrixS MatByDiagMat(VectorS diagMat)
        {
            int dim = diagMat.Dim;
            MatrixS result = new MatrixS(dim, dim);
            for (int i = 0; i < dim; ++i)
            {
                for (int j = 0; j < dim; ++j)
                {
                    result.A[i][j] = A[i][j] * diagMat[j];
                }
            }
            return result;
        }

        /// <summary>
        /// Optimized version of multiplication by a diagonal MatrixS
        /// </summary>
        /// <param name="diagMat">a diagonal MatrixS with the MatrixSulation dim</param>
        /// <returns>the result of MatrixS multiplication diagMat*this</returns>
        public MatrixS DiagonalMatByMat(MatrixS diagMat)
        {
            int dim = diagMat.rows;
            MatrixS result = new MatrixS(dim, dim);
            for (int i = 0; i < dim; ++i)
                for (int j = 0; j < dim; ++j)
                    result.A[i][j] = diagMat.A[i][i] * A[i][j];
            return result;
        }

        /// <summary>
        /// Optimized version of multiplication by a diagonal MatrixS
        /// </summary>
        /// <param name="diagMat">a diagonal MatrixS with the MatrixSulation dim</param>
        /// <returns>the result of MatrixS multiplication diagMat*this</returns>
        public MatrixS DiagMatByMat(VectorS diagMat)
        {
            int dim = diagMat.Dim;
            MatrixS result = new MatrixS(dim, dim);
            for (int i = 0; i < dim; ++i)
                for (int j = 0; j < dim; ++j)
                    result.A[i][j] = diagMat[i] * A[i][j];
            return result;
        }

        ///<summary>multiplies this MatrixS by a scalar</summary> 
        ///<param name="s">the scalar</param>
        public void Scale(float s)
        {
            for (int i = 0; i < rows; ++i)
            {
                for (int j = 0; j < columns; ++j)
                {
                    A[i][j] *= s;
                }
            }
        }

        /// <summary>
        /// Multiplies by a scalar. Same as Scale but returning non void.
        /// </summary>
        ///<param name="s">The scale factor</param>
        ///<returns>A n dim vector</returns>  
        public MatrixS MulByScalar(float s)
        {
            int rows = this.rows;
            int columns = this.columns;
            MatrixS res = new MatrixS(rows, columns);
            for (int i = 0; i < rows; ++i)
            {
                for (int j = 0; j < columns; ++j)
                {
                    res.A[i][j] = A[i][j] * s;
                }
            }
            return res;
        }
        ///<summary>updates the up part of the MatrixS to symetric writing</summary>
        public void SymetricDown()
        {
            for (int i = 0; i < rows; ++i)
                for (int j = 0; j < columns; ++j)
                {
                    A[j][i] = A[i][j];
                }
        }

        ///<summary>updates the down part of the MatrixS to symetric writing</summary>
        public void SymetricUp()
        {
            for (int i = 0; i < rows; ++i)
                for (int j = 0; j < columns; ++j)
                {
                    A[i][j] = A[j][i];
                }
        }

        ///<summary>Transposes this MatrixS</summary>
        public void Transpose()
        {
            if (rows != columns)
            {
                MatrixS t = Transpose2();
                A = t.A; rows = t.rows; columns = t.columns;
                return;
            }
            for (int i = 0; i < rows; ++i)
                for (int j = i + 1; j < columns; ++j)
                {
                    float T = A[i][j];
                    A[i][j] = A[j][i];
                    A[j][i] = T;
                }
        }

        ///<summary>Returns a transposed copy of this MatrixS</summary>
        ///<returns>the transpose</returns>
        public MatrixS Transpose2()
        {
            MatrixS result = new MatrixS(columns, rows);
            for (int i = 0; i < rows; ++i)
                for (int j = 0; j < columns; ++j)
                    result.A[j][i] = A[i][j];
            return result;
        }

        /// <summary>
        ///   <para>Returns a copy of the caller transposed into dstMatrix.</para>
        /// </summary>
        ///<param name="m">the destination MatrixS</param>  
        public void Transpose2(MatrixS m)
        {
            for (int i = 0; i < rows; ++i)
                for (int j = 0; j < columns; ++j)
                    m.A[j][i] = A[i][j];
        }


        ///<summary>Returns the multiplication tA*A where A is a MatrixS</summary>
        /// <remarks>This method is an optimized version of the generic MatrixS multiplication</remarks>
        ///<returns>the result of the multiplication</returns>  
        public MatrixS ATxA()
        {
            MatrixS ATA = new MatrixS(columns, columns);
            ATxA(ATA);
            return ATA;
        }

        ///<summary>Makes the multiplication tA*A where A is this MatrixS</summary>
        /// <remarks>This method is an optimized version of the generic MatrixS multiplication</remarks>
        ///<param name="ATA">the result MatrixS</param>  
        public void ATxA(MatrixS ATA)
        {
            for (int i = 0; i < columns; ++i)
            {
                for (int j = i; j < columns; ++j)
                {
                    float S = 0;
                    for (int k = 0; k < rows; ++k) S += A[k][i] * A[k][j];
                    ATA.A[i][j] = ATA.A[j][i] = S;
                }
            }
        }

        /// <summary>
        ///   <para>Returns the multiplication tA*B where A is this MatrixS and B is the MatrixS passed as parameters.</para>
        /// </summary>
        ///<param name="B">a MatrixS with the same number of rows than A</param>  
        /// <returns>
        ///   <para>The multiplication of transpose A by B.</para>
        /// </returns>
        /// <remarks>This method is an optimized version of the generic MatrixS multiplication</remarks>
        /// <remarks>Faster than generic MatrixS multiplication method.</remarks>
        public MatrixS ATxB(MatrixS B)
        {
            MatrixS result = new MatrixS(columns, B.columns);
            ATxB(B, result);
            return result;
        }

        ///<summary>Makes the multiplication ABT = tA*B where A is the caller MatrixS and B is the MatrixS passed as parameters</summary>
        /// <remarks>This method is an optimized version of the generic MatrixS multiplication</remarks>
        ///<param name="B">a MatrixS with the same number of rows than A</param>  
        ///<param name="ATB">the result MatrixS</param>  
        public void ATxB(MatrixS B, MatrixS ATB)
        {
            for (int i = 0; i < columns; ++i)
                for (int j = 0; j < B.columns; ++j)
                {
                    float S = 0;
                    for (int k = 0; k < rows; ++k) S += A[k][i] * B[k][j];
                    ATB.A[i][j] = S;
                }
        }

        /// <summary>
        ///   <para>Returns the multiplication A*tB where A is this MatrixS and B is the MatrixS passed as parameters.</para>
        /// </summary>
        ///<param name="B">a MatrixS with the same number of rows than A</param>  
        /// <returns>
        ///   <para>The multiplication of A by transpose B.</para>
        /// </returns>
        /// <remarks>This method is an optimized version of the generic MatrixS multiplication</remarks>
        /// <remarks>Faster than generic MatrixS multiplication method.</remarks>
        public MatrixS AxBT(MatrixS B)
        {
            MatrixS result = new MatrixS(rows, B.rows);
            AxBT(B, result);
            return result;
        }

        ///<summary>Makes the multiplication ABT = A*tB where A is this MatrixS and B is the MatrixS passed as parameters</summary>
        /// <remarks>This method is an optimized version of the generic MatrixS multiplication</remarks>
        ///<param name="B">a MatrixS with the same number of rows than A</param>  
        ///<param name="ABT">the result MatrixS</param> 
        public void AxBT(MatrixS B, MatrixS ABT)
        {
            for (int i = 0; i < rows; ++i)
                for (int j = 0; j < B.rows; ++j)
                {
                    float S = 0;
                    for (int k = 0; k < columns; ++k) S += A[i][k] * B[j][k];
                    ABT.A[i][j] = S;
                }
        }

        /// <summary>Returns the multiplication tJ*J for a partial MatrixS J
        /// <para>Returned MatrixS is square, of columns size</para></summary>
        /// <remarks>This method is the partial version of the optimized ATA multiplication method
        /// <para>Allows to compute the matrix ATA of a vertical part of A.
        /// It does not know the whole A MatrixS, but only knows the number of rows and columns of A. It notably knows A.columns</para></remarks>
        /// <param name="nbRows">the number of rows of the original MatrixS</param>
        /// <param name="nbColumns">the number of columns of the original MatrixS, it should be the same as this.columns</param>
        public MatrixS ATxA(int nbRows, int nbColumns)
        {
            MatrixS ATA = new MatrixS(nbColumns, nbColumns);
            for (int i = 0; i < nbColumns; ++i)
                for (int j = i; j < nbColumns; ++j)
                {
                    float S = 0;
                    for (int k = 0; k < nbRows; ++k) S += A[k][i] * A[k][j];
                    ATA.A[i][j] = ATA.A[j][i] = S;
                }
            return ATA;
        }

        /// <summary>
        ///   <para>Computes the multiplication of this transposed MatrixS by a vector.</para>
        /// </summary>
        /// <param name="V">Vector to be multiplied by the transpose of this MatrixS.</param>
        /// <returns>
        ///   <para>Resulting vector of the multiplication.</para>
        /// </returns>
        public VectorS ATxV(VectorS V)
        {
            VectorS result = new VectorS(columns);
            for (int j = 0; j < columns; ++j)
            {
                float S = 0;
                for (int i = 0; i < rows; ++i) S += A[i][j] * V[i];
                result[j] = S;
            }
            return result;
        }

        ///<summary>Makes the multiplication ATxV of this MatrixS A (transposed) by the vector V</summary>
        /// <remarks>This method is an optimized version of the generic MatrixS multiplication</remarks>
        ///<param name="V">the vector that must be multiplied by A</param>  
        ///<param name="ATxV">the resulting vector</param>  
        public void ATxV(VectorS V, VectorS ATxV)
        {
            for (int i = 0; i < columns; ++i)
            {
                float S = 0;
                for (int j = 0; j < rows; ++j) S += A[j][i] * V[j];
                ATxV[i] = S;
            }
        }

        /// <summary>
        /// Adds the multiplication of this transposed MatrixS by a part of V to a part of sumATxV
        /// </summary>
        /// <param name="V">vector</param>
        /// <param name="from">the first elem to consider in V's elements</param>
        /// <param name="sumATxV">the vector receiving the sum</param>
        /// <param name="sumAtxVidx">the first elem to update in sumATxV</param>
        public void AddATxV(float[] V, int from, float[] sumATxV, int sumAtxVidx)
        {
            for (int i = 0; i < columns; ++i)
            {
                float S = 0;
                for (int j = 0; j < rows; ++j) S += A[j][i] * V[from + j];
                sumATxV[sumAtxVidx + i] += S;
            }
        }

        /// <summary>
        /// Same as AddATxV but subtracts from subATxV.
        /// </summary>
        public void SubATxV(float[] V, int from, float[] subATxV, int subAtxVidx)
        {
            for (int i = 0; i < columns; ++i)
            {
                float S = 0;
                for (int j = 0; j < rows; ++j) S += A[j][i] * V[from + j];
                subATxV[subAtxVidx + i] -= S;
            }
        }

        /// <summary>Makes the multiplication tA*V for a partial MatrixS A</summary>
        /// <remarks>This method is the partial version of the optimized ATxV multiplication method
        /// <para>Allows to compute partial ATV vectors</para></remarks>
        /// <param name="V">the vector that must be multiplied by A</param>
        /// <param name="nbRows">the number of rows of the original MatrixS</param>
        /// <param name="nbColumns">should be the same as this.columns</param>
        public VectorS ATxV(VectorS V, int nbRows, int nbColumns)
        {
            VectorS ATxV = new VectorS(nbColumns);
            for (int i = 0; i < nbColumns; ++i)
            {
                float S = 0;
                for (int j = 0; j < nbRows; ++j) S += A[j][i] * V[j];
                ATxV[i] = S;
            }
            return ATxV;
        }

        ///<summary>Gets a column of the caller as a vector</summary>
        ///<param name="col">the column to copy</param>
        ///<exception cref="System.IndexOutOfRangeException">if col is outside the caller</exception> 
        public VectorS GetColumn(int col)
        {
            VectorS r = new VectorS(rows);
            for (int i = 0; i < rows; ++i) r[i] = A[i][col];
            return r;
        }

        ///<summary>Puts a vector in a column of the caller</summary>
        ///<param name="v">the vector to copy</param>
        ///<param name="col">the column of destination</param>
        ///<exception cref="System.IndexOutOfRangeException">if col is outside the caller</exception> 
        public void PutColumn(VectorS v, int col)
        {
            // A short vector fills only the top of the column, and extra values beyond rows are
            // ignored.
            int dim = v.Dim < rows ? v.Dim : rows;
            for (int i = 0; i < dim; ++i) A[i][col] = v[i];
        }

        /// <summary>
        ///   <para>Fills a MatrixS's column with a given value.</para>
        /// </summary>
        /// <param name="col">Column to be modified.</param>
        /// <param name="value">Value to fill the column with.</param>
        public void FillColum(int col, float value = 0.0f)
        {
            for (int i = 0; i < rows; ++i) A[i][col] = value;
        }

        /// <summary>Gets a row of the caller as a vector</summary>
        /// <param name="row">the row to copy</param>
        /// <exception cref="System.IndexOutOfRangeException">if rows is outside the caller</exception> 
        public VectorS GetRow(int row)
        {
            VectorS r = new VectorS(columns);
            for (int i = 0; i < columns; ++i) r[i] = A[row][i];
            return r;
        }

        /// <summary>Puts a vector in a row of the caller</summary>
        /// <param name="v">the vector to copy</param>
        /// <param name="row">the row of destination</param>
        /// <exception cref="System.IndexOutOfRangeException">if row is outside the caller</exception> 
        public void PutRow(VectorS v, int row)
        {
            // Same clipping as PutColumn, applied across the row.
            int dim = v.Dim < columns ? v.Dim : columns;
            for (int i = 0; i < dim; ++i) A[row][i] = v[i];
        }

        /// <summary>
        ///   <para>Fills a MatrixS's row with a given value.</para>
        /// </summary>
        /// <param name="row">Row to be modified.</param>
        /// <param name="value">Value to fill the row with.</param>
        public void FillRow(int row, float value = 0.0f)
        {
            for (int i = 0; i < columns; ++i)
                A[row][i] = value;
        }

        ///<summary>Swaps two rows</summary>
        ///<param name="r1">index of the first row</param>
        ///<param name="r2">index of the second row</param>
        public void SwapRows(int r1, int r2)
        {
            float temp;
            for (int j = 0; j < columns; ++j)
            {
                temp = A[r1][j];
                A[r1][j] = A[r2][j];
                A[r2][j] = temp;
            }
        }

        ///<summary>Swaps two columns</summary>
        ///<param name="c1">index of the first column</param>
        ///<param name="c2">index of the second column</param>
        public void SwapColumns(int c1, int c2)
        {
            float temp;
            for (int j = 0; j < rows; ++j)
            {
                temp = A[j][c1];
                A[j][c1] = A[j][c2];
                A[j][c2] = temp;
            }
        }

        /// <summary>
        /// Gets a vector from the diagonal of this MatrixS
        /// </summary>
        /// <returns>the diagonal of this MatrixS</returns>
        public VectorS GetDiag()
        {
            // For non-square matrices the diagonal length is min(rows, columns).
            int dim = rows > columns ? columns : rows;
            VectorS v = new VectorS(dim);
            for (int k = 0; k < dim; ++k) v[k] = A[k][k];
            return v;
        }

        /// <summary>
        /// Gets from the diagonal of the matrix
        /// </summary>
        /// <param name="diag">out diag</param>
        /// <param name="offset">offset for diag array</param>
        public void GetDiag(float[] diag, int offset)
        {
            int dim = rows > columns ? columns : rows;
            for (int k = 0; k < dim; ++k) diag[offset + k] = A[k][k];
        }

        /// <summary>
        /// Puts a vector on the diagonal of the caller
        /// </summary>
        /// <param name="diag">the vector</param>
        public void SetDiag(VectorS diag)
        {
            int dim = rows > columns ? columns : rows;
            if (diag.Dim < dim) dim = diag.Dim;
            for (int k = 0; k < dim; ++k) A[k][k] = diag[k];
        }

        /// <summary>
        /// Puts a vector from the diagonal
        /// </summary>
        /// <param name="diag">the vector</param>
        /// <param name="offset">where to begin the vector</param>
        public void SetDiag(float[] diag, int offset = 0)
        {

            int dim = rows > columns ? columns : rows;
            for (int k = 0; k < dim; ++k) A[k][k] = diag[offset + k];
        }

        /// <summary>
        /// A negative endIdx means to the last diagonal index. Both bounds are inclusive.
        /// </summary>
        public void PutDiag(float diagElem, int startIdx = 0, int endIdx = -1)
        {
            if (endIdx < 0) endIdx = rows > columns ? columns - 1 : rows - 1;
            for (int k = startIdx; k <= endIdx; ++k) A[k][k] = diagElem;
        }

        /// <summary>Adds increment to the diagonal coefficients of the invoking MatrixS</summary>
        public void AddToDiag(float increment)
        {
            int dim = rows > columns ? columns : rows;
            for (int k = 0; k < dim; ++k) A[k][k] += increment;
        }


        /// <summary>Makes the multiplication A*B of two partial matrices A and B</summary>
        /// <remarks>Allows to compute partial matrix multiplications.</remarks>
        /// <param name="A">a partial MatrixS</param>  
        /// <param name="B">a partial MatrixS</param>  
        /// <param name="a_rows">the number of rows of A to use</param>  
        /// <param name="a_cols">the number of columns of A to use</param>  
        /// <param name="b_rows">the number of rows of B to use</param>  
        /// <param name="b_cols">the number of columns of B to use</param>  
        /// <returns>the resulting MatrixS of dimension a_rows*b_cols</returns>
        public static MatrixS Mult(MatrixS A, int a_rows, int a_cols, MatrixS B, int b_rows, int b_cols)
        {
            MatrixS result = new MatrixS(a_rows, b_cols);
            float[][] Aa = (float[][])A;
            float[][] Ba = (float[][])B;
            float[][] Ra = (float[][])result;

            for (int i = 0; i < a_rows; ++i)
            {
                for (int j = 0; j < b_cols; ++j)
                {
                    float sum = (float)0.0;
                    for (int k = 0; k < a_cols; ++k) sum += Aa[i][k] * Ba[k][j];
                    Ra[i][j] = sum;
                }
            }
            return result;
        }

        ///<summary>computes the trace of the caller</summary>
        ///<returns>the trace</returns> 
        public float Trace()
        {
            // Starts from A[0][0], so an empty matrix throws. Only square use is meaningful.
            float Trace = A[0][0];
            for (int i = 1; i < rows; ++i)
                Trace += A[i][i];
            return Trace;
        }

        ///<summary>returns the determinant of this MatrixS</summary>  
        public float Determinant()
        {
            // Above 5x5 the cofactor expansion costs factorial time (6! = 720 products and
            // growing), so larger matrices go to the LU path instead.
            if (rows > 5) return LUS.Determinant(this);
            else
            {
                // T must start all zeros because zero means the row is free. It is recreated on
                // each call, so state left by an earlier call cannot leak in. The class is not
                // safe for concurrent Determinant calls on one instance, since T is shared.
                T = new int[rows];
                return Determinant(0, 0);
            }
        }

        /// <summary>returns the i,th minor of this MatrixS</summary>
        /// <param name="l">memory for recursive computation</param>
        /// <param name="c">memory for recursive computation</param>
        /// <returns>Determinant of the i,th minor of a Mask</returns> 
        float Determinant(int l, int c)
        {
            float sum = (float)0.0;
            int j, k;
            // Recursion goes one column per level and stops at the last column, where exactly one
            // row is still unmarked; that row's last-column entry is the 1x1 minor.
            if (rows - c > 1) /* we are not at the last column */
            {
                k = 1;
                for (int i = 0; i < rows; ++i)
                {
                    if (T[i] == 0)
                    {
                        /* compute the submatrix determinant with this I column */ /*in position i*/
                        T[i] = 1;
                        // Laplace expansion down column c: T marks rows already used by outer
                        // columns, so each recursion level picks one free row and the sign
                        // alternates over the free rows only, giving the cofactor signs of the
                        // reduced minor.
                        sum = sum + k * A[i][c] * Determinant(i, c + 1);
                        T[i] = 0; /* free associated column */
                        k = -k; /* alternate posivite and negative signs */
                    }
                }
                return (sum);
            }
            else /* we are at last column */
            {
                // Scans forward from row l, wrapping modulo rows, for the single row T has not
                // marked. With a 3x3 and rows 0 and 2 used, the search lands on row 1.
                j = l + 1; /* begin search for column in previous line */
                while (T[j % rows] == 1)
                    /* search previous line for a mask line number not to be taken into account */
                    j++; /* if an indice i has been already safely allocated in memory T, restart search */
                j = j % rows;
                // At this depth c equals rows - 1, so the last column is also column c.
                sum = A[j][rows - 1];  /* pick up from last (zero) position the value */
            }
            return sum;
        }

        /// <summary>returns the inverse of this MatrixS</summary>
        ///<remarks>Solves the system AX = I where A is the caller and I the identity MatrixS. The solution X is the inverse of A.</remarks>
        /// <returns>the inverse of this MatrixS</returns>  
        /// <itemref cref="LUS.Inverse"></itemref>
        public MatrixS Inverse()
        {
            return LUS.Inverse(this);
        }

        /// <summary>
        /// Square root of a symmetric matrix via its eigen decomposition, B * sqrt(D) * B^T.
        /// Eigenvalues are replaced by their absolute values before sqrt, so negative ones become
        /// positive rather than NaN. The method returns null when the Jacobi iteration reports
        /// failure.
        /// </summary>
        public MatrixS SqrtSym()
        {
            JacobiS j = new JacobiS(this);
            if (j.Success)
            {
                MatrixS B = j.EigenVectors;
                MatrixS diag = DiagonalMatrix(j.EigenValues);
                // For symmetric input the eigenvector matrix is orthogonal, so the transpose
                // serves as the inverse.
                MatrixS BT = B.Transpose2();
                if (BT != null)
                {
                    for (int i = 0; i < Rows; ++i)
                        diag[i][i] = (float)Math.Sqrt(Math.Abs(diag[i][i]));
                    return B * diag * BT;
                }
            }
            return null;
        }

        /// <summary>
        /// General form of SqrtSym: it inverts B instead of transposing it, for non-orthogonal
        /// eigenvectors. B is copied first so that the inversion cannot alter j.EigenVectors.
        /// </summary>
        public MatrixS Sqrt()
        {
            JacobiS j = new JacobiS(this);
            if (j.Success)
            {
                MatrixS B = j.EigenVectors;
                MatrixS diag = DiagonalMatrix(j.EigenValues);
                MatrixS BT = B.Copy().Inverse();
                // This null check only matters if Inverse can return null for a singular
                // eigenvector matrix; null is then passed on to the caller.
                if (BT != null)
                {
                    for (int i = 0; i < Rows; ++i)
                        diag[i][i] = (float)Math.Sqrt(Math.Abs(diag[i][i]));
                    return B * diag * BT;
                }
            }
            return null;
        }
        /// <summary>Returns a string describing this MatrixS</summary> 
        /// <returns>A string containing the decription of this MatrixS</returns>
        public override string ToString()
        {
            // Appends each value with a comma and each row with a newline, using the current
            // culture's number format.
            string r = "";
            for (int i = 0; i < rows; ++i)
            {
                for (int j = 0; j < columns; ++j)
                    r += A[i][j].ToString() + " , ";
                r += "\n";
            }
            return r;
        }


        /// <summary>
        /// computes the covariance matrix of two series of doubles (sampled random variables)
        /// </summary>
        /// <param name="X">random variable sample</param>
        /// <param name="Y">random variable sample</param>
        /// <returns>the covariance MatrixS of x and y</returns>
        public static MatrixS Cov(VectorS X, VectorS Y)
        {
            return Cov((float[])X, (float[])Y);
        }
        /// <summary>
        /// computes the covariance matrix of two series of doubles (sampled random variables)
        /// </summary>
        /// <param name="X">random variable sample</param>
        /// <param name="Y">random variable sample</param>
        /// <returns>the covariance MatrixS of x and y</returns>
        public static MatrixS Cov(float[] X, float[] Y)
        {
            // Samples of different lengths give null, not an exception. Off-diagonal terms divide
            // by n, so an empty sample yields NaN.
            if (X.Length != Y.Length) return null;
            float aveX, varX, aveY, varY;
            aveX = VectorS.AveVar(X, out varX);
            aveY = VectorS.AveVar(Y, out varY);
            MatrixS cov = new MatrixS(2, 2);
            int dim = X.Length;
            float sum = 0.0f;
            for (int i = 0; i < dim; ++i) sum += (X[i] - aveX) * (Y[i] - aveY);
            // The divisor is the population n, not n - 1. The diagonal comes from VectorS.AveVar,
            // so it matches only if AveVar uses the same divisor.
            sum /= dim;
            cov[0, 1] = cov[1, 0] = sum;
            cov[0, 0] = varX;
            cov[1, 1] = varY;
            return cov;
        }
        /// <summary>
        /// computes the covariance matrix of two series of doubles (sampled random variables)
        /// </summary>
        /// <param name="X">random variable sample</param>
        /// <param name="Y">random variable sample</param>
        /// <returns>the covariance MatrixS of x and y</returns>
        public static MatrixS Cov(List<float> X, List<float> Y)
        {
            if (X.Count != Y.Count) return null;
            float aveX, varX, aveY, varY;
            aveX = VectorS.AveVar(X, out varX);
            aveY = VectorS.AveVar(Y, out varY);
            MatrixS cov = new MatrixS(2, 2);
            int dim = X.Count;
            float sum = 0.0f;
            for (int i = 0; i < dim; ++i) sum += (X[i] - aveX) * (Y[i] - aveY);
            sum /= dim;
            cov[0, 1] = cov[1, 0] = sum;
            cov[0, 0] = varX;
            cov[1, 1] = varY;
            return cov;
        }

        /// <summary>
        /// computes the covariance matrix of three series of doubles
        /// </summary>
        /// <param name="X">random variable sample</param>
        /// <param name="Y">random variable sample</param>
        /// <param name="Z">random variable sample</param>
        /// <returns>the covariance MatrixS of X, Y and Z</returns>  
        public static MatrixS Cov(VectorS X, VectorS Y, VectorS Z)
        {
            return Cov((float[])X, (float[])Y, (float[])Z);
        }

        /// <summary>
        /// computes the covariance matrix of three series of doubles
        /// </summary>
        /// <param name="X">random variable sample</param>
        /// <param name="Y">random variable sample</param>
        /// <param name="Z">random variable sample</param>
        /// <returns>the covariance MatrixS of X, Y and Z</returns>  
        public static MatrixS Cov(float[] X, float[] Y, float[] Z)
        {
            // All three samples must share one length, otherwise the result is null.
            if (X.Length != Y.Length || X.Length != Z.Length) return null;
            float aveX, varX, aveY, varY, aveZ, varZ;
            aveX = VectorS.AveVar(X, out varX);
            aveY = VectorS.AveVar(Y, out varY);
            aveZ = VectorS.AveVar(Z, out varZ);
            MatrixS cov = new MatrixS(3, 3);
            int dim = X.Length;
            float sum01 = 0.0f, sum02 = 0.0f, sum12 = 0.0f;
            // A single pass fills the three distinct off-diagonal sums. Each is mirrored below, so
            // the result is symmetric by construction.
            for (int i = 0; i < dim; ++i)
            {
                float X_aveX_i = X[i] - aveX;
                float Y_aveY_i = Y[i] - aveY;
                float Z_aveZ_i = Z[i] - aveZ;
                sum01 += X_aveX_i * Y_aveY_i;
                sum02 += X_aveX_i * Z_aveZ_i;
                sum12 += Y_aveY_i * Z_aveZ_i;
            }
            sum01 /= dim;
            sum02 /= dim;
            sum12 /= dim;
            cov[0, 1] = cov[1, 0] = sum01;
            cov[0, 2] = cov[2, 0] = sum02;
            cov[1, 2] = cov[2, 1] = sum12;
            cov[0, 0] = varX;
            cov[1, 1] = varY;
            cov[2, 2] = varZ;
            return cov;
        }

        /// <summary>
        /// computes the covariance matrix of three series of doubles
        /// </summary>
        /// <param name="X">random variable sample</param>
        /// <param name="Y">random variable sample</param>
        /// <param name="Z">random variable sample</param>
        /// <returns>the covariance MatrixS of X, Y and Z</returns>  
        public static MatrixS Cov(List<float> X, List<float> Y, List<float> Z)
        {
            if (X.Count != Y.Count || X.Count != Z.Count) return null;
            float aveX, varX, aveY, varY, aveZ, varZ;
            aveX = VectorS.AveVar(X, out varX);
            aveY = VectorS.AveVar(Y, out varY);
            aveZ = VectorS.AveVar(Z, out varZ);
            MatrixS cov = new MatrixS(3, 3);
            int dim = X.Count;
            float sum01 = 0.0f, sum02 = 0.0f, sum12 = 0.0f;
            for (int i = 0; i < dim; ++i)
            {
                float X_aveX_i = X[i] - aveX;
                float Y_aveY_i = Y[i] - aveY;
                float Z_aveZ_i = Z[i] - aveZ;
                sum01 += X_aveX_i * Y_aveY_i;
                sum02 += X_aveX_i * Z_aveZ_i;
                sum12 += Y_aveY_i * Z_aveZ_i;
            }
            sum01 /= dim;
            sum02 /= dim;
            sum12 /= dim;
            cov[0, 1] = cov[1, 0] = sum01;
            cov[0, 2] = cov[2, 0] = sum02;
            cov[1, 2] = cov[2, 1] = sum12;
            cov[0, 0] = varX;
            cov[1, 1] = varY;
            cov[2, 2] = varZ;
            return cov;
        }

        /// <summary>
        /// Converts a 3x3 rotation matrix into the corresponding quaternion
        /// </summary>
        /// <returns>a quaternion</returns>
        public QuaternionS ToQuaternion()
        {
            QuaternionS q = new QuaternionS();
            // this computation changes depending on which is the biggest value in the matrix
            float m0 = A[0][0];
            float m1 = A[1][1];
            float m2 = A[2][2];
            // The branch follows the positive trace or else the largest diagonal term so that s is
            // built from the biggest term and stays well away from zero, which keeps the divisions
            // stable. q[0] holds the scalar part, and q[1..3] hold x, y, z.
            float tr = m0 + m1 + m2;
            if (tr > 0)
            {
                float s = (float)(2 * Math.Sqrt(1 + tr));
                q[0] = s * 0.25f;
                q[1] = (A[2][1] - A[1][2]) / s;
                q[2] = (A[0][2] - A[2][0]) / s;
                q[3] = (A[1][0] - A[0][1]) / s;
            }
            else if (m0 > m1 && m0 > m2)
            {
                // s equals 4 times the x component. For a rotation of pi about x, the diagonal is
                // (1, -1, -1), giving s = 2*sqrt(4) = 4 and q[1] = 1.
                float s = (float)(2 * Math.Sqrt(1 + A[0][0] - A[1][1] - A[2][2]));
                q[0] = (A[2][1] - A[1][2]) / s;
                q[1] = s * 0.25f;
                q[2] = (A[0][1] + A[1][0]) / s;
                q[3] = (A[0][2] + A[2][0]) / s;
            }
            else if (A[1][1] > A[2][2])
            {
                float s = (float)(2 * Math.Sqrt(1 + A[1][1] - A[2][2] - A[0][0]));
                q[0] = (A[0][2] - A[2][0]) / s;
                q[1] = (A[0][1] + A[1][0]) / s;
                q[2] = s * 0.25f;
                q[3] = (A[1][2] + A[2][1]) / s;
            }
            else
            {
                float s = (float)(2 * Math.Sqrt(1 + A[2][2] - A[0][0] - A[1][1]));
                q[0] = (A[1][0] - A[0][1]) / s;
                q[1] = (A[0][2] + A[2][0]) / s;
                q[2] = (A[1][2] + A[2][1]) / s;
                q[3] = s * 0.25f;
            }
            return q;
        }

        /// <summary>
        /// Converts a quaternion into the corresponding 3x3 rotation matrix
        /// </summary>
        /// <param name="q">the quaternion</param>
        public void FromQuaternion(QuaternionS q)
        {
            // This uses the form 2w^2 + 2x^2 - 1 for the diagonal. It equals 1 - 2(y^2 + z^2) only
            // when q has unit length, so a non-normalised q gives a non-orthogonal matrix.
            float sqw = 2 * q[0] * q[0];
            A[0][0] = sqw + 2 * q[1] * q[1] - 1;
            A[1][1] = sqw + 2 * q[2] * q[2] - 1;
            A[2][2] = sqw + 2 * q[3] * q[3] - 1;

            // Each off-diagonal pair shares the symmetric term and then splits the antisymmetric
            // term with opposite signs. The pair must be assigned before the -= and += lines,
            // which read it.
            A[0][1] = A[1][0] = 2 * q[1] * q[2];
            float tmp = 2 * q[0] * q[3];
            A[0][1] -= tmp;
            A[1][0] += tmp;

            A[0][2] = A[2][0] = 2 * q[1] * q[3];
            tmp = 2 * q[0] * q[2];
            A[0][2] += tmp;
            A[2][0] -= tmp;

            A[1][2] = A[2][1] = 2 * q[2] * q[3];
            tmp = 2 * q[0] * q[1];
            A[1][2] -= tmp;
            A[2][1] += tmp;
        }

        public void WriteTo(XmlWriter writer, string matrixName, NumberFormatInfo format = null)
        {
            // An empty matrix writes no element at all, so a reader expecting a Matrix element
            // under that name will not find one.
            if (rows == 0 || columns == 0) return;

            writer.WriteStartElement(XmlElm_MatrixD);
            writer.WriteAttributeString(XmlAtt_Name, matrixName);

            for (int r = 0; r < rows; ++r)
            {
                writer.WriteStartElement(XmlElm_Row);
                // Without a format, the whole row is written as one typed array value,
                // space-separated by XmlWriter. With a format, values are joined by a single space
                // so ReadFrom can parse either form as float[].
                if (format == null)
                    writer.WriteValue(A[r]);
                else
                {
                    // The R format keeps full precision and adds no group separators.
                    writer.WriteValue(A[r][0].ToString("R", format));
                    for (int c = 1; c < columns; ++c)
                        writer.WriteValue(" " + A[r][c].ToString("R", format));
                }

                writer.WriteEndElement();
            }
            writer.WriteEndElement();
        }

        /// <summary>
        /// Expects the reader on the Matrix start element so the name attribute can be read. The
        /// method consumes up to the matching end element and leaves the reader positioned on it.
        /// </summary>
        public static MatrixS ReadFrom(XmlReader reader, out string matrixName)
        {
            matrixName = reader.GetAttribute(XmlAtt_Name);
            reader.Read();

            List<float[]> rows = new List<float[]>();
            // Loops until the Matrix end tag. Other elements and text are skipped one node at a
            // time, and only Row elements become rows.
            while ((reader.NodeType != XmlNodeType.EndElement) || !reader.Name.Equals(XmlElm_MatrixD))
            {
                if (reader.NodeType == XmlNodeType.Element)
                {
                    if (reader.Name.Equals(XmlElm_Row))
                    {
                        reader.MoveToContent();
                        // ReadElementContentAs already advances past the Row end tag, so no extra
                        // Read is needed in this branch.
                        float[] row = (float[])reader.ReadElementContentAs(typeof(float[]), null);
                        rows.Add(row);
                    }
                    else reader.Read();
                }
                else reader.Read();

            }
            // Rows are not checked for equal length. The column count is taken from the first row,
            // so zero rows throws inside the constructor.
            float[][] A = new float[rows.Count][];
            rows.CopyTo(A);

            return new MatrixS(A);
        }
    }
}
