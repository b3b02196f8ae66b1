/*
 * Finds all eigenvalues and eigenvectors of a real symmetric matrix by cyclic Jacobi rotations,
 * entirely inside the constructor. Each sweep zeroes the upper-triangle off-diagonal elements in
 * turn with plane rotations, reading and writing only the upper triangle of a, while v accumulates
 * the product of the rotations. The coefficients s and tau and the scratch values g and h are
 * fields, so ROTATE is valid only after a sweep has set them. EigenSort and the lookup methods
 * then reorder or read d and v.
 */
using System;

namespace VELDENOR
{
    public class Jacobi
    {// Computes all eigenvalues and eigenvectors of a real symmetric matrix
     // Upon exit:
     // (1) each element of d contains the corresponding eigenvalue,
     // (2) each column of v contains the normalized eigenvector
     // corresponding to the eigenvalue in the corresponding element of d
     // At most 50 sweeps are allowed and usually fewer than 10 are needed

        public Jacobi(MatrixD mat)
        {
            int nRot = 0;
            // This local int d shadows the eigenvalue field, which is therefore reached as this.d
            // throughout the constructor.
            int d = mat.Rows;
            int j, p;
            double spm, q, r, t, c, crit;
            double[][] a = (double[][])mat;

            // b keeps the diagonal as it stood at the start of the sweep, and z sums the shifts
            // applied during the sweep. Folding z into b once per sweep limits rounding drift in
            // d.
            VectorD b = new VectorD(d);
            VectorD z = new VectorD(d);

            this.d = new VectorD(d);
            int i;
            v = MatrixD.Identity(d);
            for (i = 0; i < d; i++)
            {
                b[i] = this.d[i] = a[i][i];
                z[i] = 0.0;
            }
            // IterCount ends one past the sweep that found no off-diagonal mass. For a 2×2 matrix,
            // sweep 1 rotates, sweep 2 sees spm = 0 and sets success, and the final increment
            // leaves 3. Without convergence it stops at 51 with success false.
            for (iterCount = 1; !success && iterCount <= 50; iterCount++)
            {
                spm = 0.0; //Sum of off-diagonal elements
                for (i = 0; i < d - 1; i++)
                    for (j = i + 1; j < d; j++)
                        spm += Math.Abs(a[i][j]);
                if (spm == 0.0)
                {
                    success = true;
                    continue;
                }

                // During the first three sweeps, only elements above 0.2·spm/d² are rotated: d = 3
                // and spm = 0.9 give a threshold of 0.02. After that, every nonzero element
                // qualifies.
                if (iterCount < 4)
                    crit = 0.2 * spm / (d * d);    //Threshold for performing jacobi rotation
                else
                    crit = 0.0;
                for (i = 0; i < d - 1; i++)
                {
                    for (j = i + 1; j < d; j++)
                    {
                        // q is compared against |d_i|, |d_j| and |d_j − d_i| so that these tests
                        // check whether a_ij is negligible at working precision.
                        q = 100.0 * Math.Abs(a[i][j]);
                        // After four sweeps, skip the rotation if the off-diagonal is small
                        if (iterCount > 4 && Math.Abs(this.d[i]) + q == Math.Abs(this.d[i])
                                && Math.Abs(this.d[j]) + q == Math.Abs(this.d[j]))
                            a[i][j] = 0.0;
                        else if (Math.Abs(a[i][j]) > crit) // Rotate
                        {
                            // Calculate c,s,omega
                            t = (this.d[j] - this.d[i]);
                            // When 100|a_ij| vanishes beside |d_j − d_i|, θ is huge, and t ≈
                            // a_ij/(d_j − d_i) avoids squaring r.
                            if (Math.Abs(t) + q == Math.Abs(t))
                                t = a[i][j] / t;
                            else
                            {
                                // r is θ = (d_j − d_i)/(2a_ij), and t becomes the smaller root of
                                // t² + 2θt − 1 = 0. For [[2,1],[1,2]]: r = 0, t = 1, c = s ≈
                                // 0.7071, tau ≈ 0.4142, and d becomes 1 and 3.
                                r = 0.5 * t / a[i][j];
                                t = 1.0 / (Math.Abs(r) + Math.Sqrt(1.0 + r * r));
                                if (r < 0.0) t = -t;
                            }
                            c = 1.0 / Math.Sqrt(1.0 + t * t);
                            s = t * c;
                            tau = s / (1.0 + c);
                            // Update d and z array
                            t *= a[i][j];
                            z[i] -= t;
                            z[j] += t;
                            this.d[i] -= t;
                            this.d[j] += t;
                            // The three loops over p touch every element sharing row or column i
                            // or j, yet index only a[row][col] with row < col. The last loop mixes
                            // columns i and j of v.
                            a[i][j] = 0.0;
                            // Rotate
                            for (p = 0; p <= i - 1; p++) ROTATE(a, p, i, p, j);
                            for (p = i + 1; p <= j - 1; p++) ROTATE(a, i, p, p, j);
                            for (p = j + 1; p < d; p++) ROTATE(a, i, p, j, p);
                            for (p = 0; p < d; p++) ROTATE((double[][])v, p, i, p, j);
                            nRot++;
                        }
                    }
                }
                for (i = 0; i < d; i++)
                {
                    b[i] += z[i];
                    this.d[i] = b[i];
                    z[i] = 0.0;
                }
            }
        }

