/*
 * Play modes: LiveView (0), PlayBack (1) and TVWALL (2), which other spellings share (Live,
 * Realtime, NVR, ...; Playback, REPLAY, Media, Download, Backup, ...; TVWall), then Normal (3) to
 * EventSearch (6).
 */
namespace Veltario.NVR.CoreType.Enums
{
    public enum PlayType
    {
        LiveView,
        PlayBack, 
        TVWALL,
        Live = LiveView, LIVE = LiveView, Liveview = LiveView, LivePreview = LiveView, NVR = LiveView,
        Realtime = LiveView, RealTime = LiveView, RT_R = LiveView,
        Playback = PlayBack, REPLAY = PlayBack, VideoPlayback = PlayBack, Media = PlayBack, PB_M = PlayBack,
        TVWall = TVWALL,
        Normal = 3,
        None = 4,
        EventNotify = 5,
        EventSearch = 6,
        Download = PlayBack,
        Backup = PlayBack
    }
}
