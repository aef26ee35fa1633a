/*
 * Holds the on-screen display settings: whether text, date and time are shown, whether the overlay
 * is translucent, an overall enabled flag, and the overlay text.
 */
using Veltario.NVR.CoreType.Enums;

namespace Veltario.NVR.CoreType.Entity
{
    public class OSDInfor
    {
        /// <summary>
        /// The four display flags use ControlStatusType rather than bool, while Enabled is a plain
        /// bool. Each flag starts at the enum's zero value, and TextOverVideo starts null.
        /// </summary>
        private ControlStatusType _isShowText;
        public ControlStatusType IsShowText
        {
            get { return _isShowText; }
            set { _isShowText = value; }
        }

        private ControlStatusType _isShowDate;
        public ControlStatusType IsShowDate
        {
            get { return _isShowDate; }
            set { _isShowDate = value; }
        }

        private ControlStatusType _isShowTime;
        public ControlStatusType IsShowTime
        {
            get { return _isShowTime; }
            set { _isShowTime = value; }
        }

        private ControlStatusType _isTranslucent;
        public ControlStatusType IsTranslucent
        {
            get { return _isTranslucent; }
            set { _isTranslucent = value; }
        }

        private bool _enabled;
        public bool Enabled
        {
            get { return _enabled; }
            set { _enabled = value; }
        }

        private string _textOverVideo;
        public string TextOverVideo
        {
            get { return _textOverVideo; }
            set { _textOverVideo = value; }
        }
    }
}
