/*
 * Floor themes with explicit int values 0 to 12, so stored numbers survive reordering.
 */
namespace Ralralin
{
    namespace B3D
    {
		public enum FloorThemes : int
		{
			LinesRG = 0,
			LinesG = 1,
			LinesB = 2,
			Blue = 3,
			Brown = 4,
			Green = 5,
			Grey = 6,
			Maroon = 7,
			Olive = 8,
			Orchid = 9,
			Red = 10,
			Sahara = 11,
			SkyBlue = 12,
		}
	}
}
