/*
 * Holds the state every 3D object inherits: device, colour, uniform scale, position, orientation,
 * visibility, name, user reference objects and the group that owns it. ComputeTransform combines
 * scale, orientation and position into the world matrix. When the object sits in a group, it also
 * multiplies in that group's world matrix, so a parent's matrix must be current before its
 * children compute theirs. Virtual hooks for disposal, resource release and rebuild, rendering and
 * ray picking are meant to be overridden by shapes and groups; the base versions do nothing or
 * report a miss. Picking answers come back through PickInfo objects.
 */
using System;
using SlimDX.Direct3D9;
using SlimDX;
using System.Drawing;
using System.Runtime.CompilerServices;
using NLog;
using System.Threading;

namespace Ralralin.B3D
{
    // -------------------------------------------------------
    public class B3Geometry : IDisposable
    {
        /// <summary>
        /// Assigned only by the device constructor, so an object built with the name-only
        /// constructor keeps a null device.
        /// </summary>
        protected Device dev;
        protected Color color;

        /// <summary>
        /// One factor applied to all three axes in ComputeTransform; the constructor starts it at
        /// 1, so a new object keeps its modelled size.
        /// </summary>
        protected float scaleFactor;
        private bool _geomWorldCoodSyst;    // false to use the MTA coordinates system  true to use B3D coordinate system
        protected bool visible;

        /// <summary>
        /// Parent group, set by B3Group.Add and cleared by its Remove and Clear; while it is null,
        /// ComputeTransform treats the position as world coordinates.
        /// </summary>
        protected B3Group ownerB3Group;

        protected string name;
        protected object refObject;         // use to associate an object or a COM to this group; particularly useful in event procedures
        protected object refObjectGroup;    // here associate the refObject of the group containing this object at last transformation commande

        // rendering objects
        protected VertexDeclaration vertexDeclaration;
        /// <summary>
        /// Holds the result of the last ComputeTransform; it starts as identity, so reading
        /// WorldMatrix before any compute gives no transform at all.
        /// </summary>
        protected Matrix mtrxWorld = Matrix.Identity;
        // place of the object in its group (or in the world when in no group)
        Vector3 position;
        /// <summary>
        /// Starts as identity and the position starts as the zero vector, so with scale 1 the first
        /// ComputeTransform yields the identity matrix.
        /// </summary>
        Matrix orientation = Matrix.Identity;
        /// <summary>
        /// Static, so a single value is shared by every geometry instance rather than held per
        /// object.
        /// </summary>
        protected static Matrix mtrxLocal = Matrix.Identity;
        protected ReaderWriterLockSlim thisLock = new ReaderWriterLockSlim();

        String _currentTechniqueName;

        Object startParmsMatriceToApplyToOjbect;
        Object endParmsMatriceToApplyToOjbect;


        /// <summary>
        /// Static default for the world axis convention, starting at RightHandZUp; it is shared by
        /// all instances and read through WorldTransformType.
        /// </summary>
        protected static GeneralWorldTransform worldTransformType = GeneralWorldTransform.RightHandZUp;

        // -------------------------------------------------------
        public static int DefaultSlice = 8;
        /// <summary>
        /// Public statics: any code may change them, and a change affects every later reader in the
        /// process.
        /// </summary>
        public static int DefaultStack = 2;
        // -------------------------------------------------------
        protected float miniDistForwardTheCamera;
        // to order a group in reverse reverse croissant order Ray to Cam 
        // usefull to display in inverted order the objects in front other
        protected bool orderByDistToCam = true;
        public static float  DistanceMiniToRay = 50;
        // -------------------------------------------------------
        [MethodImpl(MethodImplOptions.NoInlining)]
        public B3Geometry(string name = null)
        {
            // The name may be null; a new object starts visible, with scale 1 and no device.
            this.name = name;
            visible = true;
            scaleFactor = 1f;
        }

