using System;

namespace Veltario.NVR.Common.Event
{
    public class SpeedChangeEventArgs : EventArgs
    {
    }
}
