/*
 * Holds one digital input or output port with its type, port number, current status, name, and the
 * status texts it may show. The status texts travel as one pipe-separated string, which this class
 * splits into ItemList and joins back.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace Veltario.NVR.CoreType.Entity
{
    /// <summary>
    /// 数字输入/输出的相关信息
    /// </summary>
    public class DIOInfor
    {
        #region Field
        private int _dioType;
        private int _dioPort;
        /// <summary>
        /// ItemList has only a getter, so this list is filled only through InitializeDioStatusList
        /// or by callers adding to the returned list.
        /// </summary>
        private List<string> _itemList = new List<string>();
        private string _dioStatus;
        private string _dioName;
        #endregion

        #region Property
        /// <summary>
        /// DIO类型
        /// </summary>
        public int DioType
        {
            get { return _dioType; }
            set { _dioType = value; }
        }

        /// <summary>
        /// DIO端口号 -1:数字输入 0/1:数字输出0/1
        /// </summary>
        public int DioPort
        {
            get { return _dioPort; }
            set { _dioPort = value; }
        }

        /// <summary>
        /// DIO状态列表(ex:开启 关闭)
        /// </summary>
        public List<string> ItemList
        {
            get { return _itemList; }
        }

        /// <summary>
        /// DIO状态
        /// </summary>
        public string DioStatus
        {
            get { return _dioStatus; }
            set { _dioStatus = value; }
        }

        /// <summary>
        /// DIO名称
        /// </summary>
        public string DioName
        {
            get { return _dioName; }
            set { _dioName = value; }
        }

        #endregion

        #region Method
        /// <summary>
        /// This appends rather than replaces, so a second call adds the items again. For example,
        /// "On|Off" yields two entries, and calling twice yields four. A null argument throws when
        /// Split is called.
        /// </summary>
        public void InitializeDioStatusList(string itemList)
        {
            string[] strList = itemList.Split('|');
            _itemList.AddRange(strList);
        }

        /// <summary>
        /// This is the inverse of the split. It appends each item followed by '|' and then removes
        /// the final separator, so ["On","Off"] becomes "On|Off" and an empty list returns an empty
        /// string.
        /// </summary>
        public string RevertDioStatusList()
        {
            StringBuilder sb = new StringBuilder();
            foreach (string str in _itemList)
            {
                sb.Append(str);
                sb.Append("|");
            }

            if (sb.Length > 0)
            {
                return sb.ToString().Remove(sb.Length - 1, 1);
            }

            return string.Empty;
        }

        /// <summary>
        /// Returning the name means list and combo box controls display the port by its name.
        /// </summary>
        public override string ToString()
        {
            return _dioName;
        }
        #endregion
    }
}
