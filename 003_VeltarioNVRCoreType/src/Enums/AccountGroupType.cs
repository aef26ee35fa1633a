/*
 * Lists account roles, numbered from ADMIN at 0 to VIEWER at 3.
 */
namespace Veltario.NVR.CoreType.Enums
{
    public enum AccountGroupType
    {
        ADMIN,
        POWER_USER,
        USER,
        VIEWER,
    }
}
