using VELDENOR;

namespace Ralralin.DocClasses.AD_Classes
{
    /// <summary>
    /// Products of the 3x6, 6x3 and 6x6 matrices that turn the six measures of a plate into its force and moment.
    /// </summary>
    public static class CVecteur6
    {
        /// <summary>
        /// The 3x6 transpose of a 6x3 matrix.
        /// </summary>
        public static MatrixD M6m3(MatrixD m)
        {
            MatrixD r = new MatrixD(3, 6);
            for (int i = 0; i < 6; i++)
                for (int j = 0; j < 3; j++)
                    r[j, i] = m[i, j];
            return r;
        }

        /// <summary>
        /// a (3x6) projected through b (6x3): a.b.a, a 3x6 matrix.
        /// </summary>
        public static MatrixD M3m63(MatrixD a, MatrixD b)
        {
            double[,] ab = new double[3, 3];
            for (int i = 0; i < 3; i++)
                for (int j = 0; j < 3; j++)
                    for (int k = 0; k < 6; k++)
                        ab[i, j] += a[i, k] * b[k, j];
            MatrixD r = new MatrixD(3, 6);
            for (int i = 0; i < 3; i++)
                for (int j = 0; j < 6; j++)
                {
                    double v = 0;
                    for (int k = 0; k < 3; k++)
                        v += ab[i, k] * a[k, j];
                    r[i, j] = v;
                }
            return r;
        }

        /// <summary>
        /// The 3x6 product a (3x6) . b (6x6).
        /// </summary>
        public static double[,] M3m6m6(MatrixD a, MatrixD b)
        {
            double[,] r = new double[3, 6];
            for (int i = 0; i < 3; i++)
                for (int j = 0; j < 6; j++)
                    for (int k = 0; k < 6; k++)
                        r[i, j] += a[i, k] * b[k, j];
            return r;
        }
    }
}
