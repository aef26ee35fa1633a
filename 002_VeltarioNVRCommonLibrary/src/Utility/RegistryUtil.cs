/*
 * Reads and writes registry values under one of the standard root hives, which GetMainKey chooses
 * from a RegistryMainKeyType. The single-value reader and the writer throw KeyNotFoundException
 * when the subkey is absent, and the reader also throws when the value is absent. GetProperties
 * instead catches every failure, logs it and returns an empty dictionary. Each public method opens
 * the subkey in a using block, so it is closed before returning, while the root keys themselves
 * are left open.
 */
using System.Collections.Generic;
using Microsoft.Win32;
using Veltario.NVR.CommonLibrary.Enums;

namespace Veltario.NVR.CommonLibrary.Utility
{
    public class RegistryUtil
    {
        public static string GetPropertyValue(RegistryMainKeyType mainKeyType, string subKeyName, string propertyName)
        {
            RegistryKey mainKey = GetMainKey(mainKeyType);
            // OpenSubKey returns null for a missing path, so a missing subkey and a missing value
            // both fall through to the same exception below.
            using (RegistryKey subKey = mainKey.OpenSubKey(subKeyName))
            {
                if (subKey != null)
                {
                    object value = subKey.GetValue(propertyName);
                    if (value != null)
                        return value.ToString();
                }
            }
            throw new KeyNotFoundException("Assigned rgistry key not found.");
        }

        public static Dictionary<string, string> GetProperties(RegistryMainKeyType mainKeyType, string subKeyName)
        {
            Dictionary<string, string> results = new Dictionary<string, string>();
            try
            {
                RegistryKey mainKey = GetMainKey(mainKeyType);
                using (RegistryKey subKey = mainKey.OpenSubKey(subKeyName))
                {
                    // A missing subkey leaves subKey null, so this call throws and the catch turns
                    // the failure into an empty result.
                    string[] valueNames = subKey.GetValueNames();
                    object value;
                    string valueName;
                    foreach (string valueName_loopVariable in valueNames)
                    {
                        valueName = valueName_loopVariable;
                        value = subKey.GetValue(valueName);
                        if (value != null)
                            results.Add(valueName, value.ToString());
                    }
                }
            }
            catch (System.Exception ex)
            {
                Outputer.WriteLog("[JOHN.DOE@RegistryUtil]", "GetProperties catch {0}", ex);
                // Clearing drops any entries added before the failure, so callers get either every
                // value or none.
                results.Clear();
            }

            return results;
        }

        public static void SetPropertyValue(RegistryMainKeyType mainKeyType, string subKeyName, string propertyName, object value)
        {
            RegistryKey mainKey = GetMainKey(mainKeyType);
            // Opening with writable set to true is required for SetValue. The subkey is not
            // created if absent, so writing to a new path throws instead.
            using (RegistryKey subKey = mainKey.OpenSubKey(subKeyName, true))
            {
                if (subKey != null)
                {
                    subKey.SetValue(propertyName, value);
                    return;
                }
            }
            throw new KeyNotFoundException("Assigned rgistry key not found.");
        }

        private static RegistryKey GetMainKey(RegistryMainKeyType mainKeyType)
        {
            // LocalMachine is the fallback for any enum value that no case matches.
            RegistryKey mainKey = Registry.LocalMachine;
            switch (mainKeyType)
            {
                case RegistryMainKeyType.CLASSES_ROOT:
                    mainKey = Registry.ClassesRoot;
                    break;

                case RegistryMainKeyType.CURRENT_CONFIG:
                    mainKey = Registry.CurrentConfig;
                    break;

                case RegistryMainKeyType.CURRENT_USER:
                    mainKey = Registry.CurrentUser;
                    break;

                case RegistryMainKeyType.LOCAL_MACHINE:
                    mainKey = Registry.LocalMachine;
                    break;

                case RegistryMainKeyType.USERS:
                    mainKey = Registry.Users;
                    break;
            }
            return mainKey;
        }
    }
}
