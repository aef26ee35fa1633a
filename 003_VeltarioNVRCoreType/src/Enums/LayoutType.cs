namespace Veltario.NVR.CoreType.Enums
{
    /// <summary>
    /// The view mode a video tile is put in for live view.
    /// </summary>
    public enum LayoutType
    {
        Liveview
    }
}
