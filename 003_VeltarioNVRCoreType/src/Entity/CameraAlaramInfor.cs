/*
 * Carries one camera alarm: the server id and address, the camera id, a snapshot Bitmap, the
 * VISearchType that raised it, start and stop times, and a STREAM_TIMESTAMP. OccurTime, StopTime
 * and TimeStamp are stored side by side and never reconciled by this class.
 */
using System;
using Veltario.NVR.CoreType.Enums;
using System.Drawing;
using Veltario.NVR.CommonLibrary.Structs;

namespace Veltario.NVR.CoreType.Entity
{
    public class CameraAlaramInfor
    {
        private string _serverId;
        public string ServerID
        {
            get { return _serverId; }
            set { _serverId = value; }
        }

        private int _cameraId;
        public int CameraID
        {
            get { return _cameraId; }
            set { _cameraId = value; }
        }

        /// <summary>
        /// Null until set. The object only holds a reference to the Bitmap and never disposes it.
        /// </summary>
        private Bitmap _bm = null;
        public Bitmap BM
        {
            get { return _bm; }
            set { _bm = value; }
        }

        private VISearchType _method;
        public VISearchType Method
        {
            get { return _method; }
            set { _method = value; }
        }

        private DateTime _occurTime;
        public DateTime OccurTime
        {
            get { return _occurTime; }
            set { _occurTime = value; }
        }

        private STREAM_TIMESTAMP _timeStamp;
        public STREAM_TIMESTAMP TimeStamp
        {
            get { return _timeStamp; }
            set { _timeStamp = value; }
        }

        private DateTime _stopTime;
        public DateTime StopTime
        {
            get { return _stopTime; }
            set { _stopTime = value; }
        }

        private string _serverIp;
        public string ServerIP
        {
            get { return _serverIp; }
            set { _serverIp = value; }
        }

    }
}
