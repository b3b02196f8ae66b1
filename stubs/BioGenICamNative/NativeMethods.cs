// Stands in for the native half of the BioGenICam library (C++ heap, the native blobs finder's
// state, the GPU capability check) and for quartz.dll's AMGetErrorTextW. No GPU is found here.
namespace BioGenICam
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// State of the native blobs finder: the image size, the threshold and a label per pixel.
    /// </summary>
    public unsafe struct BlobsFinder
    {
        public int width;
        public int height;
        public int threshold;
        public int minSize;
        public int maxSize;
        public int* labels;
    }

    public static unsafe class NativeMethods
    {
        public static void* New(ulong count) => (void*)Marshal.AllocHGlobal((IntPtr)(long)count);

        public static void Delete(void* p)
        {
            if (p != null)
                Marshal.FreeHGlobal((IntPtr)p);
        }

        public static void DestroyBlobsFinder(BlobsFinder* finder)
        {
            if (finder != null && finder->labels != null)
            {
                Delete(finder->labels);
                finder->labels = null;
            }
        }

        /// <summary>
        /// The GPU encoder check: no CUDA/NVENC device here.
        /// </summary>
        public static bool chklen(int device) => false;

        public static uint AMGetErrorTextW(int hr, char* buffer, uint maxLen)
        {
            string text = "Error 0x" + hr.ToString("X8") + ".";
            int n = (int)Math.Min((uint)text.Length, maxLen - 1);
            for (int i = 0; i < n; i++)
                buffer[i] = text[i];
            buffer[n] = '\0';
            return (uint)n;
        }
    }
}
