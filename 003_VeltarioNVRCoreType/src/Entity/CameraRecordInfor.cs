/*
 * Carries a camera id, a start time and a list of integers for that camera's recordings, and can
 * travel wherever a BaseEntity is expected. CameraId starts at -1 rather than 0, and RecordList
 * starts null until assigned.
 */
using System;
using System.Collections.Generic;

namespace Veltario.NVR.CoreType.Entity
{
    public class CameraRecordInfor : BaseEntity
    {
        private int _cameraId = -1;

        public int CameraId
        {
            get { return _cameraId; }
            set { _cameraId = value; }
        }
        private DateTime startTime;

        public DateTime StartTime
        {
            get { return startTime; }
            set { startTime = value; }
        }
        private List<int> recordList;

        public List<int> RecordList
        {
            get { return recordList; }
            set { recordList = value; }
        }
    }
}
