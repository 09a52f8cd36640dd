/*
 * Reverses the byte order of integers by composition. The 16-bit swaps exchange the two bytes, and
 * each wider swap reverses both halves with the next smaller swap and then exchanges the halves.
 * BinaryReader uses these to turn its little-endian reads into big-endian values.
 */
using System;

namespace xIso.IO
{
    internal static class Swap
    {
        public static Int16 Int16(Int16 v)
        {
            // The & 0xFF after the shift drops sign-extension bits, so the negative value 0x8001
            // swaps to 0x0180.
            return (Int16)(((v & 0xFF) << 8) | ((v >> 8) & 0xFF));
        }

        public static UInt16 UInt16(UInt16 v)
        {
            return (UInt16)(((v & 0xFF) << 8) | ((v >> 8) & 0xFF));
        }

        public static Int32 Int32(Int32 v)
        {
            // Example: in 0x11223344 the low half 0x3344 becomes 0x4433 and moves up, and the high
            // half 0x1122 becomes 0x2211 below it, giving 0x44332211. The 0xFFFF masks stop a
            // negative swapped half from sign-extending over the other.
            return ((Swap.Int16((Int16)v) & 0xFFFF) << 0x10) | (Swap.Int16((Int16)(v >> 0x10)) & 0xFFFF);
        }

        public static UInt32 UInt32(UInt32 v)
        {
            return ((Swap.UInt16((UInt16)v) & 0xFFFFU) << 0x10) | (Swap.UInt16((UInt16)(v >> 0x10)) & 0xFFFFU);
        }

        public static Int64 Int64(Int64 v)
        {
            return ((Swap.Int32((Int32)v) & 0xFFFFFFFFL) << 0x20) | (Swap.Int32((Int32)(v >> 0x20)) & 0xFFFFFFFFL);
        }

        public static UInt64 UInt64(UInt64 v)
        {
            return ((Swap.UInt32((UInt32)v) & 0xFFFFFFFFUL) << 0x20) | (Swap.UInt32((UInt32)(v >> 0x20)) & 0xFFFFFFFFUL);
        }
    }
}
