using System;

namespace Veltario.NVR.Common.Event
{
    public class SendToDisplayEventArgs : EventArgs
    {
    }
}
