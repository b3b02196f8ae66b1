using System.Collections.Generic;
using SlimDX;
using SN = System.Numerics;

namespace Ralralin.DocClasses.Variable_Classes
{
    /// <summary>
    /// Angle handlers by name: each gives the rotation of one orientation relative to another.
    /// </summary>
    public class ViconAngle
    {
        static readonly Dictionary<string, ViconAngle> handlers = new Dictionary<string, ViconAngle> { { "Movia", new ViconAngle() } };

        /// <summary>The handler registered under that name, or null.</summary>
        public static ViconAngle GetAngleHandler(string name) => handlers.TryGetValue(name, out var handler) ? handler : null;

        /// <summary>The rotation that takes the origin orientation to the target one, in the origin's frame.</summary>
        public Quaternion getRelativeRotation(Quaternion origin, Quaternion target)
            => SN.Quaternion.Conjugate(origin) * (SN.Quaternion)target;
    }
}
