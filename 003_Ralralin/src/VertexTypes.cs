namespace Ralralin
{
    namespace B3D
    {
		/// <summary>
		/// Each type decides whether the vertices carry colors, normals, or both.
		/// </summary>
		public enum VertexTypes
		{
			VertexPositionColored,		// One color for all surface, colors are defined by vertices
			VertexPositionNormal,		// single color, lights are defined by normals on vertices
			VertexPositionNormalColored,// color and lights are defined by vertices
        }
	}
}
