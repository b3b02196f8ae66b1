using System;

namespace Ralralin.Documents.Gait
{
    public static class ModifyIMUOrientation
    {
        /// <summary>
        /// The 90° rotation that makes the heading axis X and the vertical axis Z (Y completes the right-handed
        /// frame), as WlSensor.RotateIMUData takes it: new axis k is the old axis |q[k]| (1 to 3), negated when q[k] is
        /// negative.
        /// </summary>
        public static int[] FindRotationMatrix(float[] verticalAxis, float[] heading)
        {
            int x = AxisOf(heading), z = AxisOf(verticalAxis);
            if (Math.Abs(x) == Math.Abs(z))
                throw new ArgumentException("The heading and the vertical axis are the same sensor axis.");
            float[] ex = Unit(x), ez = Unit(z);
            // y = z × x
            float[] ey = { ez[1] * ex[2] - ez[2] * ex[1], ez[2] * ex[0] - ez[0] * ex[2], ez[0] * ex[1] - ez[1] * ex[0] };
            return new[] { x, AxisOf(ey), z };
        }

        /// <summary>The signed 1-based index of the largest component.</summary>
        static int AxisOf(float[] v)
        {
            int best = 0;
            for (int k = 1; k < 3; k++)
                if (Math.Abs(v[k]) > Math.Abs(v[best]))
                    best = k;
            return v[best] < 0 ? -(best + 1) : best + 1;
        }

        static float[] Unit(int signedAxis)
        {
            var u = new float[3];
            u[Math.Abs(signedAxis) - 1] = Math.Sign(signedAxis);
            return u;
        }
    }
}
