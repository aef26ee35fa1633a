/*
 * Describes one cell of a view. A cell shows either a camera stream on a server or a plug-in image
 * path or web page URL. The URL and Path setters also act as switches: a non-empty value is stored
 * and sets the matching flag, and nothing here clears that flag again. New cells start with empty
 * strings and Stream at -1.
 */
using System;

namespace Veltario.NVR.CoreType.PO
{
    [Serializable]
    public class ViewCellInfor
    {
        /// <summary>
        /// Both flags start false and become true only through the URL and Path setters. A reused
        /// cell therefore stays marked as a plug-in once either setter has taken a value.
        /// </summary>
        private bool _isPlugInImage = false;
        private bool _isPlugInWebPage = false;
        private string _serverId;
        public string StreamPort
        {
            get { return _streamPort; }
            set { _streamPort = value; }
        }
        private string _serverIp = "";
        private string _streamPort = "";
        /// <summary>
        /// Stream starts at -1 rather than 0, and OmnicomPort starts at 2809 unless assigned.
        /// </summary>
        private int _stream = -1;
        private int _omnicomPort = 2809;
        private string _vendor = "";
        private string _model = "";
        private string _pnpAreaInfor = "";

        public string ServerIp
        {
            get { return _serverIp; }
            set { _serverIp = value; }
        }

        public string ServerId
        {
            get { return _serverId; }
            set { _serverId = value; }
        }

        private int _cameraId;
        public int CameraId
        {
            get { return _cameraId; }
            set { _cameraId = value; }
        }

        private string _url;
        public string URL
        {
            get { return _url; }
            // An empty string is ignored and the previous URL is kept. Null passes the check
            // because null != "", so it is stored and still sets the web page flag.
            set
            {
                if (value != "")
                {
                    _url = value;
                    _isPlugInWebPage = true;
                }
            }
        }

        private string _path;
        public string Path
        {
            get { return _path; }
            // Follows the same rule as URL: an empty string is ignored, and anything else, null
            // included, is stored and marks the cell as an image. A cell can end up with both
            // flags set.
            set
            {
                if (value != "")
                {
                    _path = value;
                    _isPlugInImage = true;
                }
            }
        }
        public bool IsPlugInImage
        {
            get
            {
                return _isPlugInImage;
            }
        }
        public bool IsPlugInWebPage
        {
            get
            {
                return _isPlugInWebPage;
            }
        }

        private int _index;
        public int Index
        {
            get { return _index; }
            set { _index = value; }
        }

        public int Stream
        {
            get { return _stream; }
            set { _stream = value; }
        }

        public int OmnicomPort
        {
            get { return _omnicomPort; }
            set { _omnicomPort = value; }
        }

        public string Vendor
        {
            get { return _vendor; }
            set { _vendor = value; }
        }

        public string Model
        {
            get { return _model; }
            set { _model = value; }
        }

        public string PnpAreaInfor
        {
            get { return _pnpAreaInfor; }
            set { _pnpAreaInfor = value; }
        }
    }
}
