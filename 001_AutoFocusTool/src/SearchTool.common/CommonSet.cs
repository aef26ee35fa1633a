using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace SearchTool.common
{
    /// <summary>
    /// Settings shared with the host: the UI strings, read from Language.txt beside the exe
    /// ("key=text" lines), and the flag that the host is told of.
    /// </summary>
    public static class CommonSet
    {
        private static Dictionary<string, string> texts;

        /// <summary>
        /// Flag last handed on by the tool; false once the tool has closed.
        /// </summary>
        public static bool Flag { get; private set; }

        /// <summary>
        /// Returns the UI text for a key; a key the file lacks returns the key itself.
        /// </summary>
        public static object GetLangageValue(string key)
        {
            if (texts == null)
            {
                texts = new Dictionary<string, string>();
                string file = Path.Combine(Application.StartupPath, "Language.txt");
                if (File.Exists(file))
                {
                    foreach (string line in File.ReadAllLines(file))
                    {
                        int i = line.IndexOf('=');
                        if (i > 0)
                            texts[line.Substring(0, i).Trim()] = line.Substring(i + 1).Trim();
                    }
                }
            }
            string text;
            return texts.TryGetValue(key, out text) ? text : key;
        }

        public static void OnchangeFlag(bool flag)
        {
            Flag = flag;
        }
    }
}
