/*
 * Carries the details of a click on a timeline outline to its event handlers: the server and
 * camera, a time range or a start time plus a length in seconds, the chosen menu item and an event
 * type. Each constructor fills a different subset of fields and leaves the rest at their declared
 * defaults. Every constructor looks up the camera name through Environments.GetCameraName. Most
 * values are read-only afterwards, while event types, index, maximum count, camera name and sub
 * type can still be changed by handlers.
 */
using System;
using System.Collections.Generic;
using Veltario.NVR.CoreType.Enums;
using Veltario.NVR.Common.Biz;

namespace Veltario.NVR.Common.Event
{
    public class OutlineClickEventArgs : EventArgs  
    {
        #region Private_Field
        private string _serverId = string.Empty;
        /// <summary>
        /// No constructor sets this field, so ServerIp returns an empty string.
        /// </summary>
        private string _serverIp = string.Empty;
        private int _cameraId = -1;
        private DateTime _startTime;
        private DateTime _stopTime;
        private OutlineMenuType _menuItemType;
        private int _eventType;
        /// <summary>
        /// Stays -1 unless the constructor that takes labelIndex is used.
        /// </summary>
        private int _labelIndex=-1;
        /// <summary>
        /// Stays 0 unless the constructor that takes rId is used.
        /// </summary>
        private int _rId ;
        /// <summary>
        /// Starts as an empty list, so handlers can add types without a null check unless the
        /// setter is given null.
        /// </summary>
        private List<EventSearchType> _eventTypes = new List<EventSearchType>();
        /// <summary>
        /// Only the start-plus-seconds constructor sets this. The others leave it at 0.
        /// </summary>
        private int _seconds = 0;
        private int _subType;//°´subType ÐÅÏ¢²éÑ¯
        private object _outlineData = null;
        private int _index = 0;
        /// <summary>
        /// Constructors without a maximumCount parameter leave it at 12.
        /// </summary>
        private int _maximumCount = 12;
        private string _cameraName = string.Empty;
        #endregion

        #region Properties
        public string ServerId { get { return _serverId; } }
        public string ServerIp { get { return _serverIp; } }
        public int Seconds { get { return _seconds; } }
        public int CameraId { get { return _cameraId; } }
        public DateTime StartTime { get { return _startTime; } }
        public DateTime StopTime { get { return _stopTime; } }
        public OutlineMenuType MenuItemType { get { return _menuItemType; } }
        public object OutlineData { get { return _outlineData; } }
        public int EventType { get { return _eventType; } }
        public List<EventSearchType> EventTypes { get { return _eventTypes; } set { _eventTypes = value; } }
        public int LabelIndex { get { return _labelIndex; } }
        public int Index { get { return _index; } set { _index = value; } }
        public int MaximumCount { get { return _maximumCount; } set { _maximumCount = value;} }
        public string CameraName { get { return _cameraName; } set { _cameraName = value; } }
        public int SubType { get { return _subType; } set { _subType = value; } }
        public int RId { get { return _rId; } }
        #endregion

        #region Constructor
        /// <summary>
        /// Without outline data, OutlineData stays null, Index stays 0 and MaximumCount stays 12.
        /// </summary>
        public OutlineClickEventArgs(string serverId, int cameraId, DateTime startTime, DateTime stopTime, OutlineMenuType menuItemType, int eventType)
        {
            this._serverId = serverId;
            this._cameraId = cameraId;
            this._startTime = startTime;
            this._stopTime = stopTime;
            this._menuItemType = menuItemType;
            this._eventType = eventType;
            // The name is looked up once, here. A later rename is not reflected unless CameraName
            // is set again.
            _cameraName = Environments.GetCameraName(serverId, cameraId);

        }
        /// <summary>
        /// The only constructor that sets RId.
        /// </summary>
        public OutlineClickEventArgs(string serverId, int cameraId, DateTime startTime, DateTime stopTime, OutlineMenuType menuItemType, int eventType, object outlineData, int index, int maximumCount,int rId)
        {
            this._serverId = serverId;
            this._cameraId = cameraId;
            this._startTime = startTime;
            this._stopTime = stopTime;
            this._menuItemType = menuItemType;
            this._outlineData = outlineData;
            this._eventType = eventType;
            _cameraName = Environments.GetCameraName(serverId, cameraId);
            this._index = index;
            this._maximumCount = maximumCount;
            this._rId = rId;
        }
        /// <summary>
        /// Same as the previous constructor but without rId, so RId stays 0.
        /// </summary>
        public OutlineClickEventArgs(string serverId, int cameraId, DateTime startTime, DateTime stopTime, OutlineMenuType menuItemType, int eventType, object outlineData, int index, int maximumCount)
        {
            this._serverId = serverId;
            this._cameraId = cameraId;
            this._startTime = startTime;
            this._stopTime = stopTime;
            this._menuItemType = menuItemType;
            this._outlineData = outlineData;
            this._eventType = eventType;
            _cameraName = Environments.GetCameraName(serverId, cameraId);
            this._index = index;
            this._maximumCount = maximumCount;
        }
        /// <summary>
        /// The only constructor that sets LabelIndex.
        /// </summary>
        public OutlineClickEventArgs(string serverId, int cameraId, DateTime startTime, DateTime stopTime, OutlineMenuType menuItemType, int eventType,int labelIndex, object outlineData, int index, int maximumCount)
        {
            this._serverId = serverId;
            this._cameraId = cameraId;
            this._startTime = startTime;
            this._stopTime = stopTime;
            this._menuItemType = menuItemType;
            this._outlineData = outlineData;
            this._eventType = eventType;
            _labelIndex = labelIndex;
            this._index = index;
            this._maximumCount = maximumCount;
            _cameraName = Environments.GetCameraName(serverId, cameraId);
        }

        /// <summary>
        /// Describes a start time plus a length in seconds. StopTime stays default(DateTime),
        /// EventType stays 0 and OutlineData stays null.
        /// </summary>
        public OutlineClickEventArgs(string serverId, int cameraId, OutlineMenuType menuItemType, DateTime startTime, int seconds)
        {
            this._serverId = serverId;
            this._cameraId = cameraId;
            this._menuItemType = menuItemType;
            this._startTime = startTime;
            this._seconds = seconds;
            _cameraName = Environments.GetCameraName(serverId, cameraId);
        }
        #endregion
    }
}
