namespace Veltario.NVR.CommonLibrary.Enums
{
    /// <summary>
    /// Playback state of a PlayControl
    /// </summary>
    public enum ControlStatus
    {
        Disable,
        Reset,
        Play,
        Pause,
        Stop,
        BackPlay,
        BackPlayPause
    }
}
