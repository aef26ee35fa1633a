namespace Veltario.NVR.CommonLibrary.Enums
{
    /// <summary>
    /// Frame mode of a PlayControl (raised to callers as an int by FrameChange)
    /// </summary>
    public enum FrameStatus
    {
        Disable,
        Enable,
        RealTime,
        FrameByFrame,
        JustKeyFrame
    }
}
