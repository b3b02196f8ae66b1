/*
 * Groups geometries into a tree: a group is itself a geometry that keeps an ordered list of
 * children and points each child's OwnerB3Group back to itself. Disposal, resource release and
 * rebuild, and transform computation are passed down the list in order. ComputeTransform runs the
 * group's own transform before its children's, so each child multiplies in an up-to-date parent
 * matrix. Rendering stops at a hidden group and otherwise draws the visible children in list
 * order. Its ray intersection and proximity overrides return null results.
 */
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using SlimDX;
using SlimDX.Direct3D9;


namespace Ralralin.B3D
{
    // -------------------------------------------------------------------
    public partial class B3Group : B3Geometry
    {
        // list of the object in this group
        protected List<B3Geometry> b3ObjectsList = new List<B3Geometry>();

        // -------------------------------------------------------------
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Add(B3Geometry b3o)
        {
            // There is no null or duplicate check. Adding null leaves a null entry in the list,
            // and then the owner assignment throws NullReferenceException. Adding the same object
            // twice lists it twice. An object still held by another group keeps its entry there;
            // only its owner link moves here.
            b3ObjectsList.Add(b3o);
            b3o.OwnerB3Group = this;
        }

        // -------------------------------------------------------------------
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Remove(B3Geometry b3o)
        {
            // List.Remove drops only the first matching entry and returns false when the object is
            // absent, so the owner is cleared only for an object actually found in this group.
            if (b3ObjectsList.Remove(b3o))
                b3o.OwnerB3Group = null;
        }

        // -------------------------------------------------------------------
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Remove(int index)
        {
            // An index outside 0..Count-1 throws ArgumentOutOfRangeException from the list indexer
            // before anything changes.
            Remove(b3ObjectsList[index]);
        }

        // -------------------------------------------------------------------
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Clear()
        {
            // Owners are cleared before the list is emptied, because afterwards the children could
            // no longer be reached; children are detached here, not disposed.
            foreach (B3Geometry b3o in b3ObjectsList)
                b3o.OwnerB3Group = null;
            b3ObjectsList.Clear();
        }

        // -------------------------------------------------------------------
        // give all the object of this group
        public List<B3Geometry> B3Objects
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Returns the live list, not a copy, so adding through it bypasses Add and leaves
                // the new object's OwnerB3Group unset.
                return (b3ObjectsList);
            }
        }
        // -------------------------------------------------------------------
        // for IB3Group compatibility
        public int B3ObjectsCount
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return (Count);
            }
        }
        // -------------------------------------------------------------------
        // to know how many objects in the group
        public int Count
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { 
                return (b3ObjectsList.Count);
            }
        }
        // -------------------------------------------------------
        // the RefObjectGroup returned form groups ItesectX(..) mthods
        // is set with the calling B4 object
        // this function get the selected object
        // it is also  used when this group is a reference group : the reference object is fed by the calling obeect
        // for tracking process
        // -------------------------------------------------------
        public override object RefObjectGroup
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return (refObjectGroup);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                refObjectGroup = value;
            }
        }
        // -------------------------------------------------------------------
        // reindexer to access the object in this group
        // usage : 
        // for (int i0 = 0; i0 < B3.Root.Count; i0++)
        // { 
        //    if ( B3.Root[i0].Name == "group cube reversed" )
        //   { 
        //       B3.Root[i0].Visible = true; break;
        //    }
        // }
        //---------------------------------------------------------------------
        public B3Geometry this[int index]
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Read-only and bounds-checked by the list; index 0 is the first object added and
                // still present.
                return (b3ObjectsList[index]);
            }
        }
        // -------------------------------------------------------------------
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Dispose()
        {
            // Children are disposed before the group's own base Dispose. The list keeps its
            // entries, so a second Dispose reaches the same children again.
            foreach (B3Geometry b3o in b3ObjectsList)
                b3o.Dispose();
            base.Dispose();
        }

        // -------------------------------------------------------------------
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void FreeD3DResources()
        {
            // Visits the children only, in list order; B3Arrow reaches this walk by calling its
            // base.
            foreach (B3Geometry b3o in b3ObjectsList)
                b3o.FreeD3DResources();
        }

        // -------------------------------------------------------------------
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void RecreateD3DResources()
        {
            // Rebuilds in the same list order as the release, recursing through nested groups.
            foreach (B3Geometry b3o in b3ObjectsList)
                b3o.RecreateD3DResources();
        }

        // -------------------------------------------------------------------
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void ComputeTransform()
        {
            // the group's world first: its objects are placed in it
            base.ComputeTransform();
            // Each child multiplies in the WorldMatrix just computed for this group, and nested
            // groups recurse, so one call on the root updates the whole tree from the top down.
            foreach (B3Geometry b3o in b3ObjectsList)
                b3o.ComputeTransform();
        }

        // -------------------------------------------------------------------
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Render()
        {
            // A hidden group returns before looking at any child, so its children's own Visible
            // flags do not matter beneath it.
            if (!Visible)
                return;
            // Children are drawn in list order; no sorting by distance to the camera happens in
            // this method.
            foreach (B3Geometry b3o in b3ObjectsList)
                if (b3o.Visible)
                    b3o.Render();
        }

        // -------------------------------------------------------------------
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool Intersect(Vector3 rayPos, Vector3 rayDir, out PickInfo pickInfo)
        {
            // Unlike the base B3Geometry version, pickInfo is null here, so callers must test it
            // before use.
            pickInfo = null;
            return (false);
        }

        // -------------------------------------------------------------------
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override B3Geometry Intersect1(Vector3 rayPos, Vector3 rayDir, out PickInfo pickInfo)
        {
            pickInfo = null;
            return ( null );
        }

        // -------------------------------------------------------------------
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override B3Geometry[] Intersect2(Vector3 rayPos, Vector3 rayDir, out PickInfo[] pickInfos)
        {
            pickInfos = null;
            return (null);
        }

        // -------------------------------------------------------------------
        // Converts the ArrayList in a PickInfo array
        // -------------------------------------------------------------------
        [MethodImpl(MethodImplOptions.NoInlining)]
        private B3Geometry[] ToGeometryArray(ArrayList list, out PickInfo[] pickInfos)
        {
            pickInfos = null;
            return (null);
        }

        // -------------------------------------------------------------------
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override B3Geometry IsCloseTo1(Vector3 rayPos, Vector3 rayDir, out PickInfo pickInfo)
        {
            pickInfo = null;
            return (null);
        }

        // -------------------------------------------------------------------
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override B3Geometry[] IsCloseTo2(Vector3 rayPos, Vector3 rayDir, out PickInfo[] pickInfos)
        {
            pickInfos = null;
            return (null);
        }

        // -------------------------------------------------------------------
        // -------------------------------------------------------------------
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static B3Group GetTestGroup(Device dev, float scale)
        {
            return (null);
        }

    }
}
