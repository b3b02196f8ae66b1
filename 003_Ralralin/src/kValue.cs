/*
 * Two special constants; badRef takes int.MaxValue, 2147483647.
 */
namespace Ralralin
{
	namespace Application_classes
	{
		public struct kValue
		{
			public const float MCOOR = 100000f;
			public const int badRef = int.MaxValue;
		}
	}
}
