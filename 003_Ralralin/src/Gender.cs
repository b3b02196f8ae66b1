/*
 * Two gender values with implicit numbers, male 0 and female 1.
 */
namespace Ralralin
{
    namespace DB
    {
		public enum Gender
		{
			male,
			female,
		}
	}
}
