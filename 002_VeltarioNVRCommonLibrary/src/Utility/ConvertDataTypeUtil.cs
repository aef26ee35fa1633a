/*
 * Converts between raw bytes, unmanaged pointers, strings, IPv4 addresses, 32-bit integers and the
 * TIMESTAMP struct, mostly for data coming from or going to native structures. The pointer readers
 * copy bytes into a managed array and pass it to the ArrayToString variants, which decode the
 * bytes and strip NUL padding. The IP helpers go through IntToBytes and BytesToInt, so the byte
 * order of a packed address follows BitConverter on the running machine. StructToEntity and
 * EntityToStruct map TIMESTAMP fields to DateTime and back, dropping milliseconds. The class keeps
 * no state.
 */
using System;
using System.Text;

using Veltario.NVR.CommonLibrary.Structs;

namespace Veltario.NVR.CommonLibrary.Utility
{
    public static class ConvertDataTypeUtil
    {
        #region Convert Array To And To String

        /// <summary>
        /// 將指定的字節數組轉成想要的格式
        /// </summary>
        /// <param name="bytes">要轉換的字節數組</param>
        public static string ArrayToString(byte[] bytes)
        {
            // NULs become spaces and Trim then removes leading and trailing whitespace, so
            // trailing padding disappears but an inner NUL stays as a space: "ab\0\0" gives "ab",
            // while "a\0b" gives "a b".
            string result = Encoding.UTF8.GetString(bytes).Replace('\0', ' ').Trim();
            return result;
        }

        public static string ArrayToStringNotTrim(byte[] bytes)
        {
            // NULs are removed outright and other whitespace is kept, so "a\0b " gives "ab " where
            // ArrayToString would give "a b".
            string result = Encoding.UTF8.GetString(bytes).Replace("\0", "");
            return result;
        }

        /// <summary>
        /// 將指定的字節數組按照指定編碼格式以字符串的輸出格式轉換出來
        /// </summary>
        public static string ArrayToString(byte[] bytes, Encoding encoding)
        {
            // Same NUL-to-space and Trim handling as the UTF-8 overload, but decoded with the
            // caller's encoding.
            string result = encoding.GetString(bytes).Replace('\0', ' ').Trim();
            return result;
        }

        /// <summary>
        /// 指針轉字符串
        /// </summary>
        /// <param name="pointer">指針</param>
        /// <param name="length">長度</param>
        /// <returns>轉換後的字符串</returns>
        public unsafe static string PointToString(byte* pointer, int length)
        {
            // Reads exactly length bytes, so the pointer must address at least that many readable
            // bytes; a length of 0 yields an empty string.
            string result = string.Empty;
            byte[] bytes = new byte[length];
            bool isNull = false;
            for (int i = 0; i < length; i++)
            {
                byte value = pointer[i];
                bytes[i] = value;
                // The current byte is copied before this check, so the first NUL is kept and only
                // the bytes after it are zeroed. Example: "ab\0xy" with length 5 becomes a, b, 0,
                // 0, 0, which decodes to "ab" and drops the leftover bytes after the terminator.
                if (isNull)
                {
                    bytes[i] = 0;
                    continue;
                }
                if (value == '\0')
                    isNull = true;
            }
            result = ArrayToString(bytes);
            return result;
        }

        /// <summary>
        /// Truncates at the first NUL in the same way, but decodes through ArrayToStringNotTrim, so
        /// spaces before the terminator survive.
        /// </summary>
        public unsafe static string PointToStringNotTrim(byte* pointer, int length)
        {
            string result = string.Empty;
            byte[] bytes = new byte[length];
            bool isNull = false;
            for (int i = 0; i < length; i++)
            {
                byte value = pointer[i];
                bytes[i] = value;
                if (isNull)
                {
                    bytes[i] = 0;
                    continue;
                }
                if (value == '\0')
                    isNull = true;
            }
            result = ArrayToStringNotTrim(bytes);
            return result; 
        }


        /// <summary>
        /// 指針按照制定編碼轉字符串
        /// </summary>
        /// <param name="pointer">指針</param>
        /// <param name="length">長度</param>
        /// <param name="encoding">編碼</param>
        public unsafe static string PointToString(byte* pointer, int length, Encoding encoding)
        {
            string result = string.Empty;
            byte[] bytes = new byte[length];
            // Unlike the UTF-8 overload, this copy does not stop at the first NUL. Each NUL only
            // becomes a space, so "ab\0xy" comes out as "ab xy".
            for (int i = 0; i < length; i++)
            {
                bytes[i] = pointer[i];
            }
            result = ArrayToString(bytes, encoding);
            return result;
        }

