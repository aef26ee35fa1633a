/*
 * Caches the event and record data of one camera on one replay date, keyed by server, camera, date
 * and a request guid. Data arrives through one or more AppendDatas calls, which mark the cache
 * valid. The range getters then slice it, and Reset, which the constructor also runs, empties both
 * lists and clears the flag.
 */
using System;
using System.Collections.Generic;
using Veltario.NVR.CoreType.Enums;

namespace Veltario.NVR.CoreType.Entity
{
    public class RecordDetailInfor
    {
        private string _serverId = "";

        private int _cameraId = -1;

        private DateTime _replayDate;
        
        private int _time = 0;

        private string _guid = "";

        private List<EventType> _eventDatas = new List<EventType>();

        private List<RecordType> _recordDatas = new List<RecordType>();

        private bool _validate = false;        

        public RecordDetailInfor()
        {
            Reset();
        }

        public string ServerId
        {
            get { return _serverId; }
            set { _serverId = value; }
        }

        public int CameraId
        {
            get { return _cameraId; }
            set { _cameraId = value; }
        }

        ///<summary>
        ///Record Date (Make sure Year/Month/Day)
        ///</summary>
        public DateTime ReplayDate
        {
            get { return _replayDate; }
            set { _replayDate = value; }
        }

        public int Time
        {
            get { return _time; }
            set { _time = value; }
        }

        /// <summary>
        /// Request Guid
        /// </summary>
        public string Guid
        {
            get { return _guid; }
            set { _guid = value; }
        }

        public List<EventType> EventDatas
        {
            get { return _eventDatas; }
        }

        public List<RecordType> RecordDatas
        {
            get { return _recordDatas; }
        }

        public bool Validate
        {
            get { return _validate; }
        }

        /// <summary>
        /// Appends rather than replaces, so two calls without a Reset between them concatenate both
        /// batches. A null list makes AddRange throw before the flag is set.
        /// </summary>
        public void AppendDatas(List<EventType> eventDatas, List<RecordType> recordDatas)
        {
            _eventDatas.AddRange(eventDatas);
            _recordDatas.AddRange(recordDatas);
            _validate = true;
        }

        public List<EventType> GetEventDatas(int startIndex, int stopIndex)
        {
            try
            {
                // Each index step covers 30 event entries: startIndex 1 and stopIndex 3 give index
                // 30 and count 60, and the count is trimmed to what remains after index. A start
                // past the end, or a stop below the start, gives a negative value that makes
                // GetRange throw, and the catch then returns an empty list.
                int count = (stopIndex - startIndex) * 2 * 15;
                int index = startIndex * 2 * 15;
                if (count > _eventDatas.Count - index)
                    count = _eventDatas.Count - index;

                return _eventDatas.GetRange(index, count);
            }
            catch(Exception ex)
            {
                return new List<EventType>();
            }
        }

        public List<RecordType> GetRecordDatas(int startIndex, int stopIndex)
        {
            try
            {
                // Slices the same way with two record entries per step: startIndex 1 and stopIndex
                // 3 give index 2 and count 4.
                int count = (stopIndex - startIndex) * 2;
                int index = startIndex * 2;
                if (count > _recordDatas.Count - index)
                    count = _recordDatas.Count - index;

                return _recordDatas.GetRange(index, count);
            }
            catch(Exception ex)
            {
                return new List<RecordType>();
            }
        }

        public void Reset()
        {
            _eventDatas.Clear();
            _recordDatas.Clear();
            _validate = false;
        }
    }
}
