/*
 * Holds three disk figures, Free, Total and Used, as ints. Nothing keeps Used plus Free equal to
 * Total, and no unit is fixed here.
 */
namespace Veltario.NVR.CoreType.Entity
{
 public    class DiskUsedInfor
    {
        private int free;

        public int Free
        {
            get { return free; }
            set { free = value; }
        }
        private int total;

        public int Total
        {
            get { return total; }
            set { total = value; }
        }
        private int used;

        public int Used
        {
            get { return used; }
            set { used = value; }
        }
    }
}
