/*
 * Shoe kinds 0 to 2 and shoe size units 0 to 8, all with explicit values.
 */
namespace Ralralin
{
	namespace DB
	{
		public enum ShoeKind
		{
			man = 0,
			woman = 1,
			children = 2
		}

		public enum ShoeSizeUnit
		{
			cm = 0,
			inch = 1,
			eu = 2,
			uk = 3,
			US = 4,
			heel_length = 5,
			heel_width = 6,
			imperial = 7,
			philosophical = 8
		}
	}
}
