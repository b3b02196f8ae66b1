/*
 * Four screen types with implicit values, Monitoring 0 to Spot 3.
 */
namespace Ralralin
{
namespace CaptureUserControls
{
	public enum ScreenTypes 
	{
		Monitoring,
		Historic,
		Continous,
		Spot,
	};
}
}
