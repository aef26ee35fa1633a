/*
 * Day setting of the scheduled reboot, carried as an int in REBOOT_NVR.dayType; Everyday is 0.
 */
namespace Veltario.NVR.CoreType.Enums
{
    public enum WeeklyType
    {
        Everyday
    }
}
