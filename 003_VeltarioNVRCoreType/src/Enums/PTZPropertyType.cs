namespace Veltario.NVR.CoreType.Enums
{
    /// <summary>
    /// PTZ speed settings, from PanSpeed (0) to AutoSpeed (4).
    /// </summary>
    public enum PTZPropertyType
    {
        PanSpeed,
        PitchingSpeed,
        ZoomSpeed,
        FocusSpeed,
        AutoSpeed
    }
}
