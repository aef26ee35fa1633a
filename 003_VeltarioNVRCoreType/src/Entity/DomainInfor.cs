/*
 * Describes one domain by its name, id, two addresses and two ports, plus a list of P2PMapInfor
 * entries. Strings start empty and ports start at 0. ToString joins the name and the domain
 * address for display.
 */
using System.Collections.Generic;

namespace Veltario.NVR.CoreType.Entity
{
    public class DomainInfor
    {
        private string _domainName = string.Empty;
        private string _domainId = string.Empty;
        private string _domainIp = string.Empty;
        private string _groupIp = string.Empty;
        private int _commPort = 0;
        private int _downloadLogPort = 0;

        /// <summary>
        /// Created empty with the object, so callers can add entries at once. The setter can still
        /// replace it with another list or with null.
        /// </summary>
        private List<P2PMapInfor> _p2pMapInforList = new List<P2PMapInfor>();

        public string DomainName
        {
            get { return _domainName; }
            set { _domainName = value; }
        }

        public string DomainId
        {
            get { return _domainId; }
            set { _domainId = value; }
        }

        public string DomainIp
        {
            get { return _domainIp; }
            set { _domainIp = value; }
        }

        public string GroupIp
        {
            get { return _groupIp; }
            set { _groupIp = value; }
        }

        public int CommPort
        {
            get { return _commPort; }
            set { _commPort = value; }
        }

        public int DownloadLogPort
        {
            get { return _downloadLogPort; }
            set { _downloadLogPort = value; }
        }

        public List<P2PMapInfor> P2PMapInforList
        {
            get { return _p2pMapInforList; }
            set { _p2pMapInforList = value; }
        }

        /// <summary>
        /// To string
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // With DomainName "East" and DomainIp unset, this yields "East - ". With both fields
            // unset it yields " - ", since each starts as an empty string.
            return string.Format("{0} - {1}", _domainName, _domainIp);
        }      
    }
}
