/*
 * Delegate types of methods that take one entity or value, used to marshal a call onto the UI
 * thread through Invoke.
 */
using System.Collections.Generic;
using Veltario.NVR.CoreType.Entity;
using Veltario.NVR.CoreType.Enums;
using Veltario.NVR.CoreType.PO;

namespace Veltario.NVR.Common.Event
{
    public delegate void DelegateOfServerInfor(ServerInfor server);
    public delegate void DelegateOfViewInfor(ViewInfor view);
    public delegate void DelegateOfPopupInfor(PopupInfor popupInfor);
    public delegate void DelegateOfDioAreaInforList(List<DIOAreaInfor> dioAreaInforList);
    public delegate void DelegateOfDomainFileType(DomainFileType e);
}
