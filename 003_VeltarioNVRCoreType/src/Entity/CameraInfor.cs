/*
 * Describes one camera or device: identity and display data, network address and credentials,
 * vendor and model, validation progress and result, stream settings, I/O areas and stream URLs. An
 * owning ServerInfor can be given at construction. Clone copies every public property from another
 * instance by reflection, and ToString yields the camera name.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Reflection;
namespace Veltario.NVR.CoreType.Entity 
{
    [Serializable()]
	public class CameraInfor
	{
		private int _displayId;
		private int iconId;
		private string _displayStatus = string.Empty;
		/// <summary>
		/// The camera id and HTTP port start at -1, not 0, while the other numeric fields start at
		/// 0.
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
		private string _modelno = string.Empty;
		private string _description = string.Empty;
		private int _initFlag = 0; //1:not initial in local 2:not initial in server 3:not initial in local and server 4: model is not supported
		/// <summary>
		/// Only the one-argument constructor or the Owner setter sets this; the parameterless
		/// constructor leaves it null.
		/// </summary>
		private ServerInfor _owner = null;

		private int _streamPort = 0;			
		private int _cameraUsedType = 0;     //0:general camera,1:ptz camera,2:image(H.264) camera,4:adv. image,8:un-scanned camera,16:dio device,32 vadstar
		private bool _enabled = false;
		private int _dvrveId = 0;
		private int _dvrveCard = 0;
		/// <summary>
		/// Validation starts with the progress text "..." and the result TR_OK.
		/// </summary>
		private string _validateProcess = "...";
		private Enums.ValidateCameraResult _validateResult = Enums.ValidateCameraResult.TR_OK;
		private string _guid = "";
		
		private bool _adding = false;

		private int _channelCount = 0;
		private bool _showInScanForm = true;
		private int _runTime = 0;
		private bool _dgcChecked = false;
        /// <summary>
        /// Both lists start empty, so a fresh instance returns non-null lists until a caller
        /// assigns null.
        /// </summary>
        private List<DIOAreaInfor> _dioAreaList = new List<DIOAreaInfor>();
        private List<string> _streamURLList = new List<string>();

		public CameraInfor()
		{
		}

		/// <summary>
		/// Ties the camera to its owning server from the start; every other field keeps its
		/// default.
		/// </summary>
		public CameraInfor(ServerInfor owner)
		{
			_owner = owner;
		}

		public int RunTime
		{
			set
			{
				_runTime = value;
			}
			get
			{
				return _runTime;
			}
		}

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

		public string Modelno
		{
			set
			{
				_modelno = value;
			}
			get
			{
				return _modelno;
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

		public int InitFlag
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

		public ServerInfor Owner
		{
			set
			{
				_owner = value;
			}
			get
			{
				return _owner;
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

		public string ValidateProcess
		{
			set
			{
				_validateProcess = value;
			}
			get
			{
				return _validateProcess;
			}
		}	
	
		public Enums.ValidateCameraResult ValidateResult
		{
			set
			{
				_validateResult = value;
			}
			get
			{
				return _validateResult;
			}
		}

		public string Guid
		{
			set
			{
				_guid = value;
			}
			get
			{
				return _guid;
			}
		}

		public bool Adding
		{
			set
			{
				_adding = value;
			}
			get
			{
				return _adding;
			}
		}

		public int ChannelCount
		{
			set
			{
				_channelCount = value;
			}
			get
			{
				return _channelCount;
			}
		}

		public bool ShowInScanForm
		{
			set
			{
				_showInScanForm = value;
			}
			get
			{
				return _showInScanForm;
			}
		}

		/// <summary>
		/// The property name is lower case. Clone's reflection matches it by this exact,
		/// case-sensitive name, so a rename must be consistent across both types in a clone.
		/// </summary>
		public bool dgcChecked
		{
			set { _dgcChecked = value; }
			get { return _dgcChecked; }
		}

        public List<DIOAreaInfor> DioAreaList
		{
			set
			{
				_dioAreaList = value;
			}
			get
			{
				return _dioAreaList;
			}
		}

        public List<string> StreamURLList
        {
            set
            {
                _streamURLList = value;
            }
            get
            {
                return _streamURLList;
            }
        }

		/// <summary>
		/// Returns the name field as is; it starts as an empty string, so an unnamed camera renders
		/// as empty text.
		/// </summary>
		public override string ToString()
		{
			return this._cameraName;
		}

		/// <summary>
		/// Walks the source's public properties and sets each same-named property here. Lists and
		/// Owner are references, so afterwards both cameras share the same DioAreaList,
		/// StreamURLList and owner. The source's runtime type decides the property set. Cloning an
		/// IODeviceInfor into a plain CameraInfor finds no IoBoxDiCount here and skips it. Cloning a
		/// CameraInfor into an IODeviceInfor copies only the base properties and leaves the I/O
		/// counts untouched. A null source throws at GetType.
		/// </summary>
		public void Clone(CameraInfor cameraInfor)
		{
			Type objType = cameraInfor.GetType();
			PropertyInfo[] propertyInfoArray = objType.GetProperties();

			foreach (PropertyInfo propertyInfo in propertyInfoArray)
			{
				string name = propertyInfo.Name;
				object value = propertyInfo.GetValue(cameraInfor, null);

				Type currentType = this.GetType();
				PropertyInfo currentPropertyInfo = currentType.GetProperty(name);
				if (currentPropertyInfo != null)
					currentPropertyInfo.SetValue(this, value, null);
			}
		}
	}
}
