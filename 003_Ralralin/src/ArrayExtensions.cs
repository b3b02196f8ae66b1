using System.Collections.Generic;
using System;



namespace Ralralin
{
    public static class ArrayExtensions
    {
        public static void Fill(this bool[] bools, int dstStartIdx, int count, bool value)
        {
            // Throws when bools is null or when dstStartIdx + count runs past the end; a negative
            // count writes nothing.
            if (bools == null || bools.Length < count+dstStartIdx)
            {
                throw new ArgumentException();
            }

            for (int i = dstStartIdx; i-dstStartIdx < count; i++)
            {
                bools[i] = value;
            }
        }

        /// <summary>
        /// The indices of all the items that match, in order.
        /// </summary>
        public static List<int> FindAllPositions<T>(this List<T> list, Predicate<T> match)
        {
            List<int> positions = new List<int>();
            for (int i = 0; i < list.Count; i++)
                if (match(list[i]))
                    positions.Add(i);
            return positions;
        }
    }
}
