using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Threading;
using Veltario.NVR.Common;
using Veltario.NVR.Common.Event;
using Veltario.NVR.Common.Forms;
using Veltario.NVR.Common.Biz;
using Veltario.NVR.Common.Utility;
using Veltario.NVR.CommonLibrary.Utility;
using Veltario.NVR.CommonLibrary.Entity;
using Veltario.NVR.CoreType.Entity;
using Veltario.NVR.CoreType.Enums;
using Veltario.NVR.CoreType.PO;
using Veltario.NVR.CommonLibrary.Biz;
using Veltario.NVR.I18N;


using AxViewControlLib;
using Veltario.NVR.CommonLibrary.Event;
using SyncPlayer;
namespace Veltario.NVR.Common.Controls
{
    /// <summary>
    /// _playType is assigned only in the constructor, so one instance stays a live view or a
    /// playback grid for its whole life. That value decides which Environments events, tile events
    /// and DivisionControl events are subscribed.
    /// </summary>
    public class DivisionView : UserControl, ILoadLanguage
    {
        private Dictionary<Int32, bool> ViewLoopState = new Dictionary<Int32, bool>();
        /// <summary>
        /// Holds one slot per view index 0–3, filled with null by DivisionView_Load. A non-null
        /// entry is the background thread currently restarting an A-B loop for that index.
        /// vct_OnUpdatePlayPosition starts a thread only when the slot is null, and
        /// LoopThreadFunction clears the slot when it finishes. Both do this under
        /// lock(LoopThread). A view index outside 0–3 makes the dictionary lookup throw
        /// KeyNotFoundException.
        /// </summary>
        private Dictionary<Int32, Thread> LoopThread = new Dictionary<int, Thread>();
        //Fullscreen flag
        internal const Int32 FUL_SPOT = 0;
        internal const Int32 FUL_VIEW = 1;
        internal const Int32 FUL_SPOT_FILL = 2;

        /// <summary>
        /// Number of cells in the root view, taken from the view's DivisionNum. With
        /// _currentDivisionNum it gives the page count; for example, 16 cells shown 4 at a time
        /// give 4 pages.
        /// </summary>
        private Int32 _totalNum = 4;
        /// <summary>
        /// Starts at FUL_SPOT. FullScreen reports this field through AfterFullScreen, not the flag
        /// that was passed to it.
        /// </summary>
        public int isFullControlindex = FUL_SPOT;
        /// <summary>
        /// Number of cells shown at once in the current layout. GetViewControl(viewIndex) subtracts
        /// (_pageNo - 1) times this value to turn an absolute view index into a cell on the current
        /// page.
        /// </summary>
        private Int32 _currentDivisionNum = 4;
        /// <summary>
        /// In live view, the _vcts index of the first tile on the current page, kept equal to
        /// (_pageNo - 1) * page size. In playback, DragDropCamera sets it to the dropped tile's
        /// index, and SaveTimeSearchLastPlayTime writes it out as PlayBackCurrentIndex.
        /// </summary>
        public Int32 _currentIndex = 0;

        /// <summary>
        /// Page count and current page number, both 1-based. Set TotalPageNum through the property
        /// so that listeners get TotalPageNumChanged.
        /// </summary>
        private Int32 _totalPageNum = 1;
        private Int32 _pageNo = 1;
        private PlayType _playType = PlayType.Liveview;
        /// <summary>
        /// Tiles borrowed from Environments for the current view. A tile's position in this list is
        /// the view index passed to the download callbacks, to TempPauseState and to the events.
        /// The whole list is replaced on each switch, so any stored index becomes stale after a
        /// switch.
        /// </summary>
        private List<ViewControl> _vcts = new List<ViewControl>();
        /// <summary>
        /// Last download percentage reported for each view index. DownloadingCallBack compares
        /// against it so that an unchanged value is not raised again. Entries are set to 100 when a
        /// file is found ready, and reset to 0 when a download fails but a file exists.
        /// </summary>
        private Dictionary<int, int> _downGuages = new Dictionary<int, int>();
        /// <summary>
        /// Chooses what tmrSwitch_Tick does. RootSequence moves to the next view of the sequence in
        /// Tag, and ChildView turns to the next page. Empty and NVRView fall through the switch and
        /// do nothing.
        /// </summary>
        private SwitchViewType _switchType = SwitchViewType.NVRView;

        /// <summary>
        /// Replay day used by ResetControls to build file items. UpdateReplayDate moves it back one
        /// day when the time range crosses midnight.
        /// </summary>
        private DateTime _replayDate;
        /// <summary>
        /// Range strings given to UpdateReplayDate. ResetControls converts both with
        /// DateTimeUtil.ToInt only to decide IsAcrossDay.
        /// </summary>
        private String _beginTime = String.Empty;
        private String _endTime = String.Empty;

        private ViewInfor _currentView = null;
        private ViewInfor _currentChildView = null;
        /// <summary>
        /// Set by the Environments isContinueSSTimer event. While false, tmrSwitch_Tick returns at
        /// once but the timer keeps firing, so switching resumes as soon as the flag becomes true.
        /// </summary>
        private Boolean isContinueSSTimer = true;
        /// <summary>
        /// For each view index, the list last passed to SetChanelFileList. When an empty list
        /// arrives, exactly those entries are removed from the tile's ServerFileList.
        /// </summary>
        private Dictionary<int, List<int>> serverFileList = new Dictionary<int, List<int>>();
        /// <summary>
        /// Re-entry guard for the stream-end prompt, keyed by view index. True means no prompt is
        /// open. It is filled with indexes 0–3 only by the playback constructor.
        /// </summary>
        private Dictionary<int, bool> streamEndList = new Dictionary<int, bool>();
        /// <summary>
        /// Set by RegisterCallBack. _getFileStatus tells whether a file item is already local, and
        /// _downloadFile starts fetching it. Both are used by the A-B loop logic.
        /// </summary>
        private VideoClipDownloadFileCallBack _downloadFile;
        private VideoClipGetFileStatusCallBack _getFileStatus;
        /// <summary>
        /// Set by RegisterCallBackBySyncPlayBack. vct_OnUpdatePlayPosition calls it when
        /// synchronized playback passes a tile's CueOut while looping.
        /// </summary>
        public DelegateNone _DoLoopSyncPlayBack;
        public DelegateOfNullReturnInt _GetSyncPlayBackIndex;
        /// <summary>
        /// Payload of the last live-view drop, exposed through DropData. It is cleared when a
        /// dropped sequence has no views.
        /// </summary>
        object _dropData = null;
        /// <summary>
        /// Set when a saved sequence is restored at config load. StartSwitchTimer starts the timer
        /// once from _currentView.Interval and then clears the flag.
        /// </summary>
        private bool _needToStartSwitchTimer = false;
        /// <summary>
        /// A single field shared by all tiles. In reverse play it flips on every loop restart, so
        /// only every other restart seeks to CueOut.
        /// </summary>
        private Boolean isBackLoop = false;
        /// <summary>
        /// Remembers whether the audio tile was already muted when Disable ran, so that Enable does
        /// not unmute a tile that was muted before.
        /// </summary>
        private bool _isMute = false;

        /// <summary>
        /// Set by RegisterCallBack. ResetControls calls it with a view index and receives the begin
        /// slot as the return value and the end slot through the out parameter.
        /// </summary>
        private DelegateOfDoubleIntReturnInt _getchanelRange;
        /// <summary>
        /// These four fields are reassigned with new delegates to this instance's callback methods
        /// before each ReplayFileManager or DownControl call.
        /// </summary>
        private DelegateOfDoubleIntString _downloadedCallBack;
        private DelegateOfDoubleIntString _downloadDataReadyCallBack;
        private DelegateOfDoubleIntReturnBoolean _downloadFaileCallBack;
        private DelegateOfTripleIntDateTime _downloadingCallBack;
        private DivisionControl _divisionControl;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Timer tmrSwitch;
        private DivisionViewTableLayoutControl dvtMain;
        #region ClientLogout Flag Control
        /// <summary>
        /// One flag per playback view index, set when a tile was paused because its data was
        /// missing or still loading. SeekTimeFrame uses it to resume playback on the next good
        /// seek. The playback constructor fills only indexes 0–3.
        /// </summary>
        private List<bool> TempPauseState = new List<bool>();
        #endregion

        #region PublicEvents
        /// <summary>
        /// Raised with the view index when a tile's A-B loop range contains no file that exists on
        /// the server. The tile's Looped flag is cleared first.
        /// </summary>
        public event EventHandlerOfInt NullLoop = null;
        public event SendSecondScreenProcessEventHandle SendSecondScreenProcessEventHandle = null;
        public event DropCameraEventHandler DropCamera = null;
        public event PlayTickEventHandler PlayTick = null;
        public event ViewControlEventHandler Downloading = null;
        public event ViewControlEventHandler Downloaded = null;
        public event ViewControlEventHandler DownloadFailure = null;
        public event ViewControlEventHandler PlayEnd = null;
        public event EventHandlerOfInt AfterFullScreen = null;
        public event DivisionDragDropEventHandler DivisionDragDrop = null;
        public event ViewClickEventHandler ViewClick = null;
        public event EventHandlerOfViewControl ViewGotFocus = null;
        public event EventHandler FramePlayMode = null;
        public event EventHandler ClearBackplayIndex = null;
        public event EventHandlerOfViewControl ViewFocused = null;
        public event EventHandlerOfInt TotalPageNumChanged = null;
        public event EventHandlerOfBoolean SwitchToChildView = null;
        /// <summary>
        /// Raised with the view index when the user agrees, after a failed download of a file
        /// listed on the server, to refresh that tile's server file list.
        /// </summary>
        public event EventHandlerOfInt UpdateServerFileList = null;
        public event EventHandlerOfBoolean EnableSyncPlayBack = null;
        public event  BeforeShowPlaybackClearMenuEventHandler BeforeShowPlaybackClearMenu = null;
        public event EventHandler ClickPlaybackClear;
        public event EventHandlerOfObject LoadLiveViewComplete = null;
        public event EventHandler SwitchForDefaultView = null;
        #endregion

        #region Property
        /// <summary>
        /// Returns the _vcts list itself, not a copy, and so does ViewControlList. The returned
        /// list is replaced on every layout switch.
        /// </summary>
        public List<ViewControl> Vcts
        {
            get { return _vcts; }
        }

        public ViewInfor CurrentView
        {
            get
            {
                return _currentView;
            }
        }

        public ViewInfor CurrentChildView
        {
            get
            {
                return _currentChildView;
            }
        }

        public object DropData
        {
            get { return _dropData; }
        }

        public DivisionViewTableLayoutControl DvtMain
        {
            get { return dvtMain; }
        }
        GetProcessFloatWindowViewCount _getProcessFloatWindowViewCount;

        public GetProcessFloatWindowViewCount GetProcessFloatWindowViewCount
        {
            get { return _getProcessFloatWindowViewCount; }
            set { _getProcessFloatWindowViewCount = value; }
        }

        /// <summary>
        /// The setter subscribes the DivisionControl handlers on every non-null assignment and
        /// never removes them here, so the control should be assigned once.
        /// </summary>
        public DivisionControl DivisionControl
        {
            get { return _divisionControl; }
            set
            {
                _divisionControl = value;
                if (_divisionControl != null)
                {
                    RegistryDivisionControlEvent();
                }
            }
        }

        #endregion

        #region DivisionDragDrop
        private void dvtMain_DivisionDragDrop(object sender, DivisionDragDropEventArgs e)
        {
            // ViewIndex is the dvtMain cell that received the drop. Data is whatever was dragged:
            // a camera, a view, a sequence or a camera list.
            Int32 viewIndex = e.ViewIndex;
            object data = e.Data;


            switch (_playType)
            {
                case PlayType.Playback:

                    // Playback drop. JudgeChangeCamera may refuse the drop or ask for confirmation
                    // before the tile's camera is replaced.
                    ViewControl vct = dvtMain.GetViewControl(viewIndex);
                    if (JudgeChangeCamera(vct))
                    {
                        // Clears the float window, speed and displayed time so that the old
                        // recording's state does not carry over to the new camera.
                        vct.SetFloatWindow(0);
                        vct.Speed = 0;
                        vct.PlayTime = "00:00:00";

                        // A tile in reverse play also leaves frame mode, and ClearBackplayIndex
                        // tells listeners to forget the reverse-play index.
                        if (vct.IsBackPlay)
                        {
                            vct.SetFramePlayMode(false);
                            OnClearBackplayIndex(new EventArgs());
                        }

                        // The cast uses as, so a payload that is not a CameraInfor reaches
                        // DragDropCamera as null.
                        CameraInfor camera = data as CameraInfor;
                        DragDropCamera(camera, vct);
                    }
                    break;
                case PlayType.Liveview:
                    _dropData = data;

                    if (data is List<CameraInfor>)
                    {
                        //暂时什么都不做
                    }
                    else if (data is CameraInfor)
                    {
                        // Single camera in live view. The camera is set as Tag on the tile dvtMain
                        // reports as current, and dvtMain then connects the cell at the drop
                        // index.
                        dvtMain.GetViewControl().Tag = data;
                        dvtMain.ConnectView(viewIndex);
                    }
                    else if (data is ViewInfor)
                    {
                        // A whole view was dropped. The old tiles are torn down, paging is reset
                        // to one page, and the sequence timer is stopped. Tag is cleared so that
                        // RecordLogoutState saves type 1 for this view.
                        UninitializeControl();

                        //记录当前的ViewIndex
                        _currentIndex = 0;
                        this._currentView = data as ViewInfor;

                        _currentDivisionNum = _currentView.DivisionNum;

                        _totalNum = _currentView.DivisionNum;
                        _currentChildView = null;
                        TotalPageNum = 1;

                        // Empty makes tmrSwitch_Tick ignore any pending tick for this view.
                        _switchType = SwitchViewType.Empty;
                        this.Tag = null;
                        TimerUtil.Stop(tmrSwitch);


                        // A sequence-type view borrows tiles for its style's page size, not for
                        // its full DivisionNum, so it goes through PlaySequenceEx.
                        if (_currentView.ViewType == ViewType.Sequence)
                        {

                            PlaySequenceEx(_currentView);
                        }
                        else
                        {
                            // Events are registered before the layout is built.
                            // RegistViewControlEvents clears each tile's Tag, so any tagging has
                            // to follow it.
                            _vcts = Environments.GetViewControlListForLiveview(_currentView.DivisionNum, _playType);
                            RegistViewControlEvents();


                            // The view with id 12345 takes a separate path.
                            // DoSometingForDefaultViewWithLoad tags the tiles straight from
                            // ViewCells, with no InitializeDivisionLayout or ConnectView. The
                            // break leaves the switch, so OnDivisionDragDrop at the end is not
                            // raised for this view.
                            if (_currentView.ViewId == 12345L)
                            {
                                DoSometingForDefaultViewWithLoad(_currentView, this._vcts);
                                dvtMain.OnChangeViewExplorerColorAfterCreateView(_currentView);
                                Environments.OnViewLoaded(_currentView);
                                RecordLogoutState(false);
                                break;
                            }
                            // Builds the cell layout for the borrowed tiles, then connects every
                            // camera of the view.
                            dvtMain.InitializeDivisionLayout(_currentView, _playType, _vcts);

                            dvtMain.ConnectView(_currentView);
                            RecordLogoutState(false);
                        }
                    }
                    else if (data is ViewSequenceInfor)
                    {
                        // A sequence is kept in Tag for the tick handler and for
                        // RecordLogoutState, which then saves type 2 with its id.
                        ViewSequenceInfor viewSequence = data as ViewSequenceInfor;

                        this.Tag = viewSequence;

                        if (viewSequence.Views.Count > 0)
                        {
                            UninitializeControl();

                            _currentIndex = 0;
                            this._currentView = viewSequence.Views[0];

                            this._currentDivisionNum = _currentView.DivisionNum;
                            _totalNum = _currentView.DivisionNum;
                            _currentChildView = null;
                            TotalPageNum = 1;


                            TimerUtil.Stop(tmrSwitch);
                            // RootSequence makes each tick advance to the sequence's next view.
                            // AutoSwitch below arms the timer with the first view's own interval.
                            _switchType = SwitchViewType.RootSequence;

                            this._vcts = Environments.GetViewControlListForLiveview(_currentView.DivisionNum, _playType);

                            RegistViewControlEvents();
                            dvtMain.InitializeDivisionLayout(_currentView, _playType, _vcts);
                            // The second argument is true here. SwitchScreen passes the same value
                            // whenever a sequence is held in Tag.
                            dvtMain.ConnectView(_currentView, true);
                            AutoSwitch(_currentView.Interval);
                            RecordLogoutState(false);
                        }
                        else
                        {
                            // An empty sequence resets only these fields. The tiles already shown
                            // are left connected, and DivisionDragDrop is still raised below.
                            _dropData = null;
                            _currentView = null;
                            this.Tag = null;
                        }
                    }
                    // Raised for every live-view drop except the default-view path, which has
                    // already left the switch.
                    this.OnDivisionDragDrop(e);
                    break;
            }
        }
        #endregion

        #region DvtMain_ViewClick

        private void dvtMain_ViewClick(object sender, ViewClickEvnetArgs e)
        {
            // The click is forwarded first. The sync-playback check below only applies to
            // playback.
            OnViewClick(e);

            // NewIndex is absolute, and GetViewControl subtracts the page offset.
            ViewControl vct = GetViewControl(e.NewIndex);
            if (_playType == PlayType.Playback)
            {
                // Sync playback is offered only when the clicked tile has a camera, no tile is in
                // reverse play, and at least two tiles in the layout have cameras. If some tile is
                // in reverse play, no event is raised and listeners keep their previous state.
                if ((vct.ServerId != "" && vct.CameraId != -1))
                {
                    if (!CheckIsHaveBackPlay())
                        OnEnableSyncPlayBack(IsHaveTwoChanel());
                }
                else
                {
                    OnEnableSyncPlayBack(false);
                }
            }
        }
        #endregion

        #region 构造函数
        /// <summary>
        /// In live view the constructor subscribes 14 Environments events, and Dispose removes the
        /// same 14. In playback it instead creates four TempPauseState and four streamEndList
        /// entries, so playback view indexes must stay within 0–3.
        /// </summary>
        public DivisionView(PlayType playType)
        {
            InitializeComponent();
            FontUtil.InitFont(this);

            _playType = playType;
            // The PTZ float window is created for the same play type as this grid.
            dvtMain.CreateFloatPTZ(playType);
            if (_playType == PlayType.Liveview)
            {
                Environments.LogoutNVRServer += new EventHandlerOfServerInfor(Environments_LogoutNVRServer);
                Environments.LoginServerAdded += new EventHandlerOfServerInfor(Environments_LoginServerAdded);
                Environments.ViewAdded += new EventHandlerOfViewInfor(Environments_ViewAdded);
                Environments.LoadViewConfigSuccess += new EventHandlerOfInt(Environments_LoadViewConfigSuccess);
                Environments.ViewDeleted += new EventHandlerOfViewInfor(Environments_ViewDeleted);
                Environments.SequenceDeleted += new EventHandlerOfSequenceInfor(Environments_SequenceDeleted);
                Environments.SequenceUpdated += new EventHandlerOfSequenceInfor(Environments_SequenceUpdated);
                Environments.isContinueSSTimer += new EventHandlerOfBoolean(Environments_isContinueSSTimer);
                Environments.stopDeleteCamera += new EventHandlerOfCameraInfor(Environments_stopDeleteCamera);
                Environments.DefaultAudioUpdated += new EventHandler(Environments_DefaultAudioUpdated);
                Environments.LogoutDomainServer += new EventHandler(Environments_LogoutDomainServer);
                Environments.ViewUpdated += new ViewUpdateEventHandler(Environments_ViewUpdated);
                Environments.CameraDeleted += new EventHandlerOfCameraInfor(Environments_CameraDeleted);
                Environments.ServerOnlineStatusChanged +=new EventHandlerOfServerInfor(Environments_ServerOnlineStatusChanged);

            }
            else
            {
                //BackPlay PreDefine 
                TempPauseState.Add(false);
                TempPauseState.Add(false);
                TempPauseState.Add(false);
                TempPauseState.Add(false);

                // True means no stream-end prompt is open for that index. ViewControl_OnStreamEnd
                // sets the entry to false while its dialog is shown.
                streamEndList.Add(0, true);
                streamEndList.Add(1, true);
                streamEndList.Add(2, true);
                streamEndList.Add(3, true);

            }
        }
        #endregion

