/*
 * Single-precision version of Jacobi for MatrixS and VectorS, using the same sweep structure. The
 * constructor runs up to 50 cyclic sweeps of plane rotations over the upper triangle of a,
 * collecting eigenvalues in d and eigenvectors as the columns of v. s, tau, g and h are fields
 * shared with ROTATE, which must run only after a rotation has set them. Square roots are taken in
 * double and cast back to float.
 */
using System;

namespace VELDENOR
{
    public class JacobiS
    {// Computes all eigenvalues and eigenvectors of a real symmetric matrix
     // Upon exit:
     // (1) each element of d contains the corresponding eigenvalue,
     // (2) each column of v contains the normalized eigenvector
     // corresponding to the eigenvalue in the corresponding element of d
     // At most 50 sweeps are allowed and usually fewer than 10 are needed

        public JacobiS(MatrixS mat)
        {
            int nRot = 0;
            int d = mat.Rows;
            int j, p;
            float spm, q, r, t, c, crit;
            float[][] a = (float[][])mat;

            // b holds the diagonal as of the start of each sweep and z collects the shifts made
            // during it. Merging them once per sweep keeps float rounding from building up in d.
            VectorS b = new VectorS(d);
            VectorS z = new VectorS(d);

            this.d = new VectorS(d);
            int i;
            v = MatrixS.Identity(d);
            for (i = 0; i < d; i++)
            {
                b[i] = this.d[i] = a[i][i];
                z[i] = 0.0f;
            }
            // Convergence shows up one sweep after the last rotation, and the loop increment then
            // raises IterCount once more; a run that never converges ends at 51.
            for (iterCount = 1; !success && iterCount <= 50; iterCount++)
            {
                spm = 0.0f; //Sum of off-diagonal elements
                for (i = 0; i < d - 1; i++)
                    for (j = i + 1; j < d; j++)
                        spm += (float)Math.Abs(a[i][j]);
                if (spm == 0.0f)
                {
                    success = true;
                    continue;
                }

                // Early sweeps skip small elements: with d = 4 and spm = 1.6, only elements above
                // 0.02 are rotated. From the fourth sweep on, the threshold is zero.
                if (iterCount < 4)
                    crit = 0.2f * spm / (d * d);    //Threshold for performing jacobi rotation
                else
                    crit = 0.0f;
                for (i = 0; i < d - 1; i++)
                {
                    for (j = i + 1; j < d; j++)
                    {
                        // In float, adding q leaves |d| unchanged much sooner than in double,
                        // because float keeps only about seven significant digits. Elements are
                        // therefore dropped at a larger relative size than in Jacobi.
                        q = 100.0f * (float)Math.Abs(a[i][j]);
                        // After four sweeps, skip the rotation if the off-diagonal is small
                        if (iterCount > 4 && (float)Math.Abs(this.d[i]) + q == (float)Math.Abs(this.d[i])
                                && (float)Math.Abs(this.d[j]) + q == (float)Math.Abs(this.d[j]))
                            a[i][j] = 0.0f;
                        else if ((float)Math.Abs(a[i][j]) > crit) // Rotate
                        {
                            // Calculate c,s,omega
                            t = (this.d[j] - this.d[i]);
                            // If |d_j − d_i| swamps 100|a_ij|, the approximation t ≈ a_ij/(d_j −
                            // d_i) replaces the full root.
                            if ((float)Math.Abs(t) + q == (float)Math.Abs(t))
                                t = a[i][j] / t;
                            else
                            {
                                r = 0.5f * t / a[i][j];
                                // t = sign(r)/(|r| + √(1 + r²)) is the smaller-magnitude tangent.
                                // Equal diagonals give r = 0 and t = 1, which is a 45° rotation.
                                t = (float)(1.0d / (Math.Abs(r) + Math.Sqrt(1.0d + r * r)));
                                if (r < 0.0d) t = -t;
                            }
                            c = (float)(1.0d / Math.Sqrt((double)(1.0f + t * t)));
                            s = t * c;
                            tau = s / (1.0f + c);
                            // Update d and z array
                            t *= a[i][j];
                            z[i] -= t;
                            z[j] += t;
                            this.d[i] -= t;
                            this.d[j] += t;
                            // a_ij is set to zero directly instead of being computed, since the
                            // rotation was chosen to annihilate it.
                            a[i][j] = 0.0f;
                            // Rotate
                            for (p = 0; p <= i - 1; p++) ROTATE(a, p, i, p, j);
                            for (p = i + 1; p <= j - 1; p++) ROTATE(a, i, p, p, j);
                            for (p = j + 1; p < d; p++) ROTATE(a, i, p, j, p);
                            for (p = 0; p < d; p++) ROTATE((float[][])v, p, i, p, j);
                            nRot++;
                        }
                    }
                }
                for (i = 0; i < d; i++)
                {
                    b[i] += z[i];
                    this.d[i] = b[i];
                    z[i] = 0.0f;
                }
            }
        }

