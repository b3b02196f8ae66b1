using System;
using SlimDX;
using VELDENOR;

namespace Ralralin.WirelessSensor
{
    /// <summary>
    /// What the pose components read from an orientation: the quaternion's components, or its Euler angles in
    /// degrees (roll, pitch, yaw in the XYZ sequence; pan, tilt, twist in the ZYZ sequence).
    /// </summary>
    public static class WlPoseComponentsExtensions
    {
        /// <summary>The components the Euler angles 0, 1, 2 of each sequence are shown as.</summary>
        public static readonly WlPoseComponents[] EulerXYZComponents = { WlPoseComponents.Roll, WlPoseComponents.Pitch, WlPoseComponents.Yaw };
        public static readonly WlPoseComponents[] EulerZYZComponents = { WlPoseComponents.Pan, WlPoseComponents.Tilt, WlPoseComponents.Twist };

        extension(WlPoseComponents component)
        {
            public string stdunit_fmt => component.wlsensor_component_index < 4 ? "" : "deg";

            /// <summary>
            /// 0 to 3 for the quaternion's w, x, y, z; 5 to 7 for the Euler angles 0 to 2; the enum's value for
            /// the other components.
            /// </summary>
            public int wlsensor_component_index
            {
                get
                {
                    switch (component)
                    {
                        case WlPoseComponents.q0: case WlPoseComponents.QW: return 0;
                        case WlPoseComponents.q1: case WlPoseComponents.QX: return 1;
                        case WlPoseComponents.q2: case WlPoseComponents.QY: return 2;
                        case WlPoseComponents.q3: case WlPoseComponents.QZ: return 3;
                        case WlPoseComponents.roll: case WlPoseComponents.Roll: case WlPoseComponents.Pan: return 5;
                        case WlPoseComponents.pitch: case WlPoseComponents.Pitch: case WlPoseComponents.Tilt: return 6;
                        case WlPoseComponents.yaw: case WlPoseComponents.Yaw: case WlPoseComponents.Twist: case WlPoseComponents.YawWx: return 7;
                        default: return (int)component;
                    }
                }
            }
        }

        /// <summary>Euler angles of the rotation, in radians, in the given sequence.</summary>
        public static VectorD ToEulerAnglesRad(this Quaternion q, EulerSequences sequence)
        {
            new QuaternionD(q.W, q.X, q.Y, q.Z).ToEuler(out double a0, out double a1, out double a2, sequence);
            return new VectorD(a0, a1, a2);
        }

        /// <summary>One pose component of the rotation: a quaternion component, an Euler angle in degrees, or
        /// else the rotation's whole angle in degrees.</summary>
        public static double WlSensor_GetPoseComponent(this Quaternion q, WlPoseComponents component)
        {
            int index = component.wlsensor_component_index;
            switch (index)
            {
                case 0: return q.W;
                case 1: return q.X;
                case 2: return q.Y;
                case 3: return q.Z;
                case 5: case 6: case 7:
                    var sequence = component == WlPoseComponents.Pan || component == WlPoseComponents.Tilt || component == WlPoseComponents.Twist
                        ? EulerSequences.ZYZ : EulerSequences.XYZ;
                    return q.ToEulerAnglesRad(sequence)[index - 5] * 180.0 / Math.PI;
                default:
                    return 2.0 * Math.Acos(Math.Min(1.0, Math.Abs(q.W))) * 180.0 / Math.PI;
            }
        }
    }
}
