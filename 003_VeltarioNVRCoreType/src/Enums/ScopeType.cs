/*
 * Same two values as ScheduleType, but a separate enum that needs an explicit cast.
 */
namespace Veltario.NVR.CoreType.Enums
{
    public enum ScopeType
    {
        Global,
        Individual,
    }
}
