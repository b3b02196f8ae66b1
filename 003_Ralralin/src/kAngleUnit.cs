/*
 * Angle unit codes as shorts starting at 1, so 0 names no unit.
 */
namespace Ralralin
{
	namespace Application_classes
	{
		public struct kAngleUnit
		{
			public const short Degre = 1;
			public const short Radian = 2;
			public const short Grade = 3;
		}
	}
}
