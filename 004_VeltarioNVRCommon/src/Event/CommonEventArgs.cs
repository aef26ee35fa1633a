using System;

namespace Veltario.NVR.Common.Event
{
    public delegate void CommonEventHandler(object sender, CommonEventArgs e);

    /// <summary>
    /// One number that the handler reads or fills in (for example a window count asked of the host).
    /// </summary>
    public class CommonEventArgs : EventArgs
    {
        public CommonEventArgs(int value)
        {
            Value = value;
        }

        public int Value { get; set; }
    }
}
