using System;
using System.Collections.Generic;

namespace Ralralin
{
    public static class ListExtensions
    {
        /// <summary>
        /// The positions of every item that matches, in list order.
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
