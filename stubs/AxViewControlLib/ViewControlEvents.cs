/*
 * Stand-in for the event delegates and event-argument classes of the ActiveX video viewer's
 * interop assembly (AxViewControlLib), which cannot be had here. Each argument class holds only the
 * fields that the client reads; AxViewControl.cs raises them.
 */
namespace AxViewControlLib
{
    public delegate void _DViewControlEvents_CameraConnectingEventHandler(object sender, _DViewControlEvents_CameraConnectingEvent e);
    public class _DViewControlEvents_CameraConnectingEvent { }
    public delegate void _DViewControlEvents_CameraIdErrorEventHandler(object sender, _DViewControlEvents_CameraIdErrorEvent e);
    public class _DViewControlEvents_CameraIdErrorEvent { }
    public delegate void _DViewControlEvents_CameraOfflineEventHandler(object sender, _DViewControlEvents_CameraOfflineEvent e);
    public class _DViewControlEvents_CameraOfflineEvent { }
    public delegate void _DViewControlEvents_CameraOtherErrorEventHandler(object sender, _DViewControlEvents_CameraOtherErrorEvent e);
    public class _DViewControlEvents_CameraOtherErrorEvent { }
    public delegate void _DViewControlEvents_CameraPswErrorEventHandler(object sender, _DViewControlEvents_CameraPswErrorEvent e);
    public class _DViewControlEvents_CameraPswErrorEvent { }
    public delegate void _DViewControlEvents_CameraRtspErrorEventHandler(object sender, _DViewControlEvents_CameraRtspErrorEvent e);
    public class _DViewControlEvents_CameraRtspErrorEvent { }
    public delegate void _DViewControlEvents_CameraUserLimitEventHandler(object sender, _DViewControlEvents_CameraUserLimitEvent e);
    public class _DViewControlEvents_CameraUserLimitEvent { }
    public delegate void _DViewControlEvents_NVRUserLimitEventHandler(object sender, _DViewControlEvents_NVRUserLimitEvent e);
    public class _DViewControlEvents_NVRUserLimitEvent { }
    public delegate void _DViewControlEvents_OnCameraLostEventHandler(object sender, _DViewControlEvents_OnCameraLostEvent e);
    public class _DViewControlEvents_OnCameraLostEvent { }
    public delegate void _DViewControlEvents_OnCameraNormalEventHandler(object sender, _DViewControlEvents_OnCameraNormalEvent e);
    public class _DViewControlEvents_OnCameraNormalEvent { }
    public delegate void _DViewControlEvents_OnConncettingEventHandler(object sender, _DViewControlEvents_OnConncettingEvent e);
    public class _DViewControlEvents_OnConncettingEvent { }
    public delegate void _DViewControlEvents_OnConnectBreakEventHandler(object sender, _DViewControlEvents_OnConnectBreakEvent e);
    public class _DViewControlEvents_OnConnectBreakEvent { }
    public delegate void _DViewControlEvents_OnConnectFailedEventHandler(object sender, _DViewControlEvents_OnConnectFailedEvent e);
    public class _DViewControlEvents_OnConnectFailedEvent { }
    public delegate void _DViewControlEvents_OnConnectedEventHandler(object sender, _DViewControlEvents_OnConnectedEvent e);
    public class _DViewControlEvents_OnConnectedEvent { }
    public delegate void _DViewControlEvents_OnDShowCrashEventHandler(object sender, _DViewControlEvents_OnDShowCrashEvent e);
    public class _DViewControlEvents_OnDShowCrashEvent { }
    public delegate void _DViewControlEvents_OnDecodeBufferingEventHandler(object sender, _DViewControlEvents_OnDecodeBufferingEvent e);
    public class _DViewControlEvents_OnDecodeBufferingEvent { }
    public delegate void _DViewControlEvents_OnEOFEventHandler(object sender, _DViewControlEvents_OnEOFEvent e);
    public class _DViewControlEvents_OnEOFEvent { }
    public delegate void _DViewControlEvents_OnOutPutOneFrameFinishedEventHandler(object sender, _DViewControlEvents_OnOutPutOneFrameFinishedEvent e);
    public class _DViewControlEvents_OnOutPutOneFrameFinishedEvent { }
    public delegate void _DViewControlEvents_OnPacketLostEventHandler(object sender, _DViewControlEvents_OnPacketLostEvent e);
    public class _DViewControlEvents_OnPacketLostEvent { }
    public delegate void _DViewControlEvents_OnPlayerReadyEventHandler(object sender, _DViewControlEvents_OnPlayerReadyEvent e);
    public class _DViewControlEvents_OnPlayerReadyEvent { }
    public delegate void _DViewControlEvents_OnVideoDeletedEventHandler(object sender, _DViewControlEvents_OnVideoDeletedEvent e);
    public class _DViewControlEvents_OnVideoDeletedEvent { }
    public delegate void _DViewControlEvents_OnViewClickEventHandler(object sender, _DViewControlEvents_OnViewClickEvent e);
    public class _DViewControlEvents_OnViewClickEvent { }
    public delegate void _DViewControlEvents_OnViewDblClickEventHandler(object sender, _DViewControlEvents_OnViewDblClickEvent e);
    public class _DViewControlEvents_OnViewDblClickEvent { }
    public delegate void _DViewControlEvents_OnViewMouseLeaveEventHandler(object sender, _DViewControlEvents_OnViewMouseLeaveEvent e);
    public class _DViewControlEvents_OnViewMouseLeaveEvent { }
    public delegate void _DViewControlEvents_OnViewMouseDownEventHandler(object sender, _DViewControlEvents_OnViewMouseDownEvent e);
    public class _DViewControlEvents_OnViewMouseDownEvent { public int x; public int y; public _DViewControlEvents_OnViewMouseDownEvent(int x, int y) { this.x = x; this.y = y; } }
    public delegate void _DViewControlEvents_OnViewMouseUpEventHandler(object sender, _DViewControlEvents_OnViewMouseUpEvent e);
    public class _DViewControlEvents_OnViewMouseUpEvent { public int x; public int y; public _DViewControlEvents_OnViewMouseUpEvent(int x, int y) { this.x = x; this.y = y; } }
    public delegate void _DViewControlEvents_OnViewMouseMoveEventHandler(object sender, _DViewControlEvents_OnViewMouseMoveEvent e);
    public class _DViewControlEvents_OnViewMouseMoveEvent { public int x; public int y; public _DViewControlEvents_OnViewMouseMoveEvent(int x, int y) { this.x = x; this.y = y; } }
    public delegate void _DViewControlEvents_OnStreamEndEventHandler(object sender, _DViewControlEvents_OnStreamEndEvent e);
    public class _DViewControlEvents_OnStreamEndEvent { public int nChanel; public _DViewControlEvents_OnStreamEndEvent(int nChanel) { this.nChanel = nChanel; } }
    public delegate void _DViewControlEvents_OnUpdatePlayPositionEventHandler(object sender, _DViewControlEvents_OnUpdatePlayPositionEvent e);
    public class _DViewControlEvents_OnUpdatePlayPositionEvent
    {
        public short nHour, nMin, nSec;
        public _DViewControlEvents_OnUpdatePlayPositionEvent(short nHour, short nMin, short nSec) { this.nHour = nHour; this.nMin = nMin; this.nSec = nSec; }
    }
    public delegate void _DViewControlEvents_OnGopDataNeedDownloadEventHandler(object sender, _DViewControlEvents_OnGopDataNeedDownloadEvent e);
    public class _DViewControlEvents_OnGopDataNeedDownloadEvent
    {
        public short nYear, nMonth, nDay, nHour, nMin, nSec, nMillSec;
        public _DViewControlEvents_OnGopDataNeedDownloadEvent(short nYear, short nMonth, short nDay, short nHour, short nMin, short nSec, short nMillSec)
        {
            this.nYear = nYear; this.nMonth = nMonth; this.nDay = nDay; this.nHour = nHour; this.nMin = nMin; this.nSec = nSec; this.nMillSec = nMillSec;
        }
    }
}
