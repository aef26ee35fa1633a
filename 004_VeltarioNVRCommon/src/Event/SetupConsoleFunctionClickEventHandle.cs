/*
 * Declares a handler type that receives the sender and SetupConsoleFunctionClickEventAgrs.
 */
namespace Veltario.NVR.Common.Event
{
    public delegate void SetupConsoleFunctionClickEventHandle(object sender, SetupConsoleFunctionClickEventAgrs e);
}
