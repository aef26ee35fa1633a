/*
 * Declares a handler type that receives the sender and SendSecondScreenProcessEventAgrs.
 */
namespace Veltario.NVR.Common.Event
{
    public delegate void SendSecondScreenProcessEventHandle(object sender, SendSecondScreenProcessEventAgrs e);
}
