/*
 * Describes one overlay image: whether it is shown, what it is used for, the image file path, and
 * a display name together with the key used for its translated text. All fields start null or
 * false, so a new instance is a disabled logo with no path.
 */
using Veltario.NVR.CoreType.Enums;

namespace Veltario.NVR.CoreType.Entity
{
    /// <summary>
    /// 浮动图相关信息
    /// </summary>
    public class LogoInfor
    {
        #region Field
        private bool _enabled;
        private string _logoUseType;
        private string _logoPath;
        /// <summary>
        /// The key and the display text are stored separately, and setting one does not update the
        /// other.
        /// </summary>
        private string _logoDescriptionKey;
        private string _logoDescription;
        #endregion

        #region Property
        /// <summary>
        /// 是否启用LOGO
        /// </summary>
        public bool Enabled
        {
            get { return _enabled; }
            set { _enabled = value; }
        }

        /// <summary>
        /// LOGO所属类型
        /// </summary>
        public string LogoUseType
        {
            get { return _logoUseType; }
            set { _logoUseType = value; }
        }

        /// <summary>
        /// LOGO路径
        /// </summary>
        public string LogoPath
        {
            get { return _logoPath; }
            set { _logoPath = value; }
        }

        /// <summary>
        /// LOGO名称
        /// </summary>
        public string LogoDescription
        {
            get { return _logoDescription; }
            set { _logoDescription = value; }
        }

        /// <summary>
        /// 用于国际化
        /// </summary>
        public string LogoDescriptionKey
        {
            get { return _logoDescriptionKey; }
            set { _logoDescriptionKey = value; }
        }
        #endregion
    }
}
