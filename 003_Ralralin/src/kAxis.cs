/*
 * Axis indices as shorts, X 0, Y 1, Z 2, usable as zero-based indices.
 */
namespace Ralralin
{
	namespace Application_classes
	{
		public struct kAxis
		{
			public const short X = 0;
			public const short Y = 1;
			public const short Z = 2;
		}
	}
}
