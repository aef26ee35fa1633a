/*
 * Carries a DHCP server configuration as text: the start and end of the address pool, subnet mask,
 * router, DNS server, a bind address and a status code. Every string starts empty rather than
 * null, and status starts at zero. Nothing here parses or validates the addresses, so their format
 * and the pool order are left to the code that applies them.
 */
using System;

namespace Veltario.NVR.CoreType.Entity
{
        public class DHCPServerInfor 
        {
            private string ipstart = "";
            private string ipend = "";
            private string mask = "";
            private string router = "";
            private string dns = "";
            private int status = 0;
            private string _ipBind = "";
            public string IPStart
            {
                get { return ipstart; }
                set { ipstart = value; }
            }

            public string IPEnd
            {
                get { return ipend; }
                set { ipend = value; }
            }

            public string Mask
            {
                get { return mask; }
                set { mask = value; }
            }

            public string Router
            {
                get { return router; }
                set { router = value; }
            }

            public string DNS
            {
                get { return dns; }
                set { dns = value; }
            }

            public Int32 Status
            {
                get { return status; }
                set { status = value; }
            }

            public string IPBind
            {
                get { return _ipBind; }
                set { _ipBind = value; }            
            }
        }

}
