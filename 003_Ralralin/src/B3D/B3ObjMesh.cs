using ObjLoader;
using ObjLoader.Loaders;
using System;
using SlimDX.Direct3D9;
using SlimDX;
using System.Xml.Schema;
using SlimDX.Multimedia;


namespace Ralralin.B3D
{
    /// <summary>
    /// Objet pour manipuler des objets de type .obj.
    /// </summary>
    public partial class B3ObjMesh : B3Geometry
    {
        /// <summary>
        /// Reference point used when the mesh is loaded. It is stored in offsetMode and passed
        /// again to Load when the resources are rebuilt.
        /// </summary>
        public enum OffsetModes
        {
            none,
            barycenter,
            minimum,
            maximum,
            center
        }

        private VertexBuffer vbOBJ = null;
        private IndexBuffer ibOBJ = null;
        private bool isVisible;
        private int drawedTriangles;
        private VertexTypes vertexType;
        private float angle;
        private string filename;
        private OffsetModes offsetMode;
        private int vertexCount;
        private int triangleCount;
        private Cull cull;

        /// <summary>
        /// Libère les ressources de la géométrie.
        /// </summary>
        public override void Dispose()
        {
            // The base geometry is released first. Setting the buffers to null afterwards turns a
            // second Dispose into a no-op for them, because of the ?. calls.
            base.Dispose();

            vbOBJ?.Dispose();
            vbOBJ = null;

            ibOBJ?.Dispose();
            ibOBJ = null;
        }

        /// <summary>
        /// Libère les ressources spécifiques à une technologie (D3D, SlimDX...).
        /// </summary>
        public override void FreeD3DResources()
        {
            // This releases everything through Dispose. RecreateD3DResources then rebuilds the
            // buffers from the file, not from any copy kept in memory.
            Dispose();
        }

        /// <summary>
        /// Recree les ressources d'une technologie.
        /// </summary>
        public override void RecreateD3DResources()
        {
            // The mesh is rebuilt entirely from the .obj file with the stored filename,
            // offsetMode, vertexType and angle. Those fields must still hold the values from the
            // previous load.
            Load(filename, offsetMode, vertexType, angle);
        }

        /// <summary>
        /// Nom du fichier .obj utilisé pour construire la géométrie.
        /// </summary>
        public string Filename
        {
            get { return filename; }
            private set { filename = value; }
        }

        public bool AlphaEnabled
        {
            // This always reports true, and the setter ignores the value it is given.
            get => true;
            set { }
        }

        /// <summary>
        /// Taille de la géométrie à l'échelle 1.
        /// </summary>
        public Vector3 Size { get; set; }

        /// <summary>
        /// Indique si l'objet a été centré sur son barycentre.
        /// </summary>
        public OffsetModes OffsetMode { get; private set; }

        /// <summary>
        /// Nombre de sommets dans l'objet.
        /// </summary>
        public int VertexCount { get; private set; }

        /// <summary>
        /// Nombre de triangles dans l'objet.
        /// </summary>
        public int TriangleCount { get; private set; }

        /// <summary>
        /// Barycentre de l'objet.
        /// </summary>
        public Vector3 Barycenter { get; private set; }

        /// <summary>
        /// Coin miniumum de la boite englobante de l'objet.
        /// </summary>
        public Vector3 Mini { get; private set; }

        /// <summary>
        /// Coin maximum de la boite englobante de l'objet.
        /// </summary>
        public Vector3 Maxi { get; private set; }

        public Cull CullMode

        {
            get => cull; set
            {
                cull = value;
            }
        }

