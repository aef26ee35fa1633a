/*
 * Pairs an on/off flag with a day count for keeping recordings. Both start off and 0, and nothing
 * checks the count.
 */
namespace Veltario.NVR.CoreType.Entity
{
    public class RecordReserveDayInfor
    {
        private bool _enabled = false;
        public bool Enabled
        {
            get { return _enabled; }
            set { _enabled = value; }
        }

        private int _reserveDay = 0;
        public int ReserveDay
        {
            get { return _reserveDay; }
            set { _reserveDay = value; }
        }
    }
}
