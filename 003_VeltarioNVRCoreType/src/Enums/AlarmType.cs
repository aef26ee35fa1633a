/*
 * Message kinds; None is 4, so default(AlarmType) is Warning.
 */
namespace Veltario.NVR.CoreType.Enums
{
    public enum AlarmType
    {
        Warning,
        Notification,
        Question,
        Error,
        None
    }
}
