/*
 * Four camera kinds with explicit int values 0 through 3, so stored numbers keep their meaning.
 */
using System.Runtime.CompilerServices;

namespace Ralralin
{
    namespace B3D
    {
		public enum B3CameraTypes : int
		{
			Sphere = 0,
			Basic = 1,
			InfraRed = 2,
			Camcorder = 3
		}
    }
}
