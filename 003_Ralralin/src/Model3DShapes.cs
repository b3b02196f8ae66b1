/*
 * Five primitive shape kinds with implicit values, box 0 through sphere 4.
 */
namespace Ralralin
{
    namespace B3D
    {
		public enum Model3DShapes
		{
			box, 
			cylinder,
			tube,
			cone,
			sphere
		}
	}
}
