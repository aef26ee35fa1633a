/*
 * Carries a server entry as it was before a rename and as it is after it, so that event handlers
 * can compare the two. The constructor stores both values exactly as given, and either one can be
 * replaced later through its setter.
 */
using System;

namespace Veltario.NVR.Common.Event
{
    public class LiveDeviceRenamedNVREventArgs : EventArgs
    {
        private Veltario.NVR.CoreType.Entity.ServerInfor _oldServerInfor;
        private Veltario.NVR.CoreType.Entity.ServerInfor _newServerInfor;

        public Veltario.NVR.CoreType.Entity.ServerInfor OldServerInfor
        {
            get { return _oldServerInfor; }
            set { _oldServerInfor = value; }
        }

        public Veltario.NVR.CoreType.Entity.ServerInfor NewServerInfor
        {
            get { return _newServerInfor; }
            set { _newServerInfor = value; }
        }

        public LiveDeviceRenamedNVREventArgs(Veltario.NVR.CoreType.Entity.ServerInfor oldServerInfor, Veltario.NVR.CoreType.Entity.ServerInfor newServerInfor)
        {
            _oldServerInfor = oldServerInfor;
            _newServerInfor = newServerInfor;
        }
    }
}
