/*
 * Carries the settings for one video analytics search on a camera: the server to reach, the search
 * type and time range, detection thresholds, and a list of regions whose points outline the areas
 * to watch. Single values such as Sensitivity and ObjPosition sit next to lists such as
 * SenstivityList and ObjPositionList, and the class does not keep the two in step. Equals is the
 * only logic. It lets callers tell whether a condition changed by comparing its scalar settings
 * and then its regions point by point.
 */
using System;
using System.Collections.Generic;
using Veltario.NVR.CoreType.Enums;
using System.Drawing;

namespace Veltario.NVR.CoreType.Entity
{
    public class VIConditionInfor : SearchConditionInfor
    {
        #region Private Private
        /// <summary>
        /// Equals matches regions by index, so their order matters.
        /// </summary>
        private List<VIRegionInfor> _regionList = new List<VIRegionInfor>();
        private List<int> _senstivityList = new List<int>();
        private List<int> _trigerThrdList = new List<int>();
        private List<int> _objPositionList = new List<int>();
        private List<int> _objSizeList = new List<int>();
        private List<int> _InOutWayList = new List<int>();

        /// <summary>
        /// Starts at 0 and takes no part in Equals.
        /// </summary>
        private int _defaultInOutWay = 0;
        private bool _enabled;
        private string _serverIp;
        private uint _tcpPort;
        private uint _udpPort;
        private VISearchType _searchType;
        private int _interval;
        private DateTime _startTime;
        private DateTime _stopTime;
        private int _cameraId;
        private int _senstivity;
        private int _pixelThrd;
        private int _spaceThrd;
        private int _timeThrd;
        private int _objPosition;
        private int _objSize;
        private bool init;
        private string _serverId;
        #endregion

        #region Public Properties

        public string ServerIp
        {
            get { return _serverIp; }
            set { _serverIp = value; }
        }

        public uint TcpPort
        {
            get { return _tcpPort; }
            set { _tcpPort = value; }
        }

        public uint UdpPort
        {
            get { return _udpPort; }
            set { _udpPort = value; }
        }

        public VISearchType VISearchType
        {
            get { return _searchType; }
            set { _searchType = value; }
        }

        public int Interval
        {
            get { return _interval; }
            set { _interval = value; }
        }

        public DateTime StartTime
        {
            get { return _startTime; }
            set { _startTime = value; }
        }

        public DateTime StopTime
        {
            get { return _stopTime; }
            set { _stopTime = value; }
        }

        public List<VIRegionInfor> RegionList
        {
            get { return _regionList; }
            set { _regionList = value; }
        }

        public int CameraId
        {
            get { return _cameraId; }
            set { _cameraId = value; }
        }

        public int Sensitivity
        {
            get { return _senstivity; }
            set { _senstivity = value; }
        }

        public List<int> SenstivityList
        {
            get { return _senstivityList; }
            set { _senstivityList = value; }
        }

        public List<int> TrigerThrdList
        {
            get { return _trigerThrdList; }
            set { _trigerThrdList = value; }
        }

        public int PixelThrd
        {
            get { return _pixelThrd; }
            set { _pixelThrd = value; }
        }

        public int SpaceThrd
        {
            get { return _spaceThrd; }
            set { _spaceThrd = value; }
        }

        public int TimeThrd
        {
            get { return _timeThrd; }
            set { _timeThrd = value; }
        }

        public int ObjPosition
        {
            get { return _objPosition; }
            set { _objPosition = value; }
        }

        public bool Enabled
        {
            get { return _enabled; }
            set { _enabled = value; }
        }

        public bool Init
        {
            get { return init; }
            set { init = value; }
        }

        public string ServerId
        {
            get { return _serverId; }
            set { _serverId = value; }
        }

        public List<int> ObjPositionList
        {
            get { return _objPositionList; }
            set { _objPositionList = value; }
        }

        public List<int> ObjSizeList
        {
            get { return _objSizeList; }
            set { _objSizeList = value; }
        }

        public List<int> InOutWayList
        {
            get { return _InOutWayList; }
            set { _InOutWayList = value; }
        }

        public int DefaultInOutWay
        {
            get { return _defaultInOutWay; }
            set { _defaultInOutWay = value; }
        }
        #endregion

        /// <summary>
        /// Matches only objects of exactly the same runtime type, so a subclass instance never
        /// equals a base instance. Fields are checked one at a time and the first difference
        /// returns false. Init, DefaultInOutWay and the lists SenstivityList,
        /// TrigerThrdList, ObjPositionList, ObjSizeList and InOutWayList are not compared, so two
        /// conditions that differ only there compare equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null || obj.GetType() != this.GetType())
            {
                return false;
            }

            VIConditionInfor other = (VIConditionInfor)obj;

            if (other.CameraId != this.CameraId)
                return false;
            if (other.Interval != this.Interval)
                return false;
            if (other.Sensitivity != this.Sensitivity)
                return false;
            // String == compares text by value, so two separately built but identical IPs or ids
            // match; null equals only null.
            if (other.ServerIp != this.ServerIp)
                return false;
            if (other.ServerId != this.ServerId)
                return false;
            // Comparing Ticks ignores DateTime.Kind: a local and a UTC value with the same tick
            // count are treated as equal.
            if (other.StartTime.Ticks != this.StartTime.Ticks)
                return false;
            if (other.StopTime.Ticks != this.StopTime.Ticks)
                return false;

            if (other.TcpPort != this.TcpPort)
                return false;
            if (other.UdpPort != this.UdpPort)
                return false;
            if (other.VISearchType != this.VISearchType)
                return false;
            // The region counts are checked before the loop, which keeps other.RegionList[i] in
            // range below.
            if (other.RegionList.Count != this.RegionList.Count)
                return false;
            if (other.ObjPosition != this.ObjPosition)
                return false;
            if (other.PixelThrd != this.PixelThrd)
                return false;
            if (other.SpaceThrd != this.SpaceThrd)
                return false;
            if (other.TimeThrd != this.TimeThrd)
                return false;
            if (other.Enabled != this.Enabled)
                return false;

            //VIRegionInfor
            int regionCount = this.RegionList.Count;
            // Regions are paired by position. For [A, B] against [B, A] the first pair already
            // differs, so false is returned even though the same regions are present.
            for (int i = 0; i < regionCount; ++i)
            {
                VIRegionInfor regionThis = this.RegionList[i];
                VIRegionInfor regionAnother = other.RegionList[i];
                if (regionAnother.Enabled != regionThis.Enabled)
                    return false;
                if (regionAnother.Points.Count != regionThis.Points.Count)
                    return false;

                int pointsCount = regionThis.Points.Count;
                for (int j = 0; j < pointsCount; ++j)
                {
                    Point pointThis = regionThis.Points[j];
                    Point pointAnother = regionAnother.Points[j];
                    // Point.Equals compares X and Y, so points must match in both coordinates and
                    // in order; the same polygon listed from a different starting corner compares
                    // unequal.
                    if (!pointThis.Equals(pointAnother))
                        return false;
                }
            }
            return true;
        }       

        public override int GetHashCode()
        {
            return (CameraId * 397) ^ (int)VISearchType;
        }
    }   
}
