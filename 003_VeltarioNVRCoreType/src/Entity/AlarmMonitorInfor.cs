/*
 * Holds a monitor id with an interval time and a duration time for an alarm monitoring setting.
 * Both times are plain ints with no unit fixed here.
 */
namespace Veltario.NVR.CoreType.Entity
{
    public class AlarmMonitorInfor
    {
        private string monitorId;
        private int intervalTime;
        private int durationTime;

        public string MonitorId { get => monitorId; set => monitorId = value; }
        public int IntervalTime { get => intervalTime; set => intervalTime = value; }
        public int DurationTime { get => durationTime; set => durationTime = value; }
    }
}
