using System;

namespace Veltario.NVR.Common.Event
{
    public delegate void PageChangeEventHandler(object sender, PageChangeEventArgs e);

    /// <summary>
    /// The page a pagination bar turned to, and whether it pages the playback views.
    /// </summary>
    public class PageChangeEventArgs : EventArgs
    {
        public PageChangeEventArgs(int pageNo, bool isPlayBack)
        {
            PageNo = pageNo;
            IsPlayBack = isPlayBack;
        }

        public int PageNo { get; private set; }

        public bool IsPlayBack { get; private set; }
    }
}
