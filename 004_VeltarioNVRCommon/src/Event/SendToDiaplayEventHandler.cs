/*
 * Declares a handler type that receives the sender and SendToDisplayEventArgs, despite its name.
 */
namespace Veltario.NVR.Common.Event
{
    public delegate void SendToDiaplayEventHandler(object sender, SendToDisplayEventArgs e);
}
