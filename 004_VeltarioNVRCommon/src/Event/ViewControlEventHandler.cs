/*
 * Declares a handler type that receives the sender and ViewControlEventArgs.
 */
namespace Veltario.NVR.Common.Event
{
    public delegate void ViewControlEventHandler(object sender, ViewControlEventArgs e);
}
