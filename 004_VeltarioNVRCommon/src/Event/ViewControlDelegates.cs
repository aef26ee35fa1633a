/*
 * Handler and delegate types that carry a ViewControl (the video tile).
 */
using Veltario.NVR.Common.Biz;

namespace Veltario.NVR.Common.Event
{
    public delegate void EventHandlerOfViewControl(object sender, ViewControl e);
    public delegate void DelegateOfViewControl(ViewControl vct);
}
