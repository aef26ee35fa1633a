/*
 * Describes one recording server as the client knows it: identity and domain details, ports,
 * model, version, online and reconnection flags, the COM connection object, and the cameras and
 * I/O devices it owns. Setting Module also fills ModuleName from a fixed table. GenerateVersion
 * builds the version text from its parts, and AmalgamateCameras merges another server's cameras
 * into this one by camera id. The type is marked Serializable and derives from BizBase.
 */
#region Using directives

using System;
using System.Collections.Generic;




using omnicomLib;
using Veltario.NVR.CoreType.PO;
using Veltario.NVR.OptimusPrime.Entity;
#endregion

namespace Veltario.NVR.CoreType.Entity
{
    [Serializable]
    public class ServerInfor : BizBase
    {
        #region Private fields

        /// <summary>
        /// _state, the stream port and the omnicom port start with nonzero defaults, unlike the
        /// other numeric fields; these defaults hold until a caller assigns other values.
        /// </summary>
        private int _state = 1;
        private string _serverId = string.Empty;
        private string _serverName = string.Empty;
        private string _serverIp = string.Empty;
        private string _domainName = string.Empty;
        private string _domainIp = string.Empty;
        private int _domainPort;
        private string _vendor = string.Empty;
        private string _groupIp = string.Empty;
        private int _broadcastPort = 0;
        private int _messagePort = 0;
        private int _maximumChannel = 0;
        private int _module = 0;
        private string _moduleName = string.Empty;
        private string _version = string.Empty;
        private string _serverIdInDomain = string.Empty;
        private bool _onlined = false;
        /// <summary>
        /// Holds the COM connection object. It starts null, and nothing in this class opens or
        /// checks it.
        /// </summary>
        private nvrServer _serverConnect = null;
        private int _streamPort = 9090;
        private List<CameraInfor> _cameras = new List<CameraInfor>();
        private List<IODeviceInfor> _ioDevices = new List<IODeviceInfor>();
        private int _omnicomPort = 2809;
        private bool _needToCheckLicense = false;
        private bool _reconning = false;

        #endregion

        #region Public properties

        public int State
        {
            get { return _state; }
            set { _state = value; }
        }

        public bool Onlined
        {
            get { return _onlined; }
            set { _onlined = value; }
        }

        public string ServerId
        {
            get { return _serverId; }
            set { _serverId = value; }
        }

        public string ServerIdInDomain
        {
            get { return _serverIdInDomain; }
            set { _serverIdInDomain = value; }
        }

        public string ServerName
        {
            get { return _serverName; }
            set { _serverName = value; }
        }

        public string DomainName
        {
            get { return _domainName; }
            set { _domainName = value; }
        }

        public string DomainIp
        {
            get { return _domainIp; }
            set { _domainIp = value; }
        }

        public int DomainPort
        {
            get { return _domainPort; }
            set { _domainPort = value; }
        }

        public string ServerIp
        {
            get { return _serverIp; }
            set { _serverIp = value; }
        }

        /// <summary>
        /// ModuleName has no setter, so this setter is the only place it changes. A new instance
        /// reads Module as 0 but ModuleName as empty until Module is assigned, because the field
        /// default does not run the switch.
        /// </summary>
        public int Module
        {
            get { return _module; }

            set
            {
                _module = value;

                switch (_module)
                {
                    case 0: _moduleName = "NVR 500"; break;
                    case 1: _moduleName = "NVR 1000"; break;
                    case 2: _moduleName = "NVR 2000"; break;
                    case 3: _moduleName = "NVR 3000"; break;
                    case 4: _moduleName = "NVR 2100"; break;
                    case 11: _moduleName = "VMS"; break;
                    case 21: _moduleName = "SMR 2000"; break;
                    case 22: _moduleName = "SMR 5000"; break;
                    case 23: _moduleName = "SMR 8000"; break;
                    case 24: _moduleName = "SMR 6000H"; break;
                    case 25: _moduleName = "SMR 4000U"; break;
                    case -2: _moduleName = "32CH Free VMS"; break;
                    // Any code not listed falls to DEMO: Module = 4 gives NVR 2100, while Module =
                    // 5 or 12 gives DEMO.
                    default: _moduleName = "DEMO"; break;
                }
            }
        }

        public string ModuleName
        {
            get { return _moduleName; }
        }

        public int MaximumChannel
        {
            get { return _maximumChannel; }
            set { _maximumChannel = value; }
        }

        public string Version
        {
            get { return _version; }
            set
            {
                _version = value;
            }
        }

        public string Vendor
        {
            get { return _vendor; }
            set { _vendor = value; }
        }
        public string GroupIp
        {
            get { return _groupIp; }
            set { _groupIp = value; }
        }
        public int BroadcastPort
        {
            get { return _broadcastPort; }
            set { _broadcastPort = value; }
        }
        public int MessagePort
        {
            get { return _messagePort; }
            set { _messagePort = value; }
        }

        public nvrServer ServerConnect
        {
            get { return _serverConnect; }
            set { _serverConnect = value; }
        }

        public int StreamPort
        {
            get { return _streamPort; }
            set { _streamPort = value; }
        }

        public List<CameraInfor> Cameras
        {
            get { return _cameras; }
            set { _cameras = value; }
        }

        public List<IODeviceInfor> IODevices
        {
            get { return _ioDevices; }
            set { _ioDevices = value; }
        }

        public int OmnicomPort
        {
            get { return _omnicomPort; }
            set { _omnicomPort = value; }
        }

        public bool NeedToCheckLicense
        {
            get { return _needToCheckLicense; }
            set { _needToCheckLicense = value; }
        }

        public bool Reconning
        {
            get { return _reconning; }
            set { _reconning = value; }
        }

        #endregion

        /// <summary>
        /// Joins the three parts with dots into Version: major 3, minor 2 and revision "15" give
        /// "3.2.15". The revision is text and is inserted as given.
        /// </summary>
        public void GenerateVersion(int major, int minor, string revision)
        {
            _version = string.Format("{0}.{1}.{2}", major, minor, revision);
        }

        /// <summary>
        /// Appends each camera from the other server whose CameraId is not yet in this list; when
        /// ids clash, the existing entry is kept. The added objects are the same instances, so both
        /// servers share them. Each addition lands in _cameras before the next lookup, so two
        /// incoming cameras with id 7 add only the first. Passing this server itself adds nothing,
        /// since every id is already found.
        /// </summary>
        public void AmalgamateCameras(ServerInfor serverInfor)
        {
            foreach (CameraInfor cameraInfor in serverInfor.Cameras)
            {
                CameraInfor addedCamera = _cameras.Find(camera => cameraInfor.CameraId == camera.CameraId);

                if (addedCamera == null)
                {
                    _cameras.Add(cameraInfor);
                }
            }
        }

        /// <summary>
        /// Returns the server name, so text displays of the object show that name.
        /// </summary>
        public override string ToString()
        {
            return _serverName;
        }
    }
}
