/*
 * Four view codes as shorts, 0 to 3, with k3DView last.
 */
namespace Ralralin
{
	namespace Application_classes
	{
		public struct kView
		{
			public const short kXOY = 0;
			public const short kYOZ = 1;
			public const short kXOZ = 2;
			public const short k3DView = 3;
		}
	}
}
