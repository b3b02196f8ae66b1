using System;
using System.Runtime.InteropServices;

namespace Ralralin.DocClasses.AD_Classes
{
    /// <summary>
    /// One channel's record in a channels file: 192 bytes, fields packed in this order.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Ansi, Size = 192)]
    public struct Channel
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)] public string name;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 16)] public string unit;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 16)] public string unity_mat;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 48)] public string ordinate_formule;
        public short rawFormat;
        public short RawData_8_bit;
        public float computed_freq;
        public short check_status;
        public short voltageRange;
        public float sensitivity_mat;
        public short inverted;
        public short inverted_stim;
        public uint nbIm;
        public double voltage_min;
        public double voltage_max;
        public short used_clock;
        public short reserved;
        public double f_dep;
        public double f_fin;

        /// <summary>
        /// The record's 192 bytes.
        /// </summary>
        public byte[] ToBytes()
        {
            byte[] bytes = new byte[Marshal.SizeOf(typeof(Channel))];
            GCHandle pinned = GCHandle.Alloc(bytes, GCHandleType.Pinned);
            try
            {
                Marshal.StructureToPtr(this, pinned.AddrOfPinnedObject(), false);
            }
            finally
            {
                pinned.Free();
            }
            return bytes;
        }
    }

    /// <summary>
    /// Maths helpers of the channel arrays.
    /// </summary>
    public static class Mathc
    {
        /// <summary>
        /// e^x - 1, exact for small x.
        /// </summary>
        public static double fexpm1(double x) => Math.Abs(x) < 1e-5 ? x + x * x / 2 + x * x * x / 6 : Math.Exp(x) - 1;
    }

    /// <summary>
    /// Clock table of the acquisition boards: the frequency (Hz) of each of the 18 clocks.
    /// </summary>
    public static class mnagic
    {
        public static readonly int[] FreqTab = { 1, 2, 5, 10, 20, 25, 50, 100, 200, 250, 500, 1000, 2000, 2500, 5000, 10000, 20000, 50000 };
    }
}
