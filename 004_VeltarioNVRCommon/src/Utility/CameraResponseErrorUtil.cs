/*
 * Turns a numeric camera response code into display text: it picks an I18N key for the code and
 * resolves that key with Adapter.GetValue. Zero returns an empty string with no lookup. The listed
 * codes in 1101–1109, 1201–1208, 1313, 1401–1410 and 1501–1503 each map to a fixed key, and every
 * other value falls back to one shared key.
 */
using Veltario.NVR.I18N;

namespace Veltario.NVR.Common.Utility
{
    public class CameraResponseErrorUtil
    {
        /// <summary>
        /// Static and stateless, so it can be called without an instance. Example: 1103 selects
        /// AB_8032, the same text as 1102 and 1104, while 9999 reaches default and selects AB_1051.
        /// </summary>
        public static string GetErrorMessage(int errorCode)
        {
            // Every branch, default included, assigns message, so its null start value is always
            // replaced; i18n_key only feeds the lookup beside it and is not returned.
            string i18n_key = null;
            string message = null;

            switch (errorCode)
            {
                // The only code handled without Adapter; callers get an empty string back for it.
                case 0:
                    message = "";
                    break;
                case 1101:
                    i18n_key = "AB_5014";
                    message = Adapter.GetValue(i18n_key);
                    break;
                // 1102, 1103 and 1104 share AB_8032, so they show identical text; edit each case
                // separately if they need to differ.
                case 1102:
                    i18n_key = "AB_8032";
                    message = Adapter.GetValue(i18n_key);
                    break;
                case 1103:
                    i18n_key = "AB_8032";
                    message = Adapter.GetValue(i18n_key);
                    break;
                case 1104:
                    i18n_key = "AB_8032";
                    message = Adapter.GetValue(i18n_key);
                    break;
                case 1105:
                    i18n_key = "AB_8001";
                    message = Adapter.GetValue(i18n_key);
                    break;
                case 1106:
                    i18n_key = "AB_5019";
                    message = Adapter.GetValue(i18n_key);
                    break;
                case 1107:
                    i18n_key = "AB_5020";
                    message = Adapter.GetValue(i18n_key);
                    break;
                case 1108:
                    i18n_key = "AB_5021";
                    message = Adapter.GetValue(i18n_key);
                    break;
                case 1109:
                    i18n_key = "AB_5022";
                    message = Adapter.GetValue(i18n_key);
                    break;
                case 1201:
                    i18n_key = "AB_5023";
                    message = Adapter.GetValue(i18n_key);
                    break;
                // Keys are fixed per code, not computed from it: 1202 maps to AB_1000, while 1201
                // and 1203 map to AB_5023 and AB_5025.
                case 1202:
                    i18n_key = "AB_1000";
                    message = Adapter.GetValue(i18n_key);
                    break;
                case 1203:
                    i18n_key = "AB_5025";
                    message = Adapter.GetValue(i18n_key);
                    break;
                case 1204:
                    i18n_key = "AB_5026";
                    message = Adapter.GetValue(i18n_key);
                    break;
                case 1205:
                    i18n_key = "AB_5027";
                    message = Adapter.GetValue(i18n_key);
                    break;
                case 1206:
                    i18n_key = "AB_5028";
                    message = Adapter.GetValue(i18n_key);
                    break;
                case 1207:
                    i18n_key = "AB_5029";
                    message = Adapter.GetValue(i18n_key);
                    break;
                case 1208:
                    i18n_key = "AB_5030";
                    message = Adapter.GetValue(i18n_key);
                    break;
                // 1313 is the only 13xx code listed; other 13xx values reach default.
                case 1313:
                    i18n_key = "AB_5031";
                    message = Adapter.GetValue(i18n_key);
                    break;
                case 1401:
                    i18n_key = "AB_5032";
                    message = Adapter.GetValue(i18n_key);
                    break;
                case 1402:
                    i18n_key = "AB_5033";
                    message = Adapter.GetValue(i18n_key);
                    break;
                case 1403:
                    i18n_key = "AB_5034";
                    message = Adapter.GetValue(i18n_key);
                    break;
                case 1404:
                    i18n_key = "AB_5035";
                    message = Adapter.GetValue(i18n_key);
                    break;
                case 1405:
                    i18n_key = "AB_5036";
                    message = Adapter.GetValue(i18n_key);
                    break;
                case 1406:
                    i18n_key = "AB_5037";
                    message = Adapter.GetValue(i18n_key);
                    break;
                case 1407:
                    i18n_key = "AB_5038";
                    message = Adapter.GetValue(i18n_key);
                    break;
                case 1408:
                    i18n_key = "AB_5039";
                    message = Adapter.GetValue(i18n_key);
                    break;
                // This key also breaks from its neighbours' run, so a new case cannot take its key
                // from the pattern.
                case 1409:
                    i18n_key = "AB_2327";
                    message = Adapter.GetValue(i18n_key);
                    break;
                case 1410:
                    i18n_key = "AB_5041";
                    message = Adapter.GetValue(i18n_key);
                    break;
                case 1501:
                    i18n_key = "AB_5042";
                    message = Adapter.GetValue(i18n_key);
                    break;
                case 1502:
                    i18n_key = "AB_5043";
                    message = Adapter.GetValue(i18n_key);
                    break;
                case 1503:
                    i18n_key = "AB_5044";
                    message = Adapter.GetValue(i18n_key);
                    break;

                // Catches negatives, gaps such as 1110 or 1209, and codes above 1503; all of them
                // share the AB_1051 text.
                default:
                    i18n_key = "AB_1051";
                    message = Adapter.GetValue(i18n_key);
                    break;
            }

            // The result is what Adapter.GetValue returned for the chosen key, or the empty string
            // for 0.
            return message;
        } 
       
    }
}
