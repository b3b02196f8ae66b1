using System;
using SlimDX;
using Xunit;

namespace Ralralin.Tests.Cameras
{
    public class SlimDXMathsTests
    {
        [Fact]
        public void CrossProductFollowsTheRightHandRule()
        {
            Vector3 c = Vector3.Cross(new Vector3(1, 2, 3), new Vector3(4, 5, 6));
            Assert.Equal(new[] { -3f, 6f, -3f }, new[] { c.X, c.Y, c.Z });
        }

        [Fact]
        public void QuarterTurnQuaternionAboutZTakesXToY()
        {
            float h = (float)Math.Sqrt(0.5);
            Matrix m = Matrix.RotationQuaternion(Quaternion.Normalize(new Quaternion(0, 0, 2 * h, 2 * h)));
            Vector4 p = Vector4.Transform(new Vector4(new Vector3(1, 0, 0), 1), m);
            Assert.Equal(0f, p.X, 5);
            Assert.Equal(1f, p.Y, 5);
            Assert.Equal(0f, p.Z, 5);
        }

        [Fact]
        public void TransposeSwapsRowsAndColumns()
        {
            Matrix t = Matrix.Transpose(new Matrix(1, 2, 3, 4, 5, 6, 7, 8, 9));
            Assert.Equal(new[] { 1f, 4f, 7f, 2f, 5f, 8f, 3f, 6f, 9f }, new[] { t.M11, t.M12, t.M13, t.M21, t.M22, t.M23, t.M31, t.M32, t.M33 });
        }
    }
}
