/*
 * Describes a camera tied to a server through the NvrServerId string. It carries the same
 * identity, network, credential and model fields as CameraInfor, plus the server id and a sub id.
 * Unlike CameraInfor, it keeps InitFlag as a bool and has no model number, lists, owner object,
 * validation state or Clone. ToString yields the camera name.
 */
using System;
using System.Xml.Serialization;

namespace Veltario.NVR.CoreType.Entity
{
    [Serializable()]
	public class NVRCameraInfor
	{
		private int _displayId;
		private int iconId;
		private string _displayStatus = string.Empty;
		/// <summary>
		/// As in CameraInfor, the camera id and HTTP port start at -1, while the other numbers
		/// start at 0.
		/// </summary>
		private int _cameraId = -1;
		private string _cameraName = string.Empty;
		private string _oldName = string.Empty;
		private string _cameraIp = string.Empty;
		private string _macAddr = string.Empty;
		private int _httpPort = -1;
		private string _userName = string.Empty;
		private string _password = string.Empty;
		private string _vendor = string.Empty;
		private string _model = string.Empty;
		private string _description = string.Empty;
		/// <summary>
		/// This is a plain true/false value here, whereas CameraInfor keeps an integer code.
		/// </summary>
		private bool _initFlag = false;

		private int _streamPort = 0;			
		private int _cameraUsedType = 0;     //0:general camera,1:ptz camera,2:image(H.264) camera,4:adv. image,8:un-scanned camera,16:dio device
		private bool _enabled = false;
		/// <summary>
		/// Unlike the other string fields, which start empty, this id starts null.
		/// </summary>
		private string nvrServerId;
		private int _dvrveId = 0;
		/// <summary>
		/// Defaults to 0; CameraInfor has no counterpart to this field.
		/// </summary>
		private int _subId = 0;
		private int _dvrveCard = 0;

		public int DisplayId
		{
			set
			{
				_displayId = value;
			}
			get
			{
				return _displayId;
			}
		}

		public string DisplayStatus
		{
			set
			{
				_displayStatus = value;
			}
			get
			{
				return _displayStatus;
			}
		}

		public int IconId
		{
			set
			{
				this.iconId = value;
			}

			get
			{
				return iconId;
			}
		}

		public int CameraId
		{
			set
			{
				_cameraId = value;
			}
			get
			{
				return _cameraId;
			}
		}

		public string CameraName
		{
			set
			{
				_cameraName = value;
			}
			get
			{
				return _cameraName;
			}
		}

		public string OldName
		{
			set
			{
				_oldName = value;
			}
			get
			{
				return _oldName;
			}
		}

		public string CameraIp
		{
			set
			{
				_cameraIp = value;
			}
			get
			{
				return _cameraIp;
			}
		}

		public string MacAddr
		{
			set
			{
				_macAddr = value;
			}
			get
			{
				return _macAddr;
			}
		}

		public int HttpPort
		{
			set
			{
				_httpPort = value;
			}
			get
			{
				return _httpPort;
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

		public string Model
		{
			set
			{
				_model = value;
			}
			get
			{
				return _model;
			}
		}

		public string Description
		{
			set
			{
				_description = value;
			}
			get
			{
				return _description;
			}
		}

		public bool InitFlag
		{
			set
			{
				_initFlag = value;
			}
			get
			{
				return _initFlag;
			}
		}

		public int StreamPort
		{
			set
			{
				_streamPort = value;
			}
			get
			{
				return _streamPort;
			}
		}

		public int CameraUsedType
		{
			set
			{
				_cameraUsedType = value;
			}
			get
			{
				return _cameraUsedType;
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

		public string NvrServerId  
		{
			set
			{
				this.nvrServerId = value;
			}
			get
			{
				return this.nvrServerId;
			}
		}

		/// <summary>
		/// Returns the name field, which starts as an empty string rather than null.
		/// </summary>
		public override string ToString()
		{
			return this._cameraName;
		}

		public int DvrveId
		{
			set
			{
				_dvrveId = value;
			}
			get
			{
				return _dvrveId;
			}
		}

		/// <summary>
		/// SubId is stored as given; nothing here relates it to CameraId.
		/// </summary>
		public int SubId
		{
			set
			{
				_subId = value;
			}
			get
			{
				return _subId;
			}
		}

		public int DvrveCard
		{
			set
			{
				_dvrveCard = value;
			}
			get
			{
				return _dvrveCard;
			}
		}

	}
}
