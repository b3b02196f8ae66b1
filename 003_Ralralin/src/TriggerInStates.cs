/*
 * Six trigger input states with implicit values, Initializing 0 to Off 5.
 */
namespace Ralralin
{
namespace CaptureUserControls
{
	public enum TriggerInStates
	{
		Initializing,
		Armed,
		Fired,
		Released,
		On,
		Off
	}
}
}
