/*
 * Holds the choices one codec offers. It records whether the codec, quality mode and bitrate mode
 * are enabled, the list of resolutions, and for each resolution its own frame rate, quality and
 * bitrate lists. GenerateList parses the raw strings once and keys the per-resolution lists by
 * resolution position. GetVideoProperty then returns the list for the resolution picked in a
 * drop-down and keeps it in the single-list fields. ToString dumps all the lists for logging.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Veltario.NVR.CoreType.Enums;

namespace Veltario.NVR.CoreType.Entity
{
    /// <summary>
    /// 视频属性信息,包括分辨率,帧数,质量,码流,是否启用某种视频编码方式 
    /// </summary>
    public class VideoPropertyInfor
    {
        #region Field
        private bool _enabled;
        private bool _qualityEnabled;
        private bool _bitrateEnabled;
        /// <summary>
        /// The single lists hold the last ones returned by GetVideoProperty and start empty. The
        /// dictionaries key each resolution's lists by that resolution's index in _resolutionList.
        /// </summary>
        private List<string> _resolutionList = new List<string>();
        private List<string> _fpsList = new List<string>();
        private Dictionary<int, List<string>> _fpsLists = new Dictionary<int, List<string>>();
        private List<string> _qualityList = new List<string>();
        private Dictionary<int, List<string>> _qualityLists = new Dictionary<int, List<string>>();
        private List<string> _bitrateList = new List<string>();
        private Dictionary<int, List<string>> _bitrateLists = new Dictionary<int, List<string>>();
        #endregion

        #region Constructor
        /// <summary>
        /// The three flags are fixed here. GenerateList reads the quality and bitrate flags to
        /// decide which per-resolution lists to build.
        /// </summary>
        public VideoPropertyInfor(bool enabled, bool qualityEnabled, bool bitrateEnabled)
        {
            _enabled = enabled;
            _qualityEnabled = qualityEnabled;
            _bitrateEnabled = bitrateEnabled;
        }
        #endregion

        #region Properties
        /// <summary>
        /// 是否启用视频质量方式
        /// </summary>
        public bool Enabled
        {
            get { return _enabled; }
        }

        /// <summary>
        /// 是否启用视频编码质量压缩方式
        /// </summary>
        public bool QualityEnabled
        {
            get { return _qualityEnabled; }
        }

        /// <summary>
        /// 是否启用视频编码码流压缩方式
        /// </summary>
        public bool BitrateEnabled
        {
            get { return _bitrateEnabled; }
        }
        #endregion

        #region Method
        /// <summary>
        /// 生成列表
        /// </summary>
        /// <param name="resolutionList">分辨率列表</param>
        /// <param name="fpsLists">帧数列表</param>
        /// <param name="qualityLists">质量列表</param>
        /// <param name="bitrateLists">码流列表</param>
        public void GenerateList(string resolutionList, string[] fpsLists, string[] qualityLists, string[] bitrateLists)
        {
            // A null or empty resolution string builds nothing and leaves every list empty.
            // Otherwise fpsLists needs one entry per resolution, as do qualityLists or
            // bitrateLists when their mode is enabled; a shorter array throws
            // IndexOutOfRangeException.
            if (!string.IsNullOrEmpty(resolutionList))
            {
                _resolutionList = ResolveList(ImagePropertyType.Resolution, resolutionList);

                for (int i = 0; i < _resolutionList.Count; i++)
                {
                    // Dictionary.Add throws on a key already present, so calling GenerateList a
                    // second time on the same instance throws ArgumentException. A disabled mode
                    // leaves its dictionary empty.
                    _fpsLists.Add(i, ResolveList(ImagePropertyType.Fps, fpsLists[i]));

                    if (_qualityEnabled)
                        _qualityLists.Add(i, ResolveList(ImagePropertyType.Quality, qualityLists[i]));
                    if (_bitrateEnabled)
                        _bitrateLists.Add(i, ResolveList(ImagePropertyType.Bitrate, bitrateLists[i]));
                }
            }
        }

        /// <summary>
        /// 根据视频格式属性获取相应的属性列表(分辨率,帧数,质量,码流)
        /// </summary>
        /// <param name="propertyType">视频的格式属性</param>
        /// <param name="resolveIndex">下拉框中选择的分辨率所对应的(帧数,质量,码流)列表的索引</param>
        /// <returns>视频格式属性的集合</returns>
        public List<string> GetVideoProperty(ImagePropertyType propertyType, int resolveIndex)
        {
            List<string> list = null;

            switch (propertyType)
            {
                case ImagePropertyType.Resolution:
                    list = _resolutionList;
                    break;
                case ImagePropertyType.Quality:
                    // Keys run from 0 to Count-1, so an index below Count is present. A larger
                    // index keeps the list returned last time instead of failing: with 3
                    // resolutions, index 5 returns the quality list fetched before, or an empty
                    // list if none was. A negative index passes this test and throws
                    // KeyNotFoundException.
                    if (resolveIndex < _qualityLists.Count)
                    {
                        _qualityList = _qualityLists[resolveIndex];
                    }
                    list = _qualityList;
                    break;
                case ImagePropertyType.Fps:
                    if (resolveIndex < _fpsLists.Count)
                    {
                        _fpsList = _fpsLists[resolveIndex];
                    }
                    list = _fpsList;
                    break;
                case ImagePropertyType.Bitrate:
                    if (resolveIndex < _bitrateLists.Count)
                    {
                        _bitrateList = _bitrateLists[resolveIndex];
                    }
                    list = _bitrateList;
                    break;
                // Any other enum value returns null.
                default:
                    break;
            }
            return list;
        }

        private List<string> ResolveList(ImagePropertyType propertyType, string list)
        {
            string[] aList = null;
            int head;
            int tail;
            // A raw string takes one of three forms. "a|b|c" is split as given, "lo-hi" is
            // expanded into every integer from lo to hi inclusive, and anything else becomes a
            // one-item list. Example: "1-5" gives head 1, tail 6 and the items 1, 2, 3, 4, 5. The
            // '|' form is checked first, so a string containing both characters is split on '|'.
            if (list.Contains("|"))
            {
                aList = list.Split('|');
            }
            else if (list.Contains("-"))
            {
                aList = list.Split('-');
                head = Convert.ToInt32(aList[0]);
                // tail is one past the upper bound so the loop includes hi. If hi is below lo, the
                // array size is negative and allocation throws OverflowException.
                tail = Convert.ToInt32(aList[1]) + 1;
                aList = new string[tail - head];
                for (int i = head; i < tail; i++)
                {
                    aList[i - head] = i.ToString();
                }
            }
            else
            {
                aList = new string[] { list };
            }
            if (aList != null)
                return new List<string>(aList);
            return null;
        }

        public override string ToString()
        {
            StringBuilder _sb = new StringBuilder();

            _sb.Append(string.Format("\nEnabled -> {0}\n", _enabled));

            _sb.Append(string.Format("ResolutionList -> {0}\n", ToString(_resolutionList)));

            _sb.Append(string.Format("FPSList -> {0}\n", ToString(_fpsList)));
            _sb.Append(string.Format("FPSLists -> {0}\n", ToString(_fpsLists)));

            _sb.Append(string.Format("QualityEnabled -> {0}\n", _qualityEnabled));
            _sb.Append(string.Format("QualityList -> {0}\n", ToString(_qualityList)));
            _sb.Append(string.Format("QualityLists -> {0}\n", ToString(_qualityLists)));

            _sb.Append(string.Format("BitrateEnabled -> {0}\n", _bitrateEnabled));
            _sb.Append(string.Format("BitrateList -> {0}\n", ToString(_bitrateList)));
            _sb.Append(string.Format("BitrateLists -> {0}\n", ToString(_bitrateLists)));

            return _sb.ToString();
        }

        /// <summary>
        /// Each item is followed by " | ", so the text ends with a separator, and an empty list
        /// gives an empty string.
        /// </summary>
        private string ToString(List<string> source)
        {
            StringBuilder _sb = new StringBuilder();
            foreach (string s in source)
            {
                _sb.Append(s + " | ");
            }
            return _sb.ToString();
        }

        private string ToString(Dictionary<int, List<string>> dic)
        {
            StringBuilder _sb = new StringBuilder();
            foreach (KeyValuePair<int, List<string>> kv in dic)
            {
                _sb.Append(string.Format("{0} - {1}\n", kv.Key, ToString(kv.Value)));
            }
            return _sb.ToString();
        }
        #endregion
    }
}
