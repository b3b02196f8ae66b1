/*
 * Tests Group3D, which gathers Point3D values and keeps their mean, and Group3DList's pruning by a
 * bounding box. PairPoint builds each point from three coordinates and a Point2D index for camera
 * 0 and for camera 1. The tests check the mean as points are added and removed, and what
 * RecordToDocument writes into the 3D and 2D document stores. They also check which source points
 * receive the inhibited flag when a group is cleared.
 */
using Ralralin.DocClasses;
using Ralralin.DocClasses.Computer3D;
using Ralralin.DocClasses.DataAccess;
using Xunit;

namespace Ralralin.Tests.Cameras
{
    public class Group3DTests
    {
        static Point3D PairPoint(float x, float y, float z, int index1, int index2)
        {
            return new Point3D
            {
                P = new SPoint3D(x, y, z),
                P1 = new Point2D { Camera = 0, Index = index1 },
                P2 = new Point2D { Camera = 1, Index = index2 },
            };
        }

        [Fact]
        public void GroupRecordsTheMeanOfItsCameraPairsAndNumbersTheir2DPoints()
        {
            var group = new Group3D();
            group.AddPoint3D(PairPoint(10, 0, 4, 0, 2));
            group.AddPoint3D(PairPoint(20, 6, 8, 1, 3));
            var data3D = new CData3DAccess();
            data3D.ReserveData3D(3, 4, false);
            var data2D = new[] { new CData2DAccess(null, 3, 4), new CData2DAccess(null, 3, 4) };

            // The group holds (10, 0, 4) and (20, 6, 8), whose mean (15, 3, 6) is read back with
            // the same 1 and 2. The 2D points at indices 0 and 1 on camera 0 and at indices 2 and
            // 3 on camera 1 are each expected to get num 2.
            group.RecordToDocument(1, 2, data3D, data2D);

            data3D.Get3DCoordinatesAtIm(1, 2, out SPoint3D p);
            Assert.Equal(new[] { 15f, 3f, 6f }, new[] { p.X, p.Y, p.Z });
            Assert.Equal(new short[] { 2, 2, 2, 2 }, new[] { data2D[0].GetImage(1).Points[0].num, data2D[0].GetImage(1).Points[1].num,
                data2D[1].GetImage(1).Points[2].num, data2D[1].GetImage(1).Points[3].num });
        }

        [Fact]
        public void RemovingAPointLeavesTheMeanOfTheOthers()
        {
            var group = new Group3D();
            var last = PairPoint(30, 9, 12, 2, 5);
            group.AddPoint3D(PairPoint(10, 0, 4, 0, 3));
            group.AddPoint3D(PairPoint(20, 6, 8, 1, 4));
            group.AddPoint3D(last);

            // With the last point still counted, the mean would be (20, 5, 8); after removing it,
            // the mean falls back to (15, 3, 6).
            Assert.Equal(1, group.RemovePoint3D(last));

            Assert.Equal(new[] { 15f, 3f, 6f }, new[] { group.P3D.X, group.P3D.Y, group.P3D.Z });
        }

        [Fact]
        public void GroupOutsideTheBoxGoesAndItsSourcePointsAreInhibited()
        {
            var src = new Point3DList { PairPoint(0, 0, 0, 0, 0), PairPoint(500, 0, 0, 1, 1) };
            var inside = new Group3D();
            inside.AddPoint3D(src[0]);
            var outside = new Group3D();
            outside.AddPoint3D(src[1]);
            var groups = new Group3DList { inside, outside };

            // Only the group at x = 500 lies outside the box from -100 to 100 on each axis, so it
            // is dropped, and the source point at index 1 that it came from is flagged.
            groups.ClearOutOfBoundingBox(new SagaBoundingBox(new SPoint3D(-100f, -100f, -100f), new SPoint3D(100f, 100f, 100f), true), src);

            Assert.Same(inside, Assert.Single(groups));
            // The test expects TestFlags to return the flag itself when it is set and 0 when it is
            // not.
            Assert.Equal(Point3D.kPoint3DInhibited, src.TestFlags(1, Point3D.kPoint3DInhibited));
            Assert.Equal(0, src.TestFlags(0, Point3D.kPoint3DInhibited));
        }
    }
}
