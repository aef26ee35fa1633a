/*
 * Holds one IP list entry: a list type code plus a begin and an end address kept as strings, with
 * a helper that formats the span as text.
 */
using System;

namespace Veltario.NVR.CoreType.Entity
{
    public class IPListInfor
    {
        private int _listType;

        public int ListType
        {
            get { return _listType; }
            set { _listType = value; }
        }

        private string _rangeBegin = string.Empty;

        public string RangeBegin
        {
            get { return _rangeBegin; }
            set { _rangeBegin = value; }
        }

        private string _rangeEnd = string.Empty;

        public string RangeEnd
        {
            get { return _rangeEnd; }
            set { _rangeEnd = value; }
        }

        public string GetRange()
        {
            if (_rangeEnd == _rangeBegin)
            {
                return String.Format("{0}", _rangeBegin);
            }
            else
                return String.Format("{0} - {1}", _rangeBegin, _rangeEnd);
        }
    }
}
