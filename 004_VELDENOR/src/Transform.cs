using System;

namespace VELDENOR
{
    /// <summary>
    /// Rotations between directions.
    /// </summary>
    public static class Transform
    {
        /// <summary>
        /// Rodrigues vector (axis times angle, in radians) of the smallest rotation that turns the
        /// direction of from onto the direction of to; the null vector when they are parallel.
        /// </summary>
        public static VectorD LambdaAxis(VectorD from, VectorD to)
        {
            VectorD axis = VectorD.Cross(from, to);
            double sin = axis.Norm();
            if (sin < 1e-15)
                return new VectorD(3);
            double angle = Math.Atan2(sin, VectorD.Dot(from, to));
            return axis * (angle / sin);
        }
    }
}
