/*
 * Base for mesh-backed geometry, holding a Direct3D9 material, a mesh and an optional texture.
 * Setting Color copies the colour into the material's ambient, diffuse and emissive terms. Render
 * sets the alpha blend state, material, world transform and texture stage states, draws subset 0
 * of the mesh, and then turns alpha blending off. FreeD3DResources releases the mesh and texture,
 * and RecreateD3DResources rebuilds them through the virtual CreateMesh. Here CreateMesh does
 * nothing, so a subclass must supply the mesh.
 */
using System.Runtime.CompilerServices;
using SlimDX.Direct3D9;
using SlimDX;
using System.Drawing;

namespace Ralralin.B3D
{
    public class B3Mesh : B3Geometry
    {
        protected SlimDX.Direct3D9.Material material;
        protected SlimDX.Direct3D9.Mesh mesh;

        bool alphaEnabled;
        SlimDX.Direct3D9.Texture texture;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Dispose()
        {
            if (mesh != null)
                mesh.Dispose();

            if (texture != null)
                texture.Dispose();
        }

        public override Color Color
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return base.Color;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                base.Color = value;
                // The base setter runs first, so the colour field read here already holds the new
                // value.
                material.Ambient = color;
                material.Diffuse = color;
                material.Emissive = color;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void FreeD3DResources()
        {
            if (mesh != null)
                mesh.Dispose();

            // The texture is set to null after disposal, so Render takes the untextured branch
            // until a subclass assigns a new one through the protected setter.
            if (texture != null)
            {
                texture.Dispose();
                texture = null;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void RecreateD3DResources()
        {
            // Any subclass that has a mesh must override CreateMesh. Without that, nothing is
            // rebuilt after a device reset.
            CreateMesh();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void CreateMesh()
        {
        }
        
        public virtual Vector3 Size
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return new Vector3(); }
        }       
        public bool AlphaEnabled
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return alphaEnabled; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                alphaEnabled = value;
            }
        }
        public Texture Texture
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return texture; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            protected set { texture = value; }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Render()
        {
            // Render expects mesh to have been created, because DrawSubset is called with no null
            // check.
            Device.SetRenderState(RenderState.AlphaBlendEnable, AlphaEnabled);
            Device.Material = material;
            Device.SetTransform(TransformState.World, mtrxWorld);

            if (texture != null)
            {
                Device.SetTexture(0, texture);
                // ToArgb returns an int, which is negative when alpha is 128 or more, so unchecked
                // lets the cast to uint keep the same bits.
                Device.SetRenderState(RenderState.TextureFactor, unchecked((uint)Color.ToArgb()));
                // SelectArg2 takes the output alpha from AlphaArgument2, the texture, so the
                // diffuse alpha set as the first argument is not used by this operation.
                Device.SetTextureStageState(0, TextureStage.AlphaOperation, TextureOperation.SelectArg2);
                Device.SetTextureStageState(0, TextureStage.AlphaArgument1, (int)TextureArgument.Diffuse);
                Device.SetTextureStageState(0, TextureStage.AlphaArgument2, (int)TextureArgument.Texture);
                // Disabling stage 1 ends the texture cascade after stage 0.
                Device.SetTextureStageState(1, TextureStage.ColorOperation, TextureOperation.Disable);
            }
            else
                Device.SetTexture(0, null);

            mesh.DrawSubset(0);

            // Alpha blending is reset here so geometry drawn next does not inherit this mesh's
            // setting.
            Device.SetRenderState(RenderState.AlphaBlendEnable, false);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool Intersect(Vector3 rayPos, Vector3 rayDir, out PickInfo pickInfo)
        {           
            pickInfo = new PickInfo();
            // A miss is reported with the largest float as its distance, together with a false
            // result.
            pickInfo.distance = float.MaxValue;
            return false;           
        }
    }
}
