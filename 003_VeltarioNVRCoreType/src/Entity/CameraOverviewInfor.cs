/*
 * Holds one row of a camera summary: name, address, MAC address, resolution, frame rate, bitrate
 * and status.
 */
namespace Veltario.NVR.CoreType.Entity
{
    public class CameraOverviewInfor
    {
        private string _cameraName;
        public string CameraName
        {
            get { return _cameraName; }
            set { _cameraName = value; }
        }

        private string _cameraIP;
        public string CameraIP
        {
            get { return _cameraIP; }
            set { _cameraIP = value; }
        }

        /// <summary>
        /// Stored exactly as supplied; no format is checked or normalized.
        /// </summary>
        private string _cameraMacAddress;
        public string CameraMacAddress
        {
            get { return _cameraMacAddress; }
            set { _cameraMacAddress = value; }
        }

        /// <summary>
        /// Resolution, FPS, bitrate and status are kept as display strings, not numbers, so any
        /// sorting or arithmetic must parse them first. All seven fields start null.
        /// </summary>
        private string _cameraResolution;
        public string CameraResolution
        {
            get { return _cameraResolution; }
            set { _cameraResolution = value; }
        }

        private string _cameraFPS;
        public string CameraFPS
        {
            get { return _cameraFPS; }
            set { _cameraFPS = value; }
        }

        private string _cameraBitrate;
        public string CameraBitrate
        {
            get { return _cameraBitrate; }
            set { _cameraBitrate = value; }
        }

        private string _cameraStatus;
        public string CameraStatus
        {
            get { return _cameraStatus; }
            set { _cameraStatus = value; }
        }

    }
}
