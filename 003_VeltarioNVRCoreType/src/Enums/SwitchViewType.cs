namespace Veltario.NVR.CoreType.Enums
{
    /// <summary>
    /// What a division view shows after a switch: nothing, an NVR's own view, a child view of a
    /// sequence, or the root sequence.
    /// </summary>
    public enum SwitchViewType
    {
        Empty,
        NVRView,
        ChildView,
        RootSequence
    }
}
