/*
 * Describes one iSCSI session by its Proto, its Sid, the target Ip and Port, and its Iqn string.
 * Nothing is initialized, so strings start null and numbers start at 0.
 */
namespace Veltario.NVR.CoreType.Entity
{
    public class IscsiSession
    {
        private int proto;

        public int Proto
        {
            get { return proto; }
            set { proto = value; }
        }
        private int sid;
        public int Sid
        {
            get { return sid; }
            set { sid = value; }
        }

        private string ip;
        public string Ip
        {
            get { return ip; }
            set { ip = value; }
        }
        
        private int port;
        public int Port
        {
            get { return port; }
            set { port = value; }
        }

        private string iqn;
        public string Iqn
        {
            get { return iqn; }
            set { iqn = value; }
        }
    }
}
