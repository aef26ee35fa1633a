/*
 * Describes a camera patrol: whether it is active, how long to dwell, how long to run overall, and
 * the list of presets to visit. The preset list starts empty, and the setter stores the given list
 * reference instead of copying its entries.
 */
using System.Collections.Generic;

namespace Veltario.NVR.CoreType.Entity
{
    public class PatrolInfor
    {
        private bool _actived;
        private int _dwellingTime;
        private int _runTime;
        private List<PresetInfor> _presetList = new List<PresetInfor>();

        public bool Actived
        {
            get { return _actived; }
            set { _actived = value; }
        }
        public int DwellingTime
        {
            get { return _dwellingTime; }
            set { _dwellingTime = value; }
        }

        /// <summary>
        /// default is 0, that means the patrol running forever unitl stop it.
        /// </summary>
        public int RunTime
        {
            get { return _runTime; }
            set { _runTime = value; }
        }

        public List<PresetInfor> PresetList
        {
            get { return _presetList; }
            set { _presetList = value; }
        }
    }   
}
