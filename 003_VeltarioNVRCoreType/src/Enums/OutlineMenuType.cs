namespace Veltario.NVR.CoreType.Enums
{
    /// <summary>
    /// Outline menu commands, from Play (0) to ReadNote (4).
    /// </summary>
    public enum OutlineMenuType
    {
        Play,
        LabelManagement,
        SendEmail,
        SyncPlay,
        ReadNote
    }
}
