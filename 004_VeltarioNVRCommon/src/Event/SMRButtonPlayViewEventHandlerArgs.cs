/*
 * Event payload pairing a view to play with a flag for having just left full-window mode; both
 * values are fixed at construction and read-only.
 */
using System;
using Veltario.NVR.CoreType.PO;

namespace Veltario.NVR.Common.Event
{
    public class SMRButtonPlayViewEventHandlerArgs : EventArgs
    {
        private ViewInfor _viewInfor;
        private bool _isExitFullWindow;

        public SMRButtonPlayViewEventHandlerArgs(ViewInfor viewInfor, bool isExitFullWindow)
        {
            _viewInfor = viewInfor;
            _isExitFullWindow = isExitFullWindow;
        }

        /// <summary>
        /// Used when there is no view to pass; ViewInfor then stays null, as the summary below
        /// expects when leaving full screen.
        /// </summary>
        public SMRButtonPlayViewEventHandlerArgs(bool isExitFullWindow)
        {
            _isExitFullWindow = isExitFullWindow;
        }

        /// <summary>
        /// 要播放的视图
        ///
        /// 当退出全屏的时候设置为null
        /// </summary>
        public ViewInfor ViewInfor
        {
            get
            {
                return _viewInfor;
            }
        }

        /// <summary>
        /// 是否刚退出全屏还没有重新布局
        /// </summary>
        public bool IsExitFullWindow
        {
            get
            {
                return _isExitFullWindow;
            }
        }
    }
}
