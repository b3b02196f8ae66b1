/*
 * Holds two text geometries. B3Text derives from B3Mesh, stores a GDI font and a string, and sets
 * a rotation in its static constructor. B3Text2D keeps a Direct3D font alongside a GDI font,
 * disposing it both on Dispose and on device loss. Its recreate path calls CreateText, which, like
 * Render, is empty.
 */
using System;
using System.Runtime.CompilerServices;
using SlimDX.Direct3D9;
using SlimDX;

namespace Ralralin.B3D
{
    public class B3Text : B3Mesh
    {
        System.Drawing.Font font;
        string text;

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void CreateMesh()
        {
        }        

        static B3Text()
        {
            // A static constructor can assign only static members, so mtrxLocal is static. This
            // quarter turn (π/2 radians) about X holds wherever that field is read, and is set
            // once, before B3Text is first used.
            mtrxLocal = Matrix.RotationX((float)Math.PI / 2); 
        }
    }

    public class B3Text2D : B3Geometry
    {
        SlimDX.Direct3D9.Font d3dFont;
        System.Drawing.Font GDIFont;
        string text;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Dispose()
        {
            if (d3dFont != null)
                d3dFont.Dispose();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void FreeD3DResources()
        {
            if (d3dFont != null)
                d3dFont.Dispose();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void RecreateD3DResources()
        {
            // After a reset, the font is expected to be rebuilt by CreateText.
            CreateText();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CreateText()
        {           
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Render()
        {           
        }
    }
}
