/*
 * Marks a schedule as global or individual; its default value is Global.
 */
namespace Veltario.NVR.CoreType.Enums
{
    public enum ScheduleType
    {
        Global,
        Individual,
    }
}
