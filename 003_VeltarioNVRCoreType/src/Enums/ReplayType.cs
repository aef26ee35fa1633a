/*
 * Replay kinds start at 2, so the default value 0 names no member.
 */
namespace Veltario.NVR.CoreType.Enums
{
    public enum ReplayType
    {
        TIME_SEARCH = 2,
        VI_SEARCH = 3,
        EVENT_SEARCH = 4,
        NONE = 5,
        Others = 6,
        None = NONE,
        ARCHIVE = 7,
        DownOneCamera = 8,
        MEDIA_PLAYER = 9,
        Playback = 10,
        VideoClip = 11, Clip = VideoClip
    }
}
