/*
 * Choices of what a kinematic graph plots: a stick's length or axis angles, force plate
 * components, a 3D marker's coordinates over time, and a wireless sensor's axes, angles or
 * quaternion parts.
 */
namespace Ralralin.DocClasses.Kine_Class
{
    public enum BatonGraphType
    {
        Length,
        Angle_X,
        Angle_Y,
        Angle_Z,
    }

    public enum FPGraphType
    {
        /// <summary>
        /// Single components come first and the combined item closes each group, for example Fx 0,
        /// Fy 1, Fz 2, Fxyz 3.
        /// </summary>
        Fx,
        Fy,
        Fz,
        Fxyz,
        Mx,
        My,
        Mz,
        Mxyz,
        Ax,
        Ay,
        Axy,
    }

    public enum Marker3DGraphType
    {
        Xt,
        Yt,
        Zt,
        XYZt,
    }

    public enum WlSensorGraphType
    {
        X,
        Y,
        Z,
        XYZ,
        Roll,
        Pitch,
        Yaw,
        YawPitchRoll,
        Qw,
        Qx,
        Qy,
        Qz,
        QwQxQyQz,
    }
}
