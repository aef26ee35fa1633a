namespace Veltario.NVR.CoreType.Enums
{
    /// <summary>
    /// Playback speed steps as the viewer's Speed value: 0 is normal, each step up doubles (x2, x4,
    /// x8) and each step down halves (1/2, 1/4, 1/8).
    /// </summary>
    public enum PlaySpeedType
    {
        Slow8 = -3,
        Slow4 = -2,
        Slow2 = -1,
        Normal = 0,
        Quick2 = 1,
        Quick4 = 2,
        Quick8 = 3
    }
}
