/*
 * Message kinds, default Warning. None is -1: MediaPlayer's alarm type when it is opened for no alarm.
 */
namespace Veltario.NVR.CoreType.Enums
{
    public enum AlarmType
    {
        Warning,
        Notification,
        Question,
        Error,
        None = -1,
        WARNING = Warning, MSG_WARNING = Warning,
        NOTIFICATION = Notification, Notify = Notification,
        QUESTION = Question, YesNo = Question,
        ERROR = Error,
        NONE = None,
        Information = 5, MSG_INFORMATION = Information,
        Confirm = 6,
        OK = 7,
        Alert = 8,
        AlertContinue = 9,
        Critical = 10,
        Ignore = 11,
        InformationOKCancel = 12,
        NORMAL_ALARM = 13,
        PreEvent = 14
    }
}
