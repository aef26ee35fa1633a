/*
 * Groups the web client's video codec settings with its list of download paths. The path list
 * starts empty, while the codec object stays null until set.
 */
using System.Collections.Generic;

namespace Veltario.NVR.CoreType.Entity
{

    /// <summary>
    /// WebClient的设置信息
    /// </summary>
    public class WebClientSettingInfor
    {
        /// <summary> 
        /// 视频编码信息
        /// </summary> 
        private VideoCodecInfor videoCodecInfor;

        /// <summary>
        /// 录像路径列表，列表没有显示顺序，顺序从界面获得
        /// </summary>
        private List<DownloadPathInfor> pathList = new List<DownloadPathInfor>();

        #region Properties
        public VideoCodecInfor VideoCodecInfor
        {
            get { return videoCodecInfor; }
            set { videoCodecInfor = value; }
        }

        public List<DownloadPathInfor> PathList
        {
            get { return pathList; }
            set { pathList = value; }
        }
        #endregion Properties
    }
}
