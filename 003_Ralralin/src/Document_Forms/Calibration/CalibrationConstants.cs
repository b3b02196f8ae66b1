/*
 * Index constants for camera calibration parameter arrays give each position of a numbered array a
 * name. IntrinsicParameters and ParameterSets choose among groups of those parameters.
 */
namespace Ralralin.Document_Forms.Calibration
{
    public struct CamPosParam
    {
        /// <summary>
        /// Two index sets share this struct, ScaleRatio to Skew at 0 to 4 and Q1 to t3 at 0 to 5,
        /// so a number means a different parameter depending on the set: 3 is Focale in one and t1
        /// in the other.
        /// </summary>
        public const int ScaleRatio = 0;
        public const int PrincPoint_u0 = 1;
        public const int PrincPoint_v0 = 2;
        public const int Focale = 3;
        public const int Skew = 4;
        public const int Q1 = 0;
        public const int Q2 = 1;
        public const int Q3 = 2;
        public const int t1 = 3;
        public const int t2 = 4;
        public const int t3 = 5;
    }

    public struct HoRaDi
    {
        /// <summary>
        /// Eleven indices from 0 to 10: eight H entries, then xc, yc and Kj at 8, 9 and 10.
        /// </summary>
        public const int H11 = 0;
        public const int H12 = 1;
        public const int H13 = 2;
        public const int H21 = 3;
        public const int H22 = 4;
        public const int H23 = 5;
        public const int H31 = 6;
        public const int H32 = 7;
        public const int xc = 8;
        public const int yc = 9;
        public const int Kj = 10;
    }

    public enum IntrinsicParameters
    {
        /// <summary>
        /// all is 0 here but 2 in ParameterSets, so the two enums must not be cast into each other.
        /// </summary>
        all,
        Sr_U0_V0_f,
        U0_V0_f,
        f_only,
    }

    public struct ParF
    {
        /// <summary>
        /// a1 to a8 map to 0 to 7, one less than the digit in each name.
        /// </summary>
        public const int a1 = 0;
        public const int a2 = 1;
        public const int a3 = 2;
        public const int a4 = 3;
        public const int a5 = 4;
        public const int a6 = 5;
        public const int a7 = 6;
        public const int a8 = 7;
    }

    public enum ParameterSets
    {
        KandPoses_only,
        RadDist_only,
        all,
    }
}
