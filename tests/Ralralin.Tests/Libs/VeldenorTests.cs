/*
 * Checks the VELDENOR numeric routines against cases small enough to work out by hand: linear
 * solves and inverses, eigenvalues, least-squares fits, a planar pose, quaternion, Euler and
 * Rodrigues conversions, a sparse integer matrix and the pressure-frame image. The helpers M, R
 * and V build matrices, rows and vectors from literals, and Near compares a vector with expected
 * numbers component by component. Each test builds inputs whose answer its comment works out, then
 * asserts the routines give that answer back within a set number of decimal places.
 */
using System;
using System.Drawing;
using VELDENOR;
using VELDENOR.rSAGA.FootPanel;
using Xunit;

namespace Ralralin.Tests.Libs
{
    public class VeldenorTests
    {
        /// <summary>
        /// Used as the precision argument of xUnit's Assert.Equal, which rounds both doubles to
        /// that many places before comparing them, so results must agree to about 5e-10.
        /// </summary>
        const int P = 9; // decimal places compared

        static MatrixD M(params double[][] rows) => new MatrixD(rows);
        static double[] R(params double[] v) => v;
        static VectorD V(params double[] v) => new VectorD(null, v);

        /// <summary>
        /// The lengths are compared first, so a vector of the wrong size fails here with a clear
        /// message instead of an index error in the loop.
        /// </summary>
        static void Near(double[] expected, VectorD actual, int places = P)
        {
            Assert.Equal(expected.Length, actual.Dim);
            for (int i = 0; i < expected.Length; i++) Assert.Equal(expected[i], actual[i], places);
        }

        // Rotation about X by a (column-vector form).
        static double[][] RotX(double a) => new[] { R(1, 0, 0), R(0, Math.Cos(a), -Math.Sin(a)), R(0, Math.Sin(a), Math.Cos(a)) };

        // ---- linear systems: 2x + y + z = 5, 4x - 6y = -2, -2x + 7y + 2z = 9 has x = (1, 1, 2), det -16.
        [Fact]
        public void LUSolvesAndGivesTheDeterminant()
        {
            // The determinant, 2(-12) - 1(8) + 1(28 - 12) = -16, is taken of a copy, so a reaches
            // Solve as written whatever Determinant does to its argument.
            var a = M(R(2, 1, 1), R(4, -6, 0), R(-2, 7, 2));
            Assert.Equal(-16, LU.Determinant(a.Copy()), P);
            var b = V(5, -2, 9);
            // The solution is read back from b, so Solve writes it over the right-hand side: 2 + 1
            // + 2 = 5, 4 - 6 = -2, -2 + 7 + 4 = 9.
            Assert.True(LU.Solve(a, b));
            Near(R(1, 1, 2), b);
        }

        /// <summary>
        /// Cholesky.Solve returns the solution, and Near reads it as a VectorD.
        /// </summary>
        [Fact]
        public void CholeskySolvesASymmetricPositiveSystem()
        {
            // 4x + 2y = 6, 2x + 3y = 5: x = 1, y = 1.
            Near(R(1, 1), Cholesky.Solve(M(R(4, 2), R(2, 3)), V(6, 5)));
        }

