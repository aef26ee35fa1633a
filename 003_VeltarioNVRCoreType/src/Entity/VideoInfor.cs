/*
 * Holds one chosen video encoding setting: decode type, resolution, frame rate, quality mode,
 * quality, bitrate and manual bitrate, together with the option sets for the three codecs. The
 * chosen values are set only through the constructors and exposed read-only, so changing a choice
 * means building a new instance. The codec option objects have setters and are filled in
 * afterwards. Equals compares six of the chosen values so two settings can be checked for change,
 * and ToString dumps everything for logging.
 */
using System;
using System.Text;

namespace Veltario.NVR.CoreType.Entity
{
    /// <summary>
    /// 解码器验证设置时用到的视频信息，从Director获取。
    /// 当Decode Type改变时，才能改变Quality，Bitrate和FPS。同理，当Resolution改变时，才能改变Quality，Bitrate和FPS
    /// FPS没有Enable的概念
    /// </summary>
    [Serializable]
    public class VideoInfor
    {
        #region Field
        /// <summary>
        /// The chosen values are private and have getter-only properties, so nothing changes them
        /// after construction.
        /// </summary>
        private int _decodeType;

        private string _resolution;

        private string _fps;

        private int _qualityFlag;

        private string _quality;

        /// <summary>
        /// This is an int used as a flag. The six-argument constructor leaves it at 0 and leaves
        /// _manualBitrate null.
        /// </summary>
        private int _boolManualBitrate;

        private string _bitrate;

        private string _manualBitrate;

        /// <summary>
        /// The three codec option objects start null and are set through their properties after
        /// construction.
        /// </summary>
        private VideoPropertyInfor _mpeg4;

        private VideoPropertyInfor _mjpeg;

        private VideoPropertyInfor _h264;

        #endregion

        #region Constructor
        /// <summary>
        /// 构造视频信息对象
        /// </summary>
        /// <param name="decodeType">解码器类型</param>
        /// <param name="resolution">分辨率选定</param>
        /// <param name="fps">帧数选定 </param>
        /// <param name="qualityFlag">分辨率选定模式(码率或质量/定序数) </param>
        /// <param name="quality">质量选定 </param>
        /// <param name="bitrate">码率选定</param>
        public VideoInfor(int decodeType, string resolution, string fps, int qualityFlag, string quality, string bitrate)
        {
            // This constructor leaves BoolManualBitrate at 0 and ManualBitrate null, so the
            // instance reads as automatic bitrate by that property's own description.
            this._decodeType = decodeType;
            _resolution = resolution;
            _fps = fps;
            _qualityFlag = qualityFlag;
            _quality = quality;
            _bitrate = bitrate;
        }

        /// <summary>
        /// 构造视频信息对象
        /// </summary>
        /// <param name="decodeType"></param>
        /// <param name="resolution"></param>
        /// <param name="fps"></param>
        /// <param name="qualityFlag"></param>
        /// <param name="quality"></param>
        /// <param name="boolManualBitrate"></param>
        /// <param name="bitrate"></param>
        /// <param name="manualBitrate"></param>
        public VideoInfor(int decodeType, string resolution, string fps, int qualityFlag, string quality, int boolManualBitrate, string bitrate, string manualBitrate)
        {
            // The full form sets all eight chosen values, including the manual bitrate flag and
            // text.
            _decodeType = decodeType;
            _resolution = resolution;
            _fps = fps;
            _qualityFlag = qualityFlag;
            _quality = quality;
            _boolManualBitrate = boolManualBitrate;
            _bitrate = bitrate;
            _manualBitrate = manualBitrate;
        }
        #endregion

        #region Property
        /// <summary>
        /// N802 N803解码器支持 1 MPEG-4/2 MJPEG
        /// N806 N808支持3 H.264/2 MJPEG/1 MPEG-4
        /// </summary>
        public int DecodeType
        {
            get { return _decodeType; }
        }

        /// <summary>
        /// 根据具体的解码器类型，分别指PAL制式和NTSC制式的分辨率大类
        /// </summary>
        public string Resolution
        {
            get { return _resolution; }
        }

