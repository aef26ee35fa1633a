/*
 * Parses and formats "HH:mm:ss"-style time strings, converts between DateTime, TIMESTAMP,
 * STREAM_TIMESTAMP and Unix seconds, and maps times of day onto ten-minute slots, six per hour.
 * SplitTime is the parser that the string helpers call first. ToDateTime formats its parts with
 * ScrabbleTime and reads them back with SumSecond to get a seconds offset. The Unix conversions
 * move to UTC before subtracting the 1970 epoch and return to local time on the way back, so their
 * results depend on the machine's time zone.
 */
using System;
using System.Linq;
using System.Text;

using Veltario.NVR.CommonLibrary.Structs;
using Veltario.NVR.CommonLibrary;
namespace Veltario.NVR.CommonLibrary.Utility
{
    public class DateTimeUtil
    {
        /// <summary>
        /// 拆分時間格式
        /// </summary>
        /// <param name="timeValue">時間格式 eg：19:00:00</param>
        /// <returns>分割後的時間</returns>
        public static int[] SplitTime(string timeValue)
        {
            // Each part has backslashes and surrounding whitespace removed; an empty part counts
            // as 0, and any other non-numeric part makes Convert.ToInt32 throw FormatException.
            // The result has one element per part: "19: 05:" gives {19, 5, 0}.
            string[] parts = timeValue.Split(':');
            int size = parts.Length;
            int[] sizes = new int[size];
            for (int i = 0; i < size; i++)
            {
                string after = parts[i].Replace("\\", "");
                after = after.Trim();
                if (after == "")
                {
                    sizes[i] = 0;
                    continue;
                }
                sizes[i] = Convert.ToInt32(after);
            }
            return sizes;
        }

        /// <summary>
        /// 把完整時間轉化為秒
        /// </summary>
        public static int SumSecond(string timeValue)
        {
            int[] sizes = SplitTime(timeValue);

            // Needs at least three parts, and no range is checked: "01:30:15" gives 3600 + 1800 +
            // 15 = 5415, and "25:00:00" gives 90000.
            int result = sizes[0] * 3600 + sizes[1] * 60 + sizes[2];
            return result;
        }

        public static int SpanSecond(DateTime oneTime, DateTime otherTime)
        {
            // The result is positive when otherTime is later; fractions of a second are truncated
            // toward zero by the cast.
            return (int)(otherTime - oneTime).TotalSeconds;
        }

        /// <summary>
        /// 組合時間字符串
        /// </summary>
        /// <remarks>轉換後格式eg:01:00:00</remarks>
        public static string ScrabbleTime(params int[] timeValues)
        {
            StringBuilder sb = new StringBuilder();
            // Values are joined with ':' and there is no separator after the last one; empty input
            // gives "".
            for (int i = 0; i < timeValues.Length; i++)
            {
                sb.Append(StringUtil.PadLeft(timeValues[i]));
                if (i != timeValues.Length - 1)
                    sb.Append(":");
            }
            return sb.ToString();
        }

        /// <summary>
        /// 將時間轉化程Int。
        /// </summary>
        /// <param name="timeValue">時間格式 eg:19:00:00</param>
        /// <returns>轉換後的值</returns>
        public static int ToInt(string timeValue)
        {
            int[] dateValue = SplitTime(timeValue);
            // Ten-minute slot index with minutes rounded down and seconds ignored: "19:35:00"
            // gives 19 * 6 + 3 = 117.
            int value = dateValue[0] * 6 + dateValue[1] / 10;
            return value;
        }

        public static int ToBigInt(string timeValue)
        {
            int[] dateValue = SplitTime(timeValue);
            int value = dateValue[0] * 6 + dateValue[1] / 10;
            // Rounds up to the next slot when minutes are not a multiple of ten, or when they are
            // and the seconds are nonzero. "19:35:00" gives 118, "19:30:00" gives 117 and
            // "19:30:01" gives 118.
            if ((dateValue[1] % 10) > 0)
            {
                value++;
            }
            else
            {
                if (dateValue.Length == 3 && dateValue[2] > 0)
                    value++;
            }
            return value;
        }

