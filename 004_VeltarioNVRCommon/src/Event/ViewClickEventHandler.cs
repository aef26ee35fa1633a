/*
 * Declares a handler type that receives the sender and ViewClickEvnetArgs.
 */
namespace Veltario.NVR.Common.Event
{
    public delegate void ViewClickEventHandler(object sender, ViewClickEvnetArgs e);
}
