/*
 * Solves A·X = B by Gauss-Jordan elimination with full pivoting, working in place on the arrays
 * taken from matA and matB. a ends as the inverse of its leading n×n block and b as the solution
 * for its first m columns. Each of the n passes picks the largest remaining element, moves it to
 * the diagonal by a row swap, normalises that row and clears its column from every other row. The
 * recorded swaps are undone on columns at the end. LMOptimizer calls it with mfit rows and one
 * right-hand column.
 */
using System;

namespace VELDENOR
{
    /// <summary>
    ///  Gauss-Jordan with full pivoting
    /// </summary>
    public class GaussJordan
    {
        private bool success;
        private Errors err;
        public GaussJordan(MatrixD matA, MatrixD matB)
        {
            DoGaussJordan(matA, matA.Rows, matB, matB.Columns);
        }

        public GaussJordan(MatrixD matA, int n, MatrixD matB, int m)
        {
            DoGaussJordan(matA, n, matB, m);
        }

        private void DoGaussJordan(MatrixD matA, int n, MatrixD matB, int m)
        {
            int[] colIdx, rowIdx, pivotIdx;
            int i, k;
            int irow=0;
            int icol=0;
            int j, l, ll;
            double big, dum, pivinv;
            double [][] a = (double [][])matA;
            double[][] b = (double[][])matB;

            colIdx = new int[n];
            rowIdx = new int[n];
            pivotIdx = new int[n];

            // pivotIdx counts how often each column has served as pivot: 0 means free and 1 means
            // used. A count above 1 seen during the search marks the matrix as singular.
            for (j = 0; j < n; j++) pivotIdx[j] = 0;

            for (i = 0; i < n; i++)
            {
                big = 0.0;
                for (j = 0; j < n; j++)
                    if (pivotIdx[j] != 1)
                    {
                        for (k = 0; k < n; k++)
                        {
                            if (pivotIdx[k] == 0)
                            {
                                // The >= test lets a zero element still be chosen, so an all-zero
                                // remaining block is reported by the zero-pivot test after the
                                // swap.
                                if (Math.Abs(a[j][k]) >= big)
                                {
                                    big = Math.Abs(a[j][k]);
                                    irow = j;
                                    icol = k;
                                }
                            }
                            else if (pivotIdx[k] > 1)
                            {
                                err = Errors.SingularMat1_gaussj;
                                return;
                            }
                        }
                    }

                ++(pivotIdx[icol]);

                if (irow != icol)
                {
                    matA.SwapRows(irow, icol);
                    matB.SwapRows(irow, icol);
                }
                rowIdx[i] = irow;
                colIdx[i] = icol;

                if (a[icol][icol] == 0.0)
                {
                    err = Errors.SingularMat2_gaussj;
                    return;
                }
                pivinv = 1.0 / a[icol][icol];
                // Setting the diagonal to 1 before scaling leaves pivinv in that slot, which
                // builds the inverse inside a without a second matrix.
                a[icol][icol] = 1.0;

                for (l = 0; l < n; l++) a[icol][l] *= pivinv;
                for (l = 0; l < m; l++) b[icol][l] *= pivinv;

                for (ll = 0; ll < n; ll++)
                    if (ll != icol)
                    {
                        dum = a[ll][icol];
                        // Zeroing before the subtraction leaves -dum·pivinv in the pivot column,
                        // for the same in-place inverse.
                        a[ll][icol] = 0.0;
                        for (l = 0; l < n; l++) a[ll][l] -= a[icol][l] * dum;
                        for (l = 0; l < m; l++) b[ll][l] -= b[icol][l] * dum;
                    }
            }

            // The swaps are replayed on columns in reverse order to undo the effect of the row
            // interchanges on the inverse.
            for (l = n - 1; l >= 0; l--)
            {
                if (rowIdx[l] != colIdx[l])
                    matA.SwapColumns(rowIdx[l], colIdx[l]);
            }

            // success is set only when every pass completes; otherwise err holds the
            // singular-matrix code.
            success = true;
        }

        public bool Success
        {
            get { return success; }
        }

        public Errors Error
        {
            get { return err; }
        }

        public static Errors Solve(MatrixD matA, MatrixD matB)
        {
            GaussJordan gj = new GaussJordan(matA, matB);

            return gj.Error;
        }

        public static Errors Solve(MatrixD matA, int n, MatrixD matB, int m)
        {
            GaussJordan gj = new GaussJordan(matA, n, matB, m);

            return gj.Error;
        }

    }
}
