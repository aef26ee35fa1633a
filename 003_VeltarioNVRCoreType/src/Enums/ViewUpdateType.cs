/*
 * What changed in a view: its name, its number of divisions, a switch of view, or all of it.
 */
namespace Veltario.NVR.CoreType.Enums
{
    public enum ViewUpdateType
    {
        Rename,
        SplitNumberChange,
        Switch,
        ReInitialize
    }
}
