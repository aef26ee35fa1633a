/*
 * Summarises one camera found by a scan: name, address, MAC, HTTP and stream ports, vendor and
 * model, usage type, an enabled flag, DvrveId and DvrveCard numbers, the scan time and a status
 * text. Marked serializable so it can be stored or copied with a binary formatter. The backing
 * fields sit after the properties and set the starting values a new instance has.
 */
using System;

namespace Veltario.NVR.CoreType.Entity
{
    [Serializable]
    public class CameraSimpleInfor
    {
        public string CameraName
        {
          get { return _cameraName; }
          set { _cameraName = value; }
        }
        public string CameraIp
        {
            get { return _cameraIp; }
            set { _cameraIp = value; }
        }
        public string MacAddr
        {
            get { return _macAddr; }
            set { _macAddr = value; }
        }
        public int HttpPort
        {
            get { return _httpPort; }
            set { _httpPort = value; }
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

        public int StreamPort
        {
            get { return _streamPort; }
            set { _streamPort = value; }
        }

        public int CameraUsedType
        {
            get { return _cameraUsedType; }
            set { _cameraUsedType = value; }
        }


        public bool Enabled
        {
            get { return _enabled; }
            set { _enabled = value; }
        }

        public int DvrveId
        {
            get { return _dvrveId; }
            set { _dvrveId = value; }
        }

        public int DvrveCard
        {
            get { return _dvrveCard; }
            set { _dvrveCard = value; }
        }

        public DateTime ScanedDateTime
        {
            get { return _scanedDateTime; }
            set { _scanedDateTime = value; }
        }

        public string DisplayStatus
        {
            get { return _displayStatus; }
            set { _displayStatus = value; }
        }

        /// <summary>
        /// Strings start as String.Empty, so code that displays or compares them sees no nulls on a
        /// new instance.
        /// </summary>
        private string _cameraName = String.Empty;
        private string _cameraIp = String.Empty;
        private string _macAddr = String.Empty;
        private string _vendor = String.Empty;
        private string _model = String.Empty;
        /// <summary>
        /// HttpPort alone starts at -1, while StreamPort and the Dvrve numbers start at 0 and
        /// Enabled starts false.
        /// </summary>
        private int _httpPort = -1;
        private int _dvrveCard = 0;
        private int _cameraUsedType;
        private bool _enabled = false;
        private int _streamPort = 0;
        private int _dvrveId = 0;
        /// <summary>
        /// Has no initializer, so it stays DateTime.MinValue until assigned.
        /// </summary>
        private DateTime _scanedDateTime;
        private string _displayStatus = String.Empty;
    }
}
