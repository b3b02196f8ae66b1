/*
 * Three light layout choices with implicit values 0, 1 and 2.
 */
namespace Ralralin
{
    namespace B3D
    {
		public enum LightsArrangements
		{
			Grid,
			StaggeredLines,
			Quinconce
		}
	}
}
