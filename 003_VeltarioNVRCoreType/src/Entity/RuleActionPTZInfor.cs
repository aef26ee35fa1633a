/*
 * Extends the rule action with a pan-tilt-zoom move: the preset index to move to, the index to
 * return to, a duration, a camera id and an existence flag that starts false.
 */
namespace Veltario.NVR.CoreType.Entity
{
    public class RuleActionPTZInfor : RuleActionInfor
    {
        /// <summary>
        /// Both preset indexes start at zero, and nothing here checks them against a camera's
        /// presets.
        /// </summary>
        private int _moveToIndex;
        private int _returnToIndex;
        private int _zoom;
        private int _autoFocus;
        private int _duration;
        private bool _existed = false;
        private int _cameraId;

        public int MoveToIndex
        {
            get { return _moveToIndex; }
            set { _moveToIndex = value; }
        }

        public int ReturnToIndex
        {
            get { return _returnToIndex; }
            set { _returnToIndex = value; }
        }

        public int Duration
        {
            get { return _duration; }
            set { _duration = value; }
        }

        /// <summary>
        /// True: Dio trigger ON, False: Dio trigger OFF;
        /// </summary>
        public bool Existed
        {
            get { return _existed;}
            set { _existed = value; }
        }

        public int CameraId
        {
            get { return _cameraId; }
            set { _cameraId = value; }
        }
    }
}
