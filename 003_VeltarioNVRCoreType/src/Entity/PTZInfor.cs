/*
 * Holds a camera's pan-tilt-zoom capability value, the current speed for pan, tilt, zoom, focus
 * and auto-focus, and a range string for each. GenerateList stores all five range strings in one
 * call, since three of them have no setter. GetPTZProperty then picks one range by enum value and
 * parses it as two pipe-separated integers, returned as a two-element array. ToString prints only
 * the five speed values, for logging.
 */
using System;
using System.Text;
using Veltario.NVR.CoreType.Enums;

namespace Veltario.NVR.CoreType.Entity
{
    public class PTZInfor
    {
        #region Field
        /// <summary>
        /// The capability code is only stored here; this class does not decode it.
        /// </summary>
        private int _cap;
        private int _panSpeed;
        private int _pitchingSpeed;
        private int _zoomSpeed;
        private int _focusSpeed;
        private int _autoSpeed;

        /// <summary>
        /// The pan, focus and auto-focus range strings are read-only from outside and are set only
        /// by GenerateList. The pitching and zoom ranges also have setters, so they can change on
        /// their own.
        /// </summary>
        private string _panSpeedList;
        private string _pitchingSpeedList;
        private string _zoomSpeedList;
        private string _focusSpeedList;
        private string _autoSpeedList;
        #endregion

        #region Property
        /// <summary>
        /// PTZ的能力值-1代表没有 与CheckCap方法联合使用得到相应的PTZ能力(移动 变倍 自动对焦)
        /// </summary>
        public int Cap
        {
            get { return _cap; }
            set { _cap = value; }
        }

        /// <summary>
        /// 水平速度 0:代表获取失败或者不支持
        /// </summary>
        public int PanSpeed
        {
            get { return _panSpeed; }
            set { _panSpeed = value; }
        }

        /// <summary>
        /// 垂直速度 0:代表获取失败或者不支持
        /// </summary>
        public int PitchingSpeed
        {
            get { return _pitchingSpeed; }
            set { _pitchingSpeed = value; }
        }

        /// <summary>
        /// 变倍速度 0:代表获取失败或者不支持
        /// </summary>
        public int ZoomSpeed
        {
            get { return _zoomSpeed; }
            set { _zoomSpeed = value; }
        }

        /// <summary>
        /// 聚焦速度 0:代表获取失败或者不支持
        /// </summary>
        public int FocusSpeed
        {
            get { return _focusSpeed; }
            set { _focusSpeed = value; }
        }

        /// <summary>
        /// 自动聚焦速度 0:代表获取失败或者不支持
        /// </summary>
        public int AutoSpeed
        {
            get { return _autoSpeed; }
            set { _autoSpeed = value; }
        }

        /// <summary>
        /// 代表水平速度变化的列表
        /// </summary>
        public string PanSpeedList
        {
            get { return _panSpeedList; }
        }

        /// <summary>
        /// 代表垂直速度变化的列表
        /// </summary>
        public string PitchingSpeedList
        {
            get { return _pitchingSpeedList; }
            set { _pitchingSpeedList = value; }
        }

        /// <summary>
        /// 代表变倍速度变化的列表
        /// </summary>
        public string ZoomSpeedList
        {
            get { return _zoomSpeedList; }
            set { _zoomSpeedList = value; }
        }

        /// <summary>
        /// 代表聚焦速度变化的列表
        /// </summary>
        public string FocusSpeedList
        {
            get { return _focusSpeedList; }
        }

        /// <summary>
        ///代表自动聚焦速度变化的列表
        /// </summary>
        public string AutoSpeedList
        {
            get { return _autoSpeedList; }
        }
        #endregion

        #region Methods
        
        /// <summary>
        /// 生成各种速度list
        /// </summary>
        /// <param name="panSpeedList">水平速度值</param>
        /// <param name="pitchingSpeedList">垂直速度值</param>
        /// <param name="zoomSpeedList">变倍速度值</param>
        /// <param name="focusSpeedList">聚焦速度值</param>
        /// <param name="autoSpeedList">自动对焦值</param>
        public void GenerateList(string panSpeedList, string pitchingSpeedList, string zoomSpeedList, string focusSpeedList, string autoSpeedList)
        {
            // All five ranges are overwritten together. A null argument leaves that range null,
            // and GetPTZProperty then throws NullReferenceException when it splits it.
            _panSpeedList = panSpeedList;
            _pitchingSpeedList = pitchingSpeedList;
            _zoomSpeedList = zoomSpeedList;
            _focusSpeedList = focusSpeedList;
            _autoSpeedList = autoSpeedList;
        }

        /// <summary>
        /// 根据Ptz的属性,获取相应的值
        /// </summary>
        /// <param name="propertyType">Ptz的属性</param>
        /// <returns>PTZ属性对应的列表-实现联动控制</returns>
        public int[] GetPTZProperty(PTZPropertyType propertyType)
        {
            string[] result = null;
            string list;

            // Any enum value other than the five speed types returns null before any parsing.
            switch (propertyType)
            {
                case PTZPropertyType.AutoSpeed:
                    list = _autoSpeedList;
                    break;
                case PTZPropertyType.FocusSpeed:
                    list = _focusSpeedList;
                    break;
                case PTZPropertyType.PanSpeed:
                    list = _panSpeedList;
                    break;
                case PTZPropertyType.PitchingSpeed:
                    list = _pitchingSpeedList;
                    break;
                case PTZPropertyType.ZoomSpeed:
                    list = _zoomSpeedList;
                    break;
                default:
                    return null;
            }

            // Only an exact two-part string is accepted: "1|8" gives {1, 8}, while "1|4|8" or "5"
            // return null. A non-numeric or empty part makes Convert.ToInt32 throw
            // FormatException.
            result = list.Split('|');
            if (result.Length == 2)
            {
                return new int[] { Convert.ToInt32(result[0]), Convert.ToInt32(result[1]) };
            }

            return null;
        }

        /// <summary>
        /// Lists the five current speeds one per line, in auto, pan, pitching, zoom, focus order.
        /// The capability and the range strings are left out.
        /// </summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("AutoSpeed->" + _autoSpeed);
            sb.AppendLine("PanSpeed->" + _panSpeed);
            sb.AppendLine("PitchingSpeed->" + _pitchingSpeed);
            sb.AppendLine("ZoomSpeed->" + _zoomSpeed);
            sb.AppendLine("FocusSpeed->" + _focusSpeed);

            return sb.ToString();
        }
        #endregion
    }
}
