/*
 * Defines byte-packed sequential structs whose field order is fixed for interop: a status with
 * integer and floating values, and two single-handle wrappers.
 */
using System;
using System.Runtime.InteropServices;

namespace Veltario.NVR.CommonLibrary.Biz
{
    /// <summary>
    /// Pack = 1 removes padding, so the fields sit at offsets 0, 4 and 8, for 16 bytes in total.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct DisplayValue
    {
        public UInt32 CStatus;
        public int intValue;
        public double floatValue;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct Counter
    {
        public IntPtr counter;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct Query
    {
        public IntPtr query;
    }
}
