/*
 * Describes a change to a view: the new view, a loosely typed data value, the old view name and a
 * wide name. The update type is not passed in but inferred in the constructor from the runtime
 * type of the data value.
 */
using System;
using Veltario.NVR.CoreType.PO;
using Veltario.NVR.CoreType.Enums;

namespace Veltario.NVR.Common.Event
{
    public class ViewUpdateEventArgs : EventArgs
    {
        private ViewInfor _newView = null;
        private ViewUpdateType _updateType;
        private object _data = null;
        /// <summary>
        /// Filled from the constructor's data2 argument; it is typed object, so callers must cast
        /// it.
        /// </summary>
        private object _OldViewName = null;
        private string _wideName = null;

        public ViewUpdateEventArgs(ViewInfor newView, object data, object data2, string wideName)
        {
            _newView = newView;
            _data = data;
            _OldViewName = data2;
            _wideName = wideName;

            // A string means Rename, a boxed int means SplitNumberChange and a ViewInfor means
            // Switch; for null or any other type no branch runs and _updateType keeps its default
            // enum value.
            if (data is string)
                _updateType = ViewUpdateType.Rename;
            else if (data is int)
                _updateType = ViewUpdateType.SplitNumberChange;
            else if (data is ViewInfor)
                _updateType = ViewUpdateType.Switch;
        }

        /// <summary>
        /// The new viewregion that the change takes place on
        /// </summary>
        public ViewInfor NewView
        {
            get
            {
                return _newView;
            }
        }

        public ViewUpdateType UpdateType
        {
            get
            {
                return _updateType;
            }
        }

        /// <summary>
        /// The int type parameter is the new split number
        ///
        /// The string type is the new viewregion name
        /// </summary>
        public object Data
        {
            get
            {
                return _data;
            }
        }

        public object OldViewName
        {
            get
            {
                return _OldViewName;
            }
        }

        public string WideName
        {
            get
            {
                return _wideName;
            }
        }
    }
}
