/*
 * Rule actions as separate bits that can be combined: EventLog | Email = 1 + 16 = 17.
 */
namespace Veltario.NVR.CoreType.Enums
{
    public enum RuleActionType
    {
        EventLog = 1,
        Recording = 2,
        VideoPopup = 4,
        WarningSound = 8,
        Email = 16,
        SMS = 32,
        PtzControl = 64,
        RelayOutput = 128,
        VideoAlarm = 256,
        AlarmMonitor = 512,
        Event = EventLog,
        AlarmSound = WarningSound,
        PTZ = PtzControl,
        VAP = VideoAlarm
    }
}
