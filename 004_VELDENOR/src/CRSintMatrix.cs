/*
 * Stores an integer-valued sparse matrix in compressed-row form. It adds a values list that runs
 * parallel to the column indices J inherited from CRSMatrix, so position k of values and of J
 * describe the same nonzero entry. Entries come from a dense MatrixD through the base Add, and
 * rowOffset marks where each row's run starts. ToMatrixD, the printers and the matrix-vector
 * product find a row's end by scanning rowOffset forward past -1 entries until they reach a
 * nonnegative start or the sentinel rowOffset[rows].
 */
namespace VELDENOR
{
    public class CRSintMatrix:CRSMatrix
    {
        Int32Collection values;

        public CRSintMatrix(int rows, int columns) : base(rows, columns)
        {
            values = new Int32Collection(rows * columns);
        }

        public CRSintMatrix(MSize mSize) : base(mSize)
        {
            values = new Int32Collection(rows * columns);
        }

        public override int NNZ
        {
            get { return base.NNZ; }
            set
            {
                base.NNZ = value;
                values.Capacity = value;
            }
        }

        /// <summary>
        /// Rows and then columns are scanned in order, so entries arrive sorted by row and, within
        /// a row, by column, which the base binary search GetIndexOf depends on. The nonzero test
        /// uses the double value, but the (int) cast truncates toward zero: 0.4 is stored as an
        /// explicit 0, and -2.7 becomes -2.
        /// </summary>
        public CRSintMatrix(MatrixD mat) : base(mat.Rows, mat.Columns)
        {
            values = new Int32Collection(rows * columns);
            for (int i = 0; i < rows; i++)
            {
                for (int j = 0; j < columns; j++)
                {
                    if (mat[i][j] != 0)
                    {
                        Add(i, j);
                        values.Add((int)(mat[i][j]));
                    }
                }
            }
            values.Capacity = nnz;
            J.Capacity = nnz;
        }

        public MatrixD ToMatrixD()
        {
            MatrixD res = new MatrixD(rows, columns);
            for (int i = 0; i < rows; i++)
            {
                int cur = rowOffset[i];
                if (cur >= 0)
                {
                    int end;
                    // With rowOffset = [0,-1,2,3] for three rows, row 0 skips the empty row 1 and
                    // stops at 2, so positions 0 and 1 are copied.
                    for (int ii = i + 1; (end = rowOffset[ii]) < 0; ii++)
                        ;
                    for (; cur >= 0 && cur < end; cur++)
                        res[i][J[cur]] = values[cur];
                }
            }
            return res;
        }

        public override string ToString()
        {
            string res;
            res = "Non Zero values: " + nnz.ToString();
            res += "\nValues: ";
            for (int i = 0; i < nnz; i++)
                res = res + values[i].ToString() + " , ";
            res += "\nColumn index: ";
            for (int i = 0; i < nnz; i++)
                res = res + J[i].ToString() + " , ";
            res += "\nRow offset: ";
            for (int i = 0; i < rows; i++)
                res = res + rowOffset[i].ToString() + " , ";
            res = res + rowOffset[rows].ToString() + " , ";
            res += "\n";

            return res;
        }

        public string ToString2()
        {
            string res;
            res = "on Zero count: " + nnz.ToString();
            for (int i = 0; i < rows; i++)
            {
                for (int j = 0; j < columns; j++)
                {
                    // Each cell costs one binary search in its row, and cells with no entry print
                    // as a literal zero.
                    int jIdx = GetIndexOf(i, j);
                    if (jIdx >= 0)
                        res = res + values[jIdx].ToString() + " , ";
                    else
                        res += "0.0 ,";
                }
                res += "\n";
            }

            return res;
        }
        
        /// <summary>
        /// Computes M·v as one sparse dot product per row. v must hold at least columns entries,
        /// and an empty row (offset -1) yields 0.
        /// </summary>
        static public int[] operator *(CRSintMatrix m, int[] v)
        {
            int[] vr = new int[m.rows];
            for (int i = 0; i < m.rows; i++)
            {
                int r = 0;
                int end;
                int start = m.rowOffset[i];
                if (start >= 0)
                {
                    for (int ii = i + 1; (end = m.rowOffset[ii]) < 0; ii++) { } ;
                    for (; start < end; start++)
                        r += (m.values[start] * v[m.J[start]]);
                }
                vr[i] = r;
            }
            return vr;
        }

    }
}
