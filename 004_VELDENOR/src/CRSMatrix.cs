namespace VELDENOR
{
    /// <summary>
    /// Compressed-row storage. Entries must be added with Add in row order, and in increasing
    /// column order within each row.
    /// </summary>
    public class CRSMatrix : SparseMatrix
    {
        public Int32Collection J;    // Column index
        public Int32Collection I;    // Row index
        protected int[] rowOffset; // indice de départ de chaque row dans collection 
                                            // (-1 pour une valeur inexistante)


        public CRSMatrix(int rows, int columns) : base(rows, columns)
        {
            J = new Int32Collection(rows * columns);
            I = new Int32Collection(rows * columns);
            // One extra slot is the end sentinel; empty rows hold -1 and the sentinel holds nnz.
            rowOffset = new int[rows + 1];
            int i;
            for (i = 0; i < rows; i++)
                rowOffset[i] = -1;
            rowOffset[i] = 0; // value added because rowOffset has rows +1 entries !!!
        }

        public CRSMatrix(MSize mSize) : base(mSize)
        {
            J = new Int32Collection(rows * columns);
            I = new Int32Collection(rows * columns);
            rowOffset = new int[rows + 1];
            int i;
            for (i = 0; i < rows; i++)
                rowOffset[i] = -1;
            rowOffset[i] = 0; // value added because rowOffset has rows +1 entries !!!
        }

        public override int NNZ
        {
            get {
                return nnz;
            }

            set {
                // Setting NNZ also moves the sentinel, so the row-end scans stop at the new count.
                nnz = value;
                rowOffset[rows] = value;
                J.Capacity = nnz;
                I.Capacity = nnz;
            }
        }

        /// <summary>
        /// Precondition: i is at least the row of any earlier call, otherwise the row ranges
        /// overlap. The first entry of a row records that row's start.
        /// </summary>
        public void Add(int i, int j)   // Com aut = 0(conserve l'ordre des i) && O aut=0 (conserve l'ordre des j)
        {
            J.Add(j);
            I.Add(i);
            if (rowOffset[i] < 0)
                rowOffset[i] = J.Count - 1;  // provisoire
            // The sentinel is updated on every add, so partial fills stay scannable.
            rowOffset[rows] = nnz = J.Count;
        }

        public int GetMinColIndexInRow(int i)   // min col index of valid (non zero) element at row i
        {
            // Returns the storage index of the row's first entry, or -1 for an empty row, not a
            // column number.
            return rowOffset[i];
        }

        public int GetMaxColIndexInRow(int i)   // max col index of valid (non zero) element at rowi
        {
            int end;
            for (int ii = i + 1; (end = rowOffset[ii]) < 0; ii++)
                ;
            // Storage index of the row's last entry. For an empty row this gives the entry before
            // the next used row.
            return end-1;
        }

        public int GetMinMatrixColIndexInRow(int i)  // min col index valeur of the matrix (may not be a non zero element) 
        {
            // An empty row gives rowOffset -1, so J[-1] throws.
            return J[rowOffset[i]];
        }

        public int GetMaxMatrixColIndexInRow(int i)  // max col index valeur of the matrix (may not be a non zero element) 
        {
            int end;
            for (int ii = i + 1; (end = rowOffset[ii]) < 0; ii++)
                ;
            return J[end-1];
        }

        // binary search
        public int GetIndexOf(int i, int j)
        {
            int idxM, idxI, idxJ;

            idxM = rowOffset[i];
            if (idxM < 0)   // void row
                return -1;
            // idxI becomes the row's end offset, then is stepped back to its last entry.
            for (idxJ = i + 1; (idxI = rowOffset[idxJ]) < 0; idxJ++)
                ;
            idxI--;
            idxJ = -1;
            // Exits early when j lies outside the row's column range. Returns the storage index,
            // or -1 when there is no entry.
            while (idxM <= idxI && idxJ < 0 && j >= J[idxM] && j <= J[idxI])
            {
                int middle = (idxM + idxI) >> 1;
                if (j < J[middle])
                    idxI = middle - 1;
                else if (j > J[middle])
                    idxM = middle + 1;
                else
                    idxJ = middle;
            }
            return idxJ;
        }

        /// <summary>
        /// idxs and iidxs must each hold at least rows elements. This is O(rows log nnz) because
        /// every row is searched.
        /// </summary>
        public int GetElementsInCol(int j, int[] idxs, int[] iidxs)    // return the number of elements (non zero) in column j
        {                                        // idxs in returns the corresponding indexes of the non zero elements in col j 
            int coordY;
            int count = 0;

            for (coordY = 0; coordY < rows; coordY++)
            {
                int index = GetIndexOf(coordY, j);
                if (index >= 0)
                {
                    idxs[count] = index;
                    iidxs[count++] = coordY;
                }
            }
            return count;
        }

        /// <summary>
        /// idxs and jidxs must hold at least as many slots as the row has entries.
        /// </summary>
        public int GetElementsInRow(int i, int[] idxs, int[] jidxs)    // return the number of elements (non zero) in row i
        {                                        // idxs in returns the corresponding indexes of the non zero elements in row i
            int count = 0;                      // jidxs contains column indexes
            int start = rowOffset[i];
            int end;

            if (start < 0)
                return 0;
            for (int ii = i + 1; (end = rowOffset[ii]) < 0; ii++)
                ;
            for (; start < end; start++,count++)
            {
                idxs[count]=start;
                jidxs[count] = J[start];
            }

            return count;
        }
    }
}
