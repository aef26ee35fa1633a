/*
 * Holds one preset's index and name. ToString returns the name, so list controls show it. The name
 * starts empty rather than null.
 */
using System;

namespace Veltario.NVR.CoreType.Entity
{
    [Serializable]
    public class PresetInfor
    {
        private int _index;
        public int Index
        {
            get { return _index; }
            set { _index = value; }
        }

        private string _presetName = string.Empty;
        public string PresetName
        {
            get { return _presetName; }
            set { _presetName = value; }
        }

        public override string ToString()
        {
            return _presetName;
        }
    }
}
