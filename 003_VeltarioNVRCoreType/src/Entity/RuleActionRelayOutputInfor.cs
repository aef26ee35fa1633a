/*
 * A relay output rule action that adds a camera, an output port, an on/off flag and a duration to
 * RuleActionInfor. All four are plain values with no checks, and nothing here fixes the unit of
 * Duration.
 */
namespace Veltario.NVR.CoreType.Entity
{
    public class RuleActionRelayOutputInfor : RuleActionInfor
    {
        private int _cameraId;
        public int CameraId
        {
            get { return _cameraId; }
            set { _cameraId = value; }
        }
        private int _port;
        /// <summary>
        /// Ouput Port
        /// </summary>
        public int Port
        {
            get { return _port; }
            set { _port = value; }
        }
        private bool _enabled;
        /// <summary>
        /// Enabled
        /// </summary>
        public bool Enabled
        {
            get { return _enabled; }
            set { _enabled = value; }
        }
        private int _duration;
        /// <summary>
        /// 时长
        /// </summary>
        public int Duration
        {
            get { return _duration; }
            set { _duration = value; }
        }
    }
}
