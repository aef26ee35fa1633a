using System.Net;
using System.Text.RegularExpressions;

namespace Veltario.NVR.CommonLibrary.Utility
{
    /// <summary>
    /// Input checks of the dialogs: empty text, a number, an IPv4 address, and a name that holds none
    /// of the characters a file or configuration name can't take.
    /// </summary>
    public static class RegularUtil
    {
        /// <summary>
        /// True when the text is null, empty or only white space.
        /// </summary>
        public static bool JudgeNull(this string text)
        {
            return text == null || text.Trim().Length == 0;
        }

        public static bool JudgeNumber(string text)
        {
            return text != null && Regex.IsMatch(text, @"^\d+$");
        }

        /// <summary>
        /// True for a dotted IPv4 address of four numbers from 0 to 255.
        /// </summary>
        public static bool JudgeIPAddress(string text)
        {
            IPAddress address;
            return text != null && Regex.IsMatch(text, @"^\d{1,3}(\.\d{1,3}){3}$") && IPAddress.TryParse(text, out address);
        }

        /// <summary>
        /// True when the name has none of \ / : * ? " &lt; &gt; | &amp; '.
        /// </summary>
        public static bool JudgeNameValidate(this string name)
        {
            return name != null && !Regex.IsMatch(name, "[\\\\/:*?\"<>|&']");
        }
    }
}
