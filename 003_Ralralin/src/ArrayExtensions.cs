/*
 * Sets a run of entries in a bool array to one value, after checking that the run fits.
 */
using System;



namespace Ralralin
{
    public static class ArrayExtensions
    {
        public static void Fill(this bool[] bools, int dstStartIdx, int count, bool value)
        {
            // A run ending exactly at Length passes; a count of zero writes nothing.
            if (bools == null || bools.Length < count+dstStartIdx)
            {
                throw new ArgumentException();
            }

            for (int i = dstStartIdx; i-dstStartIdx < count; i++)
            {
                bools[i] = value;
            }
        }
    }
}
