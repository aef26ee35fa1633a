using System;

namespace Veltario.NVR.Common.Event
{
    public delegate void BeforeShowPlaybackClearMenuEventHandler(object sender, BeforeShowPlaybackClearMenuEvenArgs e);

    /// <summary>
    /// Raised before a playback tile shows its menu: a handler sets IsHaveClear to offer the Clear item.
    /// </summary>
    public class BeforeShowPlaybackClearMenuEvenArgs : EventArgs
    {
        public BeforeShowPlaybackClearMenuEvenArgs(bool isHaveClear)
        {
            IsHaveClear = isHaveClear;
        }

        public bool IsHaveClear { get; set; }
    }
}
