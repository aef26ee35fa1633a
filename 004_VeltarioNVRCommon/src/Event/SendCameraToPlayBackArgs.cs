/*
 * Carries one camera as event data for a playback request; the constructor sets it, and handlers
 * can read or replace it through CameraInfo.
 */
using System;

namespace Veltario.NVR.Common.Event
{
    public class SendCameraToPlayBackArgs : EventArgs
    {
        private Veltario.NVR.CoreType.Entity.CameraInfor _cameraInfo;

        public Veltario.NVR.CoreType.Entity.CameraInfor CameraInfo
        {
            get { return _cameraInfo; }
            set { _cameraInfo = value; }
        }

        public SendCameraToPlayBackArgs(Veltario.NVR.CoreType.Entity.CameraInfor cameraInfo)
        {
            // A null camera is stored as given and later returned as null by CameraInfo.
            _cameraInfo = cameraInfo;
        }
    }
}
