using System;
namespace Veltario.NVR.Common.Event
{
    public class DivisionDragDropEventArgs : EventArgs
    {
        /// <summary>
        /// View Index to drag and drop.
        /// If this value is -1, the data can not be dropped any of division.
        /// </summary>
        private int _viewIndex;

        /// <summary>
        /// Data to attach event for tree view.
        /// </summary>
        private object _data;

        public DivisionDragDropEventArgs(int viewIndex, object data)
        {
            this._viewIndex = viewIndex;
            this._data = data;
        }

        /// <summary>
        /// Get Drop View Index.
        /// </summary>
        public int ViewIndex
        {
            get { return this._viewIndex; }
        }

        /// <summary>
        /// Get data which identify in TreeView.
        /// </summary>
        public object Data
        {
            get { return _data; }
        }
    }
}
