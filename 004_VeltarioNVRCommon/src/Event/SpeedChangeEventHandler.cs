/*
 * Declares a handler type that receives the sender and the SpeedChangeEventArgs.
 */
namespace Veltario.NVR.Common.Event
{
    public delegate void SpeedChangeEventHandler(object sender, SpeedChangeEventArgs e);
}
