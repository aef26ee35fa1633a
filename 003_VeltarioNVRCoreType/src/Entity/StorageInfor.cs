/*
 * Describes one storage disk or partition: serial number, disk and partition numbers, type, drive
 * strings, RAID level, data type, sizes, log path and status. Most flags, such as enable and
 * online, are strings rather than booleans, and Status starts as "Normal". Clone copies every
 * public property of another instance onto this one by reflection, so it also picks up properties
 * added later.
 */
#region Using directives
using System;
using System.Reflection;
using Veltario.NVR.CoreType.Enums;
using Veltario.NVR.OptimusPrime.Entity;
#endregion

namespace Veltario.NVR.CoreType.Entity
{
    public class StorageInfor:BizBase
    {
        #region private fields
        private string _status = "Normal";
        private string _enable;
        private string _online;
        private string _szDiskSerialNumber;
        private int _diskno;
        private int _ptno;
        private string _diskType;
        private string _drive;
        private string _displayDriver;
        private string _fillName;
        private string _logPath;
        private string _raidLevel;
        private string _dataType;
        private int _taltolsize;
        private int _freesize;
        #endregion

        #region public properties
        public string enable
        {
            get { return _enable; }
            set { _enable = value; }
        }
        public string online
        {
            get { return _online; }
            set { _online = value; }
        }
        public string szDiskSerialNumber
        {
            get { return _szDiskSerialNumber; }
            set { _szDiskSerialNumber = value; }
        }
        public int diskno
        {
            get { return _diskno; }
            set { _diskno = value; }
        }
        public int ptno
        {
            get { return _ptno; }
            set { _ptno = value; }
        }
        public string diskType
        {
            get { return _diskType; }
            set { _diskType = value; }
        }
        public string drive
        {
            get { return _drive; }
            set { _drive = value; }
        }
        public string FillName
        {
            get { return _fillName; }
            set { _fillName = value; }
        }
        public string LogPath
        {
            get { return _logPath; }
            set { _logPath = value; }
        }
        public string raidLevel
        {
            get { return _raidLevel; }
            set { _raidLevel = value; }
        }
        public string dataType
        {
            get { return _dataType; }
            set { _dataType = value; }
        }
        public int taltolsize
        {
            get { return _taltolsize; }
            set { _taltolsize = value; }
        }
        public int freesize
        {
            get { return _freesize; }
            set { _freesize = value; }
        } 

        public string Status
        {
            get { return _status; }
            set { _status = value; }
        }

        public string DisplayDriver
        {
            get { return _displayDriver; }
            set { _displayDriver = value; }
        }
        #endregion public properties

        #region clone StorageInfor
        /// <summary>
        /// Reads the public properties of the argument's runtime type, including those inherited
        /// from BizBase, and sets each one by name on this object. The copy is shallow: reference
        /// values are assigned, not duplicated. A null argument throws at GetType. If the argument
        /// is a subclass with an extra property, GetProperty returns null for it and the SetValue
        /// line throws.
        /// </summary>
        public void Clone(StorageInfor storageInfor)
        {
            Type storageInforType = storageInfor.GetType();
            PropertyInfo[] properties = storageInforType.GetProperties();

            foreach (PropertyInfo pinfo in properties)
            {
                string name = pinfo.Name;

                // Passing null as the index assumes every public property is a plain, non-indexed
                // one.
                object value = pinfo.GetValue(storageInfor, null);

                Type cType = this.GetType();
                PropertyInfo pInfo = cType.GetProperty(name);
                pInfo.SetValue(this, value, null);
            }
        }

        #endregion
    }
}
