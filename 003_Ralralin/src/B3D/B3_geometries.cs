/*
 * Declares a set of Direct3D 9 shapes built through SlimDX on B3Geometry (pyramid, disk, ring,
 * tube, tiled plane and two kinds of line set) and a B3Group camera hierarchy. Each shape holds a
 * vertex buffer field, plus an index buffer for the pyramid, ring, tube and plane, next to the
 * sizes, slice counts and draw flags that describe it. As written, every Build, Render, Dispose,
 * fill and resource method returns at once without touching those fields. Each boolean flag
 * property reads back true whatever was assigned, and the ray tests answer with fixed values that
 * do not depend on the ray. Every method and accessor carries MethodImplOptions.NoInlining, so the
 * JIT keeps each one as its own call.
 */
namespace Ralralin.B3D
{
	using System;
	using System.Collections;
	using System.Drawing;
	using System.Runtime.CompilerServices;
	using SlimDX;
	using SlimDX.Direct3D9;

	public class B3Pyramide : B3Geometry
	{
		/// <summary>
		/// Both buffers start null and no method in this class assigns them, so any reader of these
		/// fields sees null.
		/// </summary>
		VertexBuffer vertexBuffer = null;
		IndexBuffer indexBuffer = null;

		/// <summary>
		/// Index array kept beside indexBuffer; nothing here fills it, so it stays null.
		/// </summary>
		ushort[] FootPrintIndices;
		/// <summary>
		/// The three draw flags keep their default of false because Build never sets them.
		/// </summary>
		bool pyramideDrawFoot, pyramideDrawTop, pyramideDrawSides;
		float PyramideWidth, PyramideDepth, PyramideHeight;
		Int32 nbVertexDrawn;

		#region IDisposable Members
		/// <summary>
		/// Returns immediately; vertexBuffer and indexBuffer are left untouched.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void Dispose()
		{
		}
		#endregion

		#region IB3VisibleThing Members
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void FreeD3DResources()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void RecreateD3DResources()
		{
		}
		#endregion

		#region alpha management
		/// <summary>
		/// The getter returns the constant true and the setter discards its value, so reading after
		/// AlphaEnabled = false still yields true.
		/// </summary>
		public bool AlphaEnabled
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return true; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { }
		}

