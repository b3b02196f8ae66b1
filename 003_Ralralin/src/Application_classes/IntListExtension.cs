/*
 * Compares int lists by value in order, counting two nulls as equal and one null as different;
 * Copy returns null for null, else a new list.
 */
using System.Collections.Generic;

namespace Ralralin.Application_classes
{
	public static class IntListExtension
	{
        public static bool EqualsTo(this List<int> list, List<int> listToCompare)
        { return list == null ? listToCompare == null : listToCompare != null && System.Linq.Enumerable.SequenceEqual(list, listToCompare); }

        public static List<int> Copy(this List<int> list)
        { return list == null ? null : new List<int>(list); }
    }
}
