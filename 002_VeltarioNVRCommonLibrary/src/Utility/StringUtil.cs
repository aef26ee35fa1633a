/*
 * Provides string helpers: two extension methods that left-pad any object's text, and two end
 * padders, one returning bytes with a trailing zero and one appending a suffix.
 */
using System;
namespace Veltario.NVR.CommonLibrary.Utility
{
    public static class StringUtil
    {
        /// <summary>
        /// Pads to at least two characters with '0': 5 gives "05", 123 stays "123" and null gives
        /// "00".
        /// </summary>
        public static String PadLeft(this object source)
        {
            if (source != null)
                return source.ToString().PadLeft(2, '0');
            else
                return string.Empty.PadLeft(2, '0');
        }

        public static String PadLeft(this object source,int totalWidth, char paddingChar)
        {
            if (source != null)
                return source.ToString().PadLeft(totalWidth, paddingChar);
            else
                return string.Empty.PadLeft(totalWidth, paddingChar);
        }

        /// <summary>
        /// Returns an array one byte longer than the string's character count. It holds that many
        /// bytes from ConvertDataTypeUtil.StringToBytes followed by a zero byte, so "ab" yields
        /// three bytes, the last one 0.
        /// </summary>
        public static Byte[] PadEnd(String source)
        {
            int length = source.Length;
            byte[] sourceByte = ConvertDataTypeUtil.StringToBytes(source);
            byte[] desByte = new byte[length + 1];
            for (int iIndex = 0; iIndex < length; iIndex++)
            {
                desByte[iIndex] = sourceByte[iIndex];
            }
            desByte[length] = 0;

            return desByte;
        }

        /// <summary>
        /// Appends padding only when source doesn't already end with it: ("a", "/") gives "a/", and
        /// ("a/", "/") stays "a/".
        /// </summary>
        public static String PadEnd(String source,String padding)
        {
            if (!source.EndsWith(padding))
                source += padding;
            return source;
        }
    }
}
