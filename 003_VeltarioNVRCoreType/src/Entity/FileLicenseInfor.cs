/*
 * Holds the details of one imported licence file: type, index, channel and reserved counts,
 * several timing values kept as raw strings, the file path and a display index. Marked
 * serializable so it can be stored or copied with a binary formatter. No value is checked.
 */
using System;

namespace Veltario.NVR.CoreType.Entity
{
    [Serializable]
    public class FileLicenseInfor
    {
        /// <summary>
        /// This field backs the Index property, and _type backs Type. Each declaration sits apart
        /// from its property, so check the pairing before editing.
        /// </summary>
        private int _index;
        public int Type
        {
            get { return _type; }
            set { _type = value; }
        }
        private int _type;
        public int Index
        {
            get { return _index; }
            set { _index = value; }
        }
        private int _channels;
        public int Channels
        {
            get { return _channels; }
            set { _channels = value; }
        }
        private int _reserved;
        public int Reserved
        {
            get { return _reserved; }
            set { _reserved = value; }
        }
        /// <summary>
        /// These values are held as strings with no format enforced here, so any parsing into
        /// numbers or dates is left to callers.
        /// </summary>
        private string _limitDays;
        public string LimitDays
        {
            get { return _limitDays; }
            set { _limitDays = value; }
        }
        private string _startTime;
        public string StartTime
        {
            get { return _startTime; }
            set { _startTime = value; }
        }
        private string _generateDataTime;
        public string GenerateDataTime
        {
            get { return _generateDataTime; }
            set { _generateDataTime = value; }
        }
        private string _importTime;
        public string ImportTime
        {
            get { return _importTime; }
            set { _importTime = value; }
        }
        private string _filePath;
        public string FilePath
        {
            get { return _filePath; }
            set { _filePath = value; }
        }
        private string _displayIndex;
        public string DisplayIndex
        {
            get { return _displayIndex; }
            set { _displayIndex = value; }
        }

    }
}
