/*
 * Describes a recording server together with its camera list, streaming settings and server time,
 * in a flat serializable form with no base class. Like ServerInfor it derives ModuleName from
 * Module, but through a shorter table that leaves the name unchanged for unmapped codes. It also
 * carries a numeric Ret value, two stream ports, frame rate, resolution and quality. Resolution,
 * quality and the server date and time are kept as strings.
 */
using System;
using System.Collections.Generic;

namespace Veltario.NVR.CoreType.Entity
{
    [Serializable]
    public class NVRServerInfor
    {
        #region Private fields

        /// <summary>
        /// _state starts at 1 and the two stream ports at 9090 and 8080; the other numbers start at
        /// 0, and strings start empty or null.
        /// </summary>
        private int _state = 1;
        private uint ret;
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
        private List<NVRCameraInfor> cameraList = new List<NVRCameraInfor>();
        private int _nvrStreamPort = 9090;
        private int _webStreamPort = 8080;
        private int frameRate;
        private string resolution;
        private string quality;
        private string serverDateTime;

        #endregion

        #region Public properties

        public int State
        {
            get { return _state; }
            set { _state = value; }
        }
        /// <summary>
        /// Ret is an unsigned value stored as given; nothing in this class reads it.
        /// </summary>
        public uint Ret
        {
            get { return ret; }
            set { ret = value; }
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
        /// Setting Module is the only way ModuleName changes, so ModuleName stays empty on a new
        /// instance until Module is assigned.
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
                    // Codes 4, 5 and 6 all map to the same name.
                    case 4: _moduleName = "VMS"; break;
                    case 5: _moduleName = "VMS"; break;
                    case 6: _moduleName = "VMS"; break;
                    // Unmapped codes keep whatever name was already there: setting 2 and then 9
                    // leaves ModuleName as "NVR 2000" while Module reads 9.
                    default: break;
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

       
        /// <summary>
        /// The setter replaces the whole list reference, so anyone holding the old list no longer
        /// sees this server's cameras.
        /// </summary>
        public List<NVRCameraInfor> CameraList
        {
            get { return cameraList; }
            set { cameraList = value; }
        }

        public int NvrStreamPort
        {
            get { return _nvrStreamPort; }
            set { _nvrStreamPort = value; }
        }       

        /// <summary>
        /// Frame rate, resolution and quality are stored as given, with no range or format checks.
        /// </summary>
        public int FrameRate
        {
            get { return frameRate; }
            set { frameRate = value; }
        }
        public string Resolution
        {
            get { return resolution; }
            set { resolution = value; }
        }
        public string Quality
        {
            get { return quality; }
            set { quality = value; }
        }
        /// <summary>
        /// Server time is stored as text, not parsed, so callers convert it themselves.
        /// </summary>
        public string ServerDateTime
        {
            get { return serverDateTime; }
            set { serverDateTime = value; }
        }

        public int WebStreamPort
        {
            get { return _webStreamPort; }
            set { _webStreamPort = value; }
        }
        #endregion

        
    }
}
