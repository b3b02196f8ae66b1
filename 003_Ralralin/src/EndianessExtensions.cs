/*
 * Reverses the byte order of 16- and 32-bit integers and of float and double values. Each overload
 * gets the value's bytes from BitConverter, reverses the array and reads it back as the same type.
 */
using System;

using System.Linq;




namespace Ralralin
{
    public static class EndianessExtensions
    {
        public static UInt16 SwapEndian(this UInt16 a1)
        {
            byte[] btSwap = BitConverter.GetBytes(a1);
            // Reversing the array swaps the bytes whatever the machine's own order is, so a UInt16
            // 0x1234 comes back as 0x3412.
            Array.Reverse(btSwap);

            return BitConverter.ToUInt16(btSwap, 0);
        }

        public static Int16 SwapEndian(this Int16 a1)
        {
            byte[] btSwap = BitConverter.GetBytes(a1);
            Array.Reverse(btSwap);

            return BitConverter.ToInt16(btSwap, 0);
        }

        public static Int32 SwapEndian(this Int32 a1)
        {
            byte[] btSwap = BitConverter.GetBytes(a1);
            Array.Reverse(btSwap);

            return BitConverter.ToInt32(btSwap, 0);
        }

        public static UInt32 SwapEndian(this UInt32 a1)
        {
            byte[] btSwap = BitConverter.GetBytes(a1);
            Array.Reverse(btSwap);

            return BitConverter.ToUInt32(btSwap, 0);
        }

        public static float SwapEndian(this float a1)
        {
            // The swapped bytes are read back as a float, so the result is a bit pattern in the
            // other byte order rather than a related number.
            byte[] btSwap = BitConverter.GetBytes(a1);
            Array.Reverse(btSwap);

            return BitConverter.ToSingle(btSwap, 0);
        }

        public static double SwapEndian(this double a1)
        {
            byte[] btSwap = BitConverter.GetBytes(a1);
            Array.Reverse(btSwap);

            return BitConverter.ToDouble(btSwap, 0);
        }
    }
}
