/*
 * Handler types of the event-args classes of this namespace, and handlers of events that carry no
 * data of their own.
 */
using System;

namespace Veltario.NVR.Common.Event
{
    public delegate void BeforeChangeEventHandler(object sender, BeforeChangeEventArgs e);
    public delegate void DivisionChangeEventHandler(object sender, DivisionChangeEventArgs e);
    public delegate void DivisionDragDropEventHandler(object sender, DivisionDragDropEventArgs e);
    public delegate void DropCameraEventHandler(object sender, DropCameraEventArgs e);
    public delegate void BeforeFloatMetaAreaDrawEventHandler(object sender, BeforeFloatMetaAreaDrawArgs e);
    public delegate void FloatMetaAreaChangingEventHandler(object sender, FloatMetaAreaChangingArgs e);
    public delegate void FloatMetaAreaChangedEventHandler(object sender, FloatMetaAreaChangingArgs e);
    public delegate void FloatMetaAreaDeletedEventHandler(object sender, FloatMetaAreaChangingArgs e);
    public delegate void GetPlaybackCameraEventHandler(object sender, GetPlaybackCameraEventArgs e);
    public delegate void LoadVideoStationInforToUI(object sender, LoadVideoStationInforToUIEventArgs e);
    public delegate void LoginReadEmapConfigInfoEventHandler(object sender, LoginReadEmapConfigInfoEventArgs e);
    public delegate void LogoutRecordEmapEventHandler(object sender, LogoutRecordEmapEventArgs e);
    public delegate void SMRButtonPlayNextControlEventHandler(object sender, SMRButtonPlayViewEventHandlerArgs e);
    public delegate void ChangePasswordEventHandler(object sender, EventArgs e);
    public delegate void JoystickEventHadler(object sender, EventArgs e);

    /// <summary>
    /// Asks the host how many views its float-window processes show.
    /// </summary>
    public delegate int GetProcessFloatWindowViewCount();
}
