/*
 * Direction values -1 and 1, so multiplying a step by one sets its sign.
 */
namespace Ralralin
{
	namespace Application_classes
	{
		public enum kPilotage
		{
			Backward = -1,
			Forward = 1,
		}
	}
}