        [Fact]
        public void CholeskyInvertsAndIdentityTurnsGiveFiniteQuaternions()
        {
            // The inverse of [[4, 2], [2, 3]] is [[3, -2], [-2, 4]] / 8, in both triangles.
            var inv = Cholesky.Inverse(M(R(4, 2), R(2, 3)));
            // The four entries are flattened row by row into a VectorD so Near can compare them.
            // With det = 12 - 4 = 8, the entries are 3/8 = 0.375, -2/8 = -0.25 and 4/8 = 0.5.
            Near(R(0.375, -0.25, -0.25, 0.5), V(inv[0, 0], inv[0, 1], inv[1, 0], inv[1, 1]));
            var invS = CholeskyS.Inverse(new MatrixS(new[] { new float[] { 4, 2 }, new float[] { 2, 3 } }));
            // The float version is compared to only 5 places, because a float holds about 7
            // significant digits.
            Near(R(0.375, -0.25, -0.25, 0.5), V(invS[0, 0], invS[0, 1], invS[1, 0], invS[1, 1]), 5);
            // The identity has no largest diagonal term; its quaternion is (1, 0, 0, 0), not NaN.
            QuaternionS qs = MatrixS.Identity(3).ToQuaternion();
            // The float components are compared exactly: 1 and 0 are exact in single precision.
            Assert.Equal(new float[] { 1, 0, 0, 0 }, new[] { qs[0], qs[1], qs[2], qs[3] });
            // The double MatrixD path must give the same (1, 0, 0, 0) from the same identity.
            Near(R(1, 0, 0, 0), M(R(1, 0, 0), R(0, 1, 0), R(0, 0, 1)).ToQuaternion());
        }

        [Fact]
        public void GaussJordanInvertsAndSolvesInPlace()
        {
            // 2x + y = 3, x + 3y = 5: x = 0.8, y = 1.4; the inverse is [[3, -1], [-1, 2]] / 5.
            var a = M(R(2, 1), R(1, 3));
            // The right-hand side is a 2x1 matrix, one column per system. After Solve, b holds the
            // solution and a has been replaced by its inverse.
            var b = M(R(3), R(5));
            Assert.Equal(Errors.NoError, GaussJordan.Solve(a, b));
            Assert.Equal(0.8, b[0, 0], P);
            Assert.Equal(1.4, b[1, 0], P);
            // These are the inverse entries 3/5, -1/5 and 2/5. The unchecked [1, 0] entry equals
            // [0, 1].
            Assert.Equal(0.6, a[0, 0], P);
            Assert.Equal(-0.2, a[0, 1], P);
            Assert.Equal(0.4, a[1, 1], P);
            // The rows (1, 2) and (2, 4) are proportional, so the matrix is singular and Solve
            // must report an error code instead of NoError.
            Assert.NotEqual(Errors.NoError, GaussJordan.Solve(M(R(1, 2), R(2, 4)), M(R(1), R(1))));
        }

        [Fact]
        public void JacobiFindsTheEigenvalues()
        {
            // [[2,1],[1,2]] has eigenvalues 1 and 3 (vectors (1,-1) and (1,1)); the 5 is uncoupled.
            var jacobi = new Jacobi(M(R(2, 1, 0), R(1, 2, 0), R(0, 0, 5)));
            Assert.True(jacobi.Success);
            // The eigenvalues are copied before the in-place sort, so the Jacobi object's own
            // order stays untouched.
            var values = (double[])jacobi.EigenValues.Copy();
            Array.Sort(values);
            Assert.Equal(1, values[0], P);
            Assert.Equal(3, values[1], P);
            Assert.Equal(5, values[2], P);
            // For eigenvalue 1, [[2,1],[1,2]](1,-1) = (1,-1). Normalised, this gives (1/√2, -1/√2,
            // 0) once Abs0 has fixed the sign.
            Near(R(1 / Math.Sqrt(2), -1 / Math.Sqrt(2), 0), Abs0(jacobi.GetMinEigenVector(out double min)));
            Assert.Equal(1, min, P);
        }

        // An eigenvector's sign is free: the first component is made positive.
        static VectorD Abs0(VectorD v) => v[0] < 0 ? -v : v;

        // ---- Levenberg-Marquardt: y = a exp(b x), data from a = 2, b = 0.5.
        class ExpFit : LMOptimizer
        {
            /// <summary>
            /// The base gets 8 and the starting parameters (1, 0.1), far from the true (2, 0.5).
            /// </summary>
            public ExpFit() : base(8, V(1, 0.1)) { }
            /// <summary>
            /// The model p0·exp(p1·x) is sampled at x = 0.5·i, so i = 2 is x = 1.
            /// </summary>
            protected override double EvaluateY(int i, VectorD p) => p[0] * Math.Exp(p[1] * i * 0.5);
            /// <summary>
            /// The data come from the same formula with a = 2 and b = 0.5, without noise: at i = 2
            /// the target is 2·e^0.5 ≈ 3.297. An exact fit therefore exists.
            /// </summary>
            protected override double Get_yi(int i) => 2 * Math.Exp(0.5 * i * 0.5);
        }

