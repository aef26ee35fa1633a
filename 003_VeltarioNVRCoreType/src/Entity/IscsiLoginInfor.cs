/*
 * Holds the details of an iSCSI login: target address and port, plus the Iqn and Dev strings.
 */
namespace Veltario.NVR.CoreType.Entity
{
    public class IscsiLoginInfor
    {
        private string ip;
        /// <summary>
        /// Port defaults to 0 and the strings to null; none of them is validated.
        /// </summary>
        private int port;
        private string iqn;
        private string dev;
        public string Ip
        {
            get
            {
                return ip;
            }
            set
            {
                ip = value;
            }
        }
        public int Port
        {
            get
            {
                return port;
            }
            set
            {
                port = value;
            }
        }
        public string Iqn
        {
            get
            {
                return iqn;
            }
            set
            {
                iqn = value;
            }
        }
        public string Dev
        {
            get
            {
                return dev;
            }
            set
            {
                dev = value;
            }
        }
    }
}
