/*
 * Camera connection and video status codes, covering login and password errors, server and camera
 * limits, buffering and decoding. Values run from NONE at 0 to DECODING at 19.
 */
namespace Veltario.NVR.CoreType.Enums
{
    public enum ConnectStateType
    {
        NONE,
        CONNECT_FAIL,
        CONNECT_SUCCESS,
        CONNECTING,
        NO_CAMERA,
        NOT_LOGIN,
        NO_VIDEO,
        DISCONNECT,
        VIDEO_LOSS,
        PASSWORD_ERROR,
        RTSP_ERROR,
        NVR_LIMITED,
        CAMERA_LIMITED,
        CAMERA_ID_ERROR,
        CAMERA_OTHER_ERROR,
        CAMERA_LOST,
        DOWNLOAD_BUFFERING,
        PLAY_OR_SELECTTIME,
        SYNC_NO_CAMERA,
        DECODING
    }
}
