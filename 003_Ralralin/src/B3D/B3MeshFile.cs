/*
 * Mesh subclass that holds a mesh file name and a texture file name, both readable by anyone but
 * settable only inside the class. Its CreateMesh override is empty, so a device reset through
 * RecreateD3DResources builds no mesh.
 */
using System.Runtime.CompilerServices;
using SlimDX.Direct3D9;
using SlimDX;

namespace Ralralin.B3D
{
    public class B3MeshFile : B3Mesh
    {
        string filename;
        string textureFilename;

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void CreateMesh()
        {            
        }

        public string Filename
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return filename; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            private set { filename = value; }
        }

        public string TextureFilename
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return textureFilename; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            private set { textureFilename = value; }
        }
    }
}
