namespace Veltario.NVR.CoreType.Enums
{
    /// <summary>
    /// Optional module features, such as fisheye, two-way audio and CMS licensing, numbered 0 to 17
    /// in declaration order.
    /// </summary>
    public enum ModuleFunctionType
    {
        EMAP_ALARM_AUTO_LIVEVIEW,
        FISH_EYE,
        PNP,
        FRAME_BY_FRAME,
        ON_SCREEN_PTZ,
        TWO_WAY_AUDIO,
        NTP_SERVER,
        POPUP_ALARM_AUTO_LIVEVIEW,
        GROUP_VIEW,
        CMS_LICENSE,
        DIO_AREA_ON_SCREEN,
        AlarmMonitor = 11,
        Dvr = 12,
        PTZ = 13,
        Sequence = 14,
        SpeakerThreading = 15,
        TVWall = 16,
        ThirdPartWall = 17
    }
}