        /// <summary>
        /// 帧数选择信息
        /// </summary>
        public string Fps
        {
            get { return _fps; }
        }

        /// <summary>
        /// 视频压缩方式： 0为质量压缩方式，1为码流压缩方式，
        /// 相应地，下面的Quality和Bitrate结合使用才能起作用
        /// </summary>
        public int QualityFlag
        {
            get { return _qualityFlag; }
        }
        /// <summary>
        /// 视频压缩质量，需要QualityFlag配合使用
        /// </summary>
        public string Quality
        {
            get { return _quality; }
        }
        /// <summary>
        /// 值为0 自动码率， 值为1，自定义码率,需要QualityFlag配合使用
        /// </summary>
        public int BoolManualBitrate
        {
            get { return _boolManualBitrate; }
        }
        /// <summary>
        /// 视频压缩码流控制，需要QualityFlag配合使用
        /// </summary>
        public string Bitrate
        {
            get { return _bitrate; }
        }
        /// <summary>
        /// 自定义码流控制。
        /// </summary>
        public string ManualBitrate
        {
            get { return _manualBitrate; }
        }

        /// <summary>
        /// MPEG4格式视频属性
        /// </summary>
        public VideoPropertyInfor MPEG4
        {
            get { return _mpeg4; }
            set { _mpeg4 = value; }
        }
        /// <summary>
        /// MJPEG格式视频属性
        /// </summary>
        public VideoPropertyInfor MJPEG
        {
            get { return _mjpeg; }
            set { _mjpeg = value; }
        }
        /// <summary>
        /// H264格式视频属性
        /// </summary>
        public VideoPropertyInfor H264
        {
            get { return _h264; }
            set { _h264 = value; }
        }
        #endregion

        #region Method
        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            // The argument is cast directly, so passing a different type throws
            // InvalidCastException rather than returning false.
            VideoInfor v = (VideoInfor)obj;
            // This compares decode type, bitrate, fps, quality, quality flag and resolution, with
            // string == comparing text by value. BoolManualBitrate, ManualBitrate and the codec
            // option objects are not compared, so two settings that differ only there are equal.
            // Example: the same values but fps "25" against "30" returns false.
            if (_decodeType != v.DecodeType || _bitrate != v.Bitrate || _fps != v.Fps || _quality != v.Quality || _qualityFlag != v.QualityFlag || _resolution != v.Resolution)
            {
                return false;
            }

            return true;
        }

        public override int GetHashCode()
        {
            unchecked
            {
                int hash = 17;
                hash = hash * 31 + _decodeType;
                hash = hash * 31 + (_bitrate == null ? 0 : _bitrate.GetHashCode());
                hash = hash * 31 + (_fps == null ? 0 : _fps.GetHashCode());
                hash = hash * 31 + (_quality == null ? 0 : _quality.GetHashCode());
                hash = hash * 31 + _qualityFlag;
                hash = hash * 31 + (_resolution == null ? 0 : _resolution.GetHashCode());
                return hash;
            }
        }

        public override string ToString()
        {
            StringBuilder _sb = new StringBuilder();
            _sb.Append(string.Format("\nDecodeType -> {0}\n", _decodeType));
            _sb.Append(string.Format("Resolution -> {0}\n", _resolution));
            _sb.Append(string.Format("FPS -> {0}\n", _fps));
            _sb.Append(string.Format("QualityFlag -> {0}\n", _qualityFlag));
            _sb.Append(string.Format("Quality -> {0}\n", _quality));
            _sb.Append(string.Format("BoolManualBitrate ->{0}\n", _boolManualBitrate));
            _sb.Append(string.Format("Bitrate -> {0}\n",_bitrate));
            _sb.Append(string.Format("ManualBitrate ->{0}\n", _manualBitrate));
            // This appends all three codec objects; a null one adds only its label.
            _sb.Append("MPEG4"+_mpeg4);
            _sb.Append("MJPEG" + _mjpeg);
            _sb.Append("H264" + _h264);

            return _sb.ToString();
        }
        #endregion
    }
}
