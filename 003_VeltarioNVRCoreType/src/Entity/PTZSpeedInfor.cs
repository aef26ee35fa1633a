/*
 * Holds pan, tilt and zoom speeds as X, Y and Z values together with the camera they apply to. All
 * start at zero, and no bounds or sign rules are enforced here, so the meaning of negative or
 * large values is left to the code that sends them.
 */
namespace Veltario.NVR.CoreType.Entity
{
    public class PTZSpeedInfor
    {
        private int _xSpeed = 0;
        public int XSpeed
        {
            get { return _xSpeed; }
            set { _xSpeed = value; }
        }

        private int _ySpeed = 0;
        public int YSpeed
        {
            get { return _ySpeed; }
            set { _ySpeed = value; }
        }

        private int _zSpeed = 0;
        public int ZSpeed
        {
            get { return _zSpeed; }
            set { _zSpeed = value; }
        }

        /// <summary>
        /// for local ptz setting
        /// not for remote.
        /// </summary>
        private int _cameraId = 0;
        public int CameraId
        {
            get { return _cameraId; }
            set { _cameraId = value; }
        }
    }
}
