namespace Veltario.NVR.CommonLibrary.Enums
{
    /// <summary>
    /// State of the save button of a PlayControl
    /// </summary>
    public enum SaveStatus
    {
        Disable,
        Enable
    }
}
