using Ralralin.DocClasses.Variable_Classes;
using Xunit;

namespace Ralralin.Tests.Document
{
	public class EulerAngleTests
	{
		[Fact]
		public void EulerAnglesOfASegmentFrame()
		{
			// The frame of M1, M2, M3: x along (3,4,0), y up towards M3: turned about the vertical
			// by atan2(4,3) = 53.13 degrees, not tilted, and rolled by 90 degrees.
			var doc = DocumentFixture.Build();
			double[] expected = { 90.0, 0.0, 53.1301 };
			for (short angle = 0; angle < 3; angle++)
			{
				var v = new CEulerAngVar { VarName = "e" + angle, Marker1Name = "M1", Marker2Name = "M2", Marker3Name = "M3", EulerAngle = angle };
				doc.RegisterOrReplaceVariable(v);
				v.InitVar();
				Assert.True(v.Calvar(2, out double value));
				Assert.Equal(expected[angle], value, 3);
			}
		}
	}
}
