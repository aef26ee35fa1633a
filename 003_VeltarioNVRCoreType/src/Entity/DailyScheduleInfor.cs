/*
 * Holds one camera's schedule for a given date as a 24-element byte grid, plus a global-schedule
 * flag. IsWeeklySchedule has no setter and its field is never changed in this class, so it always
 * reads false here.
 */
using System;

namespace Veltario.NVR.CoreType.Entity
{
    public class DailyScheduleInfor
    {
        private bool _isGlobalSchedule;
        public bool IsWeeklySchedule
        {
            get { return _isWeeklySchedule; }
        }


        public bool IsGlobalSchedule
        {
            get { return _isGlobalSchedule; }
            set { _isGlobalSchedule = value; }
        }

        private int _cameraId;
        public int CameraId
        {
            get { return _cameraId; }
            set { _cameraId = value; }
        }

        private DateTime _scheduleDate;
        public DateTime ScheduleDate
        {
            get { return _scheduleDate; }
            set { _scheduleDate = value; }
        }

        private bool _isWeeklySchedule = false;
        /// <summary>
        /// The setter replaces this array without checking its length. Code that indexes 0 to 23
        /// relies on callers assigning exactly 24 entries.
        /// </summary>
        private byte[] _scheduleGrids = new byte[24];
        public byte[] ScheduleGrids
        {
            get { return _scheduleGrids; }
            set { _scheduleGrids = value; }
        }
    }
}