        /// <summary>
        /// On a server going offline, stops live view only on the tiles that dvtMain currently
        /// shows and whose camera belongs to that server. LogoutNVRServer instead walks every tile
        /// in _vcts.
        /// </summary>
        private void Environments_ServerOnlineStatusChanged(object sender, ServerInfor e)
        {
            if (!e.Onlined)
            {
                if (CurrentView != null)
                {
                    foreach (ViewControl tempvc in dvtMain.GetViewControlList())
                    {
                        if (tempvc.Tag != null)
                        {
                            if (tempvc.Tag is CameraInfor)
                            {
                                CameraInfor tempcinfo = tempvc.Tag as CameraInfor;
                                if (tempcinfo.Owner.ServerId.Equals(e.ServerId))
                                {
                                    tempvc.UninitializeLiveView(true);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// A newly created live view that is not a sequence is shown at once as an empty, disabled
        /// grid. The state is saved, and any sequence or page timer is stopped.
        /// </summary>
        private void Environments_ViewAdded(object sender, ViewInfor e)
        {
            if (e.PlayType == PlayType.Liveview && e.ViewType != ViewType.Sequence)
            {
                CreateEmptyView(e);
                RecordLogoutState(false);
                TimerUtil.Stop(tmrSwitch);
            }
        }

        #region dshow cross
        /// <summary>
        /// Replaces a tile whose DirectShow playback crashed with a fresh tile from Environments.
        /// The new tile goes into the same _vcts position and the same dvtMain cell and span. The
        /// crashed tile must be in _vcts, because an IndexOf result of -1 would make the list
        /// assignment throw.
        /// </summary>
        void dvtMain_ViewControlDShowCrach(object sender, ViewControlDShowCrashEventArgs e)
        {
            if (_playType == PlayType.Liveview)
            {
                Outputer.WriteLog("[JORDAN.LEE]@DShowCrash--DivisionView", "receive  event  IN IN IN"); 
                ViewControl newvc = Environments.ReplaceViewControl(e.CrashViewControl);
                Outputer.WriteLog("[JORDAN.LEE]@DShowCrash--DivisionView", "replace viewControl return----"); 
                int index = _vcts.IndexOf(e.CrashViewControl);
                _vcts[index] = newvc;
                dvtMain.ReplaceViewControl(newvc, e.Camera, e.IsHighDefinition, e.RowIndex, e.RowSpan, e.ColumnIndex, e.ColnumSpan, e.ViewIndex);
                Outputer.WriteLog("[JORDAN.LEE]@DShowCrash--DivisionView", "event  end end");
            }
        } 
        #endregion


        private void Environments_LogoutDomainServer(object sender, EventArgs e)
        {
            this.LogoutDomainServer();
        }

        private void Environments_LogoutDomainServerSave(object sender, EventArgs e)
        {
            SaveTimeSearchLastPlayTime();
        }

        /// <summary>
        /// Drops the reference to a deleted camera from every tile that shows it. The tile's stream
        /// itself is not stopped here.
        /// </summary>
        private void Environments_CameraDeleted(object sender, CameraInfor e)
        {
            for (int i = 0; i < this._vcts.Count; i++)
            {
                if (this._vcts[i].Tag is CameraInfor)
                {
                    CameraInfor camera = (CameraInfor)this._vcts[i].Tag;
                    if (camera.Owner.ServerId == e.Owner.ServerId && camera.CameraId == e.CameraId)
                    {
                        this._vcts[i].Tag = null;
                    }
                }
            }
        }

        /// <summary>
        /// With default audio on, only the tile showing the default-audio camera is unmuted. With
        /// it off, only the focused tile is unmuted. Tiles without a camera are left alone.
        /// </summary>
        private void Environments_DefaultAudioUpdated(object sender, EventArgs e)
        {
            foreach (ViewControl vc in _vcts)
            {
                CameraInfor cameraInfor=vc.Tag as CameraInfor;
                if(cameraInfor!=null)
                {
                    if(Environments.DefaultAudioEnabled)
                    {
                        if (cameraInfor.Owner.ServerId == Environments.DefaultAudioServerId && cameraInfor.CameraId == Environments.DefaultAudioCameraId)
                        {
                            vc.IsMute = false;
                        }
                        else
                        {
                            vc.IsMute = true;
                        }
                    }
                    else
                    {
                        if (vc.Focused)
                        {
                            vc.IsMute = false;
                        }
                        else
                        {
                            vc.IsMute = true;
                        }
                    }

                }
            }

        }
        #region Property
        public List<ViewControl> ViewControlList
        {
            get { return _vcts; }
        }
        public Int32 DivisionNum
        {
            get { return _totalNum; }
        }

        public Int32 CurrentDivisionNum
        {
            get { return _currentDivisionNum; }
        }

        /// <summary>
        /// Reads the volume of the tile dvtMain reports as current. If there is no such tile, the
        /// read throws NullReferenceException.
        /// </summary>
        public Int32 CurrentControlVolume
        {
            get
            {
                ViewControl vc = GetViewControl();
                return vc.Volume;
            }
        }

        /// <summary>
        /// Listeners are told only when the value really changes. Setting 1 while it is already 1
        /// raises nothing.
        /// </summary>
        public Int32 TotalPageNum
        {
            get { return _totalPageNum; }
            set
            {
                if (_totalPageNum != value)
                {
                    _totalPageNum = value;
                    OnTotalPageNumChanged(_totalPageNum);
                }
            }
        }

        /// <summary>
        /// True only while the child layout shows fewer cells than the root view. For example, a
        /// 16-cell view paged 4 at a time gives true, while CreateEmptyView, which makes both the
        /// same view, gives false.
        /// </summary>
        public Boolean IsChildView
        {
            get
            {
                if (_currentView != null && _currentChildView != null)
                {
                    return this._currentChildView.DivisionNum < this._currentView.DivisionNum;
                }
                else
                {
                    return false;
                }
            }
        }
        public Int32 PageNo
        {
            get { return _pageNo; }
        }

        public DateTime ReplayDate
        {
            get { return _replayDate; }
            set { _replayDate = value; }
        }
        #endregion
        #region ILoadLanguage 成员

        public void LoadLanguage()
        {
        }

        #endregion
        #region 外部接口
        /// <summary>
        /// These four methods wrap the private download callbacks in new delegates, so other owners
        /// of a download can report progress, completion, readiness and failure into this grid.
        /// </summary>
        public DelegateOfTripleIntDateTime GetdownloadlingCallback()
        {
            return new DelegateOfTripleIntDateTime(DownloadingCallBack);
        }

        public DelegateOfDoubleIntString GetDownloadDataReadyCallBack()
        {
            return new DelegateOfDoubleIntString(DownloadDataReadyCallBack);
        }

        public DelegateOfDoubleIntString GetdownloadedCallback()
        {
            return new DelegateOfDoubleIntString(DownloadedCallBack);
        }

        public DelegateOfDoubleIntReturnBoolean GetdownloadFailedCallback()
        {
            return new DelegateOfDoubleIntReturnBoolean(DownloadFaileCallBack);
        }

        /// <summary>
        /// Handlers come off first, so callbacks raised while the tiles shut down no longer reach
        /// this view. Live view is stopped only on tiles holding a camera. Each tile's exception is
        /// logged so that one failing tile does not stop the rest. Every tile ends unfocused and
        /// with IsUsed false.
        /// </summary>
        public void UninitializeControl()
        {
            UnRegistViewControlEvents();
            dvtMain.UninitializeDivisionLayout();
            CameraInfor camera = null;
            foreach (ViewControl vc in _vcts)
            {
                try
                {
                    camera = vc.Tag as CameraInfor;
                    if (camera != null)
                    {
                        vc.UninitializeLiveView(true);
                    }
                }
                catch (Exception e)
                {
                    Outputer.WriteLog("[Alex.Kim@DivisionView]", e);
                }
                vc.Focused = false;
                vc.IsUsed = false;
            }
        }

        public void PlayDefaultAudio()
        {
            foreach (ViewControl vc in _vcts)
            {
                CameraInfor camera = vc.Tag as CameraInfor;
                if (camera != null)
                {
                    // Unmutes only the tile whose camera matches the default-audio server and
                    // camera ids, and mutes every other tile that has a camera.
                    if (camera.Owner.ServerId == Environments.DefaultAudioServerId && camera.CameraId == Environments.DefaultAudioCameraId) vc.IsMute = false; else vc.IsMute = true;
                }
            }
        }

        /// <summary>
        /// Merges a server file list into the tile's ServerFileList and remembers the list for this
        /// view index. A non-empty list adds its missing entries and sorts the result ascending.
        /// </summary>
        public void SetChanelFileList(int viewIndex, List<int> serverFileList)
        {
            if (!this.serverFileList.ContainsKey(viewIndex))
            {
                this.serverFileList.Add(viewIndex, new List<int>());
            }

            ViewControl vc = dvtMain.GetViewControl(viewIndex);

            // An empty list undoes the previous call. Suppose the remembered list is [3,4]. A tile
            // list of [1,3,4] has a different count, so 3 and 4 are removed and [1] is left. A
            // tile list of [3,4] has the same count, so the list is simply cleared.
            if (serverFileList.Count == 0)
            {
                if (vc.ServerFileList.Count != 0 && vc.ServerFileList.Count != this.serverFileList[viewIndex].Count)
                {
                    foreach (int item in this.serverFileList[viewIndex])
                    {
                        if (vc.ServerFileList.Contains(item))
                        {
                            vc.ServerFileList.Remove(item);
                        }
                    }
                }
                else
                {
                    vc.ServerFileList.Clear();
                }
            }
            else
            {

                foreach (int item in serverFileList)
                {
                    if (!vc.ServerFileList.Contains(item))
                    {
                        vc.ServerFileList.Add(item);
                    }
                }

                vc.ServerFileList = SortList(vc.ServerFileList);

            }

            // Always true because of the Add above. The caller's list is stored by reference, so
            // later changes the caller makes to it show up here.
            if (this.serverFileList.ContainsKey(viewIndex))
            {
                this.serverFileList[viewIndex] = serverFileList;

            }

        }
        public ViewInfor GetCurrentView()
        {
            return dvtMain.CurrentView;
        }

        public List<ViewControl> GetCurrentViewList()
        {
            return dvtMain.CurrentViewList;
        }

        /// <summary>
        /// Sorts ascending in place with a pairwise exchange sort and returns the same list object.
        /// For example, [5,2,4] becomes [2,5,4] after the first pass and [2,4,5] after the second.
        /// The cost grows with the square of the length.
        /// </summary>
        private List<int> SortList(List<int> list)
        {
            var temp = 0;
            for (Int32 i = 0; i < list.Count; i++)    //外循环是循环的次数
            {
                for (Int32 j = i + 1; j < list.Count; j++)  //内循环是 外循环一次比较的次数
                {

                    if (list[j] < list[i])
                    {
                        temp = list[i];

                        list[i] = list[j];

                        list[j] = temp;


                    }

                }
            }
            return list;
        }

        /// <summary>
        /// Rebuilds a playback tile for a camera. It sets IsAcrossDay, fetches the slot range from
        /// _getchanelRange, turns each slot into a file item, reloads the tile, and stops any
        /// download for that view index.
        /// </summary>
        public void ResetControls(ViewControl vct, String serverId, Int32 cameraId)
        {
            Int32 beginIndex = DateTimeUtil.ToInt(_beginTime);
            Int32 endIndex = DateTimeUtil.ToInt(_endTime);
            // The only result of this comparison that survives is IsAcrossDay. Both indexes are
            // overwritten by the _getchanelRange call below.
            if (beginIndex > endIndex)
            {
                vct.IsAcrossDay = true;
                endIndex += 144;
            }
            else
            {
                vct.IsAcrossDay = false;
            }
            // _getchanelRange must have been set through RegisterCallBack, otherwise this call
            // throws NullReferenceException.
            beginIndex = this._getchanelRange(GetViewIndex(vct), out endIndex);
            vct.Start = beginIndex;
            vct.StopIndex = endIndex;

            List<String> fileItems = new List<String>();

            // Without a camera the tile is reset with an empty item list.
            if (serverId != String.Empty && cameraId != -1)
            {
                // Each slot is ten minutes, and slots 0–143 fall on _replayDate while slots from
                // 144 on fall on the next day. For example, slot 75 gives hour 75/6 = 12 and
                // minute 75%6*10 = 30, so 12:30. Slot 150 becomes next-day slot 6, which is 01:00.
                for (Int32 i = beginIndex; i < endIndex; i++)
                {
                    DateTime date = _replayDate;
                    if (i > 143)
                    {
                        date = _replayDate.AddDays(1);
                    }

                    String fileItem = FileManager.GenerateReplayFileItem(serverId, cameraId, date.Year, date.Month, date.Day, i <= 143 ? i / 6 : (i - 144) / 6, i <= 143 ? i % 6 * 10 : (i - 144) % 6 * 10);


                    fileItems.Add(fileItem);
                }
            }
            // The ActiveX player is reset before the new item list is loaded. Any download still
            // running for this view index is then stopped.
            vct.ResetActiveX();
            vct.Reset(fileItems);


            ReplayFileManager.StopDownload(GetViewIndex(vct));
        }


        //DivisionView Switch Screen Function
        public void SwitchScreenByCurrentView()
        {
            // Marks live view as initialized after the domain login. A null current view simply
            // empties the grid.
            Environments.InitedLiveviewAfterLoginDomain = true;
            if (_currentView != null)
            {
                if (_currentView.ViewType == ViewType.Sequence)
                {
                    if (_currentView != null)
                    {
                        PlaySequenceEx(_currentView);
                    }
                }
                else
                {
                    SwitchScreen(_currentView);
                }
            }
            else
            {
                UninitializeControl();
            }
        }

        /// <summary>
        /// The tile count comes from the style's page size, while _totalNum keeps every cell of the
        /// root view. The tiles are tagged from cell 0, and a temporary ViewInfor carrying only
        /// DivisionNum and Style becomes the child layout, so paging uses the style's size. Finally
        /// the root interval arms the automatic page turn.
        /// </summary>
        private void PlaySequenceEx(ViewInfor rootViewInfor)
        {
            Int32 divsionNum = Environments.GetViewStyleDivisionNum(rootViewInfor.Style);

            _vcts = Environments.GetViewControlListForLiveview(divsionNum, _playType);

            _totalNum = rootViewInfor.DivisionNum;


            RegistViewControlEvents();

            SetViewControlTagByCurrentView(_vcts, 0, rootViewInfor);

            ViewInfor internalView = new ViewInfor();
            internalView.DivisionNum = divsionNum;
            internalView.Style = rootViewInfor.Style;

            // If _currentChildView already has this style, SwitchChildScreen only turns the page.
            // Callers that need a rebuild clear _currentChildView first.
            SwitchChildScreen(internalView);

            EnableAutoTurnPage(rootViewInfor.Interval);


            Environments.OnViewLoaded(rootViewInfor);

            dvtMain.OnChangeViewExplorerColorAfterCreateView(rootViewInfor);

        }

        /// <summary>
        /// Called from other threads through Invoke, which blocks until the UI thread has finished
        /// the switch. The steps are to tear down the old tiles, borrow tiles sized to the view,
        /// register events, reset paging, then build and connect.
        /// </summary>
        public void SwitchScreen(ViewInfor view)
        {
            Outputer.WriteLog("[Alex]", "Switch screen");
            if (this.InvokeRequired)
            {
                DelegateOfViewInfor temp = SwitchScreen;
                this.Invoke(temp, new object[] { view });
            }
            else
            {
                this._totalNum = view.DivisionNum;
                Outputer.WriteLog("[Alex]", "Uninitialize Control start");
                dvtMain.SetVillPanel(false);
                UninitializeControl();
                dvtMain.SetVillPanel(true);
                Outputer.WriteLog("[Alex]", "Uninitialize Control end");


                Outputer.WriteLog("[Alex]", "Get Control start for {0}", _playType.ToString());
                if (_playType == PlayType.Liveview)
                { this._vcts = Environments.GetViewControlListForLiveview(_totalNum, _playType); }
                else
                {
                    // Playback tiles are marked used as soon as they are borrowed, whereas
                    // live-view tiles are marked used during layout or page switching.
                    this._vcts = Environments.GetViewControlListForPlayback(_totalNum, _playType);
                    foreach (ViewControl vc in this._vcts)
                    {
                        vc.IsUsed = true;
                    }
                }
                Outputer.WriteLog("[Alex]", "Get Control end");
                Outputer.WriteLog("[Alex]", "RegistViewControlEvents View Control Events start");
                RegistViewControlEvents();
                Outputer.WriteLog("[Alex]", "RegistViewControlEvents View Control Events end");
                _currentDivisionNum = view.DivisionNum;
                _pageNo = 1;
                _currentIndex = 0;

                // Only for live view with no sequence in Tag. The default-view id gets its tiles
                // tagged from ViewCells instead of a normal layout and connect.
                if (this.Tag == null && _playType == PlayType.Liveview && view.ViewId == 12345L)
                {
                    DoSometingForDefaultViewWithLoad(view, this._vcts);
                    dvtMain.OnChangeViewExplorerColorAfterCreateView(view);
                    Environments.OnViewLoaded(view);
                }
                else
                {
                    Outputer.WriteLog("[Alex]", "Initialize DivisionLayout start");
                    dvtMain.InitializeDivisionLayout(view, _playType, _vcts);
                    Outputer.WriteLog("[Alex]", "Initialize DivisionLayout end");
                    // Player-type views get a layout but no camera connection.
                    if (view.ViewType != ViewType.Player)
                    {
                        Outputer.WriteLog("[Alex]", "Connect view start");
                        // The second argument tells dvtMain whether the view is part of a running
                        // sequence.
                        dvtMain.ConnectView(view, this.Tag != null);
                        Outputer.WriteLog("[Alex]", "Connect view end");
                    }
                }
            }

        }


        /// <summary>
        /// Shows the current view through a child layout of fewer or equal cells, split into pages.
        /// Any exception is logged and swallowed, so a failed switch can leave the grid part-built.
        /// </summary>
        public void SwitchChildScreen(ViewInfor view)
        {
            try
            {
                if (view == null) return;

                // The same style as before means paging only. One page does nothing. Otherwise the
                // page advances and wraps, so page 3 of 3 goes to page 1.
                if (_currentChildView != null && _currentChildView.Style == view.Style)
                {
                    if (this._totalPageNum == 1) return;

                    //不需要重新初始化
                    Int32 tempPageNo = this._pageNo + 1;

                    TurnPage(tempPageNo > _totalPageNum ? 1 : tempPageNo);
                    return;
                }

                //记录当前的ViewIndex
                _pageNo = 1;
                _currentIndex = 0;

                bool isNVRView = false;

                // For a sequence-type root the same tiles are reused and re-tagged for each page.
                // For other views each page is a slice of _vcts.
                if (_currentView != null && _currentView.ViewType == ViewType.Sequence)
                {
                    isNVRView = true;
                }

                if (!isNVRView)
                {
                    // When the style changes, the page containing the focused tile is chosen so
                    // that tile stays on screen. For example, a focused tile at _vcts index 5 with
                    // 4 cells per page gives tempPageNum 6, so 6/4 = 1 plus 1 for the remainder:
                    // page 2, and _currentIndex 4.
                    if (view.Style != _currentView.Style)
                    {
                        ViewControl vct = dvtMain.GetViewControl();
                        if (vct != null)
                        {
                            Int32 index = _vcts.IndexOf(vct);
                            if (index != -1)
                            {
                                Int32 tempPageNum = index + 1;
                                _pageNo = tempPageNum / view.DivisionNum;
                                if ((tempPageNum) % view.DivisionNum != 0) _pageNo++;
                                _currentIndex = (_pageNo - 1) * view.DivisionNum;
                            }
                        }
                    }
                }
                _currentChildView = view;
                _currentDivisionNum = view.DivisionNum;
                _switchType = SwitchViewType.ChildView;


                // The page count is computed from _totalNum and the new page size.
                CalculateTotalPageNum();
                Environments.OnPageChanged(_pageNo);
                // The argument is true when the child layout has the same style as the root view.
                this.OnSwitchToChildView(_currentView.Style == view.Style);
                dvtMain.UninitializeDivisionLayout(isNVRView);

                // Tiles shown before the switch are captured now. After the rebuild,
                // DoSomethingAfterSwitchChildScreen stops the high-definition ones that are no
                // longer shown.
                List<ViewControl> oldVcts = new List<ViewControl>();
                if (!isNVRView)
                {
                    oldVcts.AddRange(dvtMain.GetViewControlList().ToArray());
                    DoSomethingBeforeSwitchChildScreen(oldVcts);
                }

                //Update the isUsed is true or not. if it is not true the Capture may be failed
                changeIsUsedToTrueForViewControl(_vcts);


                if (isNVRView)
                {
                    //补够子View需要的ViewControl的数量，不够就再去借一些
                    if (_vcts.Count < _currentDivisionNum)
                    {
                        // A sequence page may need more tiles than PlaySequenceEx borrowed, so the
                        // shortfall is borrowed and appended to _vcts.
                        Int32 lackViewControlNum = _currentDivisionNum - _vcts.Count;

                        List<ViewControl> lackVCT = Environments.GetViewControlListForLiveview(lackViewControlNum, _playType);
                        _vcts.AddRange(lackVCT.ToArray());
                    }
                }

                List<ViewControl> tempVcts = new List<ViewControl>();
                if (!isNVRView)
                {
                    // Takes this page's slice of _vcts and pads a short last page with tiles from
                    // the start of the list. For example, with 6 tiles and 4 per page, page 2
                    // holds tiles 4 and 5 and then tiles 0 and 1.
                    Int32 startIndexInCurrentPage = (this._pageNo - 1) * this._currentDivisionNum;
                    Int32 count = this._currentDivisionNum;
                    if (((this._vcts.Count - startIndexInCurrentPage)) < count)
                    {

                        count = (this._vcts.Count - startIndexInCurrentPage);
                    }
                    tempVcts = this._vcts.GetRange(startIndexInCurrentPage, count);
                    if (tempVcts.Count < _currentDivisionNum)
                    {
                        count = this._currentDivisionNum - tempVcts.Count;
                        for (Int32 i = 0; i < count; i++)
                        {
                            if (!tempVcts.Contains(this._vcts[i]))
                            {
                                tempVcts.Add(this._vcts[i]);
                            }
                        }
                    }
                }
                else
                {
                    // Sequence pages re-tag every tile with the cameras of cells from
                    // _currentIndex onward, wrapping to cell 0 past the end.
                    SetViewControlTagByCurrentView(this._vcts, this._currentIndex, this._currentView);
                    tempVcts.AddRange(this._vcts.ToArray());
                }
                dvtMain.InitializeDivisionLayout(_currentChildView, _playType, tempVcts, false);

                // Sequence tiles all reconnect. Other tiles reinitialize only where their state
                // requires it.
                if (isNVRView)
                {
                    reConnectViewControl(tempVcts);
                }
                else
                {
                    DoSomethingAfterSwitchChildScreen(oldVcts, tempVcts);
                }
            }
            catch (Exception e)
            {
                Outputer.WriteLog("[Alex.Kim@DivisionView]", e);
            }
        }
        #endregion


        #region Get ViewControl Member Function
        /// <summary>
        /// viewIndex counts across all pages. For example, on page 2 with 4 cells per page, index 5
        /// maps to cell 1. On page 1 the index passes through unchanged.
        /// </summary>
        public ViewControl GetViewControl(Int32 viewIndex)
        {

            return dvtMain.GetViewControl(viewIndex - (this._pageNo - 1) * this._currentDivisionNum);
        }

        public ViewControl GetViewControl()
        {
            return dvtMain.GetViewControl();
        }

        public List<ViewControl> GetAllViewControl()
        {
            return dvtMain.GetAllViewControl();
        }
        #endregion

        #region ChangeViewPlayState Function（为点击时间处理函数服务）

        public void ChangeViewPlayState(PlayStateType playState)
        {
            // Applies to the tile dvtMain reports as current. If there is none, this throws
            // NullReferenceException.
            ViewControl vc = GetViewControl();
            vc.CurrentPlayState = playState;
        }
        #endregion

        #region UpdateReplayDate（for playback）

        public void UpdateReplayDate(DateTime replayDate, String beginTime, String endTime)
        {
            Int32 beginIndex = DateTimeUtil.ToInt(beginTime);
            Int32 endIndex = DateTimeUtil.ToInt(endTime);

            // If the begin time converts to a larger value than the end time, the range crosses
            // midnight. The stored date then moves back one day, and ResetControls adds the day
            // back for slots from 144 on.
            if (beginIndex > endIndex)
            {
                _replayDate = replayDate.AddDays(-1);
            }
            else
            {
                _replayDate = replayDate;
            }

            _beginTime = beginTime;
            _endTime = endTime;
        }
        #endregion

        #region 设置TimeFrame

        /// <summary>
        /// Seeks one playback tile to a time. It finds the file for that minute, works out whether
        /// the file is local, downloading or missing, then seeks, pauses or shows the no-data
        /// message. TempPauseState records a pause made for missing data, so that the next good
        /// seek resumes playback.
        /// </summary>
        public void SeekTimeFrame(PlayStateType playstatetype, Int32 viewIndex, Int32 hour, Int32 minute, Int32 second, Boolean isDownloading)
        {
            ViewControl vc = GetViewControl(viewIndex);
            // A stopped tile or a tile without server files skips to the else branch at the end,
            // which only pauses a playing tile and shows the no-data message.
            if (vc.CurrentPlayState != PlayStateType.Stop && vc.ServerFileList.Count != 0)
            {
                String serverId = vc.ServerId;
                Int32 cameraId = vc.CameraId;
                Int32 year = vc.Year;
                Int32 month = vc.Month;
                Int32 day = vc.Day;

                Int32 index = 0;

                index = vc.GetFileIndex(serverId, cameraId, year, month, day, hour, minute);
                // If the minute is not found on the tile's day, the next day's file list is tried
                // with the same hour and minute.
                if (index == -1)
                    index = vc.GetFileIndex(serverId, cameraId, year, month, day + 1,  hour,  minute);
                if (vc.ServerFileList.Count != 0 && index >= 0)
                {
                    var fileItem = vc.GetFileItem(index);
                    var fileName = string.Empty;
                    _downloadedCallBack = new DelegateOfDoubleIntString(DownloadedCallBack);
                    _downloadFaileCallBack = new DelegateOfDoubleIntReturnBoolean(DownloadFaileCallBack);
                    _downloadingCallBack = new DelegateOfTripleIntDateTime(DownloadingCallBack);
                    _downloadDataReadyCallBack = new DelegateOfDoubleIntString(DownloadDataReadyCallBack);


                    DownloadStateType dst = DownloadStateType.Stop;
                    if (vc.ServerFileList.Contains(index))
                    {
                        // A local-model tile reuses its open file when the index matches.
                        if (vc.IsLocalModel)
                        {
                            if (vc.PlayIndex == index && vc.CurrentFileName != string.Empty)
                            {
                                fileName = vc.CurrentFileName;
                                // The ".video" extension is stripped because names are kept
                                // without it and checked later as fileName + ".video". For
                                // example, "a.video" becomes "a".
                                if (fileName.EndsWith(".video"))
                                {
                                    fileName = fileName.Substring(0, fileName.LastIndexOf("."));
                                }
                                dst = DownloadStateType.DataReady;
                            }
                            else
                            {
                                // LoadFileList caches names of files already found ready, keyed by
                                // file index.
                                if (vc.LoadFileList.ContainsKey(index))
                                {
                                    fileName = vc.LoadFileList[index];
                                    dst = DownloadStateType.DataReady;
                                }
                                else
                                {
                                    // Asks ReplayFileManager for the file's state. This may start
                                    // a download whose progress comes back through the four
                                    // callbacks.
                                    dst = ReplayFileManager.GetReplayFileStatus(ReplayType.VideoClip, fileItem,
                                                                                out fileName,
                                                                                viewIndex, index,
                                                                                _downloadingCallBack,
                                                                                _downloadedCallBack,
                                                                                _downloadFaileCallBack,
                                                                                _downloadDataReadyCallBack,
                                                                                vc.IsLocalModel, vc, second);
                                }
                            }
                        }
                        else
                        {
                            // For a remote tile, the last ':' field of the item becomes the
                            // requested minute. For example, an item ending ":12:30" with minute
                            // 34 ends ":12:34". The minute is not zero-padded, so 5 gives ":5".
                            fileItem = fileItem.Substring(0, fileItem.LastIndexOf(':')) + ":" + minute.ToString();
                            dst = ReplayFileManager.GetReplayFileStatus(ReplayType.VideoClip, fileItem,
                                                            out fileName,
                                                            viewIndex, index,
                                                            _downloadingCallBack,
                                                            _downloadedCallBack,
                                                            _downloadFaileCallBack,
                                                            _downloadDataReadyCallBack,
                                                            vc.IsLocalModel, vc, second);
                        }
                    }


                    Outputer.WriteLine("RileyStone@ReplayPanel_ScrollPlayTime", "dst {0}", dst);

                    // A ready file found on disk is cached. Its gauge is recorded as 100 if it has
                    // none yet, and Downloaded is raised.
                    if ((dst == DownloadStateType.DataReady) && File.Exists(fileName + ".video"))
                    {
                        if (!vc.LoadFileList.ContainsKey(index))
                        {
                            vc.LoadFileList.Add(index, fileName);
                        }

                        if (!_downGuages.ContainsKey(viewIndex))
                        {
                            _downGuages.Add(viewIndex, 100);
                        }
                        OnDownloaded(new ViewControlEventArgs(viewIndex, index, 0));
                    }

                    // The preset matches none of the codes tested below. When no seek runs because
                    // the file is still downloading, control therefore falls into the failure
                    // branch at the else-if.
                    Int32 result = 8888;


                    if (vc.ServerFileList.Contains(index))
                    {
                        if (dst != DownloadStateType.Downloading)
                        {
                            // Forward play always seeks with the file name. Reverse play seeks
                            // without a name when the data is ready and with the name otherwise.
                            if (!vc.IsBackPlay)
                            {
                                result = vc.SeekTimeFrame(hour, minute, second, fileName);
                            }
                            else
                            {
                                if (dst == DownloadStateType.DataReady)
                                {
                                    result = vc.SeekTimeFrame(hour, minute, second);
                                }
                                else
                                {
                                    result = vc.SeekTimeFrame(hour, minute, second, fileName);
                                }
                            }

                        }
                        else
                        {
                            // While the file downloads, the tile is paused at the requested time
                            // and index. DownloadDataReadyCallBack later seeks to CurrentSeekTime
                            // once the data is ready.
                            Outputer.WriteLine("RileyStone@ReplayPanel_ScrollPlayTime", "dst");
                            vc.CurrentSeekTime = hour + ":" + minute + ":" + second;
                            vc.PlayIndex = index;
                            vc.Pause();
                        }

                        Outputer.WriteLine("RileyStone@seek", "ret{0}", result);
                        // Results 0, 5 and 1 are treated as a good seek here.
                        if (result == 0 || result == 5 || result == 1)
                        {
                            // A clean seek (0) on a paused or ended tile starts playing again.
                            if (result == 0 && (vc.DisplayStateType == PlayStateType.Pause || vc.DisplayStateType == PlayStateType.End))
                            {
                                vc.DisplayStateType = PlayStateType.Play;
                                Outputer.WriteLine("RileyStone@ReplayPanel_ScrollPlayTime", "seek play");
                                vc.Play();
                            }

                            // A tile paused earlier for missing data is resumed. The OSD is
                            // hidden, play starts, the seek is repeated, and the flag is cleared.
                            if (vc.DisplayStateType == PlayStateType.Play
                              && vc.ServerFileList.Contains(index) && TempPauseState[viewIndex])
                            {
                                vc.HideOSDMessage();
                                vc.Play();
                                vc.SeekTimeFrame(hour, minute, second, fileName);
                                TempPauseState[viewIndex] = false;
                            }
                            else if (vc.DisplayStateType != PlayStateType.Pause &&
                                     vc.DisplayStateType != PlayStateType.Play)
                            {
                                vc.ShowOSDMessage(ConnectStateType.NVRServerNoVideoDataToPlayback);
                            }
                        }
                        else if (result != 9999)
                        {
                            // Any other result except 9999 pauses a playing local tile at the
                            // requested time. The tile is marked as paused for missing data so
                            // that the next good seek resumes it. Looping tiles are left alone.
                            if (vc.DisplayStateType == PlayStateType.Play && vc.ServerFileList.Contains(index) && !vc.Looped)
                            {
                                if (vc.IsLocalModel)
                                {
                                    vc.Pause(true);
                                    vc.PlayTime = hour + ":" + minute + ":" + second;
                                    TempPauseState[viewIndex] = true;
                                } 
                            }
                            else if (vc.DisplayStateType != PlayStateType.Pause &&
                                     vc.DisplayStateType != PlayStateType.Play)
                            {
                                vc.ShowOSDMessage(ConnectStateType.NVRServerNoVideoDataToPlayback);
                            }
                        }

                        Outputer.WriteLine("RileyStone@ReplayPanel_ScrollPlayTime", "ret {0}", result);
                    }
                    else
                    {
                        // The requested minute has no server file. The tile forgets its current
                        // file, and a playing tile is closed, paused and marked so that a later
                        // seek resumes it.
                        vc.CurrentFileName = "";
                        vc.CurrentFileIndex = -1;
                        if (vc.DisplayStateType == PlayStateType.Play && !vc.Looped)
                        {
                            vc.CloseNoVideo();
                            vc.Pause(true);
                            vc.ShowOSDMessage(ConnectStateType.NVRServerNoVideoDataToPlayback);
                            TempPauseState[viewIndex] = true;
                        }
                        else if (vc.DisplayStateType != PlayStateType.Play)
                        {
                            vc.ShowOSDMessage(ConnectStateType.NVRServerNoVideoDataToPlayback);
                        }

                    }
                }
            }
            else
            {
                if (vc.CurrentPlayState == PlayStateType.Play || vc.DisplayStateType == PlayStateType.Play)
                {
                    vc.CloseNoVideo();
                    vc.Pause(true);
                    vc.ShowOSDMessage(ConnectStateType.NVRServerNoVideoDataToPlayback);
                }

            }
        }
        #endregion

        #region Opreate Function
        public void Enable()
        {
            // With default audio on, only the default-audio camera's tile is unmuted, and only if
            // Disable did not find it already muted. For example, a tile the user muted stays
            // muted after a Disable and Enable pair.
            if (Environments.DefaultAudioEnabled)
            {
                foreach (ViewControl vc in _vcts)
                {
                    CameraInfor cameraInfor=vc.Tag as CameraInfor;
                    if (cameraInfor != null)
                    {
                        if (Environments.DefaultAudioServerId == cameraInfor.Owner.ServerId && Environments.DefaultAudioCameraId == cameraInfor.CameraId)
                        {
                            if (!_isMute)
                            {
                                vc.IsMute = false;
                            }
                        }
                    }
                }
            }
            else
            {
                if (!_isMute)
                {
                    ViewControl vc = GetViewControl();
                    if (vc != null)
                        vc.IsMute = false;
                }
            }
        }

        public void Disable()
        {
            // Mutes the audio tile and records in _isMute whether it was already muted, so that
            // the matching Enable can restore its state.
            if (Environments.DefaultAudioEnabled)
            {
                foreach (ViewControl vc in _vcts)
                {
                    CameraInfor cameraInfor = vc.Tag as CameraInfor;
                    if (cameraInfor != null)
                    {
                        if (Environments.DefaultAudioServerId == cameraInfor.Owner.ServerId && Environments.DefaultAudioCameraId == cameraInfor.CameraId)
                        {
                            if (vc.IsMute)
                            {
                                _isMute = true;
                            }
                            else
                            {
                                _isMute = false;
                                vc.IsMute = true;
                            }
                        }
                    }
                }
            }
            else
            {
                ViewControl vc = GetViewControl();
                if (vc != null)
                {
                    if (vc.IsMute)
                    {
                        _isMute = true;
                    }
                    else
                    {
                        _isMute = false;
                        vc.IsMute = true;
                    }
                }
            }
        }

        public void OpenFloatDIOAreaForm()
        {
            // These four methods act on every tile in _vcts, including tiles that are not on the
            // current page.
            foreach (ViewControl par in _vcts)
            {
                par.OpenFloatDIOAreaForm();
            }
        }

        public void CloseFloatDIOAreaForm()
        {
            foreach (ViewControl par in _vcts)
            {
                par.CloseFloatDIOAreaForm();
            }
        }

        public void ShowFloatPNPCurrentAreaForm()
        {
            foreach (ViewControl par in _vcts)
            {
                par.ShowFloatPNPCurrentAreaForm();
            }
        }

        public void HideFloatPNPAllreaForm()
        {
            foreach (ViewControl par in _vcts)
            {
                par.HideFloatPNPAllreaForm();
            }
        }

        public void HideFloatPTZForm()
        {
            if (dvtMain != null)
            {
                dvtMain.HideFloatPTZForm();
            }
        }

        public void SuspendView(int viewIndex)
        {
            ViewControl control = GetViewControl(viewIndex);
            if (!Environments.IsSyncPlay)
            {
            }
        }

        public void ResumeView(int viewIndex)
        {
            ViewControl control = GetViewControl(viewIndex);
            if (!Environments.IsSyncPlay)
            {
            }
        }

        public void StartSwitchTimer()
        {
            // Runs at most once per restored sequence, because the flag is cleared after use.
            if (_needToStartSwitchTimer)
            {
                if (_currentView != null)
                {
                    AutoSwitch(_currentView.Interval);
                }
                _needToStartSwitchTimer = false;
            }
        }

        public void AutoSwitch(int seconds)
        {
            try
            {
                // The interval is in milliseconds. A value of 0 or less for seconds makes the
                // WinForms Timer reject the interval, so the exception is logged and the timer is
                // not started.
                tmrSwitch.Interval = seconds * 1000;
                Outputer.WriteLog("[Alex]", "Set next view interval {0}", seconds * 1000);
                TimerUtil.Start(tmrSwitch);
                Outputer.WriteLog("[Alex]", "Set next view interval End {0}", seconds * 1000);
            }
            catch (Exception e)
            {
                Outputer.WriteLog("RileyStone@DivisionView", e.ToString());
            }
        }

        public void SelectIndex(Int32 index, Boolean isReSelect)
        {
            // Only the upper bound is checked, so a negative index reaches dvtMain unchanged.
            if (index < this._vcts.Count)
            {
                this.dvtMain.SelectIndex(index, isReSelect);
            }
        }

        public void SetCuePoint(String value, Boolean isCueIn)
        {
            ViewControl vc = GetViewControl();
            // In sync play the cue point is set on every tile that has a camera. Otherwise it is
            // set only on the current tile.
            if (Environments.IsSyncPlay)
            {
                foreach (ViewControl temp in _vcts)
                {
                    if (temp.ServerId != "" && temp.CameraId != -1)
                    {
                        if (isCueIn)
                            temp.CueIn = value;
                        else
                            temp.CueOut = value;
                    }
                }
            }
            else
            {
                if (isCueIn)
                    vc.CueIn = value;
                else
                    vc.CueOut = value;
            }
            Outputer.WriteLine("[DivisionView]", "CueIn: {0} | CueOut: {1}", vc.CueIn, vc.CueOut);
        }

        public void ChangeLoopState(Int32 viewIndex, Boolean isEnable)
        {
            // In sync play every tile's loop flag follows, otherwise only the tile at viewIndex.
            if (Environments.IsSyncPlay)
            {
                foreach (ViewControl vc in _vcts)
                {
                    vc.Looped = isEnable;
                }
            }
            else
            {
                GetViewControl(viewIndex).Looped = isEnable;
            }
        }

        public void ClearLoop(Int32 viewIndex)
        {
            // The indexed tile is cleared first, and in sync play every tile as well.
            GetViewControl(viewIndex).CueIn = "";
            GetViewControl(viewIndex).CueOut = "";
            if (Environments.IsSyncPlay)
            {
                for (int i = 0; i < this._vcts.Count; i++)
                {
                    this._vcts[i].CueIn = "";
                    this._vcts[i].CueOut = "";
                }
            }
        }
        public void SnapShot()
        {
            ViewControl vc = GetViewControl();
            vc.SnapShot();
        }

        #endregion
        #region Sub Members


        public void Voice(bool allCamera)
        {
            if (dvtMain != null)
            {
                dvtMain.OpenVoice(allCamera);
            }
        }

        public void TurnVolume(Int32 volume)
        {
            // With default audio on, only the first tile whose ServerId and CameraId match the
            // default-audio camera gets the volume. If no tile matches, nothing changes.
            if (Environments.DefaultAudioEnabled)
            {
                foreach (ViewControl vc in this._vcts)
                {
                    if (vc.ServerId == Environments.DefaultAudioServerId && vc.CameraId == Environments.DefaultAudioCameraId)
                    {
                        vc.Volume = volume;
                        return;
                    }
                }
            }
            else
            {
                ViewControl vc = GetViewControl();
                vc.Volume = volume;
            }
        }

        /// <summary>
        /// Playback only. The replay date is updated first because ResetControls reads _replayDate.
        /// The tile at dvtMain.CurrentIndex gets the given camera, and every other tile on the
        /// layout is closed and reset empty.
        /// </summary>
        public void SynchronizeReplay(CameraInfor cameraInfor, DateTime syncDate, String beginTime, String endTime)
        {
            if (_playType == PlayType.Playback)
            {
                UpdateReplayDate(syncDate, beginTime, endTime);

                String serverId = String.Empty;
                Int32 cameraId = -1;

                List<ViewControl> temp = dvtMain.GetViewControlList();
                if (temp != null)
                {
                    foreach (ViewControl vct in temp)
                    {
                        Int32 index = temp.IndexOf(vct);
                        if (index == dvtMain.CurrentIndex)
                        {
                            serverId = cameraInfor.Owner.ServerId;
                            cameraId = cameraInfor.CameraId; ;

                            ResetControls(vct, serverId, cameraId);
                        }
                        else
                        {
                            vct.Close();
                            vct.Reset();
                        }
                    }
                }
            }
        }
        #endregion
        #region 全屏

        public void FullScreen(int flag)
        {
            switch (flag)
            {
                case FUL_SPOT:
                    break;
                case FUL_VIEW:
                    break;
                case FUL_SPOT_FILL:
                    break;
            }
            this.Refresh();

            this.OnAfterFullScreen(isFullControlindex);

        }
        #endregion



        #region public void CreateEmptyView(ViewInfor view)
        /// <summary>
        /// Makes the view both the root and the child, so IsChildView is false and paging stays at
        /// one page. The tiles are laid out without connecting and shown as disabled.
        /// </summary>
        public void CreateEmptyView(ViewInfor view)
        {
            this.TotalPageNum = 1;
            this.Tag = null;
            this._currentView = view;
            this._currentChildView = view;
            this._totalNum = view.DivisionNum;
            this._currentDivisionNum = view.DivisionNum;
            _pageNo = 1;
            _currentIndex = 0;
            UninitializeControl();
            this._vcts = Environments.GetViewControlListForLiveview(view.DivisionNum, _playType);
            RegistViewControlEvents();
            dvtMain.InitializeDivisionLayout(view, _playType, _vcts);
            foreach (ViewControl vc in _vcts)
            {
                vc.CurrentConnectState = ConnectStateType.Disabled;
            }
        }
        #endregion

        #region public void TurnPage(Int32 pageNo)
        public Int32 GetStartIndexInCurrentSequenceExPage()
        {
            // Index of the first cell on the current page of a sequence. For example, page 3 with
            // a 4-cell child layout gives 8. _currentChildView must be set.
            return (this._pageNo - 1) * this._currentChildView.DivisionNum;
        }

        /// <summary>
        /// Shows page pageNo of the current child layout using the same slicing or re-tagging rules
        /// as SwitchChildScreen, then raises OnPageChanged. pageNo is not range-checked.
        /// </summary>
        public void TurnPage(Int32 pageNo)
        {
            this._pageNo = pageNo;
            this._currentIndex = (this._pageNo - 1) * this._currentChildView.DivisionNum;
            this._switchType = SwitchViewType.ChildView;

            Boolean isNVRView = false;

            if (_currentView != null && _currentView.ViewType == ViewType.Sequence)
            {
                isNVRView = true;
            }
            // The count is clamped to what is left. For a sequence root that is the cells left in
            // the root view, otherwise the tiles left in _vcts. For example, 9 tiles at 4 per page
            // on page 3 give index 8 and count 1.
            Int32 count = this._currentChildView.DivisionNum;

            if (isNVRView)
            {
                if (this._currentView.DivisionNum - this._currentIndex < count)
                    count = this._currentView.DivisionNum - this._currentIndex;

            }
            else
            {
                if (this._vcts.Count - this._currentIndex < count)
                    count = this._vcts.Count - this._currentIndex;
            }
            Outputer.WriteLine("[SAM.PARK@DivisionView]", "TurnPage StartIndex -> {0} | Count -> {1} | PageNo -> {2} | TotalPage -> {3}",
               this._currentIndex, count, this._pageNo, this._totalPageNum);

            dvtMain.UninitializeDivisionLayout(isNVRView);

            List<ViewControl> oldVcts = new List<ViewControl>();

            if (!isNVRView)
            {
                oldVcts.AddRange(dvtMain.GetViewControlList().ToArray());
                DoSomethingBeforeSwitchChildScreen(oldVcts);
            }

            //Update the isUsed is true orr not. if it is not true the Capture may be failed
            changeIsUsedToTrueForViewControl(_vcts);


            List<ViewControl> tempVcts = null;
            if (isNVRView)
            {
                tempVcts = this._vcts;
                SetViewControlTagByCurrentView(tempVcts, this._currentIndex, this._currentView);
            }
            else
            {
                // The slice starts at _currentIndex. A page past the end makes GetRange throw
                // before the try block below.
                tempVcts = this._vcts.GetRange(this._currentIndex, count);

            }

            if (!isNVRView)
            {
                try
                {
                    // A short last page is padded with tiles from the start of _vcts. In the
                    // 9-tile example, tile 8 is followed by tiles 0, 1 and 2.
                    if (tempVcts.Count < this._currentChildView.DivisionNum)
                    {
                        Int32 lackCount = this._currentChildView.DivisionNum - tempVcts.Count;
                        for (Int32 i = 0; i < lackCount; i++)
                        {
                            ViewControl tempLackVC = this._vcts[i];
                            if (!tempVcts.Contains(tempLackVC))
                            {
                                tempVcts.Add(tempLackVC);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    Outputer.WriteLog("[Alex.Kim@DivisionView@TurnPage]", ex);
                }

            }

            dvtMain.InitializeDivisionLayout(_currentChildView, _playType, tempVcts, false);
            if (isNVRView)
            {
                reConnectViewControl(tempVcts);
            }
            else
            {
                DoSomethingAfterSwitchChildScreen(oldVcts, tempVcts);
            }
            Environments.OnPageChanged(pageNo);
        }
        #endregion

        public void TurnPage(Int32 pageNo, Boolean isPlayBack)
        {
            // With isPlayBack true, Environments.OnPageChanged fires twice for one call: once
            // inside TurnPage(pageNo) and once here.
            TurnPage(pageNo);
            if (isPlayBack)
            {
                Environments.OnPageChanged(pageNo);
            }
        }

        public void JumpOrder(Int32 channel, OrderType order, Boolean isAuto)
        {
            // channel indexes _vcts directly, without the page offset that GetViewControl applies.
            this._vcts[channel].JumpPlayOrder(order, isAuto);
        }

        public void LoadPresetPointList(PresetListInfor presetList)
        {
            switch (_playType)
            {
                case PlayType.Liveview:
                    ViewControl vc = GetViewControl();
                    if (vc != null)
                        vc.LoadPresetPointList(presetList);
                    break;
                default:
                    break;
            }
        }

        public List<Int32> GetCurrentChanel()
        {
            // Checks channels 0 only, or 0–3 when EnableFour is on, and returns those whose tile
            // is playing or paused.
            List<Int32> result = new List<Int32>();
            Int32 maxcount = 0;
            if (!Environments.EnableFour)
            {
                maxcount = 1;
            }
            else
            {
                maxcount = 4;
            }
            for (int i = 0; i < maxcount; i++)
            {
                ViewControl vct = GetViewControl(i);
                if (vct.CurrentPlayState == PlayStateType.Play || vct.CurrentPlayState == PlayStateType.Pause)
                {
                    result.Add(i);
                }
            }
            return result;
        }

        #region 注册回调函数

        /// <summary>
        /// Must run before ResetControls and before any A-B loop restart, since those call these
        /// delegates without checking for null.
        /// </summary>
        public void RegisterCallBack(VideoClipDownloadFileCallBack downloadFile, VideoClipGetFileStatusCallBack getFileStatus, DelegateOfDoubleIntReturnInt getchanelRange)
        {
            this._downloadFile = downloadFile;
            this._getFileStatus = getFileStatus;
            this._getchanelRange = getchanelRange;
        }
        #endregion
        #region SyncPlayback
        public void RegisterCallBackBySyncPlayBack(DelegateNone LoopSyncPlayBack, DelegateOfNullReturnInt getSyncPlayBackIndex)
        {
            this._DoLoopSyncPlayBack = LoopSyncPlayBack;
            this._GetSyncPlayBackIndex = getSyncPlayBackIndex;
        }
        #endregion
        #region for video station link
        //sync Camera To CurrentView
        public void SyncCameraToCurrentView(CameraInfor cameraInfor, int index)
        {
            ViewControl vc = this.GetViewControl(index);
            if (vc != null)
            {
                List<ViewControl> ll = this.dvtMain.GetAllViewControl();
                int viewindex = ll.IndexOf(vc);
               
                if (viewindex != -1)
                {
                    vc.Tag = cameraInfor;
                    this.dvtMain.ConnectView(viewindex);
                }
            }
        }
        //fullscreen Camera with index
        public void FullSpot(int index)
        {
            this.dvtMain.FullSpot(index);
        }
        public void FocusSpot(int index)
        {
            this.dvtMain.FocusSpot(index);
        }
        //reconnect Camera with index
        public void ReconnectCamera(int index)
        {
            this.dvtMain.ReconnectCamera(index);
        }
       // remove Camera with index
        public void RemoveCameraToCurrentView(int index)
        {
            ViewControl vc = this.GetViewControl(index);
            if (vc != null)
            {
                List<ViewControl> ll = this.dvtMain.GetAllViewControl();
                int viewindex = ll.IndexOf(vc);

                if (viewindex != -1)
                {
                    vc.UninitializeLiveViewForClear();
                }
            }
        }
        /// <summary>
        /// Stops the stream of each tile showing the camera and marks the tile as used and
        /// disabled, the same as Environments_stopDeleteCamera.
        /// </summary>
        public void DeleteCameraForVideoStation(string serverId, int cameraId)
        {
            foreach (ViewControl vc in this._vcts)
            {
                CameraInfor camera = vc.Tag as CameraInfor;
                if (camera != null)
                {
                    if (camera.Owner.ServerId == serverId && camera.CameraId == cameraId)
                    {
                        vc.UninitializeLiveView(false);
                        vc.IsUsed = true;
                        vc.CurrentConnectState = ConnectStateType.Disabled;
                    }
                }
            }
        }
        #endregion
        #region private Member Function



        /// <summary>
        /// Maps the sync-playback status to a tile state. Sync stop becomes End, and every unlisted
        /// status becomes Stop.
        /// </summary>
        private PlayStateType GetSyncState(int state)
        {
            switch (state)
            {
                case (int)SyncPlayback.PlaybackStatus.PlayStateType_Play: return PlayStateType.Play;
                case (int)SyncPlayback.PlaybackStatus.PlayStateType_Pause: return PlayStateType.Pause;
                case (int)SyncPlayback.PlaybackStatus.PlayStateType_Stop: return PlayStateType.End;
                default: return PlayStateType.Stop;
            }
        }

        /// <summary>
        /// Tags tile i with the camera of cell startIndexInView + i. Past the last cell it wraps to
        /// cells 0, 1, and so on. For example, with 6 cells, start 4 and 4 tiles, the tiles get
        /// cells 4, 5, 0 and 1. The bound uses ViewCells.Count, so cell Index values are taken to
        /// run from 0 to Count - 1. A tile whose cell is not found keeps a null Tag.
        /// </summary>
        private void SetViewControlTagByCurrentView(List<ViewControl> vcts, Int32 startIndexInView, ViewInfor viewInfor)
        {
            Int32 tempIndex = 0;
            for (Int32 i = 0; i < vcts.Count; i++)
            {
                ViewControl vc = vcts[i];
                vc.Tag = null;
                Int32 index = startIndexInView + i;

                ViewCellInfor viewCell = null;
                if (index < viewInfor.ViewCells.Count)
                {
                    viewCell = viewInfor.ViewCells.Find(v => v.Index == index);
                    if (viewCell != null)
                    {
                        vc.Tag = Environments.GetCamera(viewCell.ServerId, viewCell.CameraId);
                    }
                }
                else
                {
                    viewCell = viewInfor.ViewCells.Find(v => v.Index == tempIndex);
                    if (viewCell != null)
                    {
                        vc.Tag = Environments.GetCamera(viewCell.ServerId, viewCell.CameraId);
                    }
                    tempIndex++;
                }

            }
        }

        /// <summary>
        /// Runs on a background thread started from vct_OnUpdatePlayPosition when the first file of
        /// an A-B range is not local. It downloads the range's files in order and waits for each
        /// one. The first file that initializes restarts the loop on the UI thread, and then the
        /// thread frees its LoopThread slot.
        /// </summary>
        private void LoopThreadFunction(object chanels)
        {
            Boolean isBeginIndex = false;

            Int32 viewIndex = (Int32)chanels;
            ViewControl vc = GetViewControl(viewIndex);

            String playTime = vc.CurrentPlayState == PlayStateType.Play ? vc.PlayTime : String.Empty;

            // Looped stays false while the restart runs, so position updates skip the loop logic
            // and cannot start a second restart.
            vc.Looped = false;

            Int32 beginIndex = vc.GetFileIndex(this.GetFileItem(viewIndex, vc.CueIn));
            Int32 endIndex = vc.GetFileIndex(this.GetFileItem(viewIndex, vc.CueOut));

            List<String> tempPlayList = new List<String>();
            // Only files present on the server join the list. isBeginIndex is true only when the
            // CueIn file itself is among them.
            for (Int32 i = beginIndex; i <= endIndex; i++)
            {
                Int32 fileIndex = vc.GetFileIndex(vc.PlayList[i]);
                if (vc.ServerFileList.Contains(fileIndex))
                {
                    if (i == beginIndex)
                    {
                        isBeginIndex = true;
                    }
                    tempPlayList.Add(vc.PlayList[i]);

                }
            }

            Boolean loopStarted = false;
            // Stops at the first file that starts the loop, or when the control is disposed.
            for (Int32 i = 0; i < tempPlayList.Count && !loopStarted && !this.IsDisposed; i++)
            {
                if (!this._getFileStatus(tempPlayList[i]))
                    this._downloadFile(tempPlayList[i]);

                // Polls every 500 ms until the file is local, with no time limit other than
                // disposal.
                while (!this.IsDisposed)
                {
                    if (this._getFileStatus(tempPlayList[i]))
                    {
                        // The tile is played on the form's thread, which owns it.
                        this.Invoke((MethodInvoker)delegate
                        {
                            // Invoke runs the delegate synchronously, so the captured i is still
                            // current. The loopStarted value written inside is seen by the for
                            // condition as soon as Invoke returns.
                            if (vc.InitializePlayBack(vc.GetFileIndex(tempPlayList[i])))
                            {
                                vc.PlayContinue();
                                // When the CueIn file itself is present, playback seeks to CueIn.
                                // Otherwise it starts at the beginning of the first available
                                // file.
                                if (i == 0 && isBeginIndex)
                                {
                                    Int32 result = vc.SeekTimeFrame(vc.CueIn, vc.GetFileName(beginIndex).Replace(".video", ""));


                                    if (result == 0 || result == 5 || result == 1)
                                    {
                                        playTime = vc.CueIn;
                                        vc.Looped = true;
                                        loopStarted = true;
                                    }

                                }
                                else
                                {
                                    if (vc.SeekToBegin() == 0)
                                    {
                                        playTime = vc.PlayTime;
                                        vc.Looped = true;
                                        loopStarted = true;
                                    }
                                }
                            }
                        });
                        break;
                    }

                    Thread.Sleep(500);
                }
            }

            //循环播放结束
            lock (LoopThread)
                LoopThread[viewIndex] = null;
        }

        /// <summary>
        /// Asks ReplayFileManager for the file item's state, which may start a download, and
        /// returns the local name it reports. A local-model tile whose data is already ready raises
        /// Downloaded at 100 at once.
        /// </summary>
        public String DownFile(Int32 viewIndex, String fileItem)
        {
            ViewControl vc = GetViewControl(viewIndex);

            Int32 index = vc.GetFileIndex(fileItem);


            String fileName = "";

            _downloadedCallBack = new DelegateOfDoubleIntString(DownloadedCallBack);
            _downloadFaileCallBack = new DelegateOfDoubleIntReturnBoolean(DownloadFaileCallBack);
            _downloadingCallBack = new DelegateOfTripleIntDateTime(DownloadingCallBack);
            _downloadDataReadyCallBack = new DelegateOfDoubleIntString(DownloadDataReadyCallBack);
            DownloadStateType dst = ReplayFileManager.GetReplayFileStatus(ReplayType.VideoClip, fileItem,
                                                                          out fileName,
                                                                          viewIndex, index,
                                                                          _downloadingCallBack,
                                                                          _downloadedCallBack,
                                                                          _downloadFaileCallBack,
                                                                          _downloadDataReadyCallBack,
                                                                          vc.IsLocalModel, vc, 0);

            if (dst == DownloadStateType.DataReady && vc.IsLocalModel)
            {
                if (!_downGuages.ContainsKey(viewIndex))
                {
                    _downGuages.Add(viewIndex, 100);
                }
                OnDownloaded(new ViewControlEventArgs(viewIndex, index, 100));
            }
            return fileName;
        }

        public void SetSyncPlayBackEnable(bool enable)
        {
            this.OnEnableSyncPlayBack(enable);
        }
        #endregion
        #region Utility functions
        /// <summary>
        /// Finds the playlist item for a cue time. Item fields 5 and 6 must equal the cue's hour
        /// and its minute rounded down to ten. For example, "13:47:05" matches the item with 13 and
        /// 40. The last match wins, and "" is returned if none matches. Int32.Parse throws on a cue
        /// or item that is not in this form.
        /// </summary>
        private String GetFileItem(Int32 viewIndex, String cue)
        {
            String result = "";
            String[] sps = cue.Split(':');
            ViewControl vc = GetViewControl(viewIndex);
            foreach (String pl in vc.PlayList)
            {
                String[] items = pl.Split(':');
                if ((Int32.Parse(sps[0]) == Int32.Parse(items[5])) && (Int32.Parse(sps[1]) / 10 * 10 == Int32.Parse(items[6])))
                {
                    result = pl;
                }

            }
            return result;
        }
        #endregion
        #region 切换和下载用到的Timer函数
        /// <summary>
        /// Live view only. While isContinueSSTimer is false every tick is ignored.
        /// </summary>
        private void tmrSwitch_Tick(object sender, EventArgs e)
        {
            if (_playType == PlayType.Liveview)
            {
                ViewSequenceInfor sequence = this.Tag as ViewSequenceInfor;
                ViewInfor view = this._currentView;
                if (!isContinueSSTimer) return;
                switch (_switchType)
                {
                    case SwitchViewType.RootSequence:
                        if (_currentView != null)
                        {
                            // The timer stops while the next view loads and is re-armed with that
                            // view's own interval, so each view of a sequence keeps its own dwell
                            // time.
                            TimerUtil.Stop(tmrSwitch);
                            ViewSequenceInfor tempSequence = this.Tag as ViewSequenceInfor;
                            Int32 sequenceCount = tempSequence.Views.Count;
                            _currentView = tempSequence.GetNextView(_currentView.Index);
                            SwitchScreen(_currentView);
                            AutoSwitch(_currentView.Interval);
                        }
                        break;
                    case SwitchViewType.ChildView:
                        // Pages turn only while the root has more cells than the child layout. The
                        // page wraps from the last page back to 1, the full-screen PTZ is told the
                        // same page, and the timer restarts with the same interval.
                        if (_currentView.DivisionNum > _currentChildView.DivisionNum)
                        {
                            Int32 tempPageNo = this._pageNo + 1;
                            TimerUtil.Stop(tmrSwitch);
                            TurnPage(tempPageNo > _totalPageNum ? 1 : tempPageNo);

                            Environments.FullPtzSetPage(tempPageNo > _totalPageNum ? 1 : tempPageNo);

                            TimerUtil.Start(tmrSwitch);
                        }
                        else
                        {
                            // A child layout that shows the whole root view has nothing to page
                            // through, so the timer stops.
                            TimerUtil.Stop(tmrSwitch);
                        }
                        break;
                }
            }
        }
        #endregion

        #region ViewControl 事件处理函数
        /// <summary>
        /// For a remote tile outside sync play, fetches GOP data from the server at the time the
        /// player asks for. The tile pauses, a download control is reused or created, callbacks and
        /// server are set, and the download starts from that time.
        /// </summary>
        void vct_OnGopDataNeedDownload(object sender, _DViewControlEvents_OnGopDataNeedDownloadEvent e)
        {
            ViewControl vct = sender as ViewControl;
            if (!vct.IsLocalModel)
                if(!Environments.IsSyncPlay)
            {
                short oppoday = 0;
                Outputer.WriteLine("[RileyStone@Division", "_vct_OnGopDataNeedDownload");
                vct.Pause();

                // An existing download control is stopped and reused. A new one is initialized for
                // the file at PlayIndex.
                if (vct.DownControl != null)
                {
                    vct.DownControl.Stop();
                }
                else
                {
                    vct.DownControl = ReplayFileManager.GetFreeDownControl();
                    String fileItem = vct.GetFileItem(vct.PlayIndex);


                    vct.DownControl.InitDownload(fileItem, 0, vct.PlayIndex, e.nSec, vct.GetStreamNo());
                }

                short resultPort = Environments.LiveStreamPort;
                if (vct.ServerId != string.Empty)
                    resultPort = Environments.GetServerStreamPort(vct.ServerId);
                // The stream number shifts the camera id by 64 for each stream. For example,
                // camera 3 on stream 1 becomes 67, which is then cast to short.
                int resultCameraId=vct.CameraId + vct.GetStreamNo() * 64;
                _downloadedCallBack = new DelegateOfDoubleIntString(DownloadedCallBack);
                _downloadFaileCallBack = new DelegateOfDoubleIntReturnBoolean(DownloadFaileCallBack);
                _downloadingCallBack = new DelegateOfTripleIntDateTime(DownloadingCallBack);
                _downloadDataReadyCallBack = new DelegateOfDoubleIntString(DownloadDataReadyCallBack);


                vct.DownControl.RegisteCallBack(_downloadingCallBack, _downloadedCallBack, _downloadFaileCallBack, _downloadDataReadyCallBack);
                vct.DownControl.SetDownloadServer2(Environments.GetServerIp(vct.ServerId), resultPort, "", "", Environments.GetServerIp(vct.ServerId), (short)resultCameraId);
                Outputer.WriteLine("[Riley@MediaPlayer@_vct_OnGopDataNeedDownload]", "InitDownloader {0} {1} {2} DownFilePath{3}", e.nHour, e.nMin, e.nSec, vct.DownControl.DownFilePath);
                // Zero-pads each part, so 9, 5 and 7 become "09:05:07". DownloadDataReadyCallBack
                // later seeks to this time.
                vct.CurrentSeekTime = string.Format("{0}:{1}:{2}", StringUtil.PadLeft(e.nHour, 2, '0'), StringUtil.PadLeft(e.nMin, 2, '0'), StringUtil.PadLeft(e.nSec, 2, '0'));

                vct.DownControl.InitDownloader(vct.DownControl.DownFilePath, e.nYear, e.nMonth, e.nDay, e.nHour, e.nMin, e.nSec);
                vct.DownControl.Start();
                // In reverse play the download is asked with a day offset of 1.
                if (vct.IsBackPlay)
                {
                    oppoday = 1;
                }
                vct.DownControl.DownloadFromTime(e.nYear, e.nMonth, e.nDay, e.nHour, e.nMin, e.nSec, e.nMillSec, oppoday);
            }
        }

        /// <summary>
        /// Handles the end of a tile's stream outside sync play. Local files move to the
        /// neighbouring server file or end at the last one. Remote tiles may prompt the user and,
        /// unless the data is still arriving, stop and offer to download the file again.
        /// </summary>
        private void ViewControl_OnStreamEnd(object sender, _DViewControlEvents_OnStreamEndEvent e)
        {
            if (!Environments.IsSyncPlay)
            {
                ViewControl vct = sender as ViewControl;
                Int32 viewIndex;
                if (vct.IsLocalModel)
                {
                    viewIndex = GetViewIndex(vct);
                    // The last server file ends playback and raises PlayEnd with file index 0.
                    if (vct.PlayIndex == vct.ServerFileList[vct.ServerFileList.Count - 1])
                    {
                        OnPlayEnd(new ViewControlEventArgs(viewIndex, 0, 0));
                        vct.Stop(true);
                    }
                    else
                    {
                        if (!Environments.IsSyncPlay)
                        {

                            Boolean waitingLoadFile = false;
                            if (vct.ServerFileList.IndexOf(vct.PlayIndex) != vct.ServerFileList.Count - 1)
                            {
                                if (!vct.IsBackPlay)
                                {
                                    // Forward play jumps to the next entry of ServerFileList, not
                                    // to PlayIndex + 1.
                                    vct.JumpPlayIndex(vct.ServerFileList[vct.ServerFileList.IndexOf(vct.PlayIndex) + 1]);                                   
                                }
                                else
                                {

                                    // Reverse play first checks that the file just before is on
                                    // the server by its number, then jumps to the previous list
                                    // entry and seeks to its end.
                                    Int32 tempPlayindex = vct.PlayIndex - 1;
                                    if (vct.ServerFileList.Contains(tempPlayindex))
                                    {
                                        vct.JumpPlayIndex(vct.ServerFileList[vct.ServerFileList.IndexOf(vct.PlayIndex) - 1]);
                                        vct.SeekToEnd();
                                    }
                                    else
                                    {
                                        AlarmBox.Show(1311);
                                    }
                                    
                                }
                                waitingLoadFile = true;
                            }

                            if (vct.PlayIndex == vct.ServerFileList[vct.ServerFileList.Count - 1])
                            {
                                if (!waitingLoadFile)
                                    vct.Stop(true);
                            }

                        }


                    }

                }
                else
                {
                    // The 10000 channel value triggers a yes/no dialog. Yes returns with nothing
                    // changed. Any other answer stops at the last file or goes through the EOF
                    // handler to advance, and then the code below still runs.
                    if (e.nChanel == 10000)
                    {
                        MessageFrom frm = new MessageFrom(I18N.Adapter.GetFormatValue("AB_1571", _vcts.IndexOf(vct).ToString()),
                                      I18N.Adapter.GetValue("AB_CAP_QUESTION"), AlarmType.YesNo, 10000);

                        DialogResult result = frm.ShowDialog(this);
                        frm.Dispose();
                        if (result == DialogResult.Yes)
                        {
                            return;
                        }
                        if (vct.ServerFileList.Count > 0)
                        {
                            if (vct.PlayIndex == vct.ServerFileList[vct.ServerFileList.Count - 1])
                            {
                                vct.Stop();
                            }
                            else
                            {
                                ViewControl_OnEOF(sender, null);
                            }
                        }
                    }

                    viewIndex = GetViewIndex(vct);
                    String fileName = vct.CurrentFileName;
                    if (fileName != "")
                    {
                        DownloadStateType status;
                        if (Environments.IsSyncPlay)
                        {
                            String fileItem = vct.GetFileItem(vct.PlayIndex);
                            String downFileName = "";
                            status = ReplayFileManager.GetReplayFileStatus(fileItem, out downFileName, vct.IsLocalModel,
                                                                           vct.GetStreamNo());
                            if (status == DownloadStateType.DataReady ||
                                !vct.ServerFileList.Contains(vct.PlayIndex))
                            {
                                return;
                            }
                        }
                        else
                        {
                            String fileItem = vct.GetFileItem(vct.PlayIndex);
                            String downFileName = vct.CurrentFileName;
                            status = ReplayFileManager.GetReplayFileStatus(fileItem, out downFileName, vct.IsLocalModel,
                                                                           vct.GetStreamNo());


                            Outputer.WriteLine("RileyStone@DivisionView", "ViewControl_OnStreamEnd dst{0}", status.ToString());


                            //replay speed is very low,try again later
                            if (status == DownloadStateType.Downloading)
                            {

                                Outputer.WriteLine("RileyStone@DivisionView", "ViewControl_OnStreamEnd to InterNet Downloading slow");
                                return;
                            }
                        }

                        // The dialog below pumps messages while open, so another stream end for
                        // the same index could re-enter. This flag keeps that second event from
                        // prompting again.
                        if (!streamEndList[viewIndex])
                            return;
                        streamEndList[viewIndex] = false;
                        // The tile pauses and is marked as paused for missing data, and the view's
                        // download is stopped before the user is asked.
                        vct.Pause(true);
                        TempPauseState[viewIndex] = true;
                        ReplayFileManager.StopDownload(viewIndex);

                        DialogResult result = AlarmBox.Show(1513, 10000, AlarmType.YesNo,
                                                            (viewIndex + 1).ToString());
                        if (result == DialogResult.Yes)
                        {
                            // Yes keeps the current play time as the seek target and restarts the
                            // download of this fixed file if it is on the server.
                            // DownloadDataReadyCallBack then resumes playback from
                            // CurrentSeekTime.
                            if (vct.PlayTime != "00:00:00")
                            {
                                vct.CurrentSeekTime = vct.PlayTime;
                            }
                            String fileItem = vct.GetFileItem(vct.PlayIndex);

                            String downFileName = "";

                            _downloadedCallBack = new DelegateOfDoubleIntString(DownloadedCallBack);
                            _downloadFaileCallBack = new DelegateOfDoubleIntReturnBoolean(DownloadFaileCallBack);
                            _downloadingCallBack = new DelegateOfTripleIntDateTime(DownloadingCallBack);
                            _downloadDataReadyCallBack = new DelegateOfDoubleIntString(DownloadDataReadyCallBack);


                            status = DownloadStateType.Stop;
                            if (vct.ServerFileList.Contains(vct.PlayIndex))
                            {
                                status = ReplayFileManager.StartDownloadFixedFile(ReplayType.VideoClip, fileItem,
                                                                                  out downFileName,
                                                                                  viewIndex, vct.PlayIndex,
                                                                                  _downloadingCallBack,
                                                                                  _downloadedCallBack,
                                                                                  _downloadFaileCallBack,
                                                                                  _downloadDataReadyCallBack,
                                                                                  vct.IsLocalModel, vct, 0);
                            }
                        }
                        else
                        {
                            // No skips to the first server file after the current index; see
                            // GetNearIndex.
                            vct.JumpPlayIndex(GetNearIndex(vct.ServerFileList, vct.PlayIndex));
                        }
                        streamEndList[viewIndex] = true;
                    }
                }
            }
        }

        /// <summary>
        /// Playback position tick. It builds the play-time array for PlayTick, applies sync-play
        /// rules, and restarts A-B loops when the position leaves the cue range. Every exception is
        /// logged and swallowed.
        /// </summary>
        private void vct_OnUpdatePlayPosition(object sender, _DViewControlEvents_OnUpdatePlayPositionEvent e)
        {

            try
            {
                if (_playType == PlayType.Playback)
                {
                    int count = 0;
                    if (_playType == PlayType.Playback)
                    {
                        count = dvtMain.DivisionNum;
                    }
                    if (count > 0)
                    {
                        // One slot per cell of the current layout, indexed by _vcts position.
                        String[] playTimes = new string[count];

                        ViewControl vcCurrent = sender as ViewControl;

                        Int32 viewIndex = _vcts.IndexOf(vcCurrent);

                        String temp = String.Format("{0}:{1}:{2}", StringUtil.PadLeft(e.nHour, 2, '0'), StringUtil.PadLeft(e.nMin, 2, '0'), StringUtil.PadLeft(e.nSec, 2, '0'));
                        Outputer.WriteLine("[Alex.Kim@DivisionView@]vct_OnUpdatePlayPosition", "Current Play Time {0}", temp);



                        if (Environments.IsSyncPlay)
                        {
                            if (Environments.Sync != null)
                            {
                                // In sync play only the primary channel's updates are processed.
                                // Its time is copied to every other tile with a camera, unless the
                                // sync status is Start. A sync Stop returns without raising
                                // PlayTick.
                                Int32 primaryChanel = Environments.Sync.GetPrimaryChanel();
                                if (vcCurrent != GetViewControl(primaryChanel))
                                {
                                    return;
                                }
                                Int32 syncstate = Environments.Sync.GetSyncPlaybackStatus();
                                Outputer.WriteLine("[Alex.Kim@DisivionView@vct_OnUpdatePlayPosition]", "GetSyncPlaybackStatus {0}", syncstate);

                                if (syncstate != (Int32)SyncPlayback.PlaybackStatus.PlayStateType_Start)
                                {
                                    if (syncstate == (Int32)SyncPlayback.PlaybackStatus.PlayStateType_Play)
                                    {
                                        vcCurrent.DisplayStateType = PlayStateType.Play;
                                    }
                                    playTimes[primaryChanel] = temp;
                                    for (Int32 i = 0; i < count; i++)
                                    {
                                        if (i != primaryChanel)
                                        {
                                            ViewControl currentVC = GetViewControl(i);
                                            if (!String.IsNullOrEmpty(currentVC.ServerId) && currentVC.CameraId != -1)
                                            {
                                                playTimes[i] = temp;
                                            }
                                        }
                                    }
                                }

                                if (syncstate == (Int32)SyncPlayback.PlaybackStatus.PlayStateType_Stop)
                                {
                                    return;
                                }
                            }
                        }
                        else
                        {
                            playTimes[viewIndex] = temp;
                        }

                        if (vcCurrent.Looped)
                        {
                            if (!Environments.IsSyncPlay)
                            {

                                Int32 _seconds = DateTimeUtil.SumSecond(temp);
                                // Both cues must be set. The position and the cues are converted
                                // with DateTimeUtil.SumSecond and compared as numbers.
                                if (!String.IsNullOrEmpty(vcCurrent.CueIn) && !String.IsNullOrEmpty(vcCurrent.CueOut))
                                {
                                    Int32 beginIndex = DateTimeUtil.SumSecond(vcCurrent.CueIn);
                                    Int32 endIndex = DateTimeUtil.SumSecond(vcCurrent.CueOut);

                                    Int32 beginPlayIndex = vcCurrent.GetFileIndex(this.GetFileItem(viewIndex, vcCurrent.CueIn));
                                    Int32 endPlayIndex = vcCurrent.GetFileIndex(this.GetFileItem(viewIndex, vcCurrent.CueOut));

                                    Boolean isBeginPlayIndex = false;
                                    List<String> tempPlayList = new List<String>();
                                    // isBeginPlayIndex becomes true if any file in the range is on
                                    // the server, unlike LoopThreadFunction, which needs the first
                                    // one. The list keeps every playlist entry in the range.
                                    for (Int32 i = beginPlayIndex; i <= endPlayIndex; i++)
                                    {
                                        Int32 fileIndex = vcCurrent.GetFileIndex(vcCurrent.PlayList[i]);
                                        if (!isBeginPlayIndex)
                                        {
                                            if (vcCurrent.ServerFileList.Contains(fileIndex))
                                            {
                                                isBeginPlayIndex = true;
                                            }

                                        }
                                        tempPlayList.Add(vcCurrent.PlayList[i]);
                                    }

                                    // A range with no server file cannot loop, so the loop is
                                    // switched off and NullLoop is raised.
                                    if (!isBeginPlayIndex)
                                    {
                                        vcCurrent.Looped = false;
                                        OnNullLoop(viewIndex);
                                    }

                                    // Restart when a normal range (begin < end) has the position
                                    // outside it, or when a wrapped range (begin > end) has the
                                    // position between end and begin, or when EOF asked to
                                    // continue looping. A position value of 0 never restarts. For
                                    // example, with begin 100 and end 400, positions 401 or 99
                                    // restart.
                                    if (isBeginPlayIndex && (((beginIndex < endIndex) && (_seconds > endIndex || _seconds < beginIndex))
                                    || (_seconds > endIndex && _seconds < beginIndex && beginIndex > endIndex || vcCurrent.ContinueLoopWhenStop)) && _seconds != 0)
                                    {

                                        // If the first file of the range is not local, a
                                        // background thread downloads and restarts the loop. There
                                        // is at most one thread per view index, because the lock
                                        // and the null-slot check guard it.
                                        if (!_getFileStatus(tempPlayList[0]))
                                        {
                                            //文件没有下载到本地
                                            lock (LoopThread)
                                                if (LoopThread[viewIndex] == null)
                                                {
                                                    temp = String.Empty;
                                                    ParameterizedThreadStart threadStart = new ParameterizedThreadStart(LoopThreadFunction);
                                                    Thread th = new Thread(threadStart);
                                                    th.IsBackground = true;
                                                    LoopThread[viewIndex] = th;

                                                    th.Start(viewIndex);

                                                }
                                        }
                                        else
                                        {
                                            try
                                            {

                                                // Without a logged-in domain the handler returns
                                                // before raising PlayTick.
                                                if (Environments.LoginDomain == null)
                                                    return;

                                                Int32 seekTimeResult = 0;
                                                // Forward play seeks to CueIn inside the range's
                                                // first file. Reverse play seeks to CueOut in the
                                                // last file only on every other restart, as
                                                // isBackLoop alternates.
                                                if (!vcCurrent.IsBackPlay)
                                                {
                                                    seekTimeResult = vcCurrent.SeekTimeFrame(vcCurrent.CueIn, vcCurrent.GetFileName( beginPlayIndex).Replace(".video", ""));
                                                }
                                                else
                                                {
                                                    if (!isBackLoop)
                                                    {
                                                        seekTimeResult = vcCurrent.SeekTimeFrame(vcCurrent.CueOut, vcCurrent.GetFileName(endPlayIndex).Replace(".video", ""));
                                                        isBackLoop = true;
                                                    }
                                                    else
                                                    {
                                                        isBackLoop = false;
                                                    }

                                                }
                                                // If the seek result is not one of the accepted
                                                // codes and the range holds a second file, playback
                                                // jumps to that second file.
                                                if (!((seekTimeResult == 0 || seekTimeResult == 5 || seekTimeResult == 1 || seekTimeResult == 9999 || seekTimeResult == 6666) || tempPlayList.Count <= 1))
                                                {

                                                    vcCurrent.JumpPlayIndex(vcCurrent.GetFileIndex(tempPlayList[1]));
                                                }
                                            }
                                            catch (Exception ex)
                                            {
                                                Outputer.WriteLog("[Alex.Kim@DivisionView]", ex);
                                            }
                                        }

                                        // After an EOF at the last file, EOF set
                                        // ContinueLoopWhenStop. The flag is consumed here and play
                                        // resumes.
                                        if (vcCurrent.ContinueLoopWhenStop)
                                        {
                                            vcCurrent.ContinueLoopWhenStop = false;
                                            vcCurrent.Play();
                                        }
                                    }
                                }
                            }
                            else if (_DoLoopSyncPlayBack != null && vcCurrent.CueIn != "" && vcCurrent.CueOut != "" &&
                                     DateTimeUtil.SumSecond(temp) > DateTimeUtil.SumSecond(vcCurrent.CueOut))
                            {
                                _DoLoopSyncPlayBack();
                            }
                        }


                        if (!Environments.IsSyncPlay)     //syncPlay play back failed，we can make sure switch back and forth in the beginning
                        {
                            // A looping tile paused at 00:00:00 is sent back to CueIn. If that
                            // seek fails and the range has more files, playback jumps to the
                            // second one.
                            if (vcCurrent.Looped && vcCurrent.CueIn != "" && vcCurrent.CueOut != "" && vcCurrent.CurrentPlayState == PlayStateType.Pause && temp == "00:00:00")
                            {
                                Int32 beginPlayIndex = vcCurrent.GetFileIndex(this.GetFileItem(viewIndex, vcCurrent.CueIn));
                                Int32 endPlayIndex = vcCurrent.GetFileIndex(this.GetFileItem(viewIndex, vcCurrent.CueOut));

                                Boolean isBeginPlayIndex = false;
                                List<String> tempPlayList = new List<String>();
                                for (Int32 i = beginPlayIndex; i <= endPlayIndex; i++)
                                {
                                    Int32 fileIndex = vcCurrent.GetFileIndex(vcCurrent.PlayList[i]);
                                    if (!isBeginPlayIndex)
                                    {
                                        if (vcCurrent.ServerFileList.Contains(fileIndex))
                                        {
                                            isBeginPlayIndex = true;
                                        }

                                    }
                                    tempPlayList.Add(vcCurrent.PlayList[i]);
                                }
                                Int32 seekTimeResult = vcCurrent.SeekTimeFrame(vcCurrent.CueIn, vcCurrent.GetFileName(vcCurrent.GetFileIndex(this.GetFileItem(viewIndex, vcCurrent.CueIn))).Replace(".video", ""));
                                if (!((seekTimeResult == 0 || seekTimeResult == 5 || seekTimeResult == 1 || seekTimeResult == 9999 || seekTimeResult == 6666) || tempPlayList.Count <= 1))
                                {

                                    vcCurrent.JumpPlayIndex(vcCurrent.GetFileIndex(tempPlayList[1]));
                                }
                            }

                        }
                        for (Int32 i = 0; i < playTimes.Length; i++)
                        {
                            OnPlayTick(new PlayTickEventArgs(playTimes));
                        }

                    }
                }
            }
            catch (Exception ex)
            {
                Outputer.WriteLine("[Alex.Kim@DivisionView@vct_OnUpdatePlayPosition]", ex);
            }

        }
        /// <summary>
        /// ViewFocused is raised before ViewGotFocus.
        /// </summary>
        private void ViewControl_GotFocus(object sender, EventArgs e)
        {
            ViewControl vct = sender as ViewControl;
            OnViewFocused(vct);
            OnViewGotFocus(vct);
        }

        /// <summary>
        /// Handles the end of a playback file. Normal mode moves to the neighbouring server file or
        /// ends playback. Frame-by-frame mode does the same in the last frame-step direction. Sync
        /// play only checks whether the primary channel has reached its last item.
        /// </summary>
        private void ViewControl_OnEOF(object sender, _DViewControlEvents_OnEOFEvent e)
        {
            ViewControl vct = sender as ViewControl;
            if (vct.IsFrameByFrameMode() == 0)
            {
                if (!Environments.IsSyncPlay)
                {
                    Outputer.WriteLog("[JORDAN.LEE]", "EOF time->{0}", DateTime.Now.Millisecond); 
                    Int32 viewIndex = GetViewIndex(vct);
                    Int32 index = GetViewIndex(vct);
                    if (!vct.IsBackPlay)
                    {

                        // At the last file a looping tile sets ContinueLoopWhenStop, and the next
                        // position update restarts the loop. Otherwise PlayEnd is raised and the
                        // tile stops with the End message.
                        if (vct.PlayIndex == vct.ServerFileList[vct.ServerFileList.Count - 1])
                        {
                            if (vct.Looped)
                            {
                                vct.ContinueLoopWhenStop = true;
                            }
                            else
                            {
                                OnPlayEnd(new ViewControlEventArgs(index, 0, 0));
                                vct.Stop();
                                vct.ShowOSDMessage(ConnectStateType.End);
                            }
                        }
                        else
                        {
                            // PlayEnd carries PlayIndex + 1, while the jump goes to the next entry
                            // of ServerFileList, which can be a higher number.
                            OnPlayEnd(new ViewControlEventArgs(index, vct.PlayIndex + 1, 0));
                            Boolean waitingLoadFile = false;
                            if (vct.ServerFileList.IndexOf(vct.PlayIndex) != vct.ServerFileList.Count - 1)
                            {

                                vct.JumpPlayIndex(vct.ServerFileList[vct.ServerFileList.IndexOf(vct.PlayIndex) + 1]);
                                waitingLoadFile = true;
                            }



                            if (vct.PlayIndex == vct.ServerFileList[vct.ServerFileList.Count - 1])
                            {
                                if (!waitingLoadFile)
                                    vct.Stop(true);
                            }
                        }

                    }
                    else
                    {
                        if (vct.PlayIndex == vct.ServerFileList[0])
                        {
                            if (vct.Looped)
                            {
                                vct.ContinueLoopWhenStop = true;
                            }
                            else
                            {
                                OnPlayEnd(new ViewControlEventArgs(index, 0, 0));
                                vct.Stop(true);
                                vct.ShowOSDMessage(ConnectStateType.End);
                            }

                        }
                        else
                        {
                            Boolean waitingLoadFile = false;
                            if (vct.PlayIndex != vct.ServerFileList[0])
                            {
                                waitingLoadFile = true;
                                // BackJumpFlag makes DownloadDataReadyCallBack play the new file
                                // from its start without seeking to CurrentSeekTime.
                                vct.BackJumpFlag = true;//when back play is auto,initial playindex and then closecurrentvideo
                                vct.JumpPlayIndex(vct.ServerFileList[vct.ServerFileList.IndexOf(vct.PlayIndex) - 1]);
                            }
                            // Checked after the jump. Reaching the first server file shows an
                            // alarm.
                            if (vct.PlayIndex == vct.ServerFileList[0])
                            {
                                AlarmBox.Show(1311);
                            }

                        }
                    }
                }
                else
                {
                    if(Environments.Sync !=null)
                    {
                        Int32 primaryChanel = Environments.Sync.GetPrimaryChanel();
                        ViewControl vcCurrent = sender as ViewControl;
                        if (primaryChanel == _vcts.IndexOf(vcCurrent))
                        {
                            // Finds the tile with the longest playlist only as a non-null check.
                            // The sender's own playlist decides whether PlayEnd is raised for the
                            // primary channel.
                            Int32 maxCount = 0;
                            ViewControl primaryVc = null;
                            foreach(ViewControl vc in _vcts)
                            {
                                if(vc.PlayList!=null && vc.PlayList.Count>maxCount)
                                {
                                    maxCount = vc.PlayList.Count;
                                    primaryVc = vc;
                                }
                            }

                            if(primaryVc!=null)
                            {
                                ViewControl sendVc = sender as ViewControl;
                                if (sendVc.PlayIndex >= sendVc.PlayList.Count - 1)
                                {
                                    OnPlayEnd(new ViewControlEventArgs(primaryChanel, 0, 0));
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                if (!Environments.IsSyncPlay)
                {
                    Int32 viewIndex = GetViewIndex(vct);
                    Int32 index = GetViewIndex(vct);
                    // Direction value 0 steps toward later files. Any other value steps toward
                    // earlier files.
                    if (vct.LastFrameByFrameOritation() == 0)
                    {
                        Outputer.WriteLine("RileyStone@Eof", "LastFrameByFrameOritation()==0");
                        if (vct.PlayIndex == vct.ServerFileList[vct.ServerFileList.Count - 1])
                        {
                            vct.CancelFrameByFrameMode();
                            OnPlayEnd(new ViewControlEventArgs(index, 0, 0));
                            vct.Stop();
                            vct.ShowOSDMessage(ConnectStateType.End);
                        }
                        else
                        {
                            // IsBackPlay is cleared so that the next file initializes forward,
                            // then restored, and frame mode is re-entered on the new file.
                            Boolean bIsBackplay = vct.IsBackPlay;
                            if (vct.IsBackPlay == true)
                            {
                                vct.IsBackPlay = false;
                            }

                            if (vct.IsLocalModel)
                            {
                                vct.InitializePlayBack(vct.ServerFileList[vct.ServerFileList.IndexOf(vct.PlayIndex) + 1]);
                                vct.IsBackPlay = bIsBackplay;
                                vct.CancelFrameByFrameMode();

                                vct.SetFrameByFrameMode();

                            }
                            else
                            {
                                vct.JumpPlayIndex(vct.ServerFileList[vct.ServerFileList.IndexOf(vct.PlayIndex) + 1]);
                            }
                        }
                    }
                    else
                    {
                        Outputer.WriteLine("RileyStone@Eof", "LastFrameByFrameOritation()==1");
                        if (vct.PlayIndex == vct.ServerFileList[0])
                        {
                            vct.CancelFrameByFrameMode();
                            OnPlayEnd(new ViewControlEventArgs(index, 0, 0));
                            vct.Stop();
                            vct.ShowOSDMessage(ConnectStateType.End);
                        }
                        else
                        {
                            // IsBackPlay is forced on when stepping back and is not restored
                            // afterward.
                            Boolean bIsBackplay = vct.IsBackPlay;
                            if (vct.IsBackPlay == false)
                            {
                                vct.IsBackPlay = true;
                            }

                            if (vct.IsLocalModel)
                            {
                                vct.PlayFile(vct.GetFileName(vct.ServerFileList[vct.ServerFileList.IndexOf(vct.PlayIndex) - 1]));
                            }
                            else
                            {
                                vct.JumpPlayIndex(vct.ServerFileList[vct.ServerFileList.IndexOf(vct.PlayIndex) - 1]);
                            }
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Called when a tile reaches an empty file. The status query may start a download for the
        /// file at PlayIndex. Playback then starts from the file's beginning if it initializes, or
        /// the tile moves on to the next file automatically.
        /// </summary>
        private void ViewControl_LoadEmptyFile(object sender, OrderType order)
        {
            ViewControl vc = sender as ViewControl;
            Int32 viewIndex = GetViewIndex(vc);
            Int32 index = vc.PlayIndex;

            String fileItem = vc.GetFileItem(index);

            String downFileName = "";

            _downloadedCallBack = new DelegateOfDoubleIntString(DownloadedCallBack);
            _downloadFaileCallBack = new DelegateOfDoubleIntReturnBoolean(DownloadFaileCallBack);
            _downloadingCallBack = new DelegateOfTripleIntDateTime(DownloadingCallBack);
            _downloadDataReadyCallBack = new DelegateOfDoubleIntString(DownloadDataReadyCallBack);
            DownloadStateType dst = ReplayFileManager.GetReplayFileStatus(ReplayType.VideoClip, fileItem,
                                                                          out downFileName,
                                                                          viewIndex, index,
                                                                          _downloadingCallBack,
                                                                          _downloadedCallBack,
                                                                          _downloadFaileCallBack,
                                                                          _downloadDataReadyCallBack,
                                                                          vc.IsLocalModel, vc, 0);

            if (vc.InitializePlayBack(index))
            {
                if (!vc.IsBackPlay)
                {
                    vc.SeekToBegin();
                }
                vc.PlayContinue();
            }
            else
            {
                vc.JumpPlayOrder(OrderType.Next, true);
            }

        }
        #endregion
        private void DivisionView_Load(object sender, EventArgs e)
        {
            // Dictionary.Add throws on an existing key, so the count check stops a second Load
            // from adding keys 0–3 again.
            if (this.LoopThread.Count != 4)
            {
                LoopThread.Add(0, null);
                LoopThread.Add(1, null);
                LoopThread.Add(2, null);
                LoopThread.Add(3, null);
            }

            if (ViewLoopState.Count != 4)
            {
                ViewLoopState.Add(0, false);
                ViewLoopState.Add(1, false);
                ViewLoopState.Add(2, false);
                ViewLoopState.Add(3, false);
            }
        }

        #region Load 
        private void Environments_LoadViewConfigSuccess(object sender, int e)
        {
            // Only result 0 loads the view config and saves the logout state.
            if (e == 0)
            {
                LoadViewConfigSuccess();
                RecordLogoutState(false);
            }
        }
        private void Environments_ViewUpdated(object sender, ViewUpdateEventArgs e)
        {
            // When a sequence-type view that is on screen is reinitialized, Environments is asked
            // to play it again.
            if (e.UpdateType == ViewUpdateType.ReInitialize && e.NewView.ViewType == ViewType.Sequence)
            {
                if (_currentView != null &&
                     _currentView.ViewType == ViewType.Sequence
                     && _currentView.ViewId == e.NewView.ViewId)
                    Environments.OnSMRPlayView(e.NewView, false);
                
            }
        }
        private void vct_BeforeShowPlaybackClearMenu(object sender, BeforeShowPlaybackClearMenuEvenArgs e)
        {
            if (BeforeShowPlaybackClearMenu != null) BeforeShowPlaybackClearMenu(sender, e);
        }

        private void vct_ClickPlaybackClear(object sender, EventArgs e)
        {
            if (ClickPlaybackClear != null) ClickPlaybackClear(sender, e);
        }

        void vct_OnVideoDeleted(object sender, _DViewControlEvents_OnVideoDeletedEvent e)
        {
            ViewControl vc = sender as ViewControl;
            // A tile without a camera shows the disabled message, or the not-recording message in
            // sync play. A tile with a camera shows the no-data message.
            if (String.IsNullOrEmpty(vc.ServerId) || vc.CameraId == -1)
            {
                if (Environments.IsSyncPlay)
                {
                    vc.ShowOSDMessage(ConnectStateType.SyncCameraNotRecording);
                }
                else
                {
                    vc.ShowOSDMessage(ConnectStateType.Disabled);
                }
            }
            else
            {
                vc.ShowOSDMessage(ConnectStateType.NVRServerNoVideoDataToPlayback);
            }
        }

        /// <summary>
        /// For each non-primary screen that has a saved "screen" node under its trimmed name, finds
        /// the view with the saved id and sends a clone through SendSecondScreenProcessEventHandle.
        /// Only the first matching view per screen is sent.
        /// </summary>
        private void loginSendToSecondScreen()
        {
            OSUtil.StopUxSmsService();

            Environments.OnLoginReadEmapConfigInfoEvent(new LoginReadEmapConfigInfoEventArgs());

            String path = FileManager.GetUserConfigFileName("CurrentViewConfig.xml");
            Screen[] sc = Screen.AllScreens;
            List<XmlNodeInfor> list = XmlUtil.GetAllNodes(path, "Screen");
            for (int i = 0; i < sc.Length; i++)
            {
                if (!sc[i].Primary)
                {
                    KeyValuePair<string, string> kvp = new KeyValuePair<string, string>("screenName", Environments.TrimScreenName(sc[i]));
                    if (XmlUtil.GetNode(path, "screen", kvp) != null)
                    {
                        XmlNodeInfor xml = XmlUtil.GetNode(path, "screen", kvp);
                        string viewid = xml.GetProperty("viewId", "");
                        foreach (ViewInfor vi in Environments.ViewList)
                        {
                            if (vi.ViewId.ToString() == viewid)
                            {
                                ViewInfor selectviewinfor = (ViewInfor)vi.Clone();
                                string temps = Environments.TrimScreenName(sc[i]);
                                if (this.SendSecondScreenProcessEventHandle != null)
                                    this.SendSecondScreenProcessEventHandle(null, new SendSecondScreenProcessEventAgrs(selectviewinfor, temps));
                                // Sleeps five seconds after each screen on the calling thread,
                                // which is the UI thread when called from LoadViewConfigSuccess.
                                System.Threading.Thread.Sleep(5000);
                                break;
                            }
                        }
                    }
                }
            }
        }

   

        /// <summary>
        /// Runs on the UI thread after the view config loads. It either applies queued camera
        /// assignments to the default view, or restores the saved view or sequence and shows it.
        /// </summary>
        private void LoadViewConfigSuccess()
        {
            if (this.InvokeRequired)
            {
                DelegateNone temp = LoadViewConfigSuccess;
                this.Invoke(temp);
            }
            else
            {
                // Returns at once for the series named in the check.
                if (Environments.SeriesName == "NVR") return;
                if (Environments.IsUpdateDefaultView)
                {
                    try
                    {
                        // Queued cameras apply only while the default view id is shown. Each key
                        // is a cell index: the tile at that index is tagged and started if it is
                        // in the current layout, and the matching ViewCell is updated.
                        if (_currentView != null && _currentView.ViewId == 12345L)
                        {
                            foreach (KeyValuePair<Int32, CameraInfor> item in Environments.AddCameraToViewList)
                            {
                                Int32 index = item.Key;
                                CameraInfor camera = item.Value;
                                if (index >= 0 && index < _vcts.Count)
                                {
                                    ViewControl vc = this.Vcts[index];
                                    if (vc != null)
                                    {
                                        vc.Tag = camera;
                                        if (dvtMain != null)
                                        {
                                            List<ViewControl> vcs = dvtMain.GetViewControlList();
                                            if (vcs.Contains(vc))
                                            {
                                                vc.InitializeLiveView();
                                            }
                                        }
                                    }

                                }
                                if (this._currentView.ViewCells != null && index >= 0 && index < this._currentView.ViewCells.Count)
                                {
                                    ViewCellInfor viewCell = this._currentView.ViewCells[index];
                                    viewCell.CameraId = camera.CameraId;
                                    viewCell.OmnicomPort = camera.Owner.OmnicomPort;
                                    viewCell.ServerId = camera.Owner.ServerId;
                                }
                            }
                            ViewControl vct = GetViewControl();
                            if (vct != null)
                            {
                                OnViewFocused(vct);
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        Outputer.WriteLog("[Alex.Kim@DivisionView@LoadViewConfigSuccess@Environments.IsUpdateDefaultView=True]", e);
                    }
                    // Runs after the try block, so the queue is emptied even when applying it
                    // threw.
                    Environments.AddCameraToViewList.Clear();
                }
                else
                {

                    switch (_playType)
                    {
                        case PlayType.Liveview:
                            TimerUtil.Stop(tmrSwitch);
                            this.TotalPageNum = 1;
                            if (Environments.ProductType == ProductType.SMR8000SIM) dvtMain.SwitchFullSpotToNormal();
                            List<String> assignedViewIds = Environments.GetAccountViews();

                            String path = FileManager.GetUserConfigFileName("CurrentViewConfig.xml");
                            XmlNodeInfor typeNode = XmlUtil.GetNode(path, "type");

                            ViewSequenceInfor sequence = null;
                            // At login the saved type decides the restore. Type 0 keeps nothing,
                            // type 1 finds the view by saved id, and type 2 puts the saved
                            // sequence in Tag. The flag is cleared so that later config loads skip
                            // this step.
                            if (Environments.IsLoginFlag)
                            {
                                if (typeNode.NodeValue.ToString() == "0")//点过exit按钮没有切换过pane
                                {
                                    ;
                                }
                                else if (typeNode.NodeValue.ToString() == "1") //1就是切换过pan但这个pan是view的
                                {
                                    XmlNodeInfor currentView = XmlUtil.GetNode(path, "viewId");
                                    foreach (ViewInfor vi in Environments.ViewList)
                                    {
                                        if (vi.ViewId.ToString() == currentView.NodeValue)
                                        {
                                            _currentView = vi;
                                            break;
                                        }
                                    }
                                }
                                else if (typeNode.NodeValue.ToString() == "2") //2是sequence的
                                {
                                    XmlNodeInfor currentSequencesNode = XmlUtil.GetNode(path, "sequencesId");
                                    sequence = Environments.SequenceList.Find((sequenceinfo) => { return sequenceinfo.SequenceId == Convert.ToInt64(currentSequencesNode.NodeValue); });
                                    this.Tag = sequence;
                                }
                                Environments.IsLoginFlag = false;
                            }
                            else
                            {
                                if (Environments.ProductType == ProductType.SMR8000SIM)
                                {
                                    if (_currentView != null)
                                    {
                                        // For the product type in the check, a later config load
                                        // leaves any current view other than id 123456 as it is.
                                        if (_currentView.ViewId != 123456L) return;
                                    }
                                }
                            }
                            // Runs at most twice. A sequence in Tag that still exists is restored
                            // and ends the loop. A missing one clears Tag and loops once to choose
                            // a plain view.
                            while (true)
                            {
                                if (this.Tag != null)
                                {

                                    sequence = this.Tag as ViewSequenceInfor;
                                    sequence = Environments.SequenceList.Find((tempSequnce) => { return tempSequnce.SequenceId == sequence.SequenceId; });

                                    if (sequence != null)
                                    {
                                        _currentView = sequence.Views[0];
                                        this.Tag = sequence;
                                        if (Environments.IsSMR8000 || Environments.IsSMR6000)
                                        {
                                            Boolean hasTwoByTwo = false;
                                            foreach (ViewInfor sequenceView in sequence.Views)
                                            {
                                                if (sequenceView.Style == "2x2")
                                                {
                                                    hasTwoByTwo = true;
                                                    break;
                                                }
                                            }
                                            // Enable4High is false if any view in the sequence has
                                            // style "2x2", and true otherwise.
                                            if (hasTwoByTwo) Environments.Enable4High = false; else Environments.Enable4High = true;
                                        }
                                        _currentView = sequence.Views.Find((view) => { return view.ViewId == _currentView.ViewId; });
                                        if (sequence.Views.Count > 0)
                                        {
                                            if (_currentView == null)
                                            {
                                                _currentView = sequence.Views[0];
                                            }
                                            _switchType = SwitchViewType.RootSequence;
                                            // The timer starts only while live view is the active
                                            // play type. Otherwise StartSwitchTimer can start it
                                            // later from the saved flag.
                                            _needToStartSwitchTimer = true;
                                            if (Environments.PlayType == PlayType.Liveview)
                                            {
                                                StartSwitchTimer();
                                            }
                                            // Listeners see the restored sequence as if it had
                                            // been dropped on cell 0. The drop handler itself is
                                            // not run.
                                            OnDivisionDragDrop(new DivisionDragDropEventArgs(0, sequence));
                                        }
                                        break;
                                    }
                                    else
                                    {
                                        this.Tag = null;
                                        continue;
                                    }
                                }

                                if (Environments.ViewList.Count > 0)
                                {
                                    // Members of the two groups in the condition may open any
                                    // view: the current one if it still exists, else the first.
                                    // Other accounts are limited to their assigned view ids, and
                                    // no assigned ids means no view.
                                    if (Environments.LoginAccount.Group == "GF_AGP_ADMIN" || Environments.LoginAccount.Group == "GF_AGP_POWER_USER")
                                    {
                                        if (_currentView == null)
                                        {
                                            _currentView = Environments.ViewList[0];
                                        }
                                        else
                                        {
                                            _currentView = Environments.ViewList.Find((viewInfor) => { return viewInfor.ViewId == _currentView.ViewId; });
                                            if (_currentView == null)
                                            {
                                                _currentView = Environments.ViewList[0];
                                            }
                                        }
                                    }
                                    else
                                    {
                                        if (assignedViewIds.Count > 0)
                                        {
                                            if (_currentView == null)
                                            {
                                                _currentView = Environments.ViewList.Find((view) => { return view.ViewId.ToString() == assignedViewIds[0]; });
                                            }
                                            else
                                            {
                                                if (assignedViewIds.Contains(_currentView.ViewId.ToString()))
                                                {
                                                    _currentView = Environments.ViewList.Find((tempView) => { return tempView.ViewId == _currentView.ViewId; });
                                                }
                                                else
                                                {
                                                    _currentView = Environments.ViewList.Find((tempView) => { return tempView.ViewId.ToString() == assignedViewIds[0]; });
                                                }
                                            }
                                        }
                                        else
                                        {
                                            _currentView = null;
                                        }
                                    }
                                }
                                else
                                {
                                    _currentView = null;
                                }
                                if (Environments.IsSMR8000 || Environments.IsSMR6000)
                                {
                                    if (_currentView != null)
                                    {
                                        if (_currentView.Style == "2x2") Environments.Enable4High = false; else Environments.Enable4High = true;
                                    }
                                }
                                break;
                            }


                            // Clearing the child view makes the next SwitchChildScreen rebuild the
                            // layout instead of turning a page.
                            _currentChildView = null;
                            if (Environments.PlayType == PlayType.Liveview)
                            {
                                this.SwitchScreenByCurrentView();
                            }
                            if (_currentView != null)
                            {
                                if (Environments.ProductType == ProductType.SMR)
                                {
                                    loginSendToSecondScreen();

                                }
                            }
                            break;
                        case PlayType.Playback:
                            break;
                    }
                }

            }
        }

        #endregion
        #region 主系统Event
        private void Environments_LogoutNVRServer(object sender, ServerInfor e)
        {
            LogoutNVRServer(e);
        }

        /// <summary>
        /// Marshals to the UI thread, then stops live view on every tile, on any page, whose camera
        /// belongs to the server, and marks it offline.
        /// </summary>
        private void LogoutNVRServer(ServerInfor server)
        {

            if (this.InvokeRequired)
            {
                DelegateOfServerInfor temp = LogoutNVRServer;
                this.Invoke(temp, new object[] { server });
            }
            else
            {
                CameraInfor camera = null;
                foreach (ViewControl vc in _vcts)
                {
                    camera = vc.Tag as CameraInfor;
                    if (camera != null)
                    {
                        if (camera.Owner.ServerId == server.ServerId)
                        {
                            vc.UninitializeLiveView(true);
                            vc.CurrentConnectState = ConnectStateType.DomainServerOffline;
                        }
                    }
                }
            }
        }



        /// <summary>
        /// Removes the 14 Environments handlers added by a live-view constructor. A new delegate
        /// for the same method and target removes the earlier one. Without this, the static events
        /// would keep calling into the disposed control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && _playType == PlayType.Liveview)
            {
                Environments.LogoutNVRServer -= new EventHandlerOfServerInfor(Environments_LogoutNVRServer);
                Environments.LoginServerAdded -= new EventHandlerOfServerInfor(Environments_LoginServerAdded);
                Environments.ViewAdded -= new EventHandlerOfViewInfor(Environments_ViewAdded);
                Environments.LoadViewConfigSuccess -= new EventHandlerOfInt(Environments_LoadViewConfigSuccess);
                Environments.ViewDeleted -= new EventHandlerOfViewInfor(Environments_ViewDeleted);
                Environments.SequenceDeleted -= new EventHandlerOfSequenceInfor(Environments_SequenceDeleted);
                Environments.SequenceUpdated -= new EventHandlerOfSequenceInfor(Environments_SequenceUpdated);
                Environments.isContinueSSTimer -= new EventHandlerOfBoolean(Environments_isContinueSSTimer);
                Environments.stopDeleteCamera -= new EventHandlerOfCameraInfor(Environments_stopDeleteCamera);
                Environments.DefaultAudioUpdated -= new EventHandler(Environments_DefaultAudioUpdated);
                Environments.LogoutDomainServer -= new EventHandler(Environments_LogoutDomainServer);
                Environments.ViewUpdated -= new ViewUpdateEventHandler(Environments_ViewUpdated);
                Environments.CameraDeleted -= new EventHandlerOfCameraInfor(Environments_CameraDeleted);
                Environments.ServerOnlineStatusChanged -= new EventHandlerOfServerInfor(Environments_ServerOnlineStatusChanged);
            }
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Stops the stream on each tile showing the camera and marks it used and disabled.
        /// </summary>
        private void Environments_stopDeleteCamera(object sender, CameraInfor e)
        {
            foreach (ViewControl vc in _vcts)
            {
                CameraInfor camera = vc.Tag as CameraInfor;
                if (camera != null)
                {
                    if (camera.Owner.ServerId == e.Owner.ServerId && camera.CameraId == e.CameraId)
                    {
                        vc.UninitializeLiveView(false);
                        vc.IsUsed = true;
                        vc.CurrentConnectState = ConnectStateType.Disabled;

                    }
                }
            }
        }
        private void Environments_LoginServerAdded(object sender, ServerInfor e)
        {
            switch (_playType)
            {
                case PlayType.Liveview:
                    // When a server login is added in live view, focus is set on the current tile.
                    ViewControl vc = GetViewControl();
                    if (vc != null)
                        vc.Focused = true;
                    break;
                default:
                    break;
            }
        }
        #endregion
        #region DS Event
        /// <summary>
        /// Live view: a null view toggles full screen, and any other view becomes the child layout.
        /// Playback: a null view toggles full screen, and any other view switches to full spot
        /// without using its contents. Events for the other play type are ignored.
        /// </summary>
        private void DivisionControl_DivisionChange(object sender, DivisionChangeEventArgs e)
        {
            switch (_playType)
            {
                case PlayType.Liveview:
                    if (e.PlayType == PlayType.Liveview)
                    {
                        if (e.View == null)
                        {
                            this.dvtMain.SwitchFullScreen();
                        }
                        else
                        {
                            this.SwitchChildScreen(e.View);
                        }
                    }
                    break;
                case PlayType.Playback:
                    if (e.PlayType == PlayType.Playback)
                    {
                        if (e.View == null)
                        {
                            this.dvtMain.SwitchFullScreen();
                        }
                        else
                        {
                            this.dvtMain.SwitchFullSpot();
                        }
                    }
                    break;
                default:
                    break;
            }
        }

        private void DivisionControl_RevertDivision(object sender, BeforeChangeEventArgs e)
        {
            // For the product types in the check, a 2x2 root view needs CheckFloatWindow4Hight to
            // pass. A failure cancels the change with an alarm, and any other style turns
            // Enable4High back on.
            if (Environments.IsSMR8000 || Environments.IsSMR6000)
            {
                if (_currentView != null && _currentView.Style=="2x2")
                {
                    
                    if (!Environments.CheckFloatWindow4Hight())
                    {
                        e.Cancel = true;
                        AlarmBox.Show( this, 2299, AlarmType.Error);
                        return;
                    }
                    Environments.Enable4High = false;
                }
                else
                {
                    Environments.Enable4High = true;
                }

            }
            // A sequence is rebuilt through PlaySequenceEx. Any other view becomes its own child
            // layout, which shows all its cells on one page.
            if (_currentView.ViewType == ViewType.Sequence)
                PlaySequenceEx(_currentView);
            else
                SwitchChildScreen(_currentView);
        }



        void DivisionControl_TurnPage(object sender, PageChangeEventArgs e)
        {
            TurnPage(e.PageNo, e.IsPlayBack);
        }

        private void DivisionControl_AutoTurnPageEnabled(object sender, Int32 e)
        {
            EnableAutoTurnPage(e);
        }

        #endregion
        #region 主Sequence及View配置变化Event
        /// <summary>
        /// Only the sequence running in Tag matters. It is stopped and torn down, and the first
        /// view of the list is shown when one exists.
        /// </summary>
        private void Environments_SequenceDeleted(object sender, ViewSequenceInfor e)
        {
            ViewSequenceInfor sequence = this.Tag as ViewSequenceInfor;
            if (sequence != null)
            {
                if (sequence.SequenceId == e.SequenceId)
                {
                    TimerUtil.Stop(tmrSwitch);
                    UninitializeControl();
                    List<ViewInfor> list = Environments.ViewList;
                    if (list.Count > 0)
                    {
                        this.Tag = null;
                        this._currentView = list[0];
                        SwitchScreen(list[0]);
                    }
                }
            }
            RecordLogoutState(false);
        }

        /// <summary>
        /// Replaces the running sequence with its updated copy and restarts from its first view
        /// with that view's interval, but only if a view is on screen.
        /// </summary>
        private void Environments_SequenceUpdated(object sender, ViewSequenceInfor e)
        {
            ViewSequenceInfor sequence = this.Tag as ViewSequenceInfor;
            if (sequence != null)
            {
                if (sequence.SequenceId == e.SequenceId)
                {
                    this.Tag = e;
                    if (_currentView != null)
                    {
                        TimerUtil.Stop(tmrSwitch);
                        if (e.Views.Count > 0)
                        {
                            _currentView = e.Views[0];
                            SwitchScreen(_currentView);
                            AutoSwitch(_currentView.Interval);
                        }
                    }
                }
            }
            RecordLogoutState(false);
        }

        private void Environments_ViewDeleted(object sender, ViewInfor e)
        {
            if (e.PlayType != PlayType.Liveview)
            {
                return;
            }
            // The candidate list is every view, or the running sequence's views when it has any.
            List<ViewInfor> list = Environments.ViewList;
            if (this.Tag != null && this.Tag is ViewSequenceInfor)
            {
                ViewSequenceInfor viewSequence = this.Tag as ViewSequenceInfor;
                if (viewSequence.Views != null && viewSequence.Views.Count != 0) list = viewSequence.Views;
            }
            if (list.Count == 0)
            {
                TotalPageNum = 1;
                UninitializeControl();
            }
            else
            {
                // When the shown view was deleted, the view now at the deleted view's index
                // becomes the candidate, wrapping to 0 at the end. It is accepted only if the tile
                // limit and the 4-high check allow it.
                if (_currentView != null && e.ViewId == _currentView.ViewId)
                {

                    TotalPageNum = 1;
                    int sequenceIndex = e.Index;
                    ViewInfor tempView = null;
                    if (sequenceIndex == list.Count)
                    {
                        tempView = list[0];
                    }
                    else
                    {
                        tempView = list[sequenceIndex];
                    }
                    bool isFindNextView = true;
                    bool isHaveTotalWall = true;
                    bool isHave4High = true;
                    int forCount = 0;
                    while (isFindNextView)
                    {
                        bool isHas4High = false;
                        if (Environments.IsSMR8000 || Environments.IsSMR6000)
                        {
                            if (tempView.Style == "2x2")
                            {
                                if (!Environments.CheckFloatWindow4Hight())
                                {
                                    isHas4High = true;
                                }
                                else
                                {
                                    isHas4High = false;
                                }
                            }
                            else
                            {
                                isHas4High = false;
                            }
                        }
                        // GetProcessFloatWindowViewCount must be set, because the delegate is
                        // called without a null check.
                        int totalViewCount = getCurrentTotalViewCount();
                        totalViewCount += GetProcessFloatWindowViewCount();
                        int nowViewctrlNum = this._vcts.Count;
                        int nextViewcrtlNum = tempView.DivisionNum;
                        if(tempView!=null)
                        {
                            if (tempView.ViewType == ViewType.Sequence) nextViewcrtlNum = Environments.GetViewStyleDivisionNum(tempView.Style);
                        }
                        // A candidate needing no more tiles than are now used is accepted at once.
                        // A larger one must keep the total within 72. For example, 16 tiles here
                        // plus 50 float tiles, swapping 16 for 25, gives 75, so that candidate is
                        // skipped.
                        if (nextViewcrtlNum > nowViewctrlNum || isHas4High)
                        {
                            //it is possible that total channel number is 68,but webview max 
                            if ((totalViewCount - nowViewctrlNum + nextViewcrtlNum > 72) || isHas4High)
                            {
                                //继续切view
                                isFindNextView = true;
                                if (list.Count == 1)
                                {

                                    if (totalViewCount - nowViewctrlNum + nextViewcrtlNum > 72)
                                        isHaveTotalWall = false;
                                    else if (isHas4High)
                                        isHave4High = false;
                                    break;
                                }
                                // Candidates are tried in a cycle. After list.Count tries, or at
                                // once with a single view, the search stops and records which
                                // check failed.
                                forCount++;
                                if (forCount >= list.Count)
                                {
                                    if (totalViewCount - nowViewctrlNum + nextViewcrtlNum > 72)
                                        isHaveTotalWall = false;
                                    else if (isHas4High)
                                        isHave4High = false;
                                    break;
                                }
                                sequenceIndex++;
                                if (sequenceIndex >= list.Count)
                                    sequenceIndex = 0;
                                tempView = list[sequenceIndex];
                            }
                            else
                            {
                                isFindNextView = false;
                            }
                        }
                        else
                        {
                            isFindNextView = false;
                        }
                    }
                    if (isHaveTotalWall && isHave4High)
                    {
                        _currentView = tempView;
                        SwitchScreen(tempView);
                    }
                    else
                    {
                        // With no acceptable view, the failed limit is reported and the grid is
                        // emptied.
                        if (!isHaveTotalWall)
                            AlarmBox.Show(2208, AlarmType.Error, 72);
                        else if (!isHave4High)
                            AlarmBox.Show(this, 2299, AlarmType.Error);
                        UninitializeControl();
                    }
                }

            }
            RecordLogoutState(false);
        }
        void Environments_isContinueSSTimer(object sender, Boolean e)
        {
            this.isContinueSSTimer = e;
        }
        #endregion
        /// <summary>
        /// Download complete. If the file is on disk, Downloaded is raised with gauge 0, and the
        /// gauge entry is created at 100 if missing. This uses the page-adjusted GetViewControl,
        /// while DownloadDataReadyCallBack indexes _vcts directly.
        /// </summary>
        private void DownloadedCallBack(int viewIndex, int downIndex, string fileName)
        {
            ViewControl vc = GetViewControl(viewIndex);
            vc.HideOSDMessage();
            if (File.Exists(fileName + ".video"))
            {
                if (!_downGuages.ContainsKey(viewIndex))
                {
                    _downGuages.Add(viewIndex, 100);
                }
                OnDownloaded(new ViewControlEventArgs(viewIndex, downIndex, 0));
            }
        }

        /// <summary>
        /// Failure callback for a download. It always returns true in sync play, and true otherwise
        /// only when the user chooses Yes on the second prompt.
        /// </summary>
        private Boolean DownloadFaileCallBack(int viewIndex, int downIndex, string fileName)
        {
            if (!Environments.IsSyncPlay)
            {
                ViewControl vc = GetViewControl(viewIndex);
                vc.HideOSDMessage();

                DialogResult result;
                // A missing file that the server lists triggers an offer to refresh the tile's
                // server file list. The code then waits 500 ms and clears the pending seek time.
                if (!File.Exists(fileName + ".video") && vc.ServerFileList.Contains(downIndex))
                {
                    Outputer.WriteLog("[JORDAN.LEE]", "File name is exists-->{0}", File.Exists(fileName + ".video"));
                    result = AlarmBox.Show(1541, 10000, AlarmType.YesNo,
                              (viewIndex + 1).ToString());
                    if (result == DialogResult.Yes)
                    {
                        OnUpdateServerFileList(viewIndex);
                        System.Threading.Thread.Sleep(500);
                        vc.CurrentSeekTime = "";
                    }
                    return false;
                }
                else if (!File.Exists(fileName + ".video"))
                {
                    return false;
                }
                else
                {
                    // If a file exists, the gauge resets to 0 and the user is asked. No cancels
                    // the download and raises DownloadFailure.
                    if (_downGuages.ContainsKey(viewIndex))
                    {
                        _downGuages[viewIndex] = 0;
                    }

                    result = AlarmBox.Show(1513, 10000, AlarmType.YesNo,
                        (viewIndex + 1).ToString());
                    if (result == DialogResult.Yes)
                    {
                        return true;
                    }
                    else
                    {
                        vc.DownControl.DownloadCancel();
                        OnDownloadFailure(new ViewControlEventArgs(viewIndex, downIndex, 0));
                        return false;
                    }
                }
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Resumes a tile once downloaded data is ready, outside sync play. How it resumes depends
        /// on whether the tile was paused, ended, or playing forward or in reverse. Playmode 0
        /// plays and any other value pauses.
        /// </summary>
        private void DownloadDataReadyCallBack(int downloadViewIndex, int downIndex, string fileName)
        {
            if (!Environments.IsSyncPlay)
            {
                ViewControl vc = _vcts[downloadViewIndex];

                vc.HideOSDMessage();

                Outputer.WriteLine("RileyStone@Division@DownloadDataReadyCallBack", "downloadViewIndex{0} fileIndex{1} fileName{2} vct.CurrentPlayState{3}", downloadViewIndex, downIndex, fileName, vc.CurrentPlayState);

                if (vc.CurrentPlayState == PlayStateType.Pause)
                {
                    vc.InitializePlayBack(downIndex);
                    if (vc.Playmode == 0)
                    {
                        vc.CurrentPlayState = PlayStateType.Play;
                        vc.Play();
                    }
                    else
                    {
                        vc.CurrentPlayState = PlayStateType.Pause;
                        vc.Pause();
                    }
                }

                else if (vc.CurrentPlayState == PlayStateType.End)
                {
                    // An ended tile seeks to the saved CurrentSeekTime with SeekTimeExOnly and
                    // plays only if that returns 0.
                    vc.InitializePlayBack(downIndex);
                    Int32 result = vc.SeekTimeExOnly(vc.CurrentSeekTime);
                    if (result == 0)
                    {
                        vc.Play();
                        Environments.OnbackPlayClick(true);
                    }
                    Outputer.WriteLine("RileyStone@Division@DownloadDataReadyCallBack1", " vct.CurrentPlayState == PlayStateType.Stop ret{0}", result);

                }
                else
                {

                    if (vc.IsBackPlay == false)
                    {
                        vc.InitializePlayBack(downIndex);
                        Int32 result = vc.SeekTimeFrame(vc.CurrentSeekTime);
                        if (result == 0)
                        {
                            if (vc.Playmode == 0)
                            {
                                vc.Play();
                            }
                            else
                            {
                                vc.Pause();
                            }
                        }
                    }
                    else
                    {
                        // After an automatic reverse jump, the file plays from its start without
                        // seeking. BackJumpFlag is not reset here.
                        if (vc.BackJumpFlag == true)
                        {
                            vc.InitializePlayBack(downIndex);
                            if (vc.Playmode == 0)
                            {
                                vc.Play();
                            }
                            else
                            {
                                vc.Pause();
                            }
                            Environments.OnbackPlayClick(true);
                        }
                        else
                        {
                            vc.InitializePlayBack(downIndex);
                            Int32 result = vc.SeekTimeExOnly(vc.CurrentSeekTime);
                            if (result == 0)
                            {
                                if (vc.Playmode == 0)
                                {
                                    vc.Play();
                                }
                                else
                                {
                                    vc.Pause();
                                }
                                Environments.OnbackPlayClick(true);
                            }
                        }
                    }

                    Outputer.WriteLine("RileyStone@Division@DownloadDataReadyCallBack", "DownloadDataReadyCallBack {0}  ret ", vc.CurrentSeekTime);
                }
            }
        }

        /// <summary>
        /// Collects the downloading tile plus any other tile showing the same camera and file
        /// index. Each gets the downloading message where it applies, and only changed gauge values
        /// are raised through Downloading.
        /// </summary>
        private void DownloadingCallBack(int downloadViewIndex, int downIndex, int downGuage, DateTime downFileTime)
        {
            Outputer.WriteLine("[RileyStone@DivisionView@DownloadingCallback]", "downGuage {0} {1}", downGuage.ToString(), downFileTime.ToString());

            ViewControl vctDownload = GetViewControl(downloadViewIndex);
            List<ViewControl> vcts = new List<ViewControl>();
            vcts.Add(vctDownload);
            foreach (ViewControl item in _vcts)
            {
                if (item != vctDownload)
                {
                    if (item.ServerId == vctDownload.ServerId && item.CameraId == vctDownload.CameraId && item.PlayIndex == vctDownload.PlayIndex)
                    {
                        vcts.Add(item);
                    }
                }
            }
            if (vcts.Count > 0)
            {
                foreach (ViewControl itemVc in vcts)
                {
                    Int32 viewIndex = GetViewIndex(itemVc);
                    if (!Environments.IsSyncPlay)
                    {
                        if (itemVc.CurrentSeekTime != "" || TempPauseState[viewIndex])
                        {
                            // The message appears only when the tile's pending seek time is in the
                            // same hour and ten-minute block as the file being downloaded. For
                            // example, "14:37:00" matches a file time of 14:32, because both give
                            // 30.
                            String[] temp = itemVc.CurrentSeekTime.Split(new char[] { ':' });
                            if (temp.Length > 1 && downFileTime.Hour == Int32.Parse(temp[0]) && downFileTime.Minute / 10 * 10 == Int32.Parse(temp[1]) / 10 * 10)
                            {
                                _vcts[viewIndex].ShowOSDMessage(ConnectStateType.downloadingVideoData);
                            }
                        }
                    }
                    else
                    {
                        Int32 syncstate = Environments.Sync.GetSyncPlaybackStatus();
                        if (syncstate != (int)SyncPlayback.PlaybackStatus.PlayStateType_Play)
                        {
                            if (syncstate == (int)SyncPlayback.PlaybackStatus.PlayStateType_Stop)
                            {
                                if (itemVc.CurrentPlayState == PlayStateType.End || itemVc.CurrentPlayState == PlayStateType.Stop || itemVc.CurrentPlayState == PlayStateType.Empty)
                                    itemVc.ShowOSDMessage(ConnectStateType.End);
                            }
                            else
                            {
                                itemVc.ShowOSDMessage(ConnectStateType.downloadingVideoData);
                            }
                        }
                    }
                    // An unchanged gauge returns from the whole method, so tiles later in the list
                    // get nothing for this call.
                    if (0 <= downGuage && downGuage <= 100)
                    {
                        //如果可以找到记录的下载进度，则比较和需要更新的下载进度是否一致
                        //如果一致，则不需要更新，如果不一致，则更新下载进度
                        Int32 gauge;
                        if (_downGuages.TryGetValue(viewIndex, out gauge))
                        {
                            if (gauge != downGuage)
                            {
                                _downGuages[viewIndex] = downGuage;
                            }
                            else
                            {
                                return;
                            }
                        }
                        //如果某个视图没有记录到的话，则转化为最初的无记录状态重新添加
                        else
                        {
                            _downGuages.Add(viewIndex, downGuage);
                        }

                        if (Environments.IsSyncPlay)
                        {
                            // In sync play the file index is recomputed from the tile's date and
                            // the download time.
                            downIndex = itemVc.GetFileIndex(itemVc.ServerId, itemVc.CameraId, itemVc.Year, itemVc.Month, itemVc.Day, downFileTime.Hour, downFileTime
                                .Minute);
                        }
                        OnDownloading(new ViewControlEventArgs(viewIndex, downIndex, downGuage));
                    }


                }
            }
            else
            {
                OnDownloading(new ViewControlEventArgs(downloadViewIndex, downIndex, downGuage));
            }
            Outputer.WriteLine("[RileyStone@DivisionView@DownloadingCallback]", "viewIndex--{0}--fileIndex--{1}--downTime--{2}--downGuage{3}", downloadViewIndex, downIndex, downFileTime, downGuage);
        }
        #region Private Function

        private void CalculateTotalPageNum()
        {
            // Ceiling division. For example, 16 cells at 6 per page give 2 + 1 = 3 pages, and 16
            // at 4 per page give 4. A page size of 0 throws DivideByZeroException.
            TotalPageNum = (this._totalNum / this._currentDivisionNum) + ((this._totalNum % this._currentDivisionNum) == 0 ? 0 : 1);

            Outputer.WriteLine("[SAM.PARK@DivisionView]", "CalculateTotalPageNum TotalNum -> {0} | CurrentDivisionNum -> {1} | TotalPageNum -> {2}",
                this._totalNum, this._currentDivisionNum, this._totalPageNum);
        }
        
        private void DragDropCamera(CameraInfor cameraInfor, ViewControl vctNew)
        {
            ViewControl vc;
            // With one playback division only the current tile loses focus. Otherwise every tile
            // does, and then the target tile is focused and marked empty.
            if (Environments._playBackDivisionNum == 1)
            {
                
                vc = GetViewControl();
                vc.Focused = false;
            }
            else
            {
                for (Int32 i = 0; i < this._vcts.Count; i++)
                {
                    this._vcts[i].Focused = false;
                }
            }
            
            vctNew.Focused = true;
            vctNew.CurrentPlayState = PlayStateType.Empty;

            _currentIndex = GetViewIndex(vctNew);

            // Lists "serverId|cameraId" for every tile in the layout that has a camera, and hands
            // it to DropCamera listeners with the drop index.
            List<String> collection = new List<string>();
            foreach (ViewControl v in dvtMain.GetViewControlList())
            {
                Int32 camera = v.CameraId;
                if (camera != -1)
                {
                    collection.Add(String.Format("{0}|{1}", v.ServerId, camera));
                }
            }
            OnDropCamera(new DropCameraEventArgs(_currentIndex, cameraInfor, collection));
        }

        private bool CheckIsHaveBackPlay()
        {
            bool isHaveBack = false;
            for (int i = 0; i < this._vcts.Count; i++)
            {
                if (_vcts[i].IsBackPlay)
                {
                    isHaveBack = true;
                    break;
                }
            }
            return isHaveBack;
        }

        public Int32 GetViewIndex(ViewControl vct)
        {
            // Position in _vcts, or -1 when the tile is not there. Callers use it to index
            // TempPauseState, streamEndList and LoopThread.
            return this._vcts.IndexOf(vct);
        }

        public Boolean IsHaveTwoChanel()
        {
            Int32 count = 0;
            // Counts the tiles in the current layout with a camera id other than -1.
            foreach (ViewControl vc in dvtMain.GetViewControlList())
            {
                Int32 camera = vc.CameraId;
                if (camera != -1)
                {
                    count++;
                }
            }
            return count >= 2;
        }

        /// <summary>
        /// After a page or layout switch, a shown tile with a camera is reinitialized if its live
        /// view was closed, is closing, or its high-definition setting changed since the last
        /// start. Audio then follows the default-audio camera, or only the first tile is unmuted.
        /// </summary>
        private void DoSomethingAfterSwitchChildScreen(List<ViewControl> oldVcts, List<ViewControl> newVcts)
        {
            for (Int32 i = 0; i < newVcts.Count; i++)
            {
                ViewControl vc = newVcts[i];
                vc.IsUsed = true;
                vc.PlayType = Veltario.NVR.CoreType.Enums.PlayType.Liveview;
                if (vc.Tag != null)
                {
                    if (vc.ClosedForLiveview)
                    {
                        vc.InitializeLiveView();
                        vc.IsHighDefinitionForOriginalView = vc.IsHighDefinition;
                    }
                    else if (vc.CloseingForLiveview)
                    {
                        vc.InitializeLiveView();
                        vc.IsHighDefinitionForOriginalView = vc.IsHighDefinition;
                    }
                    else if (vc.IsHighDefinition != vc.IsHighDefinitionForOriginalView)
                    {
                        vc.InitializeLiveView();
                        vc.IsHighDefinitionForOriginalView = vc.IsHighDefinition;
                    }
                }

                if (Environments.DefaultAudioEnabled)
                {
                    CameraInfor camera = vc.Tag as CameraInfor;
                    if (camera != null)
                    {
                        if (Environments.DefaultAudioServerId == camera.Owner.ServerId && Environments.DefaultAudioCameraId == camera.CameraId) vc.IsMute = false; else vc.IsMute = true;
                    }
                }
                else
                {
                    if (i == 0) vc.IsMute = false; else vc.IsMute = true;
                }
            }
            // Tiles no longer shown are stopped only when high definition is set. Other hidden
            // tiles keep their streams.
            for (Int32 i = 0; i < oldVcts.Count; i++)
            {
                ViewControl vc = oldVcts[i];
                if (!newVcts.Contains(vc))
                {
                    if (vc.IsHighDefinition)
                    {
                        vc.UninitializeLiveView(true);
                    }
                }
            }
        }

        private void DoSomethingBeforeSwitchChildScreen(List<ViewControl> oldVcts)
        {
        }

        /// <summary>
        /// Tags tile i with the camera of the cell whose Index is i, for i from 0 to
        /// ViewCells.Count - 1. vcts must hold at least that many tiles. Nothing is connected here.
        /// </summary>
        private void DoSometingForDefaultViewWithLoad(ViewInfor view, List<ViewControl> vcts)
        {
            if (_playType == PlayType.Liveview && view.ViewId == 12345L)
            {
                for (Int32 i = 0; i < view.ViewCells.Count; i++)
                {
                    ViewCellInfor viewCell = view.ViewCells.Find((v) => v.Index == i);
                    if (viewCell != null)
                    {
                        ViewControl vc = vcts[i];
                        vc.Tag = Environments.GetCamera(viewCell.ServerId, viewCell.CameraId);
                    }
                }
                OnSwitchForDefaultView();
            }
        }

        /// <summary>
        /// Every tile in the list reconnects and is marked used. Audio follows the default-audio
        /// camera, or only the first tile is unmuted.
        /// </summary>
        private void reConnectViewControl(List<ViewControl> tempVcts)
        {
            for (Int32 i = 0; i < tempVcts.Count; i++)
            {
                ViewControl vc = tempVcts[i];
                vc.reConnectViewControl();
                vc.IsUsed = true;
                vc.PlayType = Veltario.NVR.CoreType.Enums.PlayType.Liveview;
                if (Environments.DefaultAudioEnabled)
                {
                    CameraInfor camera = vc.Tag as CameraInfor;
                    if (camera != null)
                    {
                        if (Environments.DefaultAudioServerId == camera.Owner.ServerId && Environments.DefaultAudioCameraId == camera.CameraId) vc.IsMute = false; else vc.IsMute = true;
                    }
                }
                else
                {
                    if (i == 0) vc.IsMute = false; else vc.IsMute = true;
                }
            }
        }

        /// <summary>
        /// Writes each tile's PlayTime into its "View{i}" node of Layout.xml, only for tiles with a
        /// server, then writes _currentIndex as PlayBackCurrentIndex. Nothing happens if the file
        /// is missing, and errors are logged.
        /// </summary>
        public void SaveTimeSearchLastPlayTime()
        {
            try
            {
                String path = FileManager.GetUserConfigFileName("Layout.xml");
                if (File.Exists(path))
                {
                    //Save all Channel time
                    for (Int32 i = 0; i < _vcts.Count; i++)
                    {
                        List<XmlNodeInfor> list = XmlUtil.GetAllNodes(path, "ViewList");

                        if (list.Count > 0)
                        {
                            if (!String.IsNullOrEmpty(_vcts[i].ServerId))
                            {
                                // list[i] assumes the file has at least as many ViewList nodes as
                                // there are tiles.
                                list[i].Properties["LastPlayTime"] = _vcts[i].PlayTime;
                                XmlUtil.UpdateNode(path, "View" + i.ToString(), list[i]);
                            }
                        }
                    }

                    XmlNodeInfor tempXml = XmlUtil.GetNode(path, "TimerSearch");
                    if (!tempXml.Properties.ContainsKey("PlayBackCurrentIndex"))
                    {
                        tempXml.AddProperty("PlayBackCurrentIndex", _currentIndex.ToString());
                    }
                    else
                    {
                        tempXml.Properties["PlayBackCurrentIndex"] = _currentIndex.ToString();
                    }
                    XmlUtil.UpdateNode(path, "TimerSearch", tempXml);
                }
            }
            catch (Exception e)
            {
                Outputer.WriteLine("RileyStone","SaveTimeSearchLastPlayTime",e.ToString());
            }
        }

        private void changeIsUsedToTrueForViewControl(List<ViewControl> tempVcts)
        {
            foreach (ViewControl vc in tempVcts)
            {
                vc.IsUsed = true;
            }
        }

        /// <summary>
        /// Must run after _vcts is replaced and before any tagging, because live view clears each
        /// tile's Tag here. Live view adds only GotFocus. Playback adds nine tile events, and
        /// UnRegistViewControlEvents removes the same ones.
        /// </summary>
        private void RegistViewControlEvents()
        {
            foreach (ViewControl vc in _vcts)
            {
                vc.PlayType = _playType;

                if (_playType == PlayType.Liveview)
                {
                    vc.GotFocus += new EventHandler(ViewControl_GotFocus);
                    vc.Tag = null;
                }
                else
                {
                    vc.OnEOF += new _DViewControlEvents_OnEOFEventHandler(ViewControl_OnEOF);
                    vc.LoadEmptyFile += new EventHandlerOfOrderType(ViewControl_LoadEmptyFile);
                    vc.LoadEmptyFileindex += new EventHandlerOfInt(ViewControl_LoadEmptyFileindex);
                    vc.OnStreamEnd += new _DViewControlEvents_OnStreamEndEventHandler(ViewControl_OnStreamEnd);
                    vc.BeforeShowPlaybackClearMenu += new BeforeShowPlaybackClearMenuEventHandler(vct_BeforeShowPlaybackClearMenu);
                    vc.ClickPlaybackClear += new EventHandler(vct_ClickPlaybackClear);
                    vc.OnVideoDeleted += new _DViewControlEvents_OnVideoDeletedEventHandler(vct_OnVideoDeleted);
                    vc.OnGopDataNeedDownload += new _DViewControlEvents_OnGopDataNeedDownloadEventHandler(vct_OnGopDataNeedDownload);
                    vc.OnUpdatePlayPosition += new _DViewControlEvents_OnUpdatePlayPositionEventHandler(vct_OnUpdatePlayPosition);
                }
            }
        }

        private void RegistryDivisionControlEvent()
        {
            // Every mode handles DivisionChange. Page turning, automatic paging and reverting the
            // division apply only to live view.
            if (_divisionControl != null)
            {
                _divisionControl.DivisionChange += new DivisionChangeEventHandler(DivisionControl_DivisionChange);
                if (_playType == PlayType.Liveview)
                {
                    _divisionControl.AutoTurnPageEnabled += new EventHandlerOfInt(DivisionControl_AutoTurnPageEnabled);
                    _divisionControl.TurnPage += new PageChangeEventHandler(DivisionControl_TurnPage);
                    _divisionControl.RevertDivision += new BeforeChangeEventHandler(DivisionControl_RevertDivision);
                }
            }
        }


        /// <summary>
        /// Returns the first entry greater than index. For example, [2,5,7] with index 5 adds a
        /// duplicate to get [2,5,5,7], and i+2 gives 7. With index 4 the list is [2,4,5,7] and i+1
        /// gives 5. The list is left sorted, because SortList works in place. There must be a later
        /// entry, or the lookup runs past the end.
        /// </summary>
        public Int32 GetNearIndex(List<Int32> fileList, Int32 index)
        {
            Boolean hadSelected = false;
            if (fileList.Contains(index))
            {
                hadSelected = true;
            }
            fileList.Add(index);
            fileList = SortList(fileList);
            Int32 i = fileList.IndexOf(index);
            Int32 t = 0;
            if (hadSelected)
            {
                t = fileList[i + 2];
            }
            else
            {
                t = fileList[i + 1];
            }

            fileList.Remove(index);
            return t;
        }

        private void ViewControl_LoadEmptyFileindex(object sender, Int32 e)
        {
            ViewControl vc = sender as ViewControl;
            Int32 viewIndex = GetViewIndex(vc);
            Int32 index = e;
           
            // -1 marks the tile as paused for missing data.
            if (index == -1)
            {
                TempPauseState[viewIndex] = true;
            }
            else
            {
                // A remote tile's seek target becomes the file's start time, for example
                // "14:30:00".
                if (!vc.IsLocalModel)
                {
                    DateTime temp = vc.GetFileItemTime(index);
                    vc.CurrentSeekTime = temp.ToString("HH:mm:ss");
                }
                
                String fileItem = vc.GetFileItem(index);

                String currentTime = fileItem.Split(':')[5] + ":" + fileItem.Split(':')[6] + ":00";
                String downFileName = "";

                _downloadedCallBack = new DelegateOfDoubleIntString(DownloadedCallBack);
                _downloadFaileCallBack = new DelegateOfDoubleIntReturnBoolean(DownloadFaileCallBack);
                _downloadingCallBack = new DelegateOfTripleIntDateTime(DownloadingCallBack);
                _downloadDataReadyCallBack = new DelegateOfDoubleIntString(DownloadDataReadyCallBack);
                DownloadStateType dst = ReplayFileManager.GetReplayFileStatus(ReplayType.VideoClip, fileItem,
                                                                              out downFileName,
                                                                              viewIndex, index,
                                                                              _downloadingCallBack,
                                                                              _downloadedCallBack,
                                                                              _downloadFaileCallBack,
                                                                              _downloadDataReadyCallBack,
                                                                              vc.IsLocalModel, vc, 0);

                // Ready data raises Downloaded. A local-model tile then opens the file by name.
                if (dst == DownloadStateType.DataReady && File.Exists(downFileName +  ".video"))
                {
                    if (!_downGuages.ContainsKey(viewIndex))
                    {
                        _downGuages.Add(viewIndex, 100);
                    }
                    OnDownloaded(new ViewControlEventArgs(viewIndex, index, 0));
                }
                if (vc.IsLocalModel)
                {
                    vc.InitializePlayBack(downFileName);
                }
            }
        }

        /// <summary>
        /// Removes exactly the handlers RegistViewControlEvents added for the same _playType.
        /// </summary>
        private void UnRegistViewControlEvents()
        {
            foreach (ViewControl vc in _vcts)
            {
                if (_playType == PlayType.Liveview)
                {
                    vc.GotFocus -= new EventHandler(ViewControl_GotFocus);
                }
                else
                {
                    vc.OnEOF -= new _DViewControlEvents_OnEOFEventHandler(ViewControl_OnEOF);
                    vc.LoadEmptyFile -= new EventHandlerOfOrderType(ViewControl_LoadEmptyFile);
                    vc.LoadEmptyFileindex -= new EventHandlerOfInt(ViewControl_LoadEmptyFileindex);
                    vc.OnStreamEnd -= new _DViewControlEvents_OnStreamEndEventHandler(ViewControl_OnStreamEnd);
                    vc.BeforeShowPlaybackClearMenu -= new BeforeShowPlaybackClearMenuEventHandler(vct_BeforeShowPlaybackClearMenu);
                    vc.ClickPlaybackClear -= new EventHandler(vct_ClickPlaybackClear);
                    vc.OnVideoDeleted -= new _DViewControlEvents_OnVideoDeletedEventHandler(vct_OnVideoDeleted);
                    vc.OnGopDataNeedDownload -= new _DViewControlEvents_OnGopDataNeedDownloadEventHandler(vct_OnGopDataNeedDownload);
                    vc.OnUpdatePlayPosition -= new _DViewControlEvents_OnUpdatePlayPositionEventHandler(vct_OnUpdatePlayPosition);
                }
            }
        }

        /// <summary>
        /// 清除历史时间记录
        /// </summary>
        /// <param name="targetPath">清除源</param>
        private void ClearHistoryFile(String targetPath)
        {
            if (Directory.Exists(targetPath))
                Directory.Delete(targetPath, true);
        }
        #endregion

        #region Function private

        private bool JudgeChangeCamera(ViewControl vct)
        {
            // While sync playback is playing, paused or stopped, the camera cannot be changed, and
            // an alarm is shown.
            if (Environments.IsSyncPlay)
            {
                if (Environments.Sync != null)
                {
                    Int32 syncstate = Environments.Sync.GetSyncPlaybackStatus();
                    if (syncstate == (int)SyncPlayback.PlaybackStatus.PlayStateType_Play ||
                        syncstate == (int)SyncPlayback.PlaybackStatus.PlayStateType_Pause ||
                        syncstate == (int)SyncPlayback.PlaybackStatus.PlayStateType_Stop)
                    {
                        AlarmBox.Show(1205);
                        return false;
                    }
                }
            }

            // Replacing a camera on a tile that is playing or paused needs a Yes from the user.
            if (vct.CurrentPlayState == PlayStateType.Play || vct.CurrentPlayState == PlayStateType.Pause)
            {
                //如果是正在播放的状态下拖放摄影机上去，会弹出警告框
                DialogResult result = AlarmBox.Show(1200, AlarmType.YesNo);
                if (result != DialogResult.Yes)
                {
                    return false;
                }
            }

            return true;
        }
        #endregion

        private void EnableAutoTurnPage(Int32 dwellingTime)
        {
            TimerUtil.Stop(tmrSwitch);
            // -1 only stops the timer. Any other value must be at least 1, since the WinForms
            // Timer rejects smaller intervals with an exception that nothing here catches.
            if (dwellingTime != -1)
            {
                tmrSwitch.Interval = dwellingTime * 1000;
                this._switchType = SwitchViewType.ChildView;
                TimerUtil.Start(tmrSwitch);
            }
            Outputer.WriteLine("[SAM.PARK@DivisionView]", "EnableAutoTurnPage -> {0}", dwellingTime);
        }

        public Int32 getCurrentTotalViewCount()
        {
            int viewCount = this._vcts.Count;
            int result = viewCount;
            return result;
        }

        public Int32 GetStreamOneCount()
        {
            // Needs CurrentView to be set.
            Int32 streamOneCount = Environments.GetStreamOneNum(CurrentView.Style);
            Int32 result = streamOneCount;
            return result;
        }


        /// <summary>
        /// Saves which view or sequence is shown so that LoadViewConfigSuccess can restore it at
        /// the next login. Type 0 means none, 1 is a view with its id, and 2 is a sequence with its
        /// id.
        /// </summary>
        public void RecordLogoutState(bool isRecordEmap)
        {
            //VIDEOWALL CAN NOT RECORD AFTER CLOSEING
            if (Environments.ProductType == ProductType.SMR8000SIM) return;

            string path = FileManager.GetUserConfigFileName("CurrentViewConfig.xml");
            XmlNodeInfor type = new XmlNodeInfor();
            XmlNodeInfor viewid = new XmlNodeInfor();
            XmlNodeInfor sequenceId = new XmlNodeInfor();

            type.NodeName = "type";
            viewid.NodeName = "viewId";
            sequenceId.NodeName = "sequencesId";

            // If a sequence is in Tag while _currentView is null, none of these branches runs, and
            // the three nodes are written without values.
            if (this._currentView == null && this.Tag == null)
            {
                type.NodeValue = "0";
            }
            else if (this._currentView != null && this.Tag == null)
            {
                type.NodeValue = "1";
                viewid.NodeValue = this._currentView.ViewId.ToString();
                sequenceId.NodeValue = "";
            }
            else if (this._currentView != null && this.Tag != null)
            {
                type.NodeValue = "2";
                viewid.NodeValue = "";
                sequenceId.NodeValue = ((ViewSequenceInfor)this.Tag).SequenceId.ToString();

            }

            XmlUtil.UpdateNode(path, "type", type);
            XmlUtil.UpdateNode(path, "viewId", viewid);
            XmlUtil.UpdateNode(path, "sequencesId", sequenceId);
            if(isRecordEmap)
            Environments.OnLogoutRecordEmapEvent(new LogoutRecordEmapEventArgs());
        }
        /// <summary>
        /// The state is recorded before the view fields and Tag are cleared. Doing it the other way
        /// round would save type 0.
        /// </summary>
        private void LogoutDomainServer()
        {
            if (this.InvokeRequired)
            {
                DelegateNone temp = LogoutDomainServer;
                this.Invoke(temp);
            }
            else
            {
                TimerUtil.Stop(this.tmrSwitch);

                //Record logout State
                RecordLogoutState(true);

                this._currentView = null;
                this._currentChildView = null;
                this.Tag = null;


            }
        }

        public void OnEnableSyncPlayBack(Boolean e)
        {
            if (EnableSyncPlayBack != null) EnableSyncPlayBack(this, e);
        }
        protected void OnNullLoop(Int32 e)
        {
            if (NullLoop != null)
            {
                NullLoop(this, e);
            }
        }

        protected void OnUpdateServerFileList(Int32 e)
        {
            if (UpdateServerFileList != null)
            {
                UpdateServerFileList(this, e);
            }
        }

        protected void OnDivisionDragDrop(DivisionDragDropEventArgs e)
        {
            if (DivisionDragDrop != null) DivisionDragDrop(this, e);
        }

        protected void OnViewClick(ViewClickEvnetArgs e)
        {
            if (ViewClick != null) ViewClick(this, e);
        }

        protected void OnPlayTick(PlayTickEventArgs e)
        {
            if (PlayTick != null) PlayTick(this, e);
        }

        protected void OnDownloading(ViewControlEventArgs e)
        {
            if (Downloading != null) Downloading(this, e);
        }

        protected void OnDownloaded(ViewControlEventArgs e)
        {
            if (Downloaded != null) Downloaded(this, e);
        }

        protected void OnDownloadFailure(ViewControlEventArgs e)
        {
            if (DownloadFailure != null) DownloadFailure(this, e);
        }

        protected void OnPlayEnd(ViewControlEventArgs e)
        {
            if (PlayEnd != null) PlayEnd(this, e);
        }

        protected void OnAfterFullScreen(Int32 viewIndex)
        {
            if (AfterFullScreen != null) AfterFullScreen(this, viewIndex);
        }

        protected void OnDropCamera(DropCameraEventArgs e)
        {
            if (DropCamera != null) DropCamera(this, e);
        }

        public void OnViewFocused(ViewControl e)
        {
            if (ViewFocused != null) ViewFocused(this, e);
        }
        protected void OnTotalPageNumChanged(Int32 e)
        {
            if (TotalPageNumChanged != null) TotalPageNumChanged(this, e);
        }

        protected void OnSwitchToChildView(Boolean e)
        {
            if (SwitchToChildView != null) SwitchToChildView(this, e);
        }

        protected void OnClearBackplayIndex(EventArgs e)
        {
            if (ClearBackplayIndex != null) ClearBackplayIndex(this, e);
        }

        protected void OnFramePlayMode(EventArgs e)
        {
            if (FramePlayMode != null) FramePlayMode(this, e);
        }

        protected void OnViewGotFocus(ViewControl e)
        {
            if (ViewGotFocus != null) ViewGotFocus(this, e);
        }

        /// <summary>
        /// LoadLiveViewComplete and SwitchForDefaultView pass null as the sender, while the other
        /// raisers pass this.
        /// </summary>
        public void OnLoadLiveViewComplete(object e)
        {
            if (LoadLiveViewComplete != null) LoadLiveViewComplete(null, e);
        }

        public void OnSwitchForDefaultView()
        {
            if (SwitchForDefaultView != null) SwitchForDefaultView(null, new EventArgs());
        }

        /// <summary>
        /// tmrSwitch starts at 1000 ms and is re-armed by AutoSwitch or EnableAutoTurnPage. dvtMain
        /// fills the control and starts hidden.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.tmrSwitch = new System.Windows.Forms.Timer(this.components);
            this.dvtMain = new Veltario.NVR.Common.Controls.DivisionViewTableLayoutControl();
            this.SuspendLayout();
            // 
            // tmrSwitch
            // 
            this.tmrSwitch.Interval = 1000;
            this.tmrSwitch.Tick += new System.EventHandler(this.tmrSwitch_Tick);
            // 
            // dvtMain
            // 
            this.dvtMain.AskCoverFlag = true;
            this.dvtMain.ClientSize = new System.Drawing.Size(227, 175);
            this.dvtMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dvtMain.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.dvtMain.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.dvtMain.IsRegistEvent = true;
            this.dvtMain.Location = new System.Drawing.Point(0, 0);
            this.dvtMain.Name = "dvtMain";
            this.dvtMain.PlayType = Veltario.NVR.CoreType.Enums.PlayType.Liveview;
            this.dvtMain.ReplayControl = null;
            this.dvtMain.ReplayControlBaseParent = null;
            this.dvtMain.Visible = false;
            this.dvtMain.AsControl();
            this.dvtMain.ViewClick += new Veltario.NVR.Common.Event.ViewClickEventHandler(this.dvtMain_ViewClick);
            this.dvtMain.DivisionDragDrop += new Veltario.NVR.Common.Event.DivisionDragDropEventHandler(this.dvtMain_DivisionDragDrop);
            this.dvtMain.ViewControlDShowCrach += new Veltario.NVR.Common.Event.ViewControlDShowCrashEventHandler(this.dvtMain_ViewControlDShowCrach);
            // 
            // DivisionView
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.Black;
            this.Controls.Add(this.dvtMain);
            this.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "DivisionView";
            this.Size = new System.Drawing.Size(227, 175);
            this.Load += new System.EventHandler(this.DivisionView_Load);
            this.ResumeLayout(false);

        }
    }
}