        public unsafe static string PointToString(byte* pointer)
        {
            // No length is passed; the string constructor reads until the first zero byte, so the
            // buffer has to be NUL-terminated.
            string result = new string((sbyte*)pointer);
            return result;
        }

        public unsafe static string PointToString(sbyte* pointer)
        {
            string result = new string(pointer);
            return result;
        }

        public unsafe static string PointToString(char* pointer)
        {
            // Reads UTF-16 chars up to the first zero char.
            string result = new string(pointer);
            return result;
        }

        /// <summary>
        /// 整數指針轉整數數組
        /// </summary>
        public unsafe static int[] PointToArray(int* pointer, int length)
        {
            // Copies length ints; the pointer must cover that many.
            int[] result = new int[length];
            for (int i = 0; i < length; i++)
            {
                result[i] = pointer[i];
            }
            return result;
        }

        public static unsafe void ArrayToPoint(int[] array, ref int* pointer)
        {
            // Writes array.Length ints starting at the pointer, so the destination must have room
            // for all of them; the pointer value itself is not changed.
            for (int i = 0; i < array.Length; i++)
            {
                pointer[i] = array[i];
            }
        }

        /// <summary>
        /// 字符串轉以0結尾的UTF8字節指針（非託管內存）
        /// </summary>
        public unsafe static byte* StringToPoint(string source)
        {
            byte[] bytes = StringToBytes(source);
            // One extra byte is allocated for the terminating zero. Example: "abc" takes 4 bytes
            // and "é" takes 3, because it encodes as 2 UTF-8 bytes. The block comes from
            // AllocHGlobal, so the caller must free it with Marshal.FreeHGlobal.
            byte* pointer = (byte*)System.Runtime.InteropServices.Marshal.AllocHGlobal(bytes.Length + 1);
            System.Runtime.InteropServices.Marshal.Copy(bytes, 0, (IntPtr)pointer, bytes.Length);
            pointer[bytes.Length] = 0;
            return pointer;
        }
        #endregion

        #region Convert String(IP) To And From Array(IP)、Convert Byte To And From Int

        #region Convert String To Array

        /// <summary>
        /// 將字符串轉字節數組（按照UTF8編碼）
        /// </summary>
        public static byte[] StringToBytes(string source)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(source);
            return bytes;
        }

        public static byte[] StringToBytes(string source, bool isEncoding)
        {
            if (isEncoding)
                return StringToBytes(source);
            // Without encoding, each char is cast to one byte by Convert.ToByte, which throws
            // OverflowException for any char above 255, so only that range maps one char to one
            // byte.
            char[] items = source.ToCharArray();
            byte[] bytes = new byte[items.Length];
            for (int i = 0; i < items.Length; i++)
            {
                bytes[i] = Convert.ToByte(items[i]);
            }
            return bytes;
        }

        public static byte[] StringToBytes(string source, Encoding encoding)
        {
            byte[] bytes = encoding.GetBytes(source);
            return bytes;
        }
        #endregion

        #region Convert String To And From Array
        /// <summary>
        /// 整數
        /// </summary>
        /// <param name="ipValue">整數IP</param>
        /// <returns>正常IP</returns>
        public static string IntToIp(int ipValue)
        {
            byte[] ipItem = ConvertDataTypeUtil.IntToBytes(ipValue);
            return string.Format("{0}.{1}.{2}.{3}", ipItem[0], ipItem[1], ipItem[2], ipItem[3]);
        }
        /// <summary>
        /// IP轉整數
        /// </summary>
        /// <param name="ipValue">IP</param>
        /// <returns>整數</returns>
        public static int IpToInt(string ipValue)
        {
            byte[] addrs=ConvertDataTypeUtil.IpToBytes(ipValue);
            int value = ConvertDataTypeUtil.BytesToInt(addrs);
            return value;
        }

        public static int IpToInts(string ipValue)
        {
            byte[] addrs = ConvertDataTypeUtil.IpToBytess(ipValue);
            int value = ConvertDataTypeUtil.BytesToInt(addrs);
            return value;
        }

