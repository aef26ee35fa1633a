/*
 * Describes a camera patrol: whether it is active, a dwelling time, a run time and the ordered
 * presets it visits. The preset list starts empty rather than null. The two times have no unit
 * fixed here and no range check.
 */
using System.Collections.Generic;

namespace Veltario.NVR.CoreType.Entity
{
    public class CameraPatrolInfor
    {
        private bool _actived;
        public bool Actived
        {
            get { return _actived; }
            set { _actived = value; }
        }

        private int _dwellingTime;
        public int DwellingTime
        {
            get { return _dwellingTime; }
            set { _dwellingTime = value; }
        }

        private int _runTime;
        public int RunTime
        {
            get { return _runTime; }
            set { _runTime = value; }
        }

        private List<CameraPresetInfor> _presetList = new List<CameraPresetInfor>();
        public List<CameraPresetInfor> PresetList
        {
            get { return _presetList; }
            set { _presetList = value; }
        }
    }
}