        /// <summary>
        /// Mixes one pair of elements with the s and tau of the current rotation, keeping the old
        /// value in g while the second element is updated.
        /// </summary>
        private void ROTATE(float[][] a, int i, int j, int k, int l)
        {
            g = a[i][j];
            h = a[k][l];
            a[i][j] = g - s * (h + g * tau);
            a[k][l] = h + s * (g - h * tau);
        }
        private bool success;
        private float s;
        private float h;
        private float g;
        private float tau;
        private int iterCount;
        private VectorS d;
        private MatrixS v;

        public bool Success
        {
            get { return success; }
        }
        public int IterCount
        {
            get { return iterCount; }
        }
        public VectorS EigenValues
        {
            get { return d; }
        }

        public MatrixS EigenVectors
        {
            get { return v; }
        }

        /// <summary>
        /// Moves the largest remaining eigenvalue to each position in turn and swaps the matching
        /// columns of v, giving descending order with eigenvectors still paired.
        /// </summary>
        public void EigenSort()
        {
            int d = v.Rows;
            float[][] vv = (float[][])v;
            for (int i = 0; i < d - 1; i++)
            {
                int k = i;
                float p = this.d[k = i];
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
        public int GetMinEigenValueIndex(out float minEigenValue)
        {
            return d.SmallestValue(out minEigenValue);
        }

        // returning the index of the
        // smallest positive eigen value
        public int GetMinPEigenValueIndex(out float minEigenValue)
        {
            return d.SmallestPValue(out minEigenValue);
        }

        // returning a (float) VectorS
        // corresponding to smallest eigen value in module
        public VectorS GetMinEigenVector(out float minEigenValue)
        {   // VectorS contains the x_i components
            return v.GetColumn(d.SmallestValue(out minEigenValue));
        }

        public VectorS GetMinPEigenVector(out float minEigenValue)
        {   // VectorS contains the x_i components
            return v.GetColumn(d.SmallestPValue(out minEigenValue));
        }

        public VectorS GetEigenVectorOfEigenValClosestTo(ref float eigenvalueExpected)
        {   // VectorS contains the x_i components, reference to speedup the computation
            return v.GetColumn(d.ClosestToValue(ref eigenvalueExpected));
        }

        /// <summary>
        /// Builds a JacobiS and, only if the sweeps converged, returns the eigenvector picked by
        /// SmallestValue; otherwise eigenVector is null.
        /// </summary>
        public static bool EigenVectorOfMinEigenValue(MatrixS mat, out VectorS eigenVector)
        {
            JacobiS j = new JacobiS(mat);
            if (j.Success)
            {
                float eig;
                eigenVector = j.GetMinEigenVector(out eig);
            }
            else
            {
                eigenVector = null;
            }
            return j.Success;
        }

        public static bool EigenVectorOfMinPEigenValue(MatrixS mat, out VectorS eigenVector)
        {
            JacobiS j = new JacobiS(mat);
            if (j.Success)
            {
                float eig;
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
