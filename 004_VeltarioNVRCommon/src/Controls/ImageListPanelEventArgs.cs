/*
 * Carries the number of the chosen ImageListPanel item; SelectedItem is internal, so only this
 * assembly reads it.
 */
using System;

namespace Veltario.NVR.Common.Controls
{
    /// <summary>
    /// 簡單的ImageListPanel事件的EventArgs, 儲存被選過的Item的編號 (
    /// </summary>
    public class ImageListPanelEventArgs : EventArgs
    {
        internal int SelectedItem;
        public ImageListPanelEventArgs(int selectedItem)
            : base()
        {
            this.SelectedItem = selectedItem;
        }
    }
}
