/*
 * Holds a clock alarm time as hour and minute ints. No range is checked, so any value a caller
 * sets is kept.
 */
namespace Veltario.NVR.CoreType.Entity
{
    public class ClockAlarmInfor
    {
        private int _hour;
        private int _minute;

        /// <summary>
        /// 闹钟的小时
        /// </summary>
        public int Hour
        {
            get { return _hour; }
            set { _hour = value; }
        }
        /// <summary>
        /// 闹钟的分钟
        /// </summary>
        public int Minute
        {
            get { return _minute; }
            set { _minute = value; }
        }
    }
}
