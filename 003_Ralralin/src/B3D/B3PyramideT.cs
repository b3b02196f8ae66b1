/*
 * Declares a pyramid shape built as a B3Group, so it inherits the group's child list, transform
 * propagation down the tree and rendering of visible children. It adds an alpha flag and a private
 * builder sized by a height, a top side length and a largest side length, plus a colour.
 */
using System.Runtime.CompilerServices;
using SlimDX;
using SlimDX.Direct3D9;

namespace Ralralin.B3D
{
    public class B3PyramideT : B3Group
    {
        bool _AlphaEnabled = false;
        // -------------------------------------------------------------------
        public bool AlphaEnabled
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
        // -------------------------------------
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CreateConicPyramideTop(float pyrHeight, float pyrQuadTopSideLength, float pyrQuadMaxSideLength, System.Drawing.Color color)
        {
        }
    }

}
