/*
 * Frame play states; NONE is 4, so the default is PLAY.
 */
namespace Veltario.NVR.CoreType.Enums
{
    public enum FrameModelState
    {
        PLAY,
        PAUSE,
        BACKPLAY,
        BACKPAUSE,
        NONE
    }
}
