/*
 * Declares a handler type that receives the raising object and SMRButtonPlayViewEventHandlerArgs.
 */
namespace Veltario.NVR.Common.Event
{
    public delegate void SMRButtonPlayViewEventHandler(object sender, SMRButtonPlayViewEventHandlerArgs e);
}
