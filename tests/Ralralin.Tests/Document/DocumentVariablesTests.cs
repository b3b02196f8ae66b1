/*
 * Computes marker and angle variables on the fixture's straight-line trajectories and checks them
 * against values worked by hand. Each variable is registered in the document and initialised
 * before Calvar is asked for a frame, and At fails the test when Calvar reports no value.
 */
using Ralralin.DocClasses;
using Ralralin.DocClasses.DataAccess;
using Ralralin.DocClasses.Plan_classes;
using Ralralin.DocClasses.Variable_Classes;
using Xunit;

namespace Ralralin.Tests.Document
{
	public class DocumentVariablesTests
	{
		static T Define<T>(CDocument doc, T v) where T : CVariable
		{
			doc.RegisterOrReplaceVariable(v);
			v.InitVar();
			return v;
		}

		static double At(CVariable v, int frame)
		{
			Assert.True(v.Calvar(frame, out double value));
			return value;
		}

		[Fact]
		public void MarkerVariablesComputeFromTheTrajectories()
		{
			var doc = DocumentFixture.Build();
			var distance = Define(doc, new CDistanceVar { VarName = "d12", Marker1Name = "M1", Marker2Name = "M2" });
			var x = Define(doc, new CCoor3DVar { VarName = "x1", MarkerName = "M1", Axis = 0 });
			var vx = Define(doc, new CCoor3DVar { VarName = "vx1", MarkerName = "M1", Axis = 0, Deriv = DerivationOrders.kVitesse });
			var shift = Define(doc, new CDisplacementVar { VarName = "disp1", MarkerName = "M1" });

			// At frame 3, M1 is (3, 0, 0) and M2 is (6, 4, 0): the difference (3, 4, 0) gives 5.
			Assert.Equal(5.0, At(distance, 3), 5);
			Assert.Equal(2.0, At(x, 2), 5);
			// M1's x grows by 1 each frame at 100 Hz, so its velocity is 100 units per second.
			Assert.Equal(100.0, At(vx, 2), 5);
			// M1 has moved from (0, 0, 0) at frame 0 to (4, 0, 0) at frame 4.
			Assert.Equal(4.0, At(shift, 4), 5);
		}

		[Fact]
		public void AngleVariablesComputeBetweenVectorsAxesAndPlans()
		{
			var doc = DocumentFixture.Build();
			var twoVectors = Define(doc, new CAng2vVar { VarName = "a2v", Marker1Name = "M1", Marker2Name = "M2", Marker3Name = "M3", Marker4Name = "M4" });
			var axis = Define(doc, new CAngAxeVar { VarName = "ax", Marker1Name = "M1", Marker2Name = "M2", Axis = 1 });

			// M1->M2 = (3,4,0): 36.87 degrees from M3->M4 = (0,5,0), 53.13 from the X axis.
			Assert.Equal(36.8699, At(twoVectors, 1), 3);
			Assert.Equal(53.1301, At(axis, 1), 3);

			// In the plan of M1, M3, M4 (x = i) the segment M1->M2 is 36.87 degrees out of it.
			var plan = new CPlan(doc) { Name = "sag", Marker1 = 1, Marker2 = 3, Marker3 = 4 };
			doc.Plans.Add(plan);
			var outOfPlan = new CAngAnyPlanVar { VarName = "aap", Marker1Name = "M1", Marker2Name = "M2" };
			// The variable is tied to the plan before it is registered and initialised.
			outOfPlan.SetVect2ProjPlan(plan);
			Define(doc, outOfPlan);
			// Only the size of the angle is checked, not its sign.
			Assert.Equal(36.8699, System.Math.Abs(At(outOfPlan, 2)), 3);
		}

		[Fact]
		public void TheRangeFinderOfA2DAngleReadsItsSegmentsInDegrees()
		{
			// From the origin, the segment (3, 0)-(0, 4) of image 0 is seen under a right angle, the segment
			// (1, 0)-(-1, 1) of image 1 under 135 degrees: both under half a turn, the range stays centred on 0.
			var data2D = new CData2DAccess(null, 2, 2);
			data2D.GetImage(0).Points[0] = new SPoint2D(3, 0);
			data2D.GetImage(0).Points[1] = new SPoint2D(0, 4);
			data2D.GetImage(1).Points[0] = new SPoint2D(1, 0);
			data2D.GetImage(1).Points[1] = new SPoint2D(-1, 1);
			var finder = new Angle2DRangeFinder(data2D, 0, 1);

			Assert.True(finder.ComputeAngle(0, out double right));
			Assert.Equal(90.0, right, 3);
			finder.FindAngleRange();
			Assert.Equal((-180, 180), (finder.AngleMini, finder.AngleMaxi));
		}

		[Fact]
		public void AMissingMarkerGivesNoValue()
		{
			var doc = DocumentFixture.Build();
			// M2 is marked not good at frame 2 only, so the distance has no value there but still
			// has one at frame 3.
			doc.Data3DPath.SetMarkerGood(2, 1, false);
			var distance = Define(doc, new CDistanceVar { VarName = "d12", Marker1Name = "M1", Marker2Name = "M2" });
			Assert.False(distance.Calvar(2, out _));
			Assert.True(distance.Calvar(3, out _));
		}
	}
}