        /// <summary>
        /// 從Int轉換爲時間格式
        /// </summary>
        public static string ToString(int sum)
        {
            // Inverse of ToInt: slot 117 gives hour 19 and minute 3 * 10, that is 19:30; slot 144
            // gives 24:00.
            string timeValue = string.Format("{0}:{1}",
                StringUtil.PadLeft(sum / 6),
                StringUtil.PadLeft((sum % 6) * 10));
            return timeValue;
        }

        public static string ToShortTime(TIMESTAMP timeValue)
        {
            // No zero padding here, so 9:05:03 prints as "9:5:3".
            return string.Format("{0}:{1}:{2}", timeValue.hour,
                    timeValue.minute, timeValue.second);
        }

        public static string ToShortTime(DateTime timeValue)
        {
            return string.Format("{0}:{1}:{2}", timeValue.Hour,
                    timeValue.Minute, timeValue.Second);
        }

        public static string ToShortTime(STREAM_TIMESTAMP timeValue)
        {
            return string.Format("{0}:{1}:{2}", timeValue.hour,
                    timeValue.minute, timeValue.second);
        }

        public static int ToUnixSeconds(int year, int month, int day, int hour, int minute, int second)
        {
            // The parts have Unspecified kind, which ToUniversalTime treats as local, so they are
            // read as local time.
            DateTime value = ToDateTime(year, month, day, hour, minute, second);
            return ToUnixSeconds(value);
        }

        public static int ToUnixSeconds(TIMESTAMP timeStamp)
        {
            DateTime value = ConvertDataTypeUtil.StructToEntity(timeStamp);
            return ToUnixSeconds(value);
        }

        public static int ToUnixSeconds(DateTime timeValue)
        {
            // Local and Unspecified values are shifted to UTC, while Utc values are left as they
            // are; the epoch's Kind does not affect the subtraction. Fractions are truncated, and
            // the result must fit in an int.
            timeValue = timeValue.ToUniversalTime();
            DateTime unix = new DateTime(1970, 1, 1);
            return (int)(timeValue - unix).TotalSeconds;
        }

        public static double ToTicksSeconds(DateTime timeValue) 
        {
            timeValue = timeValue.ToUniversalTime();
            DateTime unix = new DateTime(1970, 1, 1);
            // Returns milliseconds since the epoch as a double, with fractions kept.
            return (timeValue - unix).TotalMilliseconds;
        }

        public static DateTime ToUnixDateTime(int seconds)
        {
            // ToLocalTime treats the Unspecified epoch as UTC, so this inverts ToUnixSeconds on
            // the same machine.
            DateTime unix = new DateTime(1970, 1, 1);
            DateTime value = unix.AddSeconds(seconds);
            value = value.ToLocalTime();
            return value;
        }

        public static DateTime ToUnixDateTime(long seconds)
        {
            // Same as the int overload but accepts second counts beyond the int range.
            DateTime unix = new DateTime(1970, 1, 1);
            DateTime value = unix.AddSeconds(seconds);
            value = value.ToLocalTime();
            return value;
        }

        public static TIMESTAMP ToUnixTimeStamp(int seconds)
        {
            DateTime value = DateTimeUtil.ToUnixDateTime(seconds);
            // The TIMESTAMP gets local-time fields, with milliseconds set to 0.
            TIMESTAMP timestamp = ConvertDataTypeUtil.EntityToStruct(value);
            return timestamp;
        }

        /// <summary>
        /// 將時間轉化成DateTime格式
        /// </summary>
        /// <param name="year">時間：年</param>
        /// <param name="month">時間：月</param>
        /// <param name="day">時間：日</param>
        /// <param name="hour">時間：時</param>
        /// <param name="minute">時間：分</param>
        /// <param name="second">時間：秒</param>
        /// <returns>DateTime</returns>
        public static DateTime ToDateTime(int year, int month, int day, int hour, int minute, int second)
        {
            DateTime value = new DateTime(year, month, day);
            // Hour 24 means the end of the given day: the date moves to the next day at 00:00:00,
            // and the given minute and second are dropped.
            if (hour == 24)
            {
                value = value.AddDays(1);
                hour = 0;
                minute = 0;
                second = 0;
            }
            // The time is added as a seconds offset onto midnight of the date.
            int sum = DateTimeUtil.SumSecond(DateTimeUtil.ScrabbleTime(hour, minute, second));
            value = value.AddSeconds(sum);
            return value;
        }

