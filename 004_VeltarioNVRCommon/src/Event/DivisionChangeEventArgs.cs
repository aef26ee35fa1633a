/*
 * Carries a view and a play type, both fixed at construction and exposed read-only, as the payload
 * of a division change event.
 */
using System;
using Veltario.NVR.CoreType.PO;
using Veltario.NVR.CoreType.Enums;

namespace Veltario.NVR.Common.Event
{
    public class DivisionChangeEventArgs : EventArgs
    {
        private ViewInfor _view;
        private PlayType _playType;

        /// <summary>
        /// Neither argument is checked, so View may be null.
        /// </summary>
        public DivisionChangeEventArgs(ViewInfor view, PlayType playType)
        {
            _view = view;
            _playType = playType;
        }

        public ViewInfor View 
        {
            get
            {
                return _view;
            }
        }

        public PlayType PlayType 
        {
            get
            {
                return _playType;
            }
        }
    }
}
