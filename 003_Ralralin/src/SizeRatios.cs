/*
 * Size ratios with implicit values 0 to 12; r1over1 (0) and OneToOne (5) are separate values.
 */
namespace Ralralin
{
	namespace Application_classes
	{
		public enum SizeRatios
		{
			r1over1,
			r3over4,
			r1over2,
			r3over8,
			r1over4,
			OneToOne,
			TwoToThree,
			ThreeToFour,
			ThreeToFive,
			NineToTwelve,
			NineToFourteen,
			NineToSixteen,
			TenToFifteen
		}
	}
}
