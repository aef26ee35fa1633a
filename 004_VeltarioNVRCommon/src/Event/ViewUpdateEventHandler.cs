/*
 * Declares a handler type that receives the sender and ViewUpdateEventArgs.
 */
namespace Veltario.NVR.Common.Event
{
    public delegate void ViewUpdateEventHandler(object sender, ViewUpdateEventArgs e);
}
