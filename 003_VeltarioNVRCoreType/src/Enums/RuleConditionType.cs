/*
 * Rule triggers as bits; MotionDetection | VideoLoss gives 3.
 */
namespace Veltario.NVR.CoreType.Enums
{
    public enum RuleConditionType
    {
        MotionDetection = 1,
        VideoLoss = 2,
        SensorInput = 4,
        ClockAlarm = 8,
        DiskError = 16,
        RaidFail = 32
    }
}