        public static byte[] IntToBytes(int value)
        {
            byte[] items = BitConverter.GetBytes(value);
            return items;
        }

        /// <summary>
        /// 字節數組轉整數32位
        /// </summary>
        /// <param name="items">數組</param>
        public static int BytesToInt(byte[] items)
        {
            // Needs at least four bytes from the start index.
            int value = BitConverter.ToInt32(items, 0);
            return value;
        }

        public static int BytesToInt(byte[] items, int startIndex)
        {
            int value = BitConverter.ToInt32(items, startIndex);
            return value;
        }
        #endregion

        #region StringToIP() IPToString()(IP)
        /// <summary>
        /// 將ip字符串轉成IP結構
        /// </summary>
        public unsafe static IP StringToIP(string ipValue)
        {
            IP result = new IP();
            // A null string returns a freshly constructed IP with no octets parsed.
            if (ipValue == null)
                return result;
            string[] items = ipValue.Split('.');
            // The split must yield at least four parts, and parts beyond the fourth are ignored.
            // Each part must parse as 0 to 255, or Convert.ToByte throws.
            for (int i = 0; i < 4; i++)
            {
                result.AddressItems[i] = Convert.ToByte(items[i]);
            }
            return result;
        }

        public unsafe static string IPToString(IP ipValue)
        {
            string result = string.Empty;
            result = string.Format("{0}.{1}.{2}.{3}",
                ipValue.AddressItems[0],
                ipValue.AddressItems[1],
                ipValue.AddressItems[2],
                ipValue.AddressItems[3]);
            return result;
        }
        #endregion

        #region IPToBytes() BytesToIP()(IP)
        public static byte[] IpToBytes(string ipValue)
        {
            byte[] addrs = new byte[4];
            // Parts fill the array in order. Fewer than four parts leave the remaining bytes 0,
            // and more than four throw IndexOutOfRangeException.
            string[] items = ipValue.Split('.');
            for (int i = 0; i < items.Length; i++)
            {
                addrs[i] = Convert.ToByte(items[i]);
            }
            return addrs;
        }
        /// <summary>
        /// 正常IP轉換成高低位相反byte數组
        /// </summary>
        /// <param name="ipValue">IP</param>
        /// <returns>高低位相反byte數組</returns>
        public static byte[] IpToBytess(string ipValue)
        {
            byte[] addrs = new byte[4];
            string[] items = ipValue.Split('.');
            for (int i = 3, j = 0; j < items.Length; j++)
            {
                addrs[j] = Convert.ToByte(items[i]);
                i--;
            }
            return addrs;
        }

        public static string BytesToIp(byte[] addrs)
        {
            // Reads only the first four bytes, so the array needs at least four.
            return string.Format("{0}.{1}.{2}.{3}",
                addrs[0], addrs[1], addrs[2], addrs[3]);
        }
        #endregion

        #endregion

        #region StructToEntity EntityToStruct (TIMESTAMP with DateTime)

        public static DateTime StructToEntity(TIMESTAMP timeStamp)
        {
            DateTime result;
            // A zero year, month or day means "no date" and maps to DateTime(1, 1, 1), which
            // DateTimeUtil.IsFirstDayOfAD recognises; the time fields are ignored in that case.
            // Other out-of-range fields, such as month 13, throw ArgumentOutOfRangeException.
            if (timeStamp.year == 0 || timeStamp.month == 0 || timeStamp.day == 0)
            {
                result = new DateTime(1, 1, 1);
            }
            else
            {
                result = new DateTime((int)timeStamp.year,
                    (int)timeStamp.month, (int)timeStamp.day,
                    (int)timeStamp.hour, (int)timeStamp.minute,
                    (int)timeStamp.second);
            }
            return result;
        }

        public static TIMESTAMP EntityToStruct(DateTime dateTime)
        {
            // Milliseconds are set to 0 and the DateTime Kind is not kept. DateTime(1, 1, 1)
            // becomes year 1, month 1, day 1, not the zero fields that StructToEntity reads as "no
            // date".
            TIMESTAMP timeStamp = new TIMESTAMP()
            {
                year = (uint)dateTime.Year,
                month = (uint)dateTime.Month,
                day = (uint)dateTime.Day,
                hour = (uint)dateTime.Hour,
                minute = (uint)dateTime.Minute,
                second = (uint)dateTime.Second,
                milliSecond = 0
            };
            return timeStamp;
        }
        #endregion
    }
}
