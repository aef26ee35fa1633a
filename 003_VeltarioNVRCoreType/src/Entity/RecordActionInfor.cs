/*
 * Carries a recording action: an array of 64 camera slots, allocated up front and replaceable
 * whole through the setter, plus a duration.
 */
namespace Veltario.NVR.CoreType.Entity
{
    public class RecordActionInfor
    {
        private int[] camera = new int[64];

        public int[] Camera
        {
            get { return camera; }
            set { camera = value; }
        }
        private int duration;

        public int Duration
        {
            get { return duration; }
            set { duration = value; }
        }
    }
}
