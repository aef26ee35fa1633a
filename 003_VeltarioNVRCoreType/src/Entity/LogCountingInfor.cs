/*
 * Holds one people counting log row: a row id, the counting time and time range as text, counts of
 * people in and out, and the camera name. Both counts are unsigned and start at zero. The times
 * are kept as strings, so any formatting or parsing is left to the code that fills or shows them.
 */
using Veltario.NVR.CoreType.Enums;

namespace Veltario.NVR.CoreType.Entity
{
    public class LogCountingInfor
    {
        private uint _id = 0;
        private string _counting_time;
        private string _time_range;
        private uint _counting_in = 0;
        private uint _counting_out = 0;
        private string _cameraName;

        public uint ID
        {
            get { return _id; }
            set { _id = value; }
        }

        public string CountingTime
        {
            get { return _counting_time; }
            set { _counting_time = value; }
        }

        public string RangeTime
        {
            get { return _time_range; }
            set { _time_range = value; }
        }

        public uint CountingIn
        {
            get { return _counting_in; }
            set { _counting_in = value; }
        }

        public uint CountingOut
        {
            get { return _counting_out; }
            set { _counting_out = value; }
        }

        public string CameraName
        {
            get { return _cameraName; }
            set { _cameraName = value; }
        }
    }
}
