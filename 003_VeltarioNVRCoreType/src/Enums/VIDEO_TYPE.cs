namespace Veltario.NVR.CoreType.Enums
{
    /// <summary>
    /// The kind of recorded video file asked for: GOP files of the NVR.
    /// </summary>
    public enum VIDEO_TYPE
    {
        VIDEO_GOP
    }
}
