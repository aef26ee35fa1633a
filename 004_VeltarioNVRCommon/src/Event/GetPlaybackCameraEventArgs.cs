/*
 * Carries the server and camera ids of a playback camera lookup; the ids are fixed at
 * construction, and the settable CameraInfor lets a handler return the camera it found.
 */
using System;
using Veltario.NVR.CoreType.Entity;

namespace Veltario.NVR.Common.Event
{
    public class GetPlaybackCameraEventArgs : EventArgs
    {
        private string _serverId;
        private int _cameraId;
        private CameraInfor _cameraInfor;

        public GetPlaybackCameraEventArgs(string serverId, int _cameraId)
        {
            this._serverId = serverId;
            // The parameter shares the field's name, so this. is what targets the field.
            this._cameraId = _cameraId;
        }

        public string ServerId
        {
            get { return _serverId; }
        }

        public int CameraId
        {
            get { return _cameraId; }
        }

        public CameraInfor CameraInfor
        {
            get { return _cameraInfor; }
            set { _cameraInfor = value; }
        }
    }
}