        // -------------------------------------------------------
        [MethodImpl(MethodImplOptions.NoInlining)]
        public B3Geometry(Device device, string name = null) : this(name)
        {
            // Chains to the name constructor first, so visibility and scale are already set when
            // the device is stored.
            dev = device;
        }
        // -------------------------------------------------------
        // Dispose all the rendering and mesh objects
        // -------------------------------------------------------
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void Dispose()
        {
        }
        // -------------------------------------------------------
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected void DisposeVertexDeclaration()
        {
        }
        // -------------------------------------------------------
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void FreeD3DResources()
        {
        }
        // -------------------------------------------------------
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void RecreateD3DResources()
        {
        }
        // -------------------------------------------------------
        [MethodImpl(MethodImplOptions.NoInlining)]
        public B3Geometry Copy()
        {
            return (null);
        }
        // -------------------------------------------------------
        // returns an object with null values.
        // Particularly useful when using méthodes IsCloseTo(...)
        // and its derivatives returns an object with s null values
        // -------------------------------------------------------  
        public static B3Geometry Empty
        {
            // The getter yields null, so comparing a picking result with Empty is the same as
            // testing it for null.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return (null);
            }
        }
        // -------------------------------------------------------
        public Vector3 Position
        {
            // Used by ComputeTransform as the translation; setting it leaves WorldMatrix unchanged
            // until ComputeTransform runs again.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return (position);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                position = value;
            }
        }
        // -------------------------------------------------------
        public Matrix Orientation
        {
            // Used as the middle factor, after scaling and before translation; like Position, it
            // only reaches WorldMatrix at the next ComputeTransform.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return (orientation);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                orientation = value;
            }
        }
        // -------------------------------------------------------
        public float ScaleFactor
        {
            // A single factor for all axes: zero collapses the object onto its position, and a
            // negative value mirrors it through its own origin.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return (scaleFactor);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                scaleFactor = value;
            }
        }
        // -------------------------------------------------------
        public Matrix WorldMatrix
        {
            // A value set here is replaced by the next ComputeTransform; children read a group's
            // value when they compute their own.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return (mtrxWorld);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                mtrxWorld = value;
            }
        }
        // -------------------------------------------------------
        public virtual Color Color
        {
            // Derived shapes may override it; the base only stores and returns the value.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return (color);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                color = value;
            }
        }
        // -------------------------------------------------------
        public B3Group OwnerB3Group
        {
            // Normally set through B3Group.Add and Remove; setting it by hand does not put the
            // object into that group's list, so the group will neither render nor transform it.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return (ownerB3Group); }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { ownerB3Group = value; }
        }

        // -------------------------------------------------------
        public Device Device
        {
            // Read-only; it is null for objects built without a device.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return (dev);
            }
        }

        // -------------------------------------------------------
        // -------------------------------------------------------
        public bool Visible
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // B3Group.Render skips children whose flag is false and returns at once when the
                // group itself is hidden, so hiding a group hides everything below it.
                return (visible);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                visible = value;
            }
        }

        // -------------------------------------------------------
        public string Name
        {
            // May be null, and nothing here checks that it is unique, so searches by name find
            // whichever match comes first.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return (name);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                name = value;
            }
        }
        //---------------------------------------------------------
        // can be use by user program to save the 3d objet serving
        // to create the geometry. 
        //---------------------------------------------------------
        public object RefObject
        {
            // Stored and returned exactly as given; any object, or null, may be kept here.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return (refObject);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                refObject = value;
            }
        }
        // -------------------------------------------------------
        // can be use by user program to save the 3d objet serving
        // to create the geometry
        // note that this properties is attribued by some returned
        // objects from groups ItesectX(..) mthods as well as for
        // reference user feed, when this group is a reference group
        // for a tracking process
        // -------------------------------------------------------
        public virtual object RefObjectGroup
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
        //----------------------------------------------
        // sets the B3 world matrix transform type
        //----------------------------------------------
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetGenWorldTransform(GeneralWorldTransform transformType)
        {
        }
        //---------------------------------------------
        public static GeneralWorldTransform WorldTransformType
        {
            // Static, so it reports the one convention shared by every geometry, not a per-object
            // setting.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return (B3Geometry.worldTransformType); }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { }
        }
        //----------------------------------------------
        // gets the B3 WorldTransformMatrix given a 
        // parameter according to the global B3 coordinates
        // transform type
        //----------------------------------------------
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Matrix GetGenWorldTransform(GeneralWorldTransform transformType)
        {
           return (new Matrix());
        }

        // -------------------------------------------------------
        [MethodImpl(MethodImplOptions.NoInlining)]
        public float PlaceObjet(Vector3 proxiPt, Vector3 distalPt)
        {
          return (0);
        }
        // -------------------------------------------------------
        [MethodImpl(MethodImplOptions.NoInlining)]
        public float PlaceObjet(Vector3 proxiPt, Vector3 distalPt, Vector3 lateralPt)
      {
        return (0);
      }

        // -------------------------------------------------------
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void ComputeTransform()
        {
            // scaled, turned, then moved to its place, in the world of the group holding it
            mtrxWorld = Matrix.Scaling(scaleFactor, scaleFactor, scaleFactor) * orientation * Matrix.Translation(position);
            // SlimDX matrices act on row vectors, so the product applies left to right and the
            // owner's matrix comes last. Example: scale 2, identity orientation, position (1,0,0),
            // owner translated by (0,5,0). The local point (1,0,0) becomes (2,0,0), then (3,0,0),
            // then (3,5,0). The owner's WorldMatrix must already be current;
            // B3Group.ComputeTransform ensures this by computing itself before its children.
            if (ownerB3Group != null)
                mtrxWorld = mtrxWorld * ownerB3Group.WorldMatrix;
        }
        // -------------------------------------------------------
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void PrepareRendering()
        {
        }

        // -------------------------------------------------------
        public bool PreparedToRender
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return (true);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
            }
        }

        // -------------------------------------------------------
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected void BuildVertexDeclaration(VertexTypes vertexType)
        {
        }
        // -------------------------------------------------------
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void Render()
        {
        }
        // -------------------------------------------------------
        // convenience function to access the instance property
        // avaoid calling the object again
        // useful ad hoc to order group element
        // see B3Group Render() mthod
        // -------------------------------------------------------
        public bool OrderByDistToCam
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return (true);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
            }
        }
        // -------------------------------------------------------
        // compute the d2D ray and the Object stored in the
        // B3Obkect
        // this function must be filled depending
        // on the containing object
        // -------------------------------------------------------
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected bool ComputeLocalRay(Vector3 rayPos, Vector3 rayDir)
        {
            return (true);
        }
        // -------------------------------------------------------
        [MethodImpl(MethodImplOptions.NoInlining)]
        public float GetDistToCamera()
        {
            return (0);
        }
        // -------------------------------------------------------
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool IsInFrontOfCamera()
        {
            return (true);
        }
        // -------------------------------------------------------
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual bool Intersect(Vector3 rayPos, Vector3 rayDir, out PickInfo pickInfo)
        {
            // The base answer is a miss with an empty PickInfo that is never null, so callers can
            // read its fields without a null test on objects that do not override this. B3Group's
            // override returns null instead.
            pickInfo = new PickInfo();
            return (false);
        }
        // -------------------------------------------------------
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual B3Geometry Intersect1(Vector3 rayPos, Vector3 rayDir, out PickInfo pickInfo)
        {
            // Returns no geometry but still hands back a non-null PickInfo, with its numeric
            // fields zero and IsPicked false.
            pickInfo = new PickInfo();
            return ( null );
        }

        // -------------------------------------------------------
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual B3Geometry[] Intersect2(Vector3 rayPos, Vector3 rayDir, out PickInfo[] pickInfos)
        {
            // Both the array and pickInfos come back null, not as empty arrays, so callers must
            // test for null before iterating.
            pickInfos = null;
            return (null);
        }
        // -------------------------------------------------------
        // obsolete
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual PickInfo ComputeDistToLocalRay()
        {
            return (null);
        }

        // -------------------------------------------------------
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual bool IsCloseTo(Vector3 rayPos, Vector3 rayDir, out PickInfo pickInfo)
        {
            // Like Intersect, the base reports a miss with an empty, non-null PickInfo; B3Arrow's
            // override leaves it null.
            pickInfo = new PickInfo();
            return (false);
        }
        // -------------------------------------------------------
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual B3Geometry IsCloseTo1(Vector3 rayPos, Vector3 rayDir, out PickInfo pickInfo)
        {
            // The geometry result is null while pickInfo is a fresh empty object, so test the
            // returned geometry, not pickInfo, to detect a miss.
            pickInfo = new PickInfo();
            return ( null );
        }
        // -------------------------------------------------------
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual B3Geometry[] IsCloseTo2(Vector3 rayPos, Vector3 rayDir, out PickInfo[] pickInfos)
        {
            // Null for both outputs, matching Intersect2, so the same null checks cover both query
            // families.
            pickInfos = null;
            return (null);
        }
    }
}
