/*
 * Compares string lists item by item in order using ordinal, case-sensitive equality, two nulls
 * counting as equal; Copy returns null or a new list.
 */
using System.Collections.Generic;

namespace Ralralin.Application_classes
{
	public static class StringListExtension
	{
        public static bool EqualsTo (this List<string> list, List<string> listToCompare)
        { return list == null ? listToCompare == null : listToCompare != null && System.Linq.Enumerable.SequenceEqual(list, listToCompare); }

        public static List<string> Copy(this List<string> list)
        { return list == null ? null : new List<string>(list); }
    }
}