		/// <summary>
		/// Same pattern as AlphaEnabled: the getter is always true and assignments have no effect.
		/// </summary>
		public bool NormalColoredVertex
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return true; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { }
		}

		public bool Degrade
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return true; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { }
		}

		#endregion

		/// <summary>
		/// The arguments are not stored, so PyramideWidth, PyramideDepth and PyramideHeight remain
		/// 0 after a call such as Build(2f, 3f, 4f, Color.Red).
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Build(float width, float depth, float height, Color aColor)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		void BuildVertexBuffer() {}

		[MethodImpl(MethodImplOptions.NoInlining)]
		void FillVertexBuffer(VertexBuffer buffer) {}

		#region IB3VisibleThing Members
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void Render()
		{
		}
		#endregion

		#region Calculs geometriques
		/// <summary>
		/// Reports a miss for every ray: it returns false and fills pickInfo with IsPicked false,
		/// Distance 0 and a zero RayDirection. GeometryPicked is still set to this, so callers must
		/// test the return value or IsPicked, not whether GeometryPicked is non-null.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override bool Intersect(Vector3 rayPos, Vector3 rayDir, out PickInfo pickInfo)
		{
			pickInfo = new PickInfo {IsPicked = false, Distance = 0, GeometryPicked = this, RayDirection = new Vector3()};
			return false;
		}
		#endregion
	}

	public class B3Disk : B3Geometry
	{
		VertexBuffer vertexBuffer = null;
		/// <summary>
		/// Disk radius and slice count stay 0 because Build stores neither.
		/// </summary>
		float DiskRadius;
		int NbSlices;
		bool diskDrawDisk, diskDrawTop, diskDrawSides;
		Int32 nbVertexDrawn;
		/// <summary>
		/// Holds a cull setting, but the CullMode property below neither reads nor writes this
		/// field.
		/// </summary>
		Cull cullMode;

		#region IDisposable Members
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void Dispose()
		{
		}
		#endregion

		#region IB3VisibleThing Members

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void FreeD3DResources() 
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void RecreateD3DResources()
		{
		}
		#endregion

		#region alpha management
		public bool AlphaEnabled
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return true; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { }
		}

		public bool NormalColoredVertex
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return true; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { }
		}

		public bool Degrade
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return true; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { }
		}

		/// <summary>
		/// The getter returns default(Cull), the enum's zero value, whatever is in cullMode, and
		/// the setter ignores its argument.
		/// </summary>
		public Cull CullMode
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return default(Cull); }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { }
		}

		#endregion

		/// <summary>
		/// Leaves DiskRadius, NbSlices and the draw flags at their defaults; the colour argument is
		/// dropped.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Build(float radius, int slices, Color aColor)
		{ }

		[MethodImpl(MethodImplOptions.NoInlining)]
		void BuildVertexBuffer() { }

		[MethodImpl(MethodImplOptions.NoInlining)]
		void FillVertexBuffer(VertexBuffer buffer) { }

		#region IB3VisibleThing Members
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void Render()
		{ }
		#endregion

		#region Calculs geometriques
		/// <summary>
		/// Same fixed miss as the pyramid: false, with IsPicked false, Distance 0, GeometryPicked
		/// this and a zero RayDirection.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override bool Intersect(Vector3 rayPos, Vector3 rayDir, out PickInfo pickInfo)
		{
			pickInfo = new PickInfo {IsPicked = false, Distance = 0, GeometryPicked = this, RayDirection = new Vector3()};
			return false;
		}
		#endregion
	}


	public class B3Ring : B3Geometry
	{
		VertexBuffer vertexBuffer = null;
		IndexBuffer indexBuffer = null;
		ushort[] Indices;
		/// <summary>
		/// Both radii stay 0 because Build does not store outerRadius or innerRadius.
		/// </summary>
		float OuterRingRadius, InnerRingRadius;
		int NbSlices;
		bool ringDrawInner, ringDrawUpper, ringDrawSides;
		int nbVertexDrawn;

		#region IDisposable Members
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void Dispose()
		{
		}
		#endregion

		#region IB3VisibleThing Members

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void FreeD3DResources()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void RecreateD3DResources()
		{
		}
		#endregion

		#region alpha management
		public bool AlphaEnabled
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return true; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { }
		}

		public bool NormalColoredVertex
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return true; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { }
		}

		public bool Degrade
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return true; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { }
		}
		#endregion

		/// <summary>
		/// No argument is stored, so after Build(5f, 2f, 16, c) NbSlices is still 0.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Build(float outerRadius, float innerRadius, int slices, Color aColor)
		{ }

		[MethodImpl(MethodImplOptions.NoInlining)]
		void BuildVertexBuffer() { }

		[MethodImpl(MethodImplOptions.NoInlining)]
		void FillVertexBuffer(VertexBuffer buffer) { }

		#region IB3VisibleThing Members
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void Render()
		{ }
		#endregion

		#region Calculs geometriques
		/// <summary>
		/// Always returns false with the same not-picked PickInfo that the other shapes use.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override bool Intersect(Vector3 rayPos, Vector3 rayDir, out PickInfo pickInfo)
		{
			pickInfo = new PickInfo {IsPicked = false, Distance = 0, GeometryPicked = this, RayDirection = new Vector3()};
			return false;
		}
		#endregion
	}


	///<summary>  Creates a tube, or pipe, or cylinder in the B3 3D reference</summary> 
	public class B3Tube : B3Geometry
	{
		VertexBuffer vertexBuffer = null;
		IndexBuffer indexBuffer = null;
		ushort[] Indices;
		/// <summary>
		/// Radius and length remain 0; Build(radius, length, slices, color) does not assign them.
		/// </summary>
		float TubeRadius, TubeLength;
		int NbSlices;
		bool tubeDrawUpper, tubeDrawSides;
		int nbVertexDrawn;

		#region IDisposable Members
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void Dispose()
		{
		}
		#endregion

		#region IB3VisibleThing Members

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void FreeD3DResources()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void RecreateD3DResources()
		{
		}
		#endregion

		#region alpha management
		public bool AlphaEnabled
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return true; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { }
		}

		public bool NormalColoredVertex
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return true; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { }
		}
		#endregion

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Build(float radius, float length, int slices, Color aColor)
		{ }

		[MethodImpl(MethodImplOptions.NoInlining)]
		void BuildVertexBuffer() { }

		[MethodImpl(MethodImplOptions.NoInlining)]
		void FillVertexBuffer(VertexBuffer buffer) { }

		#region IB3VisibleThing Members
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void Render()
		{ }
		#endregion

		#region Calculs geometriques
		/// <summary>
		/// No ray ever hits the tube: the result is false and pickInfo marks IsPicked false with
		/// this as GeometryPicked.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override bool Intersect(Vector3 rayPos, Vector3 rayDir, out PickInfo pickInfo)
		{
			pickInfo = new PickInfo {IsPicked = false, Distance = 0, GeometryPicked = this, RayDirection = new Vector3()};
			return false;
		}
		#endregion
	}


	///<summary>Cree un objet B3 de type plan</summary> 
	public class B3TiledPlan : B3Geometry
	{
		VertexBuffer vertexBuffer = null;
		IndexBuffer indexBuffer = null;
		ushort[] Indices;
		/// <summary>
		/// The two tile colours, the bounds rectangle and the Delimiter size hold their defaults,
		/// because none of the BuildPlan overloads assigns them.
		/// </summary>
		Color color1;
		Color color2;
		RectangleF Bounds;
		SizeF Delimiter;
		int planIndexedDrawn;
		/// <summary>
		/// All of these counters stay 0 since no method increments them.
		/// </summary>
		int nbInteriorSectionPlanned, nbInteriorSectionDrawn;
		int rectCpt;
		int nbVertexPlanned, nbVertexDrawn;
		bool tiledPlanBuildIntIndex;
		bool tiledPlanDrawAll;
		bool tileMode;

		#region IDisposable Members
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void Dispose()
		{
		}
		#endregion

		#region IB3VisibleThing Members

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void FreeD3DResources()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void RecreateD3DResources()
		{
		}
		#endregion

		#region alpha management
		public bool NormalColoredVertex
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return true; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { }
		}

		/// <summary>
		/// Always reads true, yet Intersect below always returns false, so a plane reporting
		/// Pickable is never actually picked.
		/// </summary>
		public bool Pickable
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return true; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { }
		}
		#endregion

		/// <summary>
		/// Colour-pair overload; the rectangle, size and both colours are dropped without being
		/// stored.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void BuildPlan(RectangleF rectf, SizeF sizef, Color c1, Color c2)
		{ }

		/// <summary>
		/// Same as the overload above with an extra alpha argument, which is also dropped.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void BuildPlan(RectangleF rectf, SizeF sizef, Color c1, Color c2, int alpha)
		{ }

		/// <summary>
		/// Theme-based overload; the FloorThemes value is not kept.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void BuildPlan(RectangleF rectf, SizeF sizef, FloorThemes theme)
		{ }

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void BuildPlan(RectangleF rectf, SizeF sizef, FloorThemes theme, int alpha)
		{ }


		/// <summary>
		/// The flag argument has no effect, so NormalColoredVertex reads true after
		/// BuildPlan(false) as well as after BuildPlan(true).
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void BuildPlan(bool normalColoredVertex)
		{ }

		[MethodImpl(MethodImplOptions.NoInlining)]
		void FillVertexBuffer(VertexBuffer buffer) { }

		#region IB3VisibleThing Members
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void Render()
		{ }
		#endregion

		#region Calculs geometriques
		/// <summary>
		/// Fixed miss: false, IsPicked false, Distance 0, GeometryPicked this.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override bool Intersect(Vector3 rayPos, Vector3 rayDir, out PickInfo pickInfo)
		{
			pickInfo = new PickInfo {IsPicked = false, Distance = 0, GeometryPicked = this, RayDirection = new Vector3()};
			return false;
		}
		#endregion
	}


	///<summary>  Groupe permettant de construire à l'aide des methodes de cette classe un objet Camera Ralralin 3D</summary> 
	public class B3Camera : B3Group
	{
		/// <summary>
		/// Never assigned in this class, so it stays null for every camera.
		/// </summary>
		B3PyramideT Cone;
		bool fovVisible;
		/// <summary>
		/// Protected constant of 32, visible to the camera subclasses; no method here reads it.
		/// </summary>
		protected const int nbSlicesCam = 32;

		/// <summary>
		/// Returns default(B3Camera), which is null, for every camera type, device and colour, so
		/// callers must check for null before using the result.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static B3Camera CreateCamera(B3CameraTypes cameraType, Device device, Color color)
		{
			return default(B3Camera);
		}

		/// <summary>
		/// Image width, height and focal value are accepted but not stored; Cone stays null.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void BuildFieldOfView(Int32 imWidth, Int32 imHeight, Int32 focale)
		{ }

		/// <summary>
		/// Always reads true; the fovVisible field is neither read nor changed.
		/// </summary>
		public bool FieldOfViewVisible
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return true; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { }
		}

		/// <summary>
		/// Position and target are ignored, so the camera's placement is unchanged.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void PlaceCamera(Vector3 position, Vector3 target)
		{ }
	}

	/// <summary>
	/// Adds no members and behaves exactly as B3Camera.
	/// </summary>
	public class B3SphereCamera : B3Camera
	{}

	public class B3BasicCamera : B3Camera
	{}



	/// <summary>
	/// Derives from B3BasicCamera and, like it, adds nothing to B3Camera.
	/// </summary>
	public class B3InfraRedCamera : B3BasicCamera
	{}

	public class B3Camcorder : B3Camera
	{	}


	public class B3ThinLines : B3Geometry
	{
		VertexBuffer vertexBuffer = null;

		/// <summary>
		/// Both lists stay null because AddLine stores nothing.
		/// </summary>
		ArrayList lines;
		ArrayList lineColors;
		/// <summary>
		/// Stays false since no build method sets it.
		/// </summary>
		bool builded;
		int nbVertexLines;

		#region IDisposable Members
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void Dispose()
		{ }
		#endregion

		#region IB3VisibleThing Members

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void FreeD3DResources()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void RecreateD3DResources()
		{ }
		#endregion

		/// <summary>
		/// Always 0, even after any number of AddLine calls.
		/// </summary>
		public int Count
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return default(Int32); }
		}

		/// <summary>
		/// Neither the endpoints nor the colour are recorded.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void AddLine(Vector3 v1, Vector3 v2, Color aColor)
		{ }

		/// <summary>
		/// Colourless overload; likewise records nothing.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void AddLine(Vector3 v1, Vector3 v2)
		{ }

		/// <summary>
		/// Returns at once; nothing is prepared or allocated.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void PrepareRendering()
		{ }


		/// <summary>
		/// Both build methods leave vertexBuffer null and nbVertexLines at 0.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void BuildColorVertexBuffer()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void BuildVertexBuffer()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		void FillVertexBuffer(VertexBuffer buffer, bool withColors)
		{ }

		#region IB3VisibleThing Members
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void Render()
		{ }
		#endregion

		#region Calculs geometriques
		/// <summary>
		/// Returns true for every ray, while pickInfo is a newly constructed PickInfo with none of
		/// its fields set here, so the boolean and the details in pickInfo are not derived from the
		/// same test.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override bool IsCloseTo(Vector3 rayPos, Vector3 rayDir, out PickInfo pickInfo)
		{
			pickInfo = new PickInfo();
			return true;
		}

		/// <summary>
		/// Always returns null, even though IsCloseTo reports true for the same ray.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override B3Geometry IsCloseTo1(Vector3 rayPos, Vector3 rayDir, out PickInfo pickInfo)
		{
			pickInfo = new PickInfo();
			return default(B3Geometry);
		}

		/// <summary>
		/// Returns null for both the geometry array and pickInfos, so callers that loop over either
		/// must check for null first.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override B3Geometry[] IsCloseTo2(Vector3 rayPos, Vector3 rayDir, out PickInfo[] pickInfos)
		{
			pickInfos = null;
			return default(B3Geometry[]);
		}

		/// <summary>
		/// Private test that always answers false with a new, unset PickInfo.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		bool xIntersect(Vector3 rayPos, Vector3 rayDir, out PickInfo pickInfo)
		{
			pickInfo = new PickInfo();
			return default(bool);
		}
		#endregion
	}

	public class B3ConnectedLines : B3Geometry
	{
		VertexBuffer vertexBuffer = null;

		/// <summary>
		/// Point list stays null because neither Add overload stores its point.
		/// </summary>
		ArrayList lines;
		int nbVertexLines;

		#region IDisposable Members
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void Dispose()
		{ }
		#endregion

		#region IB3VisibleThing Members

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void FreeD3DResources()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void RecreateD3DResources()
		{ }
		#endregion

		/// <summary>
		/// Always 0, however many points were added.
		/// </summary>
		public int Count
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return default(Int32); }
		}

		/// <summary>
		/// The coordinates are dropped; Count stays 0.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Add(Single x, Single y, Single z)
		{ }

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Add(Vector3 pt)
		{ }

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void PrepareRendering()
		{ }

		[MethodImpl(MethodImplOptions.NoInlining)]
		void FillVertexBuffer(VertexBuffer buffer)
		{ }

		#region IB3VisibleThing Members
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void Render()
		{ }
		#endregion

		#region Calculs geometriques
		/// <summary>
		/// Unlike the closed shapes above, this returns true for every ray, with an unset PickInfo.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override bool Intersect(Vector3 rayPos, Vector3 rayDir, out PickInfo pickInfo)
		{
			pickInfo = new PickInfo();
			return true;
		}

		/// <summary>
		/// Also true for every ray, with a new PickInfo that carries nothing from the ray.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override bool IsCloseTo(Vector3 rayPos, Vector3 rayDir, out PickInfo pickInfo)
		{
			pickInfo = new PickInfo();
			return true;
		}

		/// <summary>
		/// Returns null, so a caller cannot get a geometry from this even when IsCloseTo reports
		/// true.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override B3Geometry IsCloseTo1(Vector3 rayPos, Vector3 rayDir, out PickInfo pickInfo)
		{
			pickInfo = new PickInfo();
			return default(B3Geometry);
		}

		/// <summary>
		/// Yields null both as the return value and in pickInfos.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override B3Geometry[] IsCloseTo2(Vector3 rayPos, Vector3 rayDir, out PickInfo[] pickInfos)
		{
			pickInfos = null;
			return default(B3Geometry[]);
		}

		/// <summary>
		/// Private check that always returns false, which disagrees with Intersect and IsCloseTo
		/// for the same ray.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		bool IsPicked(Vector3 rayPos, Vector3 rayDir, out PickInfo pickInfo)
		{
			pickInfo = new PickInfo();
			return default(bool);
		}
		#endregion
	}

}
