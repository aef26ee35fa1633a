/*
 * Camera actions such as PTZ scan and patrol, speed, zoom, recording, instant playback and
 * snapshot, numbered 0 to 14 in declaration order.
 */
namespace Veltario.NVR.CoreType.Enums
{
    public enum FunctionType
    {
        CAMERA_PTZ_GO_GOME,
        GO_TO_PRE_CAMERA,
        GO_TO_NEXT_CAMERA,
        CAMERA_FULLSCREEN,
        CAMERA_PTZ_START_STOP_AUTO_SCAN,
        CAMERA_PTZ_START_STOP_PATROL,
        CAMERA_PTZ_SPEED_UP,
        CAMERA_PTZ_SPEED_DOWN,
        CAMERA_ZOOM_IN,
        CAMERA_ZOOM_OUT,
        CAMERA_MANUAL_RECORDING,
        CAMERA_INSTANTEPLAYBACK,
        CAMERA_SNAPSHOT,
        LBL_AUTOPAN_START,
        LBL_AUTOPAN_STOP
    }
}
