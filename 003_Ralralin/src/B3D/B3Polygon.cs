/*
 * Defines primitive meshes derived from B3Mesh that build themselves from their own shape fields.
 * Each CreateMesh makes a SlimDX primitive on Device, then locks its vertex buffer and replaces
 * every normal with the vertex position transformed by mtrxLocal. Size reports the shape's
 * bounding extents from the same fields, with no transform.
 */
using SlimDX.Direct3D9;
using SlimDX;
using System.Runtime.CompilerServices;
using System.Drawing;


namespace Ralralin.B3D
{
    public class B3Polygon : B3Mesh
    {
        float cloth_width;
        int cloth_division;

        protected override void CreateMesh()
        {
            
        }    
    }

    public class B3Box : B3Mesh
    {
            /// <summary>
            /// Read by CreateMesh, so these must be set before the mesh is built.
            /// </summary>
            public float width, height, depth;

            protected override void CreateMesh()
            {
                // The box is centred on the origin with the given extents.
                mesh = Mesh.CreateBox(Device, width, height, depth);

                Vertex[] vertices;
                using (VertexBuffer vb = mesh.VertexBuffer)
                {
                    // Locking with offset 0 and size 0 maps the whole vertex buffer.
                    vertices = vb.Lock<Vertex>(0, 0, LockFlags.None);

                    for (int i = 0; i < vertices.Length; i++)
                    {
                        // w = 1 lets the translation part of mtrxLocal apply, as it would to a
                        // point.
                        Vector4 p = new Vector4(vertices[i].Position, 1.0f);
                        p = Vector4.Transform(p, mtrxLocal);
                        // The normal is replaced by the vertex position transformed by mtrxLocal,
                        // not by a true surface normal.
                        vertices[i].Normal = p.XYZ();
                        // Repeats the texture ten times along U.
                        vertices[i].TextureCoordinate.X *= 10;
                    }

                    // The vertex changes take effect only once the buffer is unlocked; the using
                    // block then releases this reference to the buffer.
                    vb.Unlock();
                }
            }

            /// <summary>
            /// Reports the extents exactly as given, regardless of mtrxLocal.
            /// </summary>
            public override Vector3 Size
            {
                [MethodImpl(MethodImplOptions.NoInlining)]
                get { return new Vector3(width, height, depth); }
            }
        }

        public class B3Cylinder : B3Mesh
        {
            /// <summary>
            /// lenth is the extent along the cylinder's axis, which Size reports as its y.
            /// </summary>
            float lenth, maxRadius, minRadius;
            int slices, stacks;

            [MethodImpl(MethodImplOptions.NoInlining)]
            protected override void CreateMesh()
            {
                // minRadius is passed as the first radius and maxRadius as the second.
                mesh = Mesh.CreateCylinder(Device, minRadius, maxRadius, lenth, slices, stacks);


                Vertex[] vertices;
                using (VertexBuffer vb = mesh.VertexBuffer)
                {
                    vertices = vb.Lock<Vertex>(0, 0, LockFlags.None);
                    for (int i = 0; i < vertices.Length; i++)
                    {
                        Vector4 p = new Vector4(vertices[i].Position, 1.0f);
                        p = Vector4.Transform(p, mtrxLocal);
                        // The same position-for-normal replacement as in B3Box, without the
                        // texture scaling.
                        vertices[i].Normal = p.XYZ();
                    }
                    vb.Unlock();
                }
            }        

            public override Vector3 Size
            {
                [MethodImpl(MethodImplOptions.NoInlining)]
                get { return new Vector3(2 * maxRadius, lenth, 2 * maxRadius); }
            }
        }

        /// <summary>
        /// Declares nothing of its own and behaves as B3Cylinder.
        /// </summary>
        internal class InternalCylinder : B3Cylinder
        {
        }

        public class B3Sphere : B3Mesh
        {
            float radius;
            int slices, stacks;

            [MethodImpl(MethodImplOptions.NoInlining)]
            protected override void CreateMesh()
            {
                // A sphere of the given radius, split into slices around its axis and stacks along
                // it.
                mesh = Mesh.CreateSphere(Device, radius, slices, stacks);

                Vertex[] vertices;
                using (VertexBuffer vb = mesh.VertexBuffer)
                {
                    vertices = vb.Lock<Vertex>(0, 0, LockFlags.None);
                    for (int i = 0; i < vertices.Length; i++)
                    {
                        Vector4 p = new Vector4(vertices[i].Position, 1.0f);
                        p = Vector4.Transform(p, mtrxLocal);
                        vertices[i].Normal = p.XYZ();
                    }
                    vb.Unlock();
                }
            }

            public override Vector3 Size
            {
                [MethodImpl(MethodImplOptions.NoInlining)]
                get { return new Vector3(2 * radius, 2 * radius, 2 * radius); }            
            }
        }

        public class B3Torus : B3Mesh
        {
            float innerRadius,outerRadius;
            int sides, rings;

            [MethodImpl(MethodImplOptions.NoInlining)]
            protected override void CreateMesh()
            {
                // innerRadius is the radius of the tube and outerRadius the distance from the
                // centre to the tube's centre line.
                mesh = Mesh.CreateTorus(Device, innerRadius, outerRadius, sides, rings);

                Vertex[] vertices;
                using (VertexBuffer vb = mesh.VertexBuffer)
                {
                    vertices = vb.Lock<Vertex>(0, 0, LockFlags.None);
                    for (int i = 0; i < vertices.Length; i++)
                    {
                        Vector4 p = new Vector4(vertices[i].Position, 1.0f);
                        p = Vector4.Transform(p, mtrxLocal);
                        vertices[i].Normal = p.XYZ();
                    }
                    vb.Unlock();
                }
            }

            public override Vector3 Size
            {
                [MethodImpl(MethodImplOptions.NoInlining)]
                get { return new Vector3(2 * (outerRadius + innerRadius), 2 * (outerRadius + innerRadius), 2 * innerRadius); }
            }
        }

        internal class InternalMesh : B3Mesh
        {
        }
    }
