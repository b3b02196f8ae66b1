/*
 * Declares a builder whose state is a count, a list of integer arrays, a working array and an
 * array of flags, beside a get-only Combinations property of the same list type. The constructor
 * takes a single count, ToString takes the number of one combination, and BuildLevel and GetValue
 * are private helpers that work by level and by index.
 */
using System.Collections.Generic;

namespace Ralralin.Document_Forms.AcquisitionForms
{
	public class CombinationBuilder
	{
		private int count;

		private List<int[]> combinations;

		private int[] current;

		private bool[] used;

		public List<int[]> Combinations
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public CombinationBuilder(int nbv)
		{
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public string ToString(int nuCombi)
		{
			return null;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void BuildLevel(int level)
		{
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private int GetValue(int index)
		{
			return default(int);
		}
	}
}
