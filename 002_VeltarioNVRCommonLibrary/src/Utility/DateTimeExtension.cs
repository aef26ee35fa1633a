using System;

namespace Veltario.NVR.CommonLibrary.Utility
{
    public static class DateTimeExtension
    {
        /// <summary>
        /// Unix seconds to local time, as DateTimeUtil.ToUnixDateTime.
        /// </summary>
        public static DateTime ToUnixDateTime(this int seconds)
        {
            return DateTimeUtil.ToUnixDateTime(seconds);
        }
    }
}
