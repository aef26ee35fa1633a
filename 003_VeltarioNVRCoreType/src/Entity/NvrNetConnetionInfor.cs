/*
 * Holds one network connection's settings and state: IP, mask, gateway, two DNS servers,
 * description, MAC address, two names, DHCP status, state text and a DHCP server binding flag.
 * Clone, from ICloneable, returns a memberwise copy typed as object.
 */
using System;

namespace Veltario.NVR.CoreType.Entity 
{
	public class NvrNetConnetionInfor : ICloneable
	{
		/// <summary>
		/// Every string field starts empty rather than null.
		/// </summary>
		private string nvrnetip = string.Empty;
		private string nvrnetmask = string.Empty;
		private string nvrnetgate = string.Empty;
		private string nvrnetdns1 = string.Empty;
		private string nvrnetdns2 = string.Empty;
		private string nvrnetdescription = string.Empty;
		private string nvrnetmacaddress = string.Empty;
		private string nvrnetname1 = string.Empty;
		private string nvrnetname2 = string.Empty;
		/// <summary>
		/// Defaults to 0, and no range is checked when it is set.
		/// </summary>
		private int nvrdhcpstatus;
		private string nvrnetstate = string.Empty;
		private bool _bindDHCPServer = false;

		public string NvrNetIP
		{
			get
			{
				return this.nvrnetip;
			}
			set
			{
				this.nvrnetip = value;
			}
		}

		public string NvrNetMask
		{
			get
			{
				return this.nvrnetmask;
			}
			set
			{
				this.nvrnetmask = value;
			}
		}

		public string NvrNetGate
		{
			get
			{
				return this.nvrnetgate;
			}
			set
			{
				this.nvrnetgate = value;
			}
		}

		public string NvrNetDns1
		{
			get
			{
				return this.nvrnetdns1;
			}
			set
			{
				this.nvrnetdns1 = value;
			}
		}

		public string NvrNetDns2
		{
			get
			{
				return this.nvrnetdns2;
			}
			set
			{
				this.nvrnetdns2 = value;
			}
		}

		public string NvrNetDescription
		{
			get
			{
				return this.nvrnetdescription;
			}
			set
			{
				this.nvrnetdescription = value;
			}
		}

		public string NvrNetMacAddress
		{
			get
			{
				return this.nvrnetmacaddress;
			}
			set
			{
				this.nvrnetmacaddress = value;
			}
		}

		public string NvrNetName1
		{
			get
			{
				return this.nvrnetname1;
			}
			set
			{
				this.nvrnetname1 = value;
			}
		}

		public string NvrNetName2
		{
			get
			{
				return this.nvrnetname2;
			}
			set
			{
				this.nvrnetname2 = value;
			}
		}

		public string NvrNetState
		{
			get
			{
				return this.nvrnetstate;
			}
			set
			{
				this.nvrnetstate = value;
			}
		}

		/// <summary>
		/// A shallow copy is enough to make the result independent: every field is a string, int or
		/// bool, and strings cannot be changed in place. Callers must cast the returned object back
		/// to NvrNetConnetionInfor.
		/// </summary>
		public object Clone()
		{
			return this.MemberwiseClone();
		}


		public int NvrDHCPStatus
		{
			get
			{
				return this.nvrdhcpstatus;
			}
			set
			{
				this.nvrdhcpstatus = value;
			}
		}

		public bool BindDHCPServer
		{
			set
			{
				_bindDHCPServer = value;
			}
			get
			{
				return _bindDHCPServer;
			}
		}
	}
}
