using System.Runtime.InteropServices;

namespace Veltario.NVR.CommonLibrary.Structs
{
    /// <summary>
    /// 時間戳結構 (DateTimeUtil/ConvertDataTypeUtil 與 DateTime 互轉)
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct TIMESTAMP
    {
        public uint year;
        public uint month;
        public uint day;
        public uint hour;
        public uint minute;
        public uint second;
        public uint milliSecond;
    }
}
