/*
 * Groups the presets of one camera: a camera id paired with its PresetInfor list. The list starts
 * empty and can be replaced as a whole through the setter.
 */
namespace Veltario.NVR.CoreType.Entity
{
    using System.Collections.Generic;

    public class PresetListInfor
    {
        #region Private Fields
        private int _cameraId;
        private List<PresetInfor> _presetList = new List<PresetInfor>();
        #endregion

        #region Public Properties
        public int CameraId
        {
            get { return _cameraId; }
            set { _cameraId = value; }
        }
        public List<PresetInfor> PresetList
        {
            get { return _presetList; }
            set { _presetList = value; }
        }
        #endregion
    }
}
