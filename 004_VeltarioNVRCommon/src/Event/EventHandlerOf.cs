/*
 * Handler types whose second argument is the entity or value the event is about.
 */
using System.Collections.Generic;
using Veltario.NVR.CoreType.Entity;
using Veltario.NVR.CoreType.Enums;
using Veltario.NVR.CoreType.PO;

namespace Veltario.NVR.Common.Event
{
    public delegate void EventHandlerOfServerInfor(object sender, ServerInfor e);
    public delegate void EventHandlerOfCameraInfor(object sender, CameraInfor e);
    public delegate void EventHandlerOfViewInfor(object sender, ViewInfor e);
    public delegate void EventHandlerOfSequenceInfor(object sender, ViewSequenceInfor e);
    public delegate void EventHandlerOfViewSequenceInfor(object sender, List<ViewSequenceInfor> e);
    public delegate void EventHandlerOfPresetInfor(object sender, PresetInfor e);
    public delegate void EventHandlerOfPopupList(object sender, List<PopupInfor> e);
    public delegate void EventHandlerOfOrderType(object sender, OrderType e);
    public delegate void EventHandlerOfDomainMessageType(object sender, DomainMessageType e);
    public delegate void EventHandlerOfDomainFileType(object sender, DomainFileType e);
}
