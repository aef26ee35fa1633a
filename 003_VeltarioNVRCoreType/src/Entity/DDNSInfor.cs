/*
 * Holds dynamic DNS account settings: vendor, service name, user name, password, host name and an
 * enabled flag, all stored as given with no checks.
 */
namespace Veltario.NVR.CoreType.Entity
{
	public class DDNSInfor
	{
		private string _vendor;
		private string _serviceName;
		private string _userName;
		private string _password;
		private string _hostName;
		/// <summary>
		/// Defaults to false, and every string field starts null.
		/// </summary>
		private bool _enabled;

		public string Vendor
		{
			set
			{
				_vendor = value;
			}
			get
			{
				return _vendor;
			}
		}

		public string ServiceName
		{
			set
			{
				_serviceName = value;
			}
			get
			{
				return _serviceName;
			}
		}

		public string UserName
		{
			set
			{
				_userName = value;
			}
			get
			{
				return _userName;
			}
		}

		public string Password
		{
			set
			{
				_password = value;
			}
			get
			{
				return _password;
			}
		}

		public string HostName
		{
			set
			{
				_hostName = value;
			}
			get
			{
				return _hostName;
			}
		}

		public bool Enabled
		{
			set
			{
				_enabled = value;
			}
			get
			{
				return _enabled;
			}
		}

	}
}
