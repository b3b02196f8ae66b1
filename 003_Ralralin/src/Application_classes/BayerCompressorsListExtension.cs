/*
 * Compares and copies lists of BayerCompressors with null handled: two nulls are equal, null and
 * non-null differ, otherwise elements must match in order.
 */
using System.Collections.Generic;
using BioGenICam;

namespace Ralralin.Application_classes
{
	public static class BayerCompressorsListExtension
	{
		public static bool EqualsTo (this List<BayerCompressors> list, List<BayerCompressors> listToCompare)
		{ return list == null ? listToCompare == null : listToCompare != null && System.Linq.Enumerable.SequenceEqual(list, listToCompare); }

		/// <summary>
		/// The copy is a new list holding the same elements.
		/// </summary>
		public static List<BayerCompressors> Copy(this List<BayerCompressors> list)
		{ return list == null ? null : new List<BayerCompressors>(list); }
    }
}
