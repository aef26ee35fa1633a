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
        NONE,
        RealTimePlayMode = PLAY, NormalMode = PLAY,
        RealTimePauseMode = PAUSE, Pause = PAUSE,
        BackPlayMode = BACKPLAY, PlaybackForward = BACKPLAY,
        BackPausePlayMode = BACKPAUSE, PlaybackPause = BACKPAUSE,
        Unknown = NONE,
        Preload = 5,
        FrameModelIn = 6
    }
}
