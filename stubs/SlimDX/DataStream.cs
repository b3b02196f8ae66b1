// Stands in for SlimDX.DataStream (memory handed out by a locked buffer): it holds the buffer's elements
// and reads them back in order.
using System;
using System.Collections.Generic;

namespace SlimDX
{
    public class DataStream : IDisposable
    {
        readonly Array items;
        int position;

        public DataStream(Array items) { this.items = items; }

        /// <summary>Reads the next count elements of the stream.</summary>
        public T[] ReadRange<T>(int count) where T : struct
        {
            T[] result = new T[count];
            Array.Copy(items, position, result, 0, count);
            position += count;
            return result;
        }

        /// <summary>Writes one element at the current position.</summary>
        public void Write<T>(T value) where T : struct
        {
            items.SetValue(value, position++);
        }

        public void Dispose() { }
    }
}
