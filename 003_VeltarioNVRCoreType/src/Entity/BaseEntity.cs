/*
 * Supplies the routing header shared by request and reply entities: server and client addresses
 * and ids, client type, message type, a DID and a result code. Subclasses such as the login and
 * codec entities inherit these fields and carry them next to their own payload.
 */
namespace Veltario.NVR.CoreType.Entity
{
    /// <summary>
    /// For information transfer between the domain server and the NVR server.
    /// And the object which inherit this class is request data include ip
    /// transfer between the client and the NVR server.
    /// </summary>
    public class BaseEntity
    {
        /// <summary>
        /// Every string field starts empty, not null, so a new message can be read before all
        /// addresses are filled in; the port starts at zero.
        /// </summary>
        private string domainServerIP = "";
        private string domainServerID = "";
        private int domainServerPort;
        private string nvrServerIP = "";
        private string nvrServerID = "";
        private string clientIP = "";
        private Veltario.NVR.CoreType.Enums.ClientType clientType;
        /// <summary>
        /// DID starts at -1, not zero, unlike the other numeric fields.
        /// </summary>
        private int _did = -1;

        private Veltario.NVR.CoreType.Enums.DomainMessageType domainMessageType;

        /// <summary>
        /// Ret starts at zero and is plain storage; this class never sets or checks it.
        /// </summary>
        private int ret;

        public string DomainServerIP
        {
            get { return domainServerIP; }
            set { domainServerIP = value; }
        }

        public string DomainServerID
        {
            get { return domainServerID; }
            set { domainServerID = value; }
        }

        public int DomainServerPort
        {
            get { return domainServerPort; }
            set { domainServerPort = value; }
        }

        public string NvrServerIP
        {
            get { return nvrServerIP; }
            set { nvrServerIP = value; }
        }

        public string NvrServerID
        {
            get { return nvrServerID; }
            set { nvrServerID = value; }
        }

        public string ClientIP
        {
            get { return clientIP; }
            set { clientIP = value; }
        }

        public Veltario.NVR.CoreType.Enums.ClientType ClientType
        {
            get { return clientType; }
            set { clientType = value; }
        }

        public int DID
        {
            get { return _did; }
            set { _did = value; }
        }

        public Veltario.NVR.CoreType.Enums.DomainMessageType DomainMessageType
        {
            get { return domainMessageType; }
            set { domainMessageType = value; }

        }

        public int Ret
        {
            get { return ret; }
            set { ret = value; }
        }
    }
}