        // 2D points turned by t and moved by (u, v): data from t = 0.3, (1, -2).
        class RigidFit : LMvOptimizer
        {
            static readonly double[][] pts = { R(0, 0), R(1, 0), R(0, 2), R(3, 1), R(-1, 1) };
            /// <summary>
            /// The 5 matches the five points of pts and the 2 matches the two coordinates Move
            /// writes. The search starts from no turn and no shift.
            /// </summary>
            public RigidFit() : base(5, 2, V(0, 0, 0)) { }
            /// <summary>
            /// Turns p by t about the origin, then shifts it by (u, v). For example, (1, 0) with t
            /// = 0.3 and shift (1, -2) becomes (cos 0.3 + 1, sin 0.3 - 2) ≈ (1.955, -1.704).
            /// </summary>
            static void Move(double t, double u, double v, double[] p, VectorD y)
            {
                y[0] = Math.Cos(t) * p[0] - Math.Sin(t) * p[1] + u;
                y[1] = Math.Sin(t) * p[0] + Math.Cos(t) * p[1] + v;
            }
            protected override void EvaluateY(int i, VectorD p, VectorD y) => Move(p[0], p[1], p[2], pts[i], y);
            /// <summary>
            /// The targets use the same Move with the true parameters, so the best fit leaves a
            /// residual near zero, which the Chisq check below relies on.
            /// </summary>
            protected override void Get_yi(int i, VectorD y) => Move(0.3, 1, -2, pts[i], y);
        }

        [Fact]
        public void LevenbergMarquardtFitsKnownModels()
        {
            var exp = new ExpFit();
            // A positive return is taken as success. The parameters are then compared to 5 places,
            // looser than P.
            Assert.True(exp.Optimize(1e-14, 100, 3) > 0);
            Near(R(2, 0.5), exp.Param, 5);

            var rigid = new RigidFit();
            Assert.True(rigid.Optimize(1e-14, 100, 3) > 0);
            Near(R(0.3, 1, -2), rigid.Param, 5);
            Assert.True(rigid.Chisq < 1e-10);
        }

        [Fact]
        public void CoplanarPositFindsThePoseOfASquare()
        {
            // A 100 wide square (first corner at the origin) turned -30 degrees about X, 1000 in
            // front of a camera of focal 800: camera point = R m + (0, 0, 1000), image point =
            // 800 (X, Y) / Z.
            var model = new VectorD[] { new PointD(0, 0, 0), new PointD(100, 0, 0), new PointD(100, 100, 0), new PointD(0, 100, 0) };
            // RotX(-π/6) turns by -30 degrees. For corner (0, 100, 0) it gives y = 100·cos 30 ≈
            // 86.6 and z = -100·sin(-30)… that is, z = 100·sin(-30) = -50.
            var rot = M(RotX(-Math.PI / 6));
            var image = new PointD[4];
            for (int i = 0; i < 4; i++)
            {
                var c = rot * model[i];
                // With the shift, Z = 950 for that corner, so its image point is (0, 800·86.6/950
                // ≈ 72.9).
                double z = c[2] + 1000;
                image[i] = new PointD(800 * c[0] / z, 800 * c[1] / z);
            }
            // EstimatePose takes the image points in the same order as the model points given
            // here.
            var posit = new CoplanarPosit(model, 800);
            posit.EstimatePose(image);
            // The iterations stop once the image angles agree within 2 degrees.
            for (int r = 0; r < 3; r++)
                for (int c = 0; c < 3; c++)
                    Assert.Equal(rot[r, c], posit.BestEstimatedRotation[r, c], 0.02);
            // The first model corner sits at the origin, so the expected translation is where that
            // corner lands: (0, 0, 1000). The tolerances of 1 and 10 allow for the estimate
            // stopping early.
            var t = posit.BestEstimatedTranslation;
            Assert.Equal(0, t.X, 1.0);
            Assert.Equal(0, t.Y, 1.0);
            Assert.Equal(1000, t.Z, 10.0);
        }

