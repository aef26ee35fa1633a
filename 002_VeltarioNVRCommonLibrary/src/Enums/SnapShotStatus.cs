namespace Veltario.NVR.CommonLibrary.Enums
{
    /// <summary>
    /// State of the snapshot button of a PlayControl
    /// </summary>
    public enum SnapShotStatus
    {
        Disable,
        Enable
    }
}
