// Stands in for SlimDX.DataStream (memory handed out by a locked buffer): reads and writes structures
// in a byte array, in order.
using System;
using System.Runtime.InteropServices;

namespace SlimDX
{
    public class DataStream : IDisposable
    {
        readonly byte[] data;
        int position;

        public DataStream(byte[] data) { this.data = data; }

        /// <summary>Reads the next count elements of the stream.</summary>
        public T[] ReadRange<T>(int count) where T : struct
        {
            T[] result = new T[count];
            int size = Marshal.SizeOf(typeof(T));
            GCHandle handle = GCHandle.Alloc(data, GCHandleType.Pinned);
            try
            {
                for (int i = 0; i < count; i++, position += size)
                    result[i] = (T)Marshal.PtrToStructure(handle.AddrOfPinnedObject() + position, typeof(T));
            }
            finally { handle.Free(); }
            return result;
        }

        /// <summary>Writes one element at the current position.</summary>
        public void Write<T>(T value) where T : struct
        {
            GCHandle handle = GCHandle.Alloc(data, GCHandleType.Pinned);
            try { Marshal.StructureToPtr(value, handle.AddrOfPinnedObject() + position, false); }
            finally { handle.Free(); }
            position += Marshal.SizeOf(typeof(T));
        }

        public void Dispose() { }
    }
}