        // ---- quaternions and Euler sequences
        static QuaternionD Turn(double a, double x, double y, double z) => QuaternionD.AngleAxisRad(a, new VectorD(x, y, z));

        [Fact]
        public void EulerSequencesGoThereAndBack()
        {
            double a, b, c;
            // 90 degrees about Z is (cos 45, 0, 0, sin 45) and reads (90, 0, 0) in Z-Y-X.
            var qz = Turn(Math.PI / 2, 0, 0, 2);
            // The axis (0, 0, 2) is not of unit length, yet the expected quaternion is, so the
            // axis length must not change the result.
            Near(R(Math.Sqrt(0.5), 0, 0, Math.Sqrt(0.5)), qz);
            qz.ToEuler(out a, out b, out c, EulerSequences.Zyx);
            Assert.Equal(Math.PI / 2, a, P); Assert.Equal(0, b, P); Assert.Equal(0, c, P);

            // Angles of turns about the fixed axes I, then J, then K of each order.
            var orders = new[] { (EulerSequences.XYZ, 1, 2, 3), (EulerSequences.ZYZ, 3, 2, 3), (EulerSequences.LowerBody, 2, 1, 3), (EulerSequences.NedXyz, 1, 2, 3) };
            foreach (var (seq, i, j, k) in orders)
            {
                // Each axis is built by testing the index against 1, 2 and 3. In the product, the
                // rightmost turn (0.3 about I) acts on a vector first, then 0.2 about J, then 0.1
                // about K. ToEuler must therefore return (0.3, 0.2, 0.1).
                var q = Turn(0.1, k == 1 ? 1 : 0, k == 2 ? 1 : 0, k == 3 ? 1 : 0) * Turn(0.2, j == 1 ? 1 : 0, j == 2 ? 1 : 0, j == 3 ? 1 : 0) * Turn(0.3, i == 1 ? 1 : 0, i == 2 ? 1 : 0, i == 3 ? 1 : 0);
                q.ToEuler(out a, out b, out c, seq);
                Assert.Equal(0.3, a, P); Assert.Equal(0.2, b, P); Assert.Equal(0.1, c, P);
            }

            // Roll, pitch, yaw to a quaternion and back, by the native formulas and by X-Y-Z.
            var rpy = new QuaternionD(0.3, -0.2, 2.5);
            // The three-argument constructor and ToEuler with natif must agree, as must the XYZ
            // sequence below. Yaw is 2.5, past π/2 but within π.
            rpy.ToEuler(out a, out b, out c, EulerSequences.natif);
            Assert.Equal(0.3, a, P); Assert.Equal(-0.2, b, P); Assert.Equal(2.5, c, P);
            rpy.ToEuler(out a, out b, out c, EulerSequences.XYZ);
            Assert.Equal(0.3, a, P); Assert.Equal(-0.2, b, P); Assert.Equal(2.5, c, P);
        }

