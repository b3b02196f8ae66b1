namespace Ralralin
{
    namespace B3D
    {
		/// <summary>
		/// Each comment gives the axis mapping from the file's frame. For example, RightHandYUp
		/// takes x,y,z to x,z,-y.
		/// </summary>
		public enum GeneralWorldTransform : int
		{
			Neutral = 0,
			RightHandZUp = 1,       // Z Up = x,-y,z       3D Studio Max
			RightHandYUp = 2,       // Y UP = x,z,-y       Patterns Mesh,
			LeftHandZUp = 3,	    // Z Up = -x,y,z       SketchUp, ply
			LeftHandYUp = 4,	    // y Up = -x,z,y       Unity, ase, obj
		}
	}
}
