using System;
using System.Windows.Forms;

namespace Veltario.NVR.CommonLibrary.Event
{
    public class HookEventArgs : EventArgs
    {
        #region attribute
        private Keys _keys;
        private bool _pressDown;
        #endregion

        #region constructor
        public HookEventArgs(Keys keys, bool pressDown)
        {
            this._keys = keys;
            this._pressDown = pressDown;
        }
        #endregion

        #region property
        public Keys Keys
        {
            get { return _keys; }            
        }

        public bool PressDown
        {
            get { return _pressDown; }            
        }
        #endregion
    }
}
