/*
 * Carries everything one alarm popup needs: the camera and server it came from, the event type and
 * sub type, the time, the text, an image, a record id, the target monitor, and the state of an
 * alarm video process. The class is marked Serializable, so binary serialization copies every
 * field, including the Bitmap. The three alarm video numbers are plain ints with no logic here;
 * this class never compares the last tick against the interval or the duration.
 */
using System;
using System.Drawing;

namespace Veltario.NVR.CoreType.Entity
{
    [Serializable]
    public class PopupInfor
    {
        private int _cameraId;
        private int _eventType;
        private DateTime _occurTime;
        private string _serverId;
        private string _content;
        private string _cameraName;
        private int _negligibleTime;
        private int subType = 0;
        /// <summary>
        /// Null until set. The popup only holds a reference to the Bitmap and never disposes it.
        /// </summary>
        private Bitmap _bmp;
        private int _rId;
        /// <summary>
        /// Starts empty rather than null, so it can be compared without a null check.
        /// </summary>
        private string _monitorIndex = "";
        /// <summary>
        /// Stays 0 until a process id is stored.
        /// </summary>
        private int _processId = 0;
        private int _alarmVideoDurationTime = 0;
        private int _alarmVideoIntervalTime = 0;
        /// <summary>
        /// Stored as an int; the class never updates it on its own.
        /// </summary>
        private int _lastAlarmVideoTick = 0;


        public int CameraId
        {
            get { return _cameraId; }
            set { _cameraId = value; }
        }

        public int EventType
        {
            get { return _eventType; }
            set { _eventType = value; }
        }

        public DateTime OccurTime
        {
            get { return _occurTime; }
            set { _occurTime = value; }
        }

        public string ServerId
        {
            get { return _serverId; }
            set { _serverId = value; }
        }

        public string Content
        {
            get { return _content; }
            set { _content = value; }
        }

        public string CameraName
        {
            get { return _cameraName; }
            set { _cameraName = value; }
        }

        public int NegligibleTime
        {
            get { return _negligibleTime; }
            set { _negligibleTime = value; }
        }


        public int SubType
        {
            get { return subType; }
            set { subType = value; }
        }

        /// <summary>
        /// 图片
        /// </summary>
        public Bitmap BMP
        {
            get { return _bmp; }
            set { _bmp = value; }
        }

        /// <summary>
        /// RecordID
        /// </summary>
        public int RId
        {
            get { return _rId; }
            set { _rId = value; }
        }

        public string MonitorIndex
        {
            get { return _monitorIndex; }
            set { _monitorIndex = value; }
        }

        /// <summary>
        /// Popup alarm video process in PID
        /// </summary>
        public int ProcessId
        {
            get { return _processId; }
            set { _processId = value; }
        }

        public int AlarmVideoDurationTime
        {
            get { return _alarmVideoDurationTime; }
            set { _alarmVideoDurationTime = value; }
        }

        public int AlarmVideoIntervalTime
        {
            get { return _alarmVideoIntervalTime; }
            set { _alarmVideoIntervalTime = value; }
        }

        public int LastAlarmVideoTick
        {
            get { return _lastAlarmVideoTick; }
            set { _lastAlarmVideoTick = value; }
        }
    }
}
