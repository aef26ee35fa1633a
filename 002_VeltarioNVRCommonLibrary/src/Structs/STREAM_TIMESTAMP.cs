using System.Runtime.InteropServices;

namespace Veltario.NVR.CommonLibrary.Structs
{
    /// <summary>
    /// 碼流時間戳結構
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct STREAM_TIMESTAMP
    {
        public ushort year;
        public byte month;
        public byte day;
        public byte hour;
        public byte minute;
        public byte second;
    }
}