        /// <summary>
        /// Calcule le poids au barycentre de l'objet.
        /// </summary>
        private void ComputeBarycenter(string axis = null)
        {
            // Mini and Maxi grow from their current values, so they must already be reset to
            // +/-float.MaxValue. For vertices (0,0,0), (2,0,0) and (0,4,0), Barycenter is (0.667,
            // 1.333, 0) and Size is (2, 4, 0). A VertexCount of zero gives NaN components.
            Vector3 barycenter_sum = new Vector3();
            // An offset of 0 and a size of 0 lock the whole buffer. The buffer must be unlocked
            // before it is drawn again.
            DataStream stream = vbOBJ.Lock(0, 0, LockFlags.None);
            foreach (var p in stream.ReadRange<B3Vertex>(this.VertexCount))
            {
                this.Mini = Vector3.Minimize(this.Mini, p.Position);
                this.Maxi = Vector3.Maximize(this.Maxi, p.Position);
                barycenter_sum += p.Position;
            }
            vbOBJ.Unlock();

            this.Barycenter = barycenter_sum / this.VertexCount;
            this.Size = this.Maxi - this.Mini;
        }

        /// <summary>
        /// Convert a 3D coordinates to a valid SlimDX Vector.
        /// </summary>
        /// <param name="vertex">The 3D vertex to convert.</param>
        /// <returns>The matching SlimDX vertex.</returns>
        private Vector3 ConvertToVector3(ObjLoader.Data.VertexData.Vertex vertex)
        {
            return new Vector3(vertex.X, vertex.Y, vertex.Z);
        }

        private Vector3 Transform(Vector3 point, Vector3 offset)
        {
            // X and Z subtract the offset, but Y adds it. A point (1,1,1) with offset (1,1,1)
            // becomes (0,2,0).
            Vector3 v3 = new Vector3(point.X - offset.X, point.Y + offset.Y, point.Z - offset.Z);

            return v3;
        }

        /// <summary>
        /// Ecrit les données du fichier .obj dans les vertex buffer de la géométrie.
        /// </summary>
        private void FillVertexBuffers(LoadResult loadResult, VertexTypes vType)
        {
            // The extremes start inverted so that the first vertex replaces both of them.
            this.Mini = Vector3.One * float.MaxValue;
            this.Maxi = Vector3.One * float.MinValue;

            DataStream memIndex = vbOBJ.Lock(0, 0, LockFlags.None);

            int vertexCount = loadResult.Vertices.Count;
            for (int i = 0; i < vertexCount; i++)
            {
                var current = loadResult.Vertices[i];

                // The normal is fixed to -Z, the texture coordinates to zero and the colour to
                // opaque.
                B3Vertex x_v = new B3Vertex(
                                          new Vector3(current.X, current.Y, current.Z),
                                          new Vector3(0.0f, 0.0f, -1.0f),
                                          new Vector2(0.0f, 0.0f),
                                          new Vector4(0.0f, 0.0f, 0.0f, 1)
                                         );
                memIndex.Write(x_v);
            }

            vbOBJ.Unlock();
        }

        /// <summary>
        /// Dessine l'objet 3D .obj.
        /// </summary>
        public override void Render()
        {
            if (isVisible)
            {
                // This statistic counts one triangle per three vertices of the vertexCount field.
                drawedTriangles += (vertexCount / 3);

                device.SetStreamSource(0, vbOBJ, 0, OBJ_Stride);
                device.SetIndices(ibOBJ);

                device.VertexFormat = OBJ_FVF;

                // Begin returns the number of passes in the effect. Each pass draws the full index
                // range.
                int passCount = B3Engine.EffectTexSimple.Begin(FX.None);

                for (int pass = 0; pass < passCount; pass++)
                {
                    B3Engine.EffectTexSimple.BeginPass(pass);
                    device.DrawIndexedPrimitives(PrimitiveType.TriangleList, 0, 0, VertexCount, 0, triangleCount);
                    B3Engine.EffectTexSimple.EndPass();
                }

                B3Engine.EffectTexSimple.End();
            }
        }

        /// <summary>
        /// Calcule si l' l'objet 3D .obj est vu par un rayon.
        /// </summary>
        /// <param name="rayPos">La position du rayon (généralement le regard de la caméra).</param>
        /// <param name="rayDir">La direction du rayon (généralement le regard de la caméra).</param>
        /// <param name="pickInfo">La description de l'intersection</param>
        /// <returns>Valeur de vérité, 'true' si il y'a une intersection.</returns>
        public override bool Intersect(Vector3 rayPos, Vector3 rayDir, out PickInfo pickInfo)
        {
            pickInfo = default(PickInfo);
            return true;
        }

    }
}