        public static string AddMinute(string timeValue, int minutes)
        {
            int[] sizes = SplitTime(timeValue);
            int hour = 0;
            int minute = sizes[1];
            minute += minutes;
            // Only the minute is normalised, carrying into the hour, and the hour is not wrapped.
            // "23:50:00" plus 20 gives minute 70, so one hour and 10 minutes, which is "24:10:00".
            // "10:05" minus 10 gives -5, which is adjusted to 55 with the hour one lower.
            if (minute >= 60 || minute < 0)
            {
                hour = minute / 60;
                minute = minute % 60;
                if (minute < 0)
                {
                    minute += 60;
                    hour--;
                }
            }
            sizes[0] += hour;
            sizes[1] = minute;
            string result = string.Empty;
            for (int i = 0; i < sizes.Length; i++)
            {
                result += StringUtil.PadLeft(sizes[i]);
                if (i < sizes.Length - 1)
                    result += ":";
            }
            return result;
        }

        public static string AddHour(string timeValue, int hours, bool isOverDay)
        {
            int[] sizes = SplitTime(timeValue);
            sizes[0] += hours;
            // With isOverDay, 24 is subtracted only once, so a sum of 50 stays at 26. Without it
            // the hour is clamped to 24.
            if (sizes[0] >= 24)
            {
                if (isOverDay)
                {
                    sizes[0] = sizes[0] - 24;
                }
                else
                {
                    sizes[0] = 24;
                }
            }
            string result = string.Empty;
            for (int i = 0; i < sizes.Length; i++)
            {
                // Once the output starts with "24", every later part is written as 0. "22:30:15"
                // plus 3 gives "24:00:00" when isOverDay is false and "01:30:15" when it is true.
                if (result.StartsWith("24"))
                    result += StringUtil.PadLeft(0);
                else
                    result += StringUtil.PadLeft(sizes[i]);
                if (i < sizes.Length - 1)
                    result += ":";
            }
            return result;
        }

        public static string FormatDate(object year, object month, object day)
        {
            // The year is padded to four characters with '0', and month and day use
            // StringUtil.PadLeft's default padding.
            string timeValue = string.Format("{0}-{1}-{2}", StringUtil.PadLeft(year, 4, '0')
                                                          , StringUtil.PadLeft(month)
                                                          , StringUtil.PadLeft(day));
            return timeValue;
        }

        public static DateTime CreateFirstDayOfAD()
        {
            // Zero ticks is 0001-01-01 00:00:00, the same value StructToEntity returns for a zero
            // date.
            DateTime result = new DateTime(0);
            return result;
        }

        public static bool IsFirstDayOfAD(DateTime dateTime)
        {
            // Only the date parts are compared, so any time on that first day counts.
            if (dateTime.Date == CreateFirstDayOfAD().Date)
                return true;
            return false;
        }

        public static DateTime CreateDateTime(object year, object month, object day, object hour, object minute, object second)
        {
            // An hour of 24 or more is reduced by 24 without advancing the day, unlike ToDateTime:
            // hour 25 becomes 01 on the same date, and hour 48 or more still throws.
            DateTime result = new DateTime(Convert.ToInt32(year),
                Convert.ToInt32(month),
                Convert.ToInt32(day),
                Convert.ToInt32(Convert.ToInt32(hour) >= 24 ? Convert.ToInt32(hour) - 24 : hour),
                Convert.ToInt32(minute),
                Convert.ToInt32(second));
            return result;
        }

        public static bool Equals(DateTime a, DateTime b)
        {
            // Exact tick equality; Kind is ignored.
            if ((a - b).TotalMilliseconds == 0)
                return true;
            return false;
        }
    }
}
