/*
 * Holds the address and port of one iSCSI target as plain values, with no format or range check.
 */
namespace Veltario.NVR.CoreType.Entity
{
    public class IscsiTgtInfor
    {
        private string _ip;
        public string IP
        {
            get { return _ip; }
            set { _ip = value; }
        }

        private int _port;
        public int Port
        {
            get { return _port; }
            set { _port = value; }
        }
    }
}
