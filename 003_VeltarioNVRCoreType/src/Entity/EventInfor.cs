/*
 * Describes one camera event as a loose set of values: the camera, text content and a mark, an
 * existence flag, a condition type and a negligible-time count. Nothing links the fields to each
 * other. TiggerTime (text) and StartTime (a DateTime) are set independently and never synced.
 */
using System;

namespace Veltario.NVR.CoreType.Entity
{
    public class EventInfor
    {
        /// <summary>
        /// No field has an initializer, so strings start null, numbers start at 0, IsExisted starts
        /// false and StartTime starts at DateTime.MinValue until set.
        /// </summary>
        private int cameraId;
        private string cameraName;
        private string content;
        private bool isExisted;
        private string mark;
        private int negligibleTime;
        private int conditionType;
        private string tiggerTime;
        private string strCon;
        private DateTime startTime;

        //发生时间
        public string TiggerTime
        {
            get { return tiggerTime; }
            set { tiggerTime = value; }
        }
        public DateTime StartTime
        {
            get { return startTime; }
            set { startTime = value; }
        }
        public int CameraId
        {
            get { return cameraId; }
            set { cameraId = value; }
        }
        public string StrCon
        {
            get { return strCon; }
            set { strCon = value; }
        }

        /// <summary>
        /// Stored as given; this class applies no unit or range to it.
        /// </summary>
        public int NegligibleTime
        {
            get { return negligibleTime; }
            set { negligibleTime = value; }
        }


        public bool IsExisted
        {
            get { return isExisted; }
            set { isExisted = value; }
        }

        public int ConditionType
        {
            get { return conditionType; }
            set { conditionType = value; }
        }

        public string CameraName
        {
            get { return cameraName; }
            set { cameraName = value; }
        }

        public string Content
        {
            get { return content; }
            set { content = value; }
        }

        public string Mark
        {
            get { return mark; }
            set { mark = value; }
        }
    }
}
