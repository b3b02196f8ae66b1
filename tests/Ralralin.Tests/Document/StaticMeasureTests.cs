/*
 * Drives the two on-image measures with mouse events. The distance from (10,10) to (40,50) is 50
 * px, and a scale of 0.5 turns it into 25. The angle at (10,10) between (30,10) and (20,0) is 45
 * degrees, and that measure ends only after its second release.
 */
using System.Drawing;
using Ralralin.DocClasses.Measure;
using Xunit;

namespace Ralralin.Tests.Document
{
	public class StaticMeasureTests
	{
		[Fact]
		public void DistanceBetweenTheTwoEndsInTheScaleUnits()
		{
			var measure = new StaticMeasureDistance(null, new Size(640, 480), new Point(10, 10)) { Scale = 0.5f };
			measure.OnMouseMove(new Point(40, 50));
			measure.OnMouseUp(new Point(40, 50));

			Assert.True(measure.MeasureEnded);
			Assert.Equal(25f, measure.Measure, 3);
		}

		[Fact]
		public void ThreePointsAngleAtTheFirstPoint()
		{
			var measure = new StaticMeasureAngle3P();
			measure.OnMouseDown(new Point(10, 10));
			measure.OnMouseMove(new Point(30, 10));
			measure.OnMouseUp(new Point(30, 10));
			Assert.False(measure.MeasureEnded);
			measure.OnMouseMove(new Point(20, 0));
			measure.OnMouseUp(new Point(20, 0));

			Assert.True(measure.MeasureEnded);
			Assert.Equal(45f, measure.Measure, 3);
		}
	}
}
