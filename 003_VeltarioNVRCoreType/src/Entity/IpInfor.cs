/*
 * Pairs an IP address with a MAC address, both held as strings.
 */
namespace Veltario.NVR.CoreType.Entity
{
    public class IpInfor
    {
        private string m_MACAddress;
        private string m_IPAddress;

        public IpInfor()
        {
        }
        /// <summary>
        /// Takes the IP first and the MAC second, which is the reverse of the field order above, so
        /// positional calls must pass the address first.
        /// </summary>
        public IpInfor(string ip, string mac)
        {
            m_MACAddress = mac;
            m_IPAddress = ip;
        }
        public string MACAddress
        {
            get { return m_MACAddress; }
            set { m_MACAddress = value; }
        }

        public string IPAddress
        {
            get { return m_IPAddress; }
            set { m_IPAddress = value; }
        }
    }
}
