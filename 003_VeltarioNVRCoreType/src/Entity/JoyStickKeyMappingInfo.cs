/*
 * Pairs a joystick model name with a map from button names to key names. Both start empty rather
 * than null, and the map setter replaces the whole dictionary.
 */
using System.Collections.Generic;

namespace Veltario.NVR.CoreType.Entity
{
    public class JoyStickKeyMappingInfo
    {
        private string joyStickModel = string.Empty;
        private Dictionary<string, string> btnKeyMap = new Dictionary<string, string>();

        public string JoyStickModel
        {
            get { return joyStickModel; }
            set { joyStickModel = value; }
        }

        public Dictionary<string, string> BtnKeyMap
        {
            get { return btnKeyMap; }
            set { btnKeyMap = value; }
        }

    }
}
