/*
 * Event data that pairs a view description with the name of the target screen. The constructor
 * fixes both values and they are only exposed for reading.
 */
using System;
using Veltario.NVR.CoreType.PO;

namespace Veltario.NVR.Common.Event
{
    public class SendSecondScreenProcessEventAgrs : EventArgs
    {
        private ViewInfor _viewInfor;
        private string _screenName;

        public SendSecondScreenProcessEventAgrs(ViewInfor viewInfor, string screenName)
        {
            _viewInfor = viewInfor;
            _screenName = screenName;
        }

        public ViewInfor ViewInfor
        {
            get { return _viewInfor; }
        }

        public string ScreenName
        {
            get { return _screenName; }
        }
    }
}
