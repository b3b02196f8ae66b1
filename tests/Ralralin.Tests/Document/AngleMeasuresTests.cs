using System.Drawing;
using Ralralin.DocClasses.Measure;
using Xunit;

namespace Ralralin.Tests.Document
{
	public class AngleMeasuresTests
	{
		[Fact]
		public void HorizontalAngleFromTheReferenceArmToTheSecondArm()
		{
			// Pressed and released at (100, 100): the vertex is set 100 pixels to its right, the
			// first arm is dragged back to (100, 100), the second arm goes to (250, 50).
			var measure = (StaticMeasureAngleH)StaticMeasure.CreateMeasure(StaticMeasureAngleH.MeasureType);
			measure.OnMouseDown(new Point(100, 100));
			measure.OnMouseUp(new Point(100, 100));
			measure.OnMouseMove(new Point(100, 100));
			measure.OnMouseMove(new Point(100, 100));
			measure.OnMouseUp(new Point(100, 100));
			Assert.False(measure.MeasureEnded);
			measure.OnMouseMove(new Point(250, 50));
			measure.OnMouseUp(new Point(250, 50));

			Assert.True(measure.MeasureEnded);
			Assert.Equal(45f, measure.Measure, 3);
		}
	}
}
