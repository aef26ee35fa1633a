/*
 * Describes one video station: its id, address, host name, display name, client station address,
 * online flag, port and list of monitors. ToString yields the name, and Clone fills this object
 * from another station by reflection.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Veltario.NVR.CoreType.Entity
{
	public class VideoStationInfor
	{
		private string _id;
		private string _ip;
		private string _name;
		private string _hostName;
		private string _clientStationIP;
		private bool _online;
		private int _port;
		/// <summary>
		/// Starts as an empty list, so Monitors is never null unless a caller assigns null.
		/// </summary>
		private List<VideoStationMonitorInfor> _monitors = new List<VideoStationMonitorInfor>();

		public VideoStationInfor()
		{
		}

		public string ID
		{
			set
			{
				_id = value;
			}
			get
			{
				return _id;
			}
		}

		public string IP
		{
			set
			{
				_ip = value;
			}
			get
			{
				return _ip;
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

		public List<VideoStationMonitorInfor> Monitors
		{
			set
			{
				_monitors = value;
			}
			get
			{
				return _monitors;
			}
		}

		public string Name
		{
			set
			{
				_name = value;
			}
			get
			{
				return _name;
			}
		}

		public string ClientStationIP
		{
			set
			{
				_clientStationIP = value;
			}
			get
			{
				return _clientStationIP;
			}
		}

		public bool Online
		{
			set
			{
				_online = value;
			}
			get
			{
				return _online;
			}
		}
		public int Port
		{
			set
			{
				_port = value;
			}
			get
			{
				return _port;
			}
		}

		/// <summary>
		/// Returns the name field directly, so a station whose name was never set renders as null.
		/// </summary>
		public override string ToString()
		{
			return this._name;
		}

		/// <summary>
		/// Copies each public property of the source onto the same-named property here. The
		/// Monitors list is assigned by reference, so both stations share one list afterwards. If
		/// the source's runtime type has a public property this type lacks, the loop throws, and a
		/// null source throws at GetType.
		/// </summary>
		public void Clone(VideoStationInfor videoStationInfor)
		{
			Type objType = videoStationInfor.GetType();
			PropertyInfo[] propertyInfoArray = objType.GetProperties();

			foreach (PropertyInfo propertyInfo in propertyInfoArray)
			{
				string name = propertyInfo.Name;
				object value = propertyInfo.GetValue(videoStationInfor, null);

				Type currentType = this.GetType();
				PropertyInfo currentPropertyInfo = currentType.GetProperty(name);
				currentPropertyInfo.SetValue(this, value, null);
			}
		}
	}
}
