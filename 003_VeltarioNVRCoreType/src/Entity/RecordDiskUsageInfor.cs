/*
 * Carries two recording disk settings, a full flag and a number of days to reserve, which start at
 * false and zero.
 */
namespace Veltario.NVR.CoreType.Entity
{
    public class RecordDiskUsageInfor
    {
        private bool _fullFlag = false;

        private int _reserveDay = 0;

        public bool FullFlag
        {
            get { return _fullFlag; }
            set { _fullFlag = value; }
        }

        public int ReserveDay
        {
            get { return _reserveDay; }
            set { _reserveDay = value; }
        }
    }
}
