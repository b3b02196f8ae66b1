// Stands in for SlimDX.Direct3D9 (the Direct3D 9 renderer, which can't run here): a plain device that
// accepts the calls and draws nothing, and the resources and enums the 3D view uses.
using System;
using System.Runtime.InteropServices;

namespace SlimDX.Direct3D9
{
    public enum CreateFlags { None = 0, SoftwareVertexProcessing = 0x20, HardwareVertexProcessing = 0x40 }
    public enum Usage { None = 0, WriteOnly = 0x8 }
    public enum LockFlags { None = 0, ReadOnly = 0x10, Discard = 0x2000 }
    public enum FillMode { Point = 1, Wireframe = 2, Solid = 3 }
    public enum ShadeMode { Flat = 1, Gouraud = 2, Phong = 3 }
    public enum Cull { None = 1, Clockwise = 2, Counterclockwise = 3 }
    public enum ZBufferType { DontUseZBuffer = 0, UseZBuffer = 1, UseWBuffer = 2 }
    public enum LightType { Point = 1, Spot = 2, Directional = 3 }
    public enum PrimitiveType { PointList = 1, LineList = 2, LineStrip = 3, TriangleList = 4, TriangleStrip = 5, TriangleFan = 6 }
    public enum TransformState { View = 2, Projection = 3, World = 256 }
    public enum FX { None = 0 }
    public enum RenderState
    {
        ZEnable = 7, FillMode = 8, ShadeMode = 9, CullMode = 22, AlphaBlendEnable = 27, Lighting = 137, Ambient = 139,
        TextureFactor = 60, SpecularEnable = 29, NormalizeNormals = 143,
    }
    public enum TextureStage { ColorOperation = 1, ColorArg1 = 2, ColorArg2 = 3, AlphaOperation = 4, AlphaArg1 = 5, AlphaArg2 = 6, AlphaArgument1 = AlphaArg1, AlphaArgument2 = AlphaArg2 }
    public enum TextureOperation { Disable = 1, SelectArg1 = 2, SelectArg2 = 3, Modulate = 4 }
    public enum TextureArgument { Diffuse = 0, Current = 1, Texture = 2, TFactor = 3 }
    [Flags] public enum VertexFormat { None = 0, Position = 0x2, Normal = 0x10, Diffuse = 0x40, Texture1 = 0x100 }

    public struct Material
    {
        public Color4 Ambient;
        public Color4 Diffuse;
        public Color4 Emissive;
        public Color4 Specular;
        public float Power;
    }

    public struct Light
    {
        public LightType Type;
        public Color4 Diffuse;
        public Color4 Specular;
        public Color4 Ambient;
        public Vector3 Position;
        public Vector3 Direction;
        public float Range;
        public float Falloff;
        public float Attenuation0;
        public float Attenuation1;
        public float Attenuation2;
        public float Theta;
        public float Phi;
    }

    /// <summary>A device that keeps the state it is given and draws nothing.</summary>
    public class Device : IDisposable
    {
        public Material Material { get; set; }
        public VertexFormat VertexFormat { get; set; }

        /// <summary>
        /// Render states, transforms, textures, lights, streams and draw calls are discarded and
        /// only Material and VertexFormat keep their values, whereas Direct3D applies all of them
        /// to the pipeline.
        /// </summary>
        public void SetRenderState(RenderState state, bool value) { }
        public void SetRenderState(RenderState state, int value) { }
        public void SetRenderState(RenderState state, uint value) { }
        public void SetRenderState<T>(RenderState state, T value) where T : struct { }
        public void SetTransform(TransformState state, Matrix value) { }
        public void SetTexture(int sampler, Texture texture) { }
        public void SetTextureStageState(int stage, TextureStage type, TextureOperation value) { }
        public void SetTextureStageState(int stage, TextureStage type, int value) { }
        public void SetLight(int index, Light light) { }
        public void EnableLight(int index, bool enable) { }
        public void SetStreamSource(int stream, VertexBuffer buffer, int offset, int stride) { }
        public void SetIndices(IndexBuffer indices) { }
        public void DrawIndexedPrimitives(PrimitiveType type, int baseVertexIndex, int minVertexIndex, int numVertices, int startIndex, int primitiveCount) { }
        public void Dispose() { }
    }

    public enum Pool { Default = 0, Managed = 1, SystemMemory = 2 }

    /// <summary>A vertex buffer in memory.</summary>
    public class VertexBuffer : IDisposable
    {
        readonly byte[] data;
        Action writeBack;

        public VertexBuffer(Device device, int sizeInBytes, Usage usage, VertexFormat format, Pool pool) { data = new byte[sizeInBytes]; }

        /// <summary>
        /// Offset, size and flags are ignored and the whole buffer is always handed out, while
        /// Direct3D locks just the given range unless size is 0.
        /// </summary>
        public DataStream Lock(int offset, int size, LockFlags flags) => new DataStream(data);
        public T[] Lock<T>(int offset, int size, LockFlags flags) where T : struct
        {
            T[] vertices = new DataStream(data).ReadRange<T>(data.Length / Marshal.SizeOf(typeof(T)));
            writeBack = () =>
            {
                var stream = new DataStream(data);
                foreach (T v in vertices)
                    stream.Write(v);
            };
            return vertices;
        }
        /// <summary>Takes back the changes made to the array the last Lock&lt;T&gt; handed out.</summary>
        public void Unlock()
        {
            writeBack?.Invoke();
            writeBack = null;
        }
        public void Dispose() { }
    }

    public class IndexBuffer : IDisposable
    {
        public IndexBuffer(Device device, int sizeInBytes, Usage usage, Pool pool, bool sixteenBit) { }

        public void Dispose() { }
    }

    public class VertexDeclaration : IDisposable
    {
        public void Dispose() { }
    }

    public class Texture : IDisposable
    {
        public void Dispose() { }
    }

    public class Font : IDisposable
    {
        public void Dispose() { }
    }

    /// <summary>A mesh; the shapes come back without vertices, as nothing is drawn.</summary>
    public class Mesh : IDisposable
    {
        public VertexBuffer VertexBuffer { get; } = new VertexBuffer(null, 0, Usage.None, VertexFormat.None, Pool.Managed);

        public static Mesh CreateBox(Device device, float width, float height, float depth) => new Mesh();
        public static Mesh CreateCylinder(Device device, float radius1, float radius2, float length, int slices, int stacks) => new Mesh();
        public static Mesh CreateSphere(Device device, float radius, int slices, int stacks) => new Mesh();
        public static Mesh CreateTorus(Device device, float innerRadius, float outerRadius, int sides, int rings) => new Mesh();

        public void DrawSubset(int subset) { }
        public void Dispose() { }
    }

    public class Line : IDisposable
    {
        public enum Flags { None = 0 }

        public Line(Device device) { }

        public float Width { get; set; }
        public void Begin(Flags flags) { }
        public void DrawTransform(Vector3[] vertices, ref Matrix transform, Color4 color) { }
        public void End() { }
        public void OnLostDevice() { }
        public void OnResetDevice() { }
        public void Dispose() { }
    }

    /// <summary>An effect with one pass that draws nothing.</summary>
    public class Effect : IDisposable
    {
        /// <summary>
        /// Always reports one pass, whereas Direct3D returns the pass count of the effect's current
        /// technique.
        /// </summary>
        public int Begin(FX flags) => 1;
        public void BeginPass(int pass) { }
        public void EndPass() { }
        public void End() { }
        public void Dispose() { }
    }
}
