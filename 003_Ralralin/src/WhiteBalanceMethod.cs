using System.Runtime.CompilerServices;

namespace Ralralin
{
    public class WhiteBalanceMethod
    {
        /// <summary>
        /// Hardware separates balancing on the camera from balancing in software.
        /// </summary>
        public bool Hardware;
        public int Algorithm;
        public int Model;
        public string AlgorithmName;
        public string ModelName;

        /// <summary>
        /// The parameterless constructor supports field-by-field initialisation.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public WhiteBalanceMethod()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public WhiteBalanceMethod(bool hardware, int algorithm, int model)
        {
        }

        /// <summary>
        /// Equivalent is used instead of overriding Equals, so the display names need not take part
        /// in the comparison.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual bool Equivalent(WhiteBalanceMethod wbMethod)
        {
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string ToString()
        {
            return null;
        }
    }
}