        [Fact]
        public void QuaternionMatricesGoThereAndBack()
        {
            // 90 degrees about Z turns X into Y; its row-vector matrix has M12 = 1, M21 = -1.
            var q = Turn(Math.PI / 2, 0, 0, 1);
            // In this row-vector matrix, (1, 0, 0)·M is the first row, and M12 = 1 makes it (0, 1,
            // 0).
            var m = q.ToRotationMatrix();
            Assert.Equal(1, m.M12, P); Assert.Equal(-1, m.M21, P); Assert.Equal(1, m.M33, P); Assert.Equal(0, m.M11, P);
            // ToMatrix holds the column form, the transpose, so its [0, 1] entry is -M12.
            Assert.Equal(-1, q.ToMatrix()[0, 1], P);

            // Turns of 170 degrees have a negative trace: each axis takes its own branch.
            foreach (var axis in new[] { R(1, 0.1, 0), R(0.1, 1, 0.2), R(0, 0.1, 1), R(1, 1, 1) })
            {
                // A 170-degree turn has trace 1 + 2·cos 170° ≈ -0.97. The four axes, none of unit
                // length, make each diagonal term the largest in turn.
                var t = QuaternionD.AngleAxisRad(170 * Math.PI / 180, new VectorD(axis[0], axis[1], axis[2]));
                VectorD back = t.ToMatrix().RotatMatrixToQuaternion();
                // q and -q give the same rotation, so the result's sign is matched to t by their
                // dot product before comparing.
                Near((double[])t, back.Dot(t) < 0 ? -back : back);
                QuaternionD back2 = t.ToRotationMatrix().ToQuaternion();
                Near((double[])t, back2.Dot(t) < 0 ? -back2 : back2);
            }
        }

        [Fact]
        public void VectorsTurnByQuaternions()
        {
            var q = Turn(Math.PI / 2, 0, 0, 1);
            var x = new VectorD(1, 0, 0);
            // RotateInverse returns a new vector, turning X by -90 degrees to -Y, and leaves x as
            // it was (checked next). Rotate, by contrast, changes x in place.
            Near(R(0, -1, 0), x.RotateInverse(q));
            Near(R(1, 0, 0), x);
            x.Rotate(q);
            Near(R(0, 1, 0), x);

            var v = new VectorD(3, 4, 0);
            Assert.Equal(5, v.Magnitude, P);
            // Magnitude2 is the squared length, 9 + 16 = 25, with no square root.
            Assert.Equal(25, v.Magnitude2(), P);
            Near(R(0.6, 0.8, 0), v.Normalized);
            Near(R(0.6, 0.8, 1), v.Normalized + VectorD.Zaxis);
            Near(R(0, 0, 0), VectorD.Zero);

            // ConjugateWZ keeps the first component and negates the other three.
            var c = new QuaternionD(1, 2, 3, 4).ConjugateWZ();
            Near(R(1, -2, -3, -4), c);
            var n = new QuaternionD(1, 1, 1, 1);
            // SetNormalized works in place: (1, 1, 1, 1) has length 2, so each component becomes
            // 0.5.
            n.SetNormalized();
            Near(R(0.5, 0.5, 0.5, 0.5), n);
        }

        [Fact]
        public void RodriguesVectorsGiveRotations()
        {
            // A quarter turn about Z takes X to Y: [[0, -1, 0], [1, 0, 0], [0, 0, 1]].
            var r = Transform.LambdaAxis(new VectorD(1, 0, 0), new VectorD(0, 2, 0));
            Near(R(0, 0, Math.PI / 2), r);
            // The expected matrix is in column form: its first column (0, 1, 0) is the image of X.
            var m = MatrixD.Rodrigues(r);
            double[][] expected = { R(0, -1, 0), R(1, 0, 0), R(0, 0, 1) };
            for (int i = 0; i < 3; i++)
                for (int j = 0; j < 3; j++)
                    Assert.Equal(expected[i][j], m[i, j], P);
            // A VectorD made with no arguments gives a matrix of trace 3, as the identity has.
            Assert.Equal(3, MatrixD.Rodrigues(new VectorD()).Trace(), P);
            // Parallel vectors give the zero vector: no turn is needed.
            Near(R(0, 0, 0), Transform.LambdaAxis(new VectorD(1, 0, 0), new VectorD(3, 0, 0)));

            // The 3x1 column (7, 8, 9) is appended, giving 4 columns while the rotation part keeps
            // its entries.
            var rt = m.AddColToRight(M(R(7), R(8), R(9)));
            Assert.Equal(4, rt.Columns);
            Assert.Equal(-1, rt[0, 1], P);
            Assert.Equal(8, rt[1, 3], P);

            var stream = new System.IO.MemoryStream();
            r.PutTo(new System.IO.BinaryWriter(stream));
            // The stream is rewound so that CreateFrom reads from the first byte PutTo wrote.
            stream.Position = 0;
            Near((double[])r, VectorD.CreateFrom(new System.IO.BinaryReader(stream)));
        }