        private void ROTATE(double[][] a, int i, int j, int k, int l)
        {
            g = a[i][j];
            h = a[k][l];
            a[i][j] = g - s * (h + g * tau);
            a[k][l] = h + s * (g - h * tau);
        }
        private bool success;
        private double s;
        private double h;
        private double g;
        private double tau;
        private int iterCount;
        private VectorD d;
        private MatrixD v;

        public bool Success
        {
            get { return success; }
        }
        public int IterCount
        {
            get { return iterCount; }
        }
        public VectorD EigenValues
        {
            get { return d; }
        }

        public MatrixD EigenVectors
        {
            get { return v; }
        }

        /// <summary>
        /// Sorts eigenvalues into descending order by selection, swapping the matching columns of v
        /// with each move, so d = [1, 3, 2] becomes [3, 2, 1]. Because of &gt;=, the later of equal
        /// values is picked.
        /// </summary>
        public void EigenSort()
        {
            int d = v.Rows;
            double[][] vv = (double[][])v;
            for (int i = 0; i < d - 1; i++)
            {
                int k = i;
                double p = this.d[k=i];
                for (int j = i + 1; j < d; j++)
                {
                    if (this.d[j] >= p) p = this.d[k = j];
                }
                if (k != i)
                {
                    this.d[k] = this.d[i];
                    this.d[i] = p;
                    for (int j = 0; j < d; j++)
                    {
                        p = vv[j][i];
                        vv[j][i] = vv[j][k];
                        vv[j][k] = p;
                    }
                }
            }
        }

        // returning the index of the eigen value
        // that is smallest in module
        public int GetMinEigenValueIndex(out double minEigenValue)
        {
            return d.SmallestValue(out minEigenValue);
        }

        // returning the index of the
        // smallest positive eigen value
        public int GetMinPEigenValueIndex(out double minEigenValue)
        {
            return d.SmallestPValue(out minEigenValue);
        }

        // returning a (double) VectorD
        // corresponding to smallest eigen value in module
        public VectorD GetMinEigenVector(out double minEigenValue)
        {   // VectorD contains the x_i components
            return v.GetColumn(d.SmallestValue(out minEigenValue));
        }

        public VectorD GetMinPEigenVector(out double minEigenValue)
        {   // VectorD contains the x_i components
            return v.GetColumn(d.SmallestPValue(out minEigenValue));
        }

        public VectorD GetEigenVectorOfEigenValClosestTo(ref double eigenvalueExpected)
        {   // VectorD contains the x_i components, reference to speedup the computation
            return v.GetColumn(d.ClosestToValue(ref eigenvalueExpected));
        }

        /// <summary>
        /// Runs a full decomposition and reports whether it converged; eigenVector is null if it
        /// did not converge within 50 sweeps.
        /// </summary>
        public static bool EigenVectorOfMinEigenValue(MatrixD mat, out VectorD eigenVector)
        {
            Jacobi j = new Jacobi(mat);
            if(j.Success)
            {
                double eig;
                eigenVector = j.GetMinEigenVector(out eig);
            }
            else
            {
                eigenVector = null;
            }
            return j.Success;
        }

        public static bool EigenVectorOfMinPEigenValue(MatrixD mat, out VectorD eigenVector)
        {
            Jacobi j = new Jacobi(mat);
            if (j.Success)
            {
                double eig;
                eigenVector = j.GetMinPEigenVector(out eig);
            }
            else
            {
                eigenVector = null;
            }
            return j.Success;
        }
    }

}
