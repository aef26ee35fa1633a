/*
 * Describes a recording rule as a new-or-existing flag, the camera ids it covers and a duration.
 * The camera array starts null, unlike the one in RelayOutSetInfor, so callers must assign it
 * before reading.
 */
namespace Veltario.NVR.CoreType.Entity
{
    public class RuleRecordingInfor
    {
        private bool isNew;

        public bool IsNew
        {
            get { return isNew; }
            set { isNew = value; }
        }
        private int[] cameras;

        public int[] Cameras
        {
            get { return cameras; }
            set { cameras = value; }
        }
        private int duration;

        public int Duration
        {
            get { return duration; }
            set { duration = value; }
        }

    }
}
