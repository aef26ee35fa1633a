/*
 * Disabled (0), Enabled (1) or Invalidate (2); Disabled is the default.
 */
namespace Veltario.NVR.CoreType.Enums
{
    public enum EnabledStateType
    {
        Disabled,
        Enabled,
        Invalidate
    }
}
