/*
 * Adds to the base rule action a list of camera ids to record, which starts empty rather than
 * null.
 */
using System.Collections.Generic;

namespace Veltario.NVR.CoreType.Entity
{
    public class RuleActionRecordingInfor : RuleActionInfor
    {
        private List<int> _cameraIds = new List<int>();

        public List<int> CameraIds
        {
            get { return _cameraIds; }
            set { _cameraIds = value; }
        }

        private int _duration;
    }
}
