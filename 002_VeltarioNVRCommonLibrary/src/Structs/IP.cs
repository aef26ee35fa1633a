using System.Runtime.InteropServices;

namespace Veltario.NVR.CommonLibrary.Structs
{
    /// <summary>
    /// IPv4地址結構，四段各一個字節
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public unsafe struct IP
    {
        public fixed byte AddressItems[4];
    }
}
