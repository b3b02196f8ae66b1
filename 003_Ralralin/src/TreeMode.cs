/*
 * Three tree layout modes with explicit values 0, 1 and 2.
 */
namespace Ralralin
{
	namespace Application_classes
	{
		public enum TreeMode
		{
			kIvan       = 0,
			kSAGA_3RT   = 1,
			kSAGA_3DV   = 2,
		}
	}
}
