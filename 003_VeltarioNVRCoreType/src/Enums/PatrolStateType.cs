namespace Veltario.NVR.CoreType.Enums
{
    /// <summary>
    /// None is -1, so Stop is 0 and the default.
    /// </summary>
    public enum PatrolStateType
    {
        None = -1,
        Stop,
        Start,
        Invalidate,
        Runing = Start,
        Open = 3
    }
}
