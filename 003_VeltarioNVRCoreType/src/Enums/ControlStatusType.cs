/*
 * Control states: Disabled 0, Enabled 1 and Invalidate 2, the same as EnabledStateType.
 */
namespace Veltario.NVR.CoreType.Enums
{
    public enum ControlStatusType
    {
        Disabled,
        Enabled,     
        Invalidate
    }
}
