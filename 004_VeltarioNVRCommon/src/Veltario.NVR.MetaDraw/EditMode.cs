namespace Veltario.NVR.MetaDraw.Enums
{
    /// <summary>
    /// What a MetaContainer lets the mouse do with its rectangles: in Normal mode they are moved by
    /// dragging and resized by their lower-right corner; in ExcludedAreaOnly mode (DIO areas) they
    /// are only pressed, never moved.
    /// </summary>
    public enum EditMode
    {
        Normal,
        ExcludedAreaOnly
    }
}
