/*
 * Maps each Euler rotation sequence to its three axis numbers, which the quaternion-to-Euler
 * conversion reads through I, J and K.
 */
namespace VELDENOR
{
    /// <summary>
    /// Séquences des angles d'Euler
    /// </summary>
    public static class EulerSequence
    {
        /// <summary>
        /// Rows are picked by the enum's integer value, so their order must follow the
        /// EulerSequences members; axes run 1 to 3 to index a quaternion's vector part directly.
        /// </summary>
        private static (int, int, int)[] SequencesIJK = new[] {
            (3, 2, 3),
            (3, 1, 3),
            (1, 2, 1),
            (1, 3, 1),
            (2, 1, 2),
            (2, 3, 2),
            (3, 2, 1),
            (3, 1, 2),
            (1, 2, 3),
            (1, 3, 2),
            (2, 1, 3),
            (2, 3, 1),
        };

        public static int I(EulerSequences seq)
        {
            return SequencesIJK[(int) seq].Item1;
        }

        public static int J(EulerSequences seq)
        {
            return SequencesIJK[(int) seq].Item2;
        }

        public static int K(EulerSequences seq)
        {
            return SequencesIJK[(int) seq].Item3;
        }
    }
}
