using System;
using System.Windows.Forms;

namespace Veltario.NVR.MetaDraw.Event
{
    /// <summary>
    /// The events of a MetaContainer; the sender is always the MetaObject concerned.
    /// </summary>
    public delegate void MetaObjectMouseDown(object sender, MouseEventArgs e);
    public delegate void MetaObjectMouseUp(object sender, MouseEventArgs e);
    public delegate void MetaObjectHit(object sender, EventArgs e);
    public delegate void MetaObjectChanging(object sender, MetaObjectChangingArgs e);
    public delegate void MetaObjectChanged(object sender, MetaObjectChangedArgs e);

    public class MetaObjectChangingArgs : EventArgs
    {
    }

    public class MetaObjectChangedArgs : EventArgs
    {
    }
}
