/*
 * Holds one camera's weekly recording grid as a 168-byte array, sized 24 times 7, together with a
 * global-schedule flag.
 */
namespace Veltario.NVR.CoreType.Entity
{
    public class WeeklyScheduleInfor
    {
        /// <summary>
        /// There is no setter, so IsWeeklySchedule always reads true.
        /// </summary>
        private bool _isWeeklySchedule = true;
        public bool IsWeeklySchedule
        {
            get { return _isWeeklySchedule; }
        }

        private bool _isGlobalSchedule = false;
        public bool IsGlobalSchedule
        {
            get { return _isGlobalSchedule; }
            set { _isGlobalSchedule = value; }
        }

        private int _cameraId = 0;
        public int CameraId
        {
            get { return _cameraId; }
            set { _cameraId = value; }
        }

        /// <summary>
        /// Starts as 168 zero bytes. The setter accepts any array and checks neither its length nor
        /// null.
        /// </summary>
        private byte[] _scheduleGrids = new byte[24 * 7];
        public byte[] ScheduleGrids
        {
            get { return _scheduleGrids; }
            set { _scheduleGrids = value; }
        }
    }
}
