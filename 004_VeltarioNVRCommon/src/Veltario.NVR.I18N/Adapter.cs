using System.Collections.Generic;
using System.IO;
using Veltario.NVR.CoreType.Enums;

namespace Veltario.NVR.I18N
{
    /// <summary>
    /// The interface texts of the current language, looked up by key. They are read once from the plain
    /// language file Language\&lt;Language&gt;.txt beside this assembly: one "KEY=text" a line, where the
    /// text may hold string.Format places ({0}, {1}...). A key the file lacks returns the key itself.
    /// </summary>
    public static class Adapter
    {
        private static readonly Dictionary<string, string> _texts = new Dictionary<string, string>();

        static Adapter()
        {
            string file = Path.Combine(Path.Combine(Path.GetDirectoryName(typeof(Adapter).Assembly.Location), "Language"), Language + ".txt");
            if (!File.Exists(file))
                return;
            foreach (string line in File.ReadAllLines(file))
            {
                int i = line.IndexOf('=');
                if (i > 0)
                    _texts[line.Substring(0, i).Trim()] = line.Substring(i + 1).Trim();
            }
        }

        /// <summary>
        /// The culture name of the texts (the only language file shipped is en-US).
        /// </summary>
        public static string Language
        {
            get { return "en-US"; }
        }

        public static string GetValue(string key)
        {
            string text;
            return key != null && _texts.TryGetValue(key, out text) ? text : key;
        }

        /// <summary>
        /// The text followed by the colon symbol (COLON), put in brackets (BRACKET), or as it is (None).
        /// </summary>
        public static string GetValue(string key, InterpunctionType interpunction)
        {
            switch (interpunction)
            {
                case InterpunctionType.COLON:
                    return GetValue(key) + GetValue("GF_SYM_COLON");
                case InterpunctionType.BRACKET:
                    return "(" + GetValue(key) + ")";
                default:
                    return GetValue(key);
            }
        }

        /// <summary>
        /// The text with its {n} places filled from the arguments.
        /// </summary>
        public static string GetFormatValue(string key, params object[] args)
        {
            return string.Format(GetValue(key), args);
        }

        /// <summary>
        /// The texts of several keys joined in order, e.g. a label and the colon symbol.
        /// </summary>
        public static string GetComboValue(params string[] keys)
        {
            string text = string.Empty;
            foreach (string key in keys)
                text += GetValue(key);
            return text;
        }
    }
}
