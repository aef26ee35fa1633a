/*
 * Maps one screen slot in the layout configuration to a camera on a server. Index gives the slot's
 * position in the in-memory configuration list.
 */
namespace Veltario.NVR.CoreType.Entity
{
    /// <summary>
    /// 记录配置信息中屏幕与channel的对应信息
    /// </summary>
    public class ScreenInfor
    {
        #region Fields
        private int _index;
        /// <summary>
        /// This starts at -1 rather than 0, so a slot never assigned is distinct from camera 0.
        /// </summary>
        private int _cameraId = -1;
        private string _serverId;
        #endregion

        #region Properties

        /// <summary>
        /// 该对象是配置信息内存对象(List)的索引
        /// </summary>
        public int Index
        {
            get { return _index; }
            set { _index = value; }
        }
        /// <summary>
        /// 监视画面编号
        /// </summary>
        public int CameraId
        {
            get { return _cameraId; }
            set { _cameraId = value; }
        }
        /// <summary>
        /// 服务器编号
        /// </summary>
        public string ServerId
        {
            get { return _serverId; }
            set { _serverId = value; }
        }
        #endregion
    }
}
