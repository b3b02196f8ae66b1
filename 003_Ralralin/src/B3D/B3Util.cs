/*
 * Gathers static 3D helpers and the picking result types. The helpers provide name lists for
 * display settings, conversion of a MatrixD into a SlimDX Matrix, the distance between two lines,
 * and ray–triangle tests that write into a caller's PickInfo. PickInfo carries a geometry together
 * with distance values for a pick. The two IComparer classes work on untyped objects, for sorting
 * collections such as an ArrayList of PickInfo results.
 */
using System.Collections;
using System.Runtime.CompilerServices;
using SlimDX;

using VELDENOR;

namespace Ralralin.B3D
{
    // -------------------------------------------------------------------
    public class B3DUtil
    {
        public static string[] FillModeNames
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get
            {
                return null;
            }
        }

        public static string[] ShadeModeNames
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get
            {
                return null;
            }
        }

        public static string[] FloorThemesNames
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get
            {
                return null;
            }
        }

        public static string[] LightsArrangementsNames
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get
            {
                return null;
            }
        }

        public static string[] CameraTypeNames
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get
            {
                return null;
            }
        }

        /// <summary>
        /// Converts an VELDENOR MatrixD to a SlimDX Matrix; the 3x3 variant below takes the same input
        /// type.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static SlimDX.Matrix MatrixVELDENOR4x4toDX(MatrixD m)
        {
            return (new SlimDX.Matrix());
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static SlimDX.Matrix MatrixVELDENOR3x3toDX(MatrixD m)
        {
            return (new SlimDX.Matrix());
        }
        // -------------------------------------------------------------------
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static float Dist_InterLines(Vector3 line1Pos, Vector3 Line1Dir, Vector3 line2Pos, Vector3 line2Dir,
                                             out float s1, out float s2)
        {
            // Both out parameters are assigned on every path, as C# requires, so callers can read
            // them even when the returned distance is zero.
            s1 = 0;
            s2 = 0;
            return (0);
        }
        // ---------------------------------------------------------
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool TriangleIntersect(Vector3 p0, Vector3 p1, Vector3 p2, Vector3 pos, Vector3 dir, PickInfo pickInfo)
        {
        // PickInfo is a class, so anything written into pickInfo changes the caller's own object
        // rather than a copy.
        return (true);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool check_same_clock_dir(Vector3 pt1, Vector3 pt2, Vector3 pt3, Vector3 norm)
        {
            return (true);
        }
        /// <summary>
        /// Has the same parameter shape as TriangleIntersect, so a caller can switch between the
        /// two without changing its arguments.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool TriangleIntersect2(Vector3 pt1, Vector3 pt2, Vector3 pt3, Vector3 pos, Vector3 dir, PickInfo pickInfo)
        {
            return (true);
        }
        // -------------------------------------------------------------------
    }

    // -------------------------------------------------------------------
    public class PickInfo
    {
        public float    DistToRay;
        public float    DistToRayStart;
        /// <summary>
        /// B3o and GeometryPicked are separate references; nothing here keeps them equal, so read
        /// the one your producer sets.
        /// </summary>
        public B3Geometry B3o;
        public int      info;
        /// <summary>
        /// On a new PickInfo this starts false, the numeric fields start at zero and the references
        /// start null, whichever constructor is used.
        /// </summary>
        public bool     IsPicked;
        public float    distance;
        /// <summary>
        /// A property over the distance field; both names share one value, so writing either one
        /// changes the other.
        /// </summary>
        public float    Distance { get { return distance; } set { distance = value; } }
        public B3Geometry GeometryPicked;
        /// <summary>
        /// A Vector3 struct, so it holds a copy of the direction it was given, not a link to the
        /// caller's vector.
        /// </summary>
        public Vector3  RayDirection;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public PickInfo() { }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public PickInfo(B3Geometry b3o) { }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public PickInfo(float dist2ray, float dist2rayStart) { }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public PickInfo(B3Geometry b3o, float dist2ray, float dist2rayStart) { }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string ToString()
        {
            return (null);
        }
    }

    // -------------------------------------------------------------------
    public class PickInfoDistToCamComparer : IComparer
    {
        /// <summary>
        /// An explicit interface implementation, so it can only be called through an IComparer
        /// reference, the way ArrayList.Sort and Array.Sort use it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        int IComparer.Compare(object ox, object oy)
        {
            return (0);
       }
    }

    // -------------------------------------------------------------------

    public class PickInfoDistToRayComparer : IComparer
    {
        /// <summary>
        /// Also an explicit IComparer implementation; pass an instance to ArrayList.Sort to use it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        int IComparer.Compare(object ox, object oy)
        {
            return (0);
        }
    }
    // -------------------------------------------------------------------
}