        [Fact]
        public void SparseCrsMatrixIndexesAndMultiplies()
        {
            // The matrix has 3 rows and 4 columns with four nonzero entries. Row 1 is all zero.
            var dense = M(R(0, 3, 0, 1), R(0, 0, 0, 0), R(2, 0, 5, 0));
            var crs = new CRSintMatrix(dense);
            Assert.Equal(4, crs.NNZ);
            // Entries are numbered in row order: (0,1)=0, (0,3)=1, (2,0)=2, (2,2)=3. A zero entry,
            // or any entry in the empty row, gives -1.
            Assert.Equal(3, crs.GetIndexOf(2, 2));
            Assert.Equal(-1, crs.GetIndexOf(0, 2));
            Assert.Equal(-1, crs.GetIndexOf(1, 1));
            // Both arrays are sized to NNZ, enough for any row or column.
            int[] idx = new int[4], cols = new int[4];
            // Row 2 has two entries. The second array receives their columns, 0 and 2.
            Assert.Equal(2, crs.GetElementsInRow(2, idx, cols));
            Assert.Equal(new[] { 0, 2 }, new[] { cols[0], cols[1] });
            // For a column query, the second array receives row numbers: the only entry of column
            // 3 is in row 0.
            Assert.Equal(1, crs.GetElementsInCol(3, idx, cols));
            Assert.Equal(0, cols[0]);
            // (0,3,0,1)(1,2,3,4) = 10, empty row 0, (2,0,5,0)(1,2,3,4) = 17.
            Assert.Equal(new[] { 10, 0, 17 }, crs * new[] { 1, 2, 3, 4 });
            // Converting back to dense must restore every entry, zeros included.
            var back = crs.ToMatrixD();
            for (int r = 0; r < 3; r++)
                for (int c = 0; c < 4; c++)
                    Assert.Equal(dense[r, c], back[r, c]);
        }

        [Fact]
        public void PressureFrameImageColoursByLevel()
        {
            var chain = new ImagingChain();
            short[,] frame = { { 0, 10 }, { 100, 250 } };
            // The frame is indexed [row, column], while GetPixel takes (x, y). So frame[1, 0] =
            // 100 is pixel (0, 1), and frame[0, 1] = 10, which is 10% of the 100 maximum, is pixel
            // (1, 0).
            using (var img = chain.GetImage(frame, 100, 20, false, false, false))
            {
                Assert.Equal(new Size(2, 2), img.Size);
                Assert.Equal(Color.White.ToArgb(), img.GetPixel(0, 0).ToArgb()); // nothing
                Assert.Equal(Color.White.ToArgb(), img.GetPixel(1, 0).ToArgb()); // under 20 %
                Assert.Equal(Color.Red.ToArgb(), img.GetPixel(0, 1).ToArgb());   // the maximum
                Assert.Equal(Color.Red.ToArgb(), img.GetPixel(1, 1).ToArgb());   // above it
            }
            // The chain is cleared before the second image, which uses a different maximum and all
            // three flags set.
            chain.Clear();
            using (var img = chain.GetImage(frame, 200, 0, true, true, true))
            {
                // Mirrored and upside down: 100 of 200 lands at (1, 0), in grey 255 - 128.
                Assert.Equal(Color.FromArgb(127, 127, 127).ToArgb(), img.GetPixel(1, 0).ToArgb());
                // Pixel (1, 1) now holds frame[0, 0] = 0, which stays white even with a threshold
                // of 0.
                Assert.Equal(Color.White.ToArgb(), img.GetPixel(1, 1).ToArgb());
            }
        }
    }
}
