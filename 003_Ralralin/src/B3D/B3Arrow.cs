/*
 * Defines an arrow as a B3Group. Releasing and rebuilding its Direct3D resources is passed to the
 * group base, which walks the child list. Its three proximity queries report a miss with null
 * results. The two private builders take a colour plus slice and stack counts: one is sized by
 * cylinder and cone dimensions, the other is placed by a position and a direction.
 */
using System.Runtime.CompilerServices;
using SlimDX;
using SlimDX.Direct3D9;

using System.Windows.Forms;

namespace Ralralin.B3D
{
    // -------------------------------------------------------------------
    // -------------------------------------------------------------------
    public class B3Arrow : B3Group
    {
        private B3Cylinder    cyl;

        // -------------------------------------------------------------------
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CreateSimpleArrow(float cylLength, float cylRadius,
                                       float coneLength, float coneRadius,
                                       int slice, int stack, System.Drawing.Color col)
        {
        }

        // -------------------------------------------------------------------
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CreateSimpleArrow(Vector3 pos, Vector3 dir,
                                       float cylRadius,
                                       float coneRadius, float coneLength,
                                       int slice, int stack, System.Drawing.Color col)
        {
        }

        // -------------------------------------------------------------------
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void FreeD3DResources()
        {
            // The group base walks the child list, so every child added to the arrow releases its
            // resources through this one call.
            base.FreeD3DResources();
        }

        // -------------------------------------------------------------------
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void RecreateD3DResources()
        {
            // Rebuilding goes through the same group walk, in list order, so children come back in
            // the order they were added.
            base.RecreateD3DResources();
        }

        // -------------------------------------------------------

        // -------------------------------------------------------------------
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool IsCloseTo(Vector3 rayPos, Vector3 rayDir, out PickInfo pickInfo)
        {
            // Unlike the base B3Geometry version, which hands back an empty PickInfo, this leaves
            // pickInfo null, so callers must test for null before reading it.
            pickInfo = null;
            return (false);
        }

        // -------------------------------------------------------------------
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override B3Geometry IsCloseTo1(Vector3 rayPos, Vector3 rayDir, out PickInfo pickInfo)
        {
            // Returns no geometry and a null pickInfo; a null result is the miss.
            pickInfo = null;
            return ( null );
        }

        // -------------------------------------------------------------------
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override B3Geometry[] IsCloseTo2(Vector3 rayPos, Vector3 rayDir, out PickInfo[] pickInfos)
        {
            // Both the array and pickInfos come back null, not empty, so callers must test for
            // null before iterating.
            pickInfos = null;
            return (null);
        }
    }
}
