namespace Veltario.NVR.CommonLibrary.Controls
{
    /// <summary>
    /// The kinds of timeline an EnhancedTrackBar shows (PlayDegreeSwitch): a log report, a
    /// multiple-speed view of live video, or of playback.
    /// </summary>
    public enum TkbModeSwitch
    {
        Report,
        LiveMulti,
        PlayMulti
    }
}
