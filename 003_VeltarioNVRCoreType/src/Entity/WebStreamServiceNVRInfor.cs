/*
 * Carries the connection details of one camera for a web stream service: a numeric id and port,
 * the camera type, model and name, the recorder address and a login. Every field is a plain value
 * with no checks, so callers must validate ports and addresses themselves.
 */
namespace Veltario.NVR.CoreType.Entity
{
    public class WebStreamServiceNVRInfor
    {
        private int _id = 0;
        public int Id
        {
            get { return _id; }
            set { _id = value; }
        }

        private int _port = 0;
        public int Port
        {
            get { return _port; }
            set { _port = value; }
        }

        /// <summary>
        /// Every string starts empty rather than null, so an unset field can be concatenated or
        /// compared without a null check.
        /// </summary>
        private string _cameraType = "";
        public string CameraType
        {
            get { return _cameraType; }
            set { _cameraType = value; }
        }

        private string _cameraModel = "";
        public string CameraModel
        {
            get { return _cameraModel; }
            set { _cameraModel = value; }
        }

        private string _cameraName = "";
        public string CameraName
        {
            get { return _cameraName; }
            set { _cameraName = value; }
        }

        private string _nvrIP = "";
        public string NvrIP
        {
            get { return _nvrIP; }
            set { _nvrIP = value; }
        }

        private string _userName = "";
        public string UserName
        {
            get { return _userName; }
            set { _userName = value; }
        }

        private string _password = "";
        public string Password
        {
            get { return _password; }
            set { _password = value; }
        }
    }
}
