/*
 * Video preference subsections with explicit values, capture 0 to export 4.
 */
namespace Ralralin
{
	namespace Application_classes
	{
		public enum VideoPrefSubCategories
		{
			capture = 0,
			directShow = 1,
			genICam = 2,
			play = 3,
			export = 4,
		}
	}

}
