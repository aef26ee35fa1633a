namespace Veltario.NVR.CommonLibrary.Enums
{
    /// <summary>
    /// State of the previous and next buttons of a PlayControl
    /// </summary>
    public enum PreNextStatus
    {
        Disable,
        Enable
    }
}
