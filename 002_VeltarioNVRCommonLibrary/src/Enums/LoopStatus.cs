namespace Veltario.NVR.CommonLibrary.Enums
{
    /// <summary>
    /// State of the loop button of a PlayControl
    /// </summary>
    public enum LoopStatus
    {
        Disable,
        Enable,
        Loop,
        NoLoop
    }
}
