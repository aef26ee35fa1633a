/*
 * Message kinds, default Warning. None is -1: MediaPlayer's alarm type when it is opened for no alarm.
 * The names 004's callers use share the value of the box they show: a message with OK, or a question.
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
        Confirm = 6, OK = Confirm,
        Alert = Warning, AlertContinue = Warning, Ignore = Warning,
        Critical = Error,
        InformationOKCancel = Question, NORMAL_ALARM = Question,
        PreEvent = 14
    }
}
