/*
 * Declares a handler type that receives the sender and ViewControlDShowCrashEventArgs.
 */
namespace Veltario.NVR.Common.Event
{
    public delegate void ViewControlDShowCrashEventHandler(object sender, ViewControlDShowCrashEventArgs e);
}
