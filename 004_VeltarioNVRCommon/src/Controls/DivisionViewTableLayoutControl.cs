/*
 * Lays out a list of ViewControl video spots in a TableLayoutPanel for one live or playback view,
 * and handles what the user and the shared Environments state do to them. A caller passes a
 * ViewInfor and the spot list to InitializeDivisionLayout. That runs CreateDivisionLayout, which
 * sizes the grid from the matching DivisionStyleList entry, places each spot and wires its events;
 * UninitializeDivisionLayout removes that wiring and empties the grid. Full-screen modes move
 * either the whole grid or one spot into a FloatWindow or pnlFull, and keep the spot's cell in
 * _rowIndex and _columnIndex so the exit path can put it back. Drops, spot-menu clicks and
 * joystick buttons end in Environments.UpdateView calls, in Dispatcher requests sent by reflection
 * whose answers return through LoadData, or in the DivisionDragDrop event, while _currentIndex
 * names the selected spot and a black veil panel covers the grid during rebuilds.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;
using Veltario.NVR.CoreType.Enums;
using Veltario.NVR.CoreType.Entity;
using Veltario.NVR.CoreType.PO;
using Veltario.NVR.CommonLibrary.Utility;
using Veltario.NVR.CommonLibrary.Biz;
using Veltario.NVR.Common.Event;
using Veltario.NVR.Common.Biz;
using Veltario.NVR.Common.Forms;
using Veltario.NVR.Common.Properties;
using Veltario.NVR.I18N;
using Veltario.NVR.Common.Utility;
using Veltario.NVR.OptimusPrime.Base;
using System.Text;
using Veltario.NVR.CommonLibrary.Event;
using Veltario.NVR.CoreType.Structs;
using System.Runtime.InteropServices;

namespace Veltario.NVR.Common.Controls
{
    public partial class DivisionViewTableLayoutControl : ModuleBase, ILoadLanguage
    {
        #region Events
        /// <summary>
        /// Raised at the end of a grid drop, an SMR play-view request and a time-search camera
        /// click. It carries the target spot index and the dropped ViewInfor, ViewSequenceInfor,
        /// CameraInfor or camera list. For view and sequence drops the spots have already been
        /// cleared through DivisionView.UninitializeControl when it fires.
        /// </summary>
        public event DivisionDragDropEventHandler DivisionDragDrop;
        public event ViewClickEventHandler ViewClick;
        /// <summary>
        /// Raised only by the playback branch of SwitchFullSpot, with 1 in the branches that leave
        /// a single spot filling the area and 4 otherwise.
        /// </summary>
        public event EventHandlerOfInt DivisionChanged;
        /// <summary>
        /// Raised through OnChangeViewExplorerColorAfterCreateView after a live ConnectView, and
        /// never while this control sits directly in a FloatWindow.
        /// </summary>
        public event EventHandlerOfViewInfor changeViewExplorerColorAfterCreateView;
        /// <summary>
        /// Raised from ViewControl_GotFocus only when Environments.CurrentProcessIsFloatWindow is
        /// set, with the spot that took focus.
        /// </summary>
        public event EventHandlerOfViewControl ViewFocused;
        /// <summary>
        /// Raised by ViewControl_OnDShowCrash outside the IsSMR8000 and IsSMR6000 cases. Its
        /// arguments are exactly the spot, camera, stream flag, cell, spans and list index that
        /// ReplaceViewControl takes, so a subscriber can rebuild the spot in place.
        /// </summary>
        public event ViewControlDShowCrashEventHandler ViewControlDShowCrach;
        #endregion

        #region Fields

        /// <summary>
        /// Native dual-audio entry points. OpenVoice closes any open session with dcClose and then
        /// hands dcConnect a pinned array of In_AudioCamera records with its length. CloseLastVoice
        /// calls dcClose when a different camera is clicked. Both return values are only logged.
        /// </summary>
        [DllImport("DualAudio.dll", EntryPoint = "dcConnect")]
        unsafe static extern int dcConnect(In_AudioCamera* audioCamera, uint count);
        [DllImport("DualAudio.dll", EntryPoint = "dcClose")]
        static extern int dcClose();

        /// <summary>
        /// When true, the next occupied spot hit by a camera-list drop asks the user whether to
        /// replace it. The drop handler sets it to true before placing cameras and to false after
        /// the first question, so one answer covers the whole drop.
        /// </summary>
        private bool _askCoverFlag = true;
        /// <summary>
        /// Set by the owner before InitializeDivisionLayout. CreateDivisionLayout subscribes spot
        /// events only while it is true, and UninitializeDivisionLayout unsubscribes only while it
        /// is true, so changing it between the two leaves handlers attached after an uninitialize.
        /// </summary>
        private bool _isRegistEvent = false;
        /// <summary>
        /// Live or Playback. It chooses which spot events are wired, which full-screen path runs,
        /// and whether most Environments handlers act at all. It still holds Live when the
        /// constructor runs.
        /// </summary>
        private PlayType _playType = PlayType.Live;
        /// <summary>
        /// Instant-playback dialog. It is non-null only while OpenInstantPlayback's modal
        /// ShowDialog runs, which blocks a second player and lets joystick button 11 close the open
        /// one.
        /// </summary>
        private MediaPlayer _mediaPlayer;
        /// <summary>
        /// Spots in layout order: index i is the i-th cell filled by CreateDivisionLayout and the
        /// index used by SelectIndex, drops and view cells. The list object comes from the caller
        /// and is kept, not copied.
        /// </summary>
        private List<ViewControl> _vcts = new List<ViewControl>();
        /// <summary>
        /// View currently laid out. Its Style picks the DivisionStyleList entry and its DivisionNum
        /// gives the spot count. Many members read it without a null check, so
        /// InitializeDivisionLayout must run first.
        /// </summary>
        private ViewInfor _view = null;
        /// <summary>
        /// Grid cell that the floated spot came from. It is recorded before the spot moves to a
        /// FloatWindow or pnlFull and is used to re-add it there. There is one pair, so only one
        /// floated spot can be tracked at a time.
        /// </summary>
        private int _rowIndex;
        private int _columnIndex;
        /// <summary>
        /// Index into _vcts of the selected spot. GetViewControl() with no argument reads it, and
        /// SelectIndex, SelectViewControl and the time-search handler move it.
        /// </summary>
        private int _currentIndex = 0;
        /// <summary>
        /// SendToBig and IsHighDefinition values of a spot before live SwitchFullSpot forces it to
        /// the high-definition stream. The exit branch restores them.
        /// </summary>
        private bool _oldSendToBig = false;
        private bool _oldIsHighDefinition = false;
        /// <summary>
        /// True only while the out-of-memory alarm for a DShowCrash event is being shown, so a
        /// crash reported meanwhile returns without a second alarm.
        /// </summary>
        private bool _showNoMem = false;
        /// <summary>
        /// Size of the veil and pnlFull when hidden: 0 by 0, or 50 by 50 in the boot-from-DOM
        /// state. tlpMain_SizeChanged resizes the veil only while its size differs from this.
        /// </summary>
        private Size ORIGINAL_SIZE = new Size(0, 0);
        /// <summary>
        /// Spot that sent request 27. LoadData case 27 hands the answer to it, so a second request
        /// sent before the answer arrives redirects that answer.
        /// </summary>
        private ViewControl tempInstanceplaybackView = null;
        /// <summary>
        /// Spot that sent request 292 or 334. The 292 answer is either delivered to it or turned
        /// into a manual-recording request for it.
        /// </summary>
        private ViewControl tempRecordingView = null;
        /// <summary>
        /// True when the pending 292 request came from the joystick. The answer then becomes a
        /// manual-recording request instead of going back to the spot, and the flag is cleared.
        /// </summary>
        private bool _recordingByJoystick = false;
        /// <summary>
        /// Local path of the last image chosen for plug-in upload. It is copied into the plug-image
        /// folder when the domain reports that the upload finished.
        /// </summary>
        private string picPath = "";
        /// <summary>
        /// Spots waiting for a plug-image upload confirmation, in upload order.
        /// getUploadPlugImageSuccess takes the first; a failed upload or a delete removes its spot.
        /// </summary>
        private List<ViewControl> _plugImageVctList =
            new List<ViewControl>();
        /// <summary>
        /// Floating PTZ overlay created by CreateFloatPTZ. It stays null when PTZ is not available,
        /// so every use checks it.
        /// </summary>
        private FloatPTZ _floatPTZ = null;
        /// <summary>
        /// Playback control that follows the video into and out of full-screen windows.
        /// _replayControlParent holds where it was before the move (null when it has not moved),
        /// and _replayControlBaseParent is what _replayControlParent becomes after a restore into a
        /// FloatWindow.
        /// </summary>
        private Control _replayControl = null;
        private Control _replayControlParent = null;
        private Control _replayControlBaseParent = null;

        /// <summary>
        /// Spot currently shown in pnlFull by playback full-spot, or null while every spot is in
        /// the grid.
        /// </summary>
        private ViewControl _playbackFullSpotVct = null;
        /// <summary>
        /// View read from the parent DivisionView or FloatWindow during a live layout. Its ViewType
        /// decides fish-eye wrapping, PNP setup and whether ConnectView focuses spot 0, and its
        /// cells give each spot's stream.
        /// </summary>
        private ViewInfor _currentMainViewInfor = null;
        /// <summary>
        /// Camera whose audio OpenVoice opened alone. It is null after an all-cameras open or after
        /// CloseLastVoice closed the session.
        /// </summary>
        private CameraInfor _voiceCamera = null;
        /// <summary>
        /// Whether the audio spot was already muted when DisableVoice ran. EnableVocie reads it so
        /// that it leaves a spot muted if it was muted before.
        /// </summary>
        private bool _isMute = false;
        #endregion

        #region Constructors

        /// <summary>
        /// Initializes the instance
        /// </summary>
        public DivisionViewTableLayoutControl()
        {
            // Designer layout comes first; FontUtil then adjusts the fonts of the controls it
            // created.
            InitializeComponent();

            FontUtil.InitFont(this);

            // Replaces the designer's placeholder text with the localized boot-from-DOM message.
            lblInfor.Text = Adapter.GetValue("LBL_GF_BOOT_DOM");


            // These are static Environments events, and each one holds a reference to this
            // instance. The designer's Dispose removes every one of them, so a handler added here
            // must also be removed there, or the disposed control keeps receiving calls.
            Environments.TimeSearchCameraClick += new EventHandlerOfCameraInfor(Environments_TimeSearchCameraClick);
            Environments.DomainUpdated += new EventHandlerOfDomainMessageType(Environments_DomainUpdated);
            Environments.LogoutNVRServer += new EventHandlerOfServerInfor(Environments_LogoutNVRServer);
            Environments.LogoutDomainServer += new EventHandler(Environments_LogoutDomainServer);
            Environments.ServerOfCameraLoaded += new EventHandlerOfServerInfor(Environments_LoginServerAdded);
            Environments.stopDeleteCamera += new EventHandlerOfCameraInfor(Environments_stopDeleteCamera);
            Environments.ViewUpdatedFail += new EventHandler(Environments_ViewUpdatedFail);
            Environments.isLiveView += new EventHandlerOfBoolean(Environments_isLiveView);
            // _playType still has its field value Live here, so the second group below is
            // subscribed for every instance, whatever play type it is later given.
            if (_playType == PlayType.Playback)
            {
            }
            else
            {
                Environments.SMRButtonPlayView += new SMRButtonPlayViewEventHandler(Environments_SMRButtonPlayView);
                Environments.SMRButtonNextControl += new SMRButtonPlayNextControlEventHandler(Environments_SMRButtonNextControl);
                Environments.ChangeVideoStatus += new EventHandler(Environments_ChangeVideoStatus);
                Environments.JoyStickButtonEvent += new EventHandlerOfInt(Environments_JoyStickButtonEvent);
                Environments.DownloadDomainFileComplete += new EventHandlerOfDomainFileType(Environments_DownloadDomainFileComplete);
                Environments.LoginSystemComplete += new EventHandler(Environments_LoginSystemComplete);
                Environments.UpdateDIOArea += new EventHandler(Environments_UpdateDIOArea);
            }

            // In the boot-from-DOM state the veil stays over the grid. ORIGINAL_SIZE becomes 50 by
            // 50 so tlpMain_SizeChanged keeps resizing the veil, the label is shown in a larger
            // font, and HideVeil keeps the veil at full size.
            if (Environments.BootFromRAIDButDom)
            {
                ORIGINAL_SIZE = new Size(50, 50);
                lblInfor.Visible = true;
                lblInfor.Font = new Font("Arial", 50f);
                ShowVeil();
            }
        }

        #endregion

        #region Enum Events
        private void Environments_isLiveView(object sender, bool e)
        {

        }
        #endregion

        #region Properties

        /// <summary>
        /// Gets the instance of CurrentMediaPlayer
        /// </summary>
        public MediaPlayer CurrentMediaPlayer
        {
            get { return _mediaPlayer; }
        }

        /// <summary>
        /// Gets the number of view spots which equals to "DivisionNum" of "CurrentView"
        /// </summary>
        public int DivisionNum
        {
            get
            {
                // Counts the spots in _vcts, not the view's DivisionNum; for a System view
                // CreateDivisionLayout also uses this count. Returns 0 before any list is set.
                if (_vcts != null) return _vcts.Count;
                else return 0;
            }
        }

        /// <summary>
        /// Gets the current ViewInfo
        /// </summary>
        public ViewInfor CurrentView
        {
            get
            {
                // A playback spot shown in pnlFull fills the area, so callers are told the view is
                // one 1x1 spot. The ViewInfor is new on each call, and changes made to it are not
                // kept.
                if (_playType == PlayType.Playback && pnlFull.Controls.Count > 0)
                {
                    ViewInfor view = new ViewInfor
                    {
                        DivisionNum = 1,
                        Style = "1x1"
                    };
                    return view;
                }
                else
                {
                    return _view;
                }
            }
        }

        /// <summary>
        /// Gets the current ViewControl
        /// </summary>
        public List<ViewControl> CurrentViewList
        {
            get
            {
                // Matches CurrentView: while pnlFull holds a spot, only that spot is reported, in
                // a new one-element list.
                if (_playType == PlayType.Playback && pnlFull.Controls.Count > 0)
                {
                    return new List<ViewControl>() { pnlFull.Controls[0] as ViewControl };
                }
                else
                {
                    return _vcts;
                }
            }
        }

        /// <summary>
        /// Gets the index point to current ViewControl in "CurrentViewControlList"
        /// </summary>
        public int CurrentIndex
        {
            get { return _currentIndex; }
        }

        /// <summary>
        /// Set/Gets a boolean value indicates whether or not to "IsRegistEvent"
        /// </summary>
        public bool IsRegistEvent
        {
            get { return _isRegistEvent; }
            set { _isRegistEvent = value; }
        }

        /// <summary>
        /// Gets a boolean value indicates whether or not "IsFullScreen"
        /// </summary>
        public bool IsFullScreen
        {
            get
            {
                // A spot moved out to a FloatWindow or pnlFull leaves the grid with fewer children
                // than DivisionNum, which is what this detects. Moving the whole grid keeps the
                // count, so that mode reads as not full screen.
                if (tlpMain.Controls.Count == _view.DivisionNum) return false;
                else return true;
            }
        }

        /// <summary>
        /// Sets/Gets a PlayType value indicates the playType of current control
        /// </summary>
        public PlayType PlayType
        {
            get { return _playType; }
            set { _playType = value; }
        }

        /// <summary>
        /// The camera-list drop resets this to true at its start, so a value set from outside holds
        /// only until the next such drop.
        /// </summary>
        public bool AskCoverFlag
        {
            get { return _askCoverFlag; }
            set { _askCoverFlag = value; }
        }

        /// <summary>
        /// Must be set before a playback full-screen switch for the replay control to move along
        /// with the video.
        /// </summary>
        public Control ReplayControl
        {
            get { return _replayControl; }
            set { _replayControl = value; }
        }

        /// <summary>
        /// When a restore re-adds the replay control to a FloatWindow, _replayControlParent is set
        /// to this value.
        /// </summary>
        public Control ReplayControlBaseParent
        {
            get { return _replayControlBaseParent; }
            set { _replayControlBaseParent = value; }
        }

        /// <summary>
        /// Exposes tlpMain itself, the same panel that SwitchFullScreen moves between this control
        /// and a FloatWindow.
        /// </summary>
        public Control ForMultiMonitorMainScreenControl
        {
            get { return this.tlpMain; }
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Initializes the DivisionLayout
        /// </summary>
        /// <param name="view"></param>
        /// <param name="playType"></param>
        /// <param name="vcts"></param>
        public void InitializeDivisionLayout(ViewInfor view, PlayType playType, List<ViewControl> vcts)
        {
            // Live or given play type: spots go into the grid directly, spot 0 is focused, and
            // every spot is disconnected and reset first.
            _view = view;
            _playType = playType;
            _vcts = vcts;
            CreateDivisionLayout(0, true, true);
        }

        /// <summary>
        /// Initializes the DivisionLayout
        /// </summary>
        /// <param name="view"></param>
        /// <param name="playType"></param>
        /// <param name="vcts"></param>
        public void InitializeDivisionLayout(ViewInfor view, PlayType playType, List<ViewControl> vcts, bool isReset)
        {
            // Same as the overload above, but the caller decides whether spots are disconnected
            // and reset. False keeps current connections and, in live mode, leaves
            // IsHighDefinitionForOriginalView untouched.
            _view = view;
            _playType = playType;
            _vcts = vcts;
            CreateDivisionLayout(0, true, isReset);
        }
        /// <summary>
        /// Initializes the DivisionLayout
        /// </summary>
        /// <param name="view"></param>
        /// <param name="vcts"></param>
        public void InitializeDivisionLayout(ViewInfor view, List<ViewControl> vcts)
        {
            // Playback layout: each spot gets a PlugInPanel with a title bar and renders into that
            // panel's body, focus is not changed, and nothing is reset.
            _view = view;
            _playType = PlayType.Playback;
            _vcts = vcts;
            CreateDivisionLayout(-1, false, false);
        }

        public void ClearForDisposeLiveViewControl()
        {
            // Forgets the spots held as pending-request targets and the PTZ overlay's spot,
            // without touching the grid.
            tempInstanceplaybackView = null;
            tempRecordingView = null;
            if (_floatPTZ != null)
            {
                _floatPTZ.Vct = null;
            }
        }

        public void UninitializeDivisionLayout()
        {
            // Default form: disconnects every spot while clearing the grid.
            UninitializeDivisionLayout(true);
        }

        /// <summary>
        /// Removes all controls in the DivisionLayout
        /// </summary>
        public void UninitializeDivisionLayout(bool isDisconnect)
        {
            // The veil covers the grid while it is taken apart, and nothing here lifts it again;
            // the next CreateDivisionLayout hides it at its end.
            ShowVeil();
            if (_vcts != null && _vcts.Count != 0)
            {
                // Closes the PNP area form of the first main PNP spot. The loop below then clears
                // every spot's PNP flags and closes their forms as well.
                foreach (ViewControl vc in _vcts)
                {
                    if (vc.PnpMain)
                    {
                        vc.CloseFloatPNPAreaForm();
                        break;
                    }
                }
                foreach (ViewControl vc in _vcts)
                {
                    vc.CloseFloatDIOAreaForm();
                    vc.PnpMain = false;
                    vc.PnpOther = false;
                    vc.PnpOtherSelected = false;
                    vc.CloseFloatPNPAreaForm();
                }
            }

            if (_vcts != null && _vcts.Count != 0)
            {
                // A fish-eye layout puts each spot inside a FishEyeControl in the grid; each such
                // wrapper is closed before the grid is cleared.
                foreach (ViewControl vc in _vcts)
                {
                    if (vc.Parent is FishEyeControl)
                    {
                        FishEyeControl fec = vc.Parent as FishEyeControl;
                        fec.CloseThis();
                    }
                }
            }

            tempInstanceplaybackView = null;
            tempRecordingView = null;
            if (_floatPTZ != null)
            {
                _floatPTZ.Vct = null;
            }
            foreach (ViewControl vc in _vcts)
            {
                // Removes the same handlers that CreateDivisionLayout added, under the same
                // _isRegistEvent and _playType conditions. The delegates here are new objects, but
                // removal matches on target and method, so the originals are detached.
                if (_isRegistEvent)
                {
                    if (_playType == PlayType.Live)
                    {
                        vc.ClickImageSettings -= new EventHandler(ViewControl_ClickImageSettings);
                        vc.ClickInstantPlayBack -= new EventHandlerOfInt(ViewControl_ClickInstantPlayBack);
                        vc.ClickManualRecording -= new EventHandlerOfInt(ViewControl_ClickManualRecording);
                        vc.ClickPluginHtml -= new EventHandler(ViewControl_ClickPluginHtml);
                        vc.ClickPluginImage -= new EventHandler(ViewControl_ClickPluginImage);
                        vc.ClickPresetPoint -= new EventHandlerOfPresetInfor(ViewControl_ClickPresetPoint);
                        vc.ClickRevertPresetPoint -= new EventHandler(ViewControl_ClickRevertPresetPoint);
                        vc.PatrolStatusChanged -= new EventHandlerOfBoolean(ViewControl_PatrolStatusChanged);
                        vc.getInstancePlaybackSecond -= new EventHandler(vct_getInstancePlaybackSecond);
                        vc.getRecordingSecond -= new EventHandler(vct_getRecordingSecond);
                        vc.GotFocus -= new EventHandler(ViewControl_GotFocus);
                        vc.OnDShowCrash -= new AxViewControlLib._DViewControlEvents_OnDShowCrashEventHandler(ViewControl_OnDShowCrash);
                        vc.ContextMenuStripOpening -= new EventHandler(vct_ContextMenuStripOpening);
                        vc.ClickClear -= new EventHandler(ViewControl_ClickClear);
                        vc.ClickSendToBig -= new EventHandler(ViewControl_ClickSendToBig);
                        vc.ChangeVideoState -= new EventHandler(vct_ChangeVideoState);
                    }
                    vc.OnViewDblClick -= new AxViewControlLib._DViewControlEvents_OnViewDblClickEventHandler(ViewControl_OnViewDblClick);
                    vc.OnViewClick -= new AxViewControlLib._DViewControlEvents_OnViewClickEventHandler(ViewControl_OnViewClick);
                    vc.OnViewMouseMove -= new AxViewControlLib._DViewControlEvents_OnViewMouseMoveEventHandler(ViewControl_OnViewMouseMove);
                    vc.OnViewMouseLeave -= new AxViewControlLib._DViewControlEvents_OnViewMouseLeaveEventHandler(ViewControl_OnViewMouseLeave);
                    vc.SwitchedStream -= new EventHandlerOfInt(vct_SwitchedStream);
                }
                // With false, the spots keep their live connections; only the grid, the wiring and
                // per-spot state are cleared.
                if (isDisconnect) vc.UninitializeLiveView(true);
                
                // Turns aspect-ratio keeping off before the spot leaves the grid.
                if (vc.Keeped)
                {
                    vc.KeepAspectRatio(false);
                }
                // Live spots are marked not in use, which AudioGet checks in the shared pool, and
                // lose their menu items. Playback spots keep both.
                if (_playType == PlayType.Live)
                {
                    vc.IsUsed = false;
                    vc.ClearMenuItem();
                }
            }
            // Pending plug-image uploads are forgotten, so a later upload confirmation finds an
            // empty queue and saves no view cell.
            _plugImageVctList.Clear();
            tlpMain.Controls.Clear();
            // When no views exist at all, the parent DivisionView is still told that the live-view
            // load finished, with null as the view.
            if (this.Parent is DivisionView)
            {
                if (Environments.ViewList.Count == 0)
                {
                    DivisionView div = this.Parent as DivisionView;
                    div.OnLoadLiveViewComplete(null);
                }
            }
        }

        public ViewControl GetViewControl(int index)
        {
            // Returns null for an index at or past the end of the list, or when no list is set.
            if (_vcts != null && index < _vcts.Count)
            {
                return _vcts[index];
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Returns the list object itself, as GetViewControlList does.
        /// </summary>
        public List<ViewControl> GetAllViewControl()
        {
            return _vcts;
        }

        public ViewControl GetViewControl()
        {
            return GetViewControl(_currentIndex);
        }

        public int GetFocusedIndex()
        {
            // Returns the index of the first spot whose Focused flag is set, or -1. It reads the
            // flags rather than _currentIndex, so the two can differ.
            foreach (ViewControl vc in _vcts)
            {
                if (vc.Focused) return _vcts.IndexOf(vc);
            }
            return -1;
        }

        public ViewControl GetFocusedViewControl()
        {
            foreach (ViewControl vc in _vcts)
            {
                if (vc.Focused) return vc;
            }
            return null;
        }

        public ViewControl GetFullScreenControl()
        {
            // Finds the spot whose parent is a FloatWindow, which is where a full-spot switch puts
            // it. Whole-grid full screen moves tlpMain instead and leaves each spot inside the
            // table, so this returns null in that mode.
            foreach (ViewControl vc in _vcts)
            {
                if (vc.Parent is FloatWindow)
                {
                    return vc;
                }
            }
            return null;
        }

        public List<ViewControl> GetViewControlList()
        {
            return _vcts;
        }

        public bool IsSpanGrid(int index)
        {
            // True when the spot covers more than one cell in either direction, as set from the
            // style's span list.
            ViewControl vc = _vcts[index];
            if (tlpMain.GetColumnSpan(vc) == 1 && tlpMain.GetRowSpan(vc) == 1) return false;
            return true;
        }

        public void EnableVocie()
        {
            // Counterpart of DisableVoice. With a default audio camera configured, it unmutes the
            // spots showing that camera; otherwise it unmutes the selected spot. In both cases it
            // acts only when _isMute is false. Example: the user muted the spot, DisableVoice set
            // _isMute to true, so this leaves the spot muted.
            if (Environments.DefaultAudioEnabled)
            {
                foreach (ViewControl vc in _vcts)
                {
                    CameraInfor camera = vc.Tag as CameraInfor;
                    if (camera != null)
                    {
                        if (Environments.DefaultAudioServerId == camera.Owner.ServerId && Environments.DefaultAudioCameraId == camera.CameraId)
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
                    GetViewControl().IsMute = false;
                }
            }
        }
        public void DisableVoice()
        {
            // Mutes the audio spot and records in _isMute whether it was already muted. With a
            // default audio camera configured, every matching spot runs this, and the last one
            // decides _isMute.
            if (Environments.DefaultAudioEnabled)
            {
                foreach (ViewControl vc in _vcts)
                {
                    CameraInfor camera = vc.Tag as CameraInfor;
                    if (camera != null)
                    {
                        if (Environments.DefaultAudioServerId == camera.Owner.ServerId && Environments.DefaultAudioCameraId == camera.CameraId)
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
        public void ConnectView(int index)
        {
            // Connects one spot from its Tag. No camera, or camera ID -1, gives NoSetCamera; a
            // server with no login IP gives NoConneted; otherwise the mute state is set and live
            // view starts. After that, the spot's view cell, if it has one, adds a web-page or
            // image overlay.
            ViewControl vc = _vcts[index];
            string serverId = string.Empty;
            string serverIP = string.Empty;
            int cameraId = -1;
            object tag = vc.Tag;
            if (tag != null)
            {
                CameraInfor camera = tag as CameraInfor;
                serverId = camera.Owner.ServerId;
                cameraId = camera.CameraId;
                serverIP = Environments.GetLoginServerIp(serverId);
                if (cameraId == -1)
                {
                    vc.CurrentConnectState = ConnectStateType.NoSetCamera;
                }
                else if (serverIP == string.Empty)
                {
                    vc.CurrentConnectState = ConnectStateType.NoConneted;
                }
                else
                {
                    // Only one spot is audible: the configured default audio camera if there is
                    // one, otherwise the focused spot.
                    if (Environments.DefaultAudioEnabled)
                    {
                        if (camera.Owner.ServerId == Environments.DefaultAudioServerId && camera.CameraId == Environments.DefaultAudioCameraId)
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
                            vc.IsMute = true;
                    }

                    // In the 8x8 style, the spot's resolution is limited before it connects.
                    if (_view.Style == "8x8")
                    {
                        vc.setReslutionLimit(true);
                    }

                    if (_view.Style == "8x8")
                    {
                        vc.setReslutionLimit(true);
                    }

                    vc.InitializeLiveView(serverIP, cameraId, serverId);
                }
            }
            else
            {
                vc.CurrentConnectState = ConnectStateType.NoSetCamera;
            }
            // A cell URL takes priority over an image path. For a URL, an existing overlay is
            // removed first. For a path, the stored name is resolved through GetPlugImageName, and
            // the image is skipped when that file does not exist.
            if (index < _view.ViewCells.Count)
            {
                ViewCellInfor vi = _view.ViewCells[index];
                string url = vi.URL;
                string path = vi.Path;
                if ((url != null && url != "") || (path != null && path != ""))
                {
                    if (url != null && url != "")
                    {
                        if (vc.isHavePlug())
                        {
                            vc.removePlug();
                        }

                        createWebbrowse(url, vc);
                    }
                    else
                    {
                        path = FileManager.GetPlugImageName(path);
                        if (System.IO.File.Exists(path))
                        {
                            plugImageToView(path, vc);
                        }
                    }
                }
            }
        }

        public void FullSpot(int index)
        {
            // First leaves any other full-screen spot by double-clicking it, then clicks and
            // double-clicks the target. A double-click toggles, so for the spot that is already
            // full this returns it to the grid.
            ViewControl vc = GetFullScreenControl();
            if (vc != null && _vcts.IndexOf(vc) != index)
            {
                this.ViewControl_OnViewDblClick(vc, null);
            }
            if (index >= 0 && index < _vcts.Count)
            {
                ViewControl vctAssignedIndex = GetViewControl(index);
                this.ViewControl_OnViewClick(vctAssignedIndex, null);
                this.ViewControl_OnViewDblClick(vctAssignedIndex, null);
            }
        }

        public void FocusSpot(int index)
        {
            // Selects a spot the way a click would; an out-of-range index does nothing.
            if (index >= 0 && index < _vcts.Count)
            {
                ViewControl vctAssignedIndex = GetViewControl(index);
                this.ViewControl_OnViewClick(vctAssignedIndex, null);
            }
        }

        public void ReconnectCamera(int index)
        {
            // An out-of-range index is ignored.
            if (index >= 0 && index < _vcts.Count)
            {
                ViewControl vctAssignedIndex = GetViewControl(index);
                vctAssignedIndex.ReconnectLiveview();
            }
        }

        public void SwitchFullSpotToNormal()
        {
            ViewControl vc = GetFullScreenControl();
            if (vc != null)
            {
                this.ViewControl_OnViewDblClick(vc, null);
            }
        }
        /// <summary>
        /// Connects the specified ViewInfo to the DivisionLayout
        /// </summary>
        /// <param name="view"></param>
        public void ConnectView(ViewInfor view)
        {
            this.ConnectView(view, false);
        }

        public void ConnectView(ViewInfor view, bool isSequence)
        {
            // Only live views are connected. For each i up to the number of cells, the cell whose
            // Index equals i gives spot i its camera; a spot with no matching cell keeps its
            // previous Tag.
            if (_playType == PlayType.Live)
            {
                for (int i = 0; i < view.ViewCells.Count; i++)
                {
                    ViewCellInfor viewCell = view.ViewCells.Find(viewC => viewC.Index == i);
                    if (viewCell != null)
                    {
                        ViewControl vct = _vcts[i];
                        vct.Tag = Environments.GetCamera(viewCell.ServerId, viewCell.CameraId);
                        // Spot 0 is focused unless the layout's view is PNP, where
                        // CreateDivisionLayout has already selected a PNP output spot.
                        if (_currentMainViewInfor != null && _currentMainViewInfor.ViewType != ViewType.PNP)
                        {
                            if (i == 0) vct.Focused = true;
                        }
                        ConnectView(i);
                    }
                }
                // _view is replaced only after the spots connect, so ConnectView(int) above still
                // reads the previous view's Style and ViewCells.
                this._view = view;
                if (this.Parent is FloatWindow)
                {
                }
                else
                {
                    OnChangeViewExplorerColorAfterCreateView(view);
                }
                if (this.Parent is FloatWindow)
                {
                }
                else
                {
                    Environments.OnViewLoaded(view);
                }
            }
        }

        public void OnChangeViewExplorerColorAfterCreateView(ViewInfor view)
        {
            if (this.Parent is FloatWindow)
            {
            }
            else
            {
                if (changeViewExplorerColorAfterCreateView != null)
                {
                    this.changeViewExplorerColorAfterCreateView(this, view);
                }
            }
        }
        /// <summary>
        /// Switches the DivisionLayout to full screen
        /// </summary>
        public void SwitchFullScreen()
        {
            // Moves the whole grid between this control and a FloatWindow, in either direction,
            // after marshalling to the UI thread. The veil covers the grid during the move.
            if (this.InvokeRequired)
            {
                DelegateNone dn = new DelegateNone(SwitchFullScreen);
                Invoke(dn);
            }
            else
            {
                try
                {
                    ShowVeil();

                    switch (_playType)
                    {
                        case PlayType.Live:
                            // Exit path: adding tlpMain back to this control takes it out of the
                            // window. The window's handle leaves the joystick target list before
                            // the window is closed and disposed.
                            if (tlpMain.Parent is FloatWindow)
                            {
                                FloatWindow fw = tlpMain.Parent as FloatWindow;
                                this.Controls.Add(tlpMain);
                                if (this.GetViewControl() != null)
                                {
                                    this.GetViewControl().OnGotFocus(new EventArgs());
                                }
                                if (Environments.ActiveFormHandleForJoystick.Contains(fw.Handle.ToInt64())) Environments.ActiveFormHandleForJoystick.Remove(fw.Handle.ToInt64());
                                fw.Close();
                                fw.Dispose();
                                fw = null;
                                Environments.IsContinueSSTimer(true);
                            }
                            else if (tlpMain.Parent is DivisionViewTableLayoutControl)
                            {
                                // Enter path: the window takes the grid and is added as a joystick
                                // target. Its ExitFullScreen event comes back here through
                                // FloatWindow_ExitFullScreen.
                                FloatWindow fw = new FloatWindow();
                                fw.SendTo(tlpMain, this.Parent as DivisionView);
                                fw.ExitFullScreen += new EventHandler(FloatWindow_ExitFullScreen);
                                fw.Show(this);
                                Outputer.WriteLog("[Tom.Reed@DivisionViewTableLayoutControl]", "Add Full Window Active Form Handle For Joystick {0}", fw.Handle.ToInt64());
                                Environments.ActiveFormHandleForJoystick.Add(fw.Handle.ToInt64());
                                Environments.IsContinueSSTimer(true);
                            }
                            break;
                        case PlayType.Playback:
                            // The playback exit also returns the replay control to the parent
                            // saved on entry and docks it to fill. Unless that parent is a
                            // FloatWindow, it then calls
                            // ChangeVisibleForTimeSearchFullScreen(true) on the control by
                            // reflection.
                            if (tlpMain.Parent is FloatWindow)
                            {
                                FloatWindow fw = tlpMain.Parent as FloatWindow;
                                this.Controls.Add(tlpMain);
                                if (Environments.ActiveFormHandleForJoystick.Contains(fw.Handle.ToInt64())) Environments.ActiveFormHandleForJoystick.Remove(fw.Handle.ToInt64());
                                if (_replayControl != null && _replayControlParent != null)
                                {
                                    _replayControlParent.Controls.Add(_replayControl);
                                    _replayControl.Dock = DockStyle.Fill;
                                    if (_replayControlParent is FloatWindow)
                                    { }
                                    else
                                        ReflectionUtil.InvokeMethod(_replayControl.GetType(), "ChangeVisibleForTimeSearchFullScreen", _replayControl, new object[] { true });
                                    _replayControlParent = null;
                                }
                                fw.Close();
                                fw.Dispose();
                                fw = null;
                            }
                            else if (tlpMain.Parent is DivisionViewTableLayoutControl)
                            {
                                FloatWindow fw = new FloatWindow();
                                // With more than one playback division the whole grid goes to the
                                // window; otherwise only the focused spot does.
                                if (Environments._playBackDivisionNum != 1 && _vcts.Count != 1)
                                {
                                    fw.SendTo(tlpMain, this.Parent as DivisionView, _playType);
                                }
                                else
                                {
                                    fw.SendTo(GetFocusedViewControl(), _playType);
                                }
                                fw.ExitFullScreen += new EventHandler(FloatWindow_ExitFullScreen);
                                fw.Show(this);
                                // TopMost is cleared after Show.
                                fw.TopMost = false;
                                // The replay control is taken from its parent into the window at
                                // child index 0, so it is in front, and placed by
                                // LocationReplayControl. Its old parent is saved for the exit
                                // path.
                                if (_replayControl != null)
                                {
                                    _replayControlParent = _replayControl.Parent;
                                    _replayControl.Dock = DockStyle.None;
                                    fw.ReplayControl = _replayControl;
                                    fw.Controls.Add(_replayControl);
                                    fw.Controls.SetChildIndex(_replayControl, 0);
                                    fw.LocationReplayControl(false);
                                    ReflectionUtil.InvokeMethod(_replayControl.GetType(), "ChangeVisibleForTimeSearchFullScreen", _replayControl, new object[] { false });
                                }
                                Outputer.WriteLog("[Tom.Reed@DivisionViewTableLayoutControl]", "Add Full Window Active Form Handle For Joystick {0}", fw.Handle.ToInt64());
                                Environments.ActiveFormHandleForJoystick.Add(fw.Handle.ToInt64());
                            }
                            break;
                    }

                    HideVeil();


                    // After the move, floating DIO and PNP forms of live spots, and the PTZ
                    // overlay, are placed again against the spots' new positions.
                    if (_playType == PlayType.Live)
                    {
                        foreach (ViewControl vc in _vcts)
                        {
                            vc.LocationFloatDIOAreaForm();
                            vc.LocationFloatPNPAreaForm();
                        }
                    }
                    
                    if (_floatPTZ != null)
                    {
                        _floatPTZ.LocationFLoatPTZWindow();
                    }
                }
                catch (Exception ex)
                {
                    Outputer.WriteLog("[SAM.HOLT@SwitchFullScreen]", "ReplaceViewControl {0}", ex);
                }
            }
        }

        public void ReplaceViewControl(ViewControl newViewControl, CameraInfor camera, bool isHighDefinition, int rowIndex, int rowSpan, int columnIndex, int colnumSpan, int viewIndex)
        {
            // Puts newViewControl where the spot at viewIndex was: same list slot, same cell and
            // spans, and the full live event set. The arguments come in the order that
            // ViewControl_OnDShowCrash packs them.
            try
            {
                Outputer.WriteLog("[KIM.NOLAN]@DShowCrash--DivisionViewTableLayoutControl", "Replace Control  IN IN IN");
                // The old spot is replaced in _vcts first and removed from the grid below.
                ViewControl oldViewControl = _vcts[viewIndex];
                _vcts[viewIndex] = newViewControl;
                Outputer.WriteLog("[KIM.NOLAN]@DShowCrash--DivisionViewTableLayoutControl", "regedit event with NewControl");
                // These handlers are subscribed regardless of _isRegistEvent and _playType, unlike
                // in CreateDivisionLayout.
                newViewControl.ClickImageSettings += new EventHandler(ViewControl_ClickImageSettings);
                newViewControl.ClickInstantPlayBack += new EventHandlerOfInt(ViewControl_ClickInstantPlayBack);
                newViewControl.ClickManualRecording += new EventHandlerOfInt(ViewControl_ClickManualRecording);
                newViewControl.ClickPluginHtml += new EventHandler(ViewControl_ClickPluginHtml);
                newViewControl.ClickPluginImage += new EventHandler(ViewControl_ClickPluginImage);
                newViewControl.ClickPresetPoint += new EventHandlerOfPresetInfor(ViewControl_ClickPresetPoint);
                newViewControl.ClickRevertPresetPoint += new EventHandler(ViewControl_ClickRevertPresetPoint);
                newViewControl.PatrolStatusChanged += new EventHandlerOfBoolean(ViewControl_PatrolStatusChanged);
                newViewControl.getInstancePlaybackSecond += new EventHandler(vct_getInstancePlaybackSecond);
                newViewControl.getRecordingSecond += new EventHandler(vct_getRecordingSecond);
                newViewControl.GotFocus += new EventHandler(ViewControl_GotFocus);
                newViewControl.OnDShowCrash += new AxViewControlLib._DViewControlEvents_OnDShowCrashEventHandler(ViewControl_OnDShowCrash);
                newViewControl.ContextMenuStripOpening += new EventHandler(vct_ContextMenuStripOpening);
                newViewControl.ClickClear += new EventHandler(ViewControl_ClickClear);
                newViewControl.ClickSendToBig += new EventHandler(ViewControl_ClickSendToBig);
                newViewControl.OnViewDblClick += new AxViewControlLib._DViewControlEvents_OnViewDblClickEventHandler(ViewControl_OnViewDblClick);
                newViewControl.OnViewClick += new AxViewControlLib._DViewControlEvents_OnViewClickEventHandler(ViewControl_OnViewClick);
                newViewControl.OnViewMouseMove += new AxViewControlLib._DViewControlEvents_OnViewMouseMoveEventHandler(ViewControl_OnViewMouseMove);
                newViewControl.OnViewMouseLeave += new AxViewControlLib._DViewControlEvents_OnViewMouseLeaveEventHandler(ViewControl_OnViewMouseLeave);
                newViewControl.SwitchedStream += new EventHandlerOfInt(vct_SwitchedStream);
                newViewControl.ChangeVideoState += new EventHandler(vct_ChangeVideoState);
                Outputer.WriteLog("[KIM.NOLAN]@DShowCrash--DivisionViewTableLayoutControl", "set NewControl row and colnum");
                // The new spot gets its row, column and spans before it is added, so the table
                // puts it in the freed cell rather than in the next empty one.
                tlpMain.Controls.Remove(oldViewControl);
                tlpMain.SetRow(newViewControl, rowIndex);
                tlpMain.SetRowSpan(newViewControl, rowSpan);
                tlpMain.SetColumn(newViewControl, columnIndex);
                tlpMain.SetColumnSpan(newViewControl, colnumSpan);
                tlpMain.Controls.Add(newViewControl);
                // Marked in use and, if the crashed spot had a camera, connected to it with the
                // crashed spot's stream choice.
                newViewControl.IsUsed = true;
                if (camera != null)
                {
                    Outputer.WriteLog("[KIM.NOLAN]@DShowCrash--DivisionViewTableLayoutControl", "NewControl connect view IN IN IN");
                    newViewControl.Tag = camera;
                    newViewControl.IsHighDefinition = isHighDefinition;
                    newViewControl.InitializeLiveView(camera.Owner.ServerIp, camera.CameraId, camera.Owner.ServerId);
                    Outputer.WriteLog("[KIM.NOLAN]@DShowCrash--DivisionViewTableLayoutControl", "NewControl connect view out out out");
                }
            }
            catch (Exception ex)
            {
                Outputer.WriteLog("[SAM.HOLT@DivisionViewTableLayoutControl]", "ReplaceViewControl {0}", ex);
            }
        }

        public void SwitchFullSpotToScreenForTimeSearch()
        {
            // Playback full-spot entry from a double-click. The focused spot moves alone into a
            // new FloatWindow, its cell is saved, and the replay control moves with it. When a
            // spot is already full, this hands over to SwitchFullSpot, which exits.
            ViewControl fullScreenControl = GetFullScreenControl();
            if (fullScreenControl == null)
            {
                // If the grid itself is in a full-screen window, that window's Esc handling is
                // switched off while the spot window is open; the exit paths switch it back on.
                if (tlpMain != null && tlpMain.Parent != null && tlpMain.Parent is FloatWindow)
                {
                    FloatWindow currentFw = tlpMain.Parent as FloatWindow;
                    currentFw.UnRegisterEscEvent();
                }

                ViewControl vc = GetFocusedViewControl();

                _rowIndex = tlpMain.GetPositionFromControl(vc).Row;
                _columnIndex = tlpMain.GetPositionFromControl(vc).Column;
                

                // The PTZ overlay is hidden and its Type set to 1 for the full-spot window; the
                // exit paths set Type back to 0.
                if (_floatPTZ != null)
                {
                    _floatPTZ.SetVisible(false);
                    _floatPTZ.Type = 1;
                }
                FloatWindow fw = new FloatWindow();
                fw.SendTo(vc, _playType);
                fw.ExitFullScreen += new EventHandler(FloatWindow_ExitFullScreen);
                fw.Show(this);
                if (_replayControl != null)
                {
                    _replayControlParent = _replayControl.Parent;
                    _replayControl.Dock = DockStyle.None;
                    fw.ReplayControl = _replayControl;
                    fw.Controls.Add(_replayControl);
                    fw.Controls.SetChildIndex(_replayControl, 0);
                    fw.LocationReplayControl(false);
                    ReflectionUtil.InvokeMethod(_replayControl.GetType(), "ChangeVisibleForTimeSearchFullScreen", _replayControl, new object[] { false });
                }
                Outputer.WriteLog("[Tom.Reed@DivisionViewTableLayoutControl]", "Add Full Spot Active Form Handle For Joystick {0}", fw.Handle.ToInt64());
                Environments.ActiveFormHandleForJoystick.Add(fw.Handle.ToInt64());
            }
            else
            {
                SwitchFullSpot();
            }
        }

        public void SwitchFullSpot()
        {
            // Toggles one spot between the grid and full screen, on the UI thread. Live: into a
            // new FloatWindow and back. Playback: into pnlFull and back, or back out of a
            // FloatWindow opened by SwitchFullSpotToScreenForTimeSearch.
            if (this.InvokeRequired)
            {
                DelegateNone dn = new DelegateNone(SwitchFullSpot);
                Invoke(dn);
            }
            else
            {
                // The veil covers the grid during the switch, and HideVeil near the end lifts it.
                ShowVeil();

                if (_playType == PlayType.Live)
                {
                    try
                    {
                        ViewControl fullScreenControl = GetFullScreenControl();

                        if (fullScreenControl == null)
                        {
                            if (tlpMain != null && tlpMain.Parent != null && tlpMain.Parent is FloatWindow)
                            {
                                FloatWindow currentFw = tlpMain.Parent as FloatWindow;
                                currentFw.UnRegisterEscEvent();
                            }
                            ViewControl vc = GetFocusedViewControl();

                            // On these systems, with a 3x3 or 4x4 style or no view at all, every
                            // other spot with a camera is paused while one spot is full. The exit
                            // branch resumes the same set.
                            if (Environments.IsSMR5000 || Environments.SeriesName == "NVR")
                            {
                                bool result = true;
                                if (_view != null)
                                {
                                    if (_view.Style != "3x3" && _view.Style != "4x4")
                                    {
                                        result = false;
                                    }
                                }
                                if (result)
                                {
                                    foreach (ViewControl v in _vcts)
                                    {
                                        if (v == vc) continue;
                                        if (v.Tag != null) v.Pause();
                                    }
                                }
                            }

                            // SendToBig is off and the high-definition stream is forced while the
                            // spot is full. Stream 1 goes with IsHighDefinition true here, and in
                            // the exit branch stream 2 restores standard definition.
                            _oldSendToBig = vc.SendToBig;
                            vc.SendToBig = false;
                            _oldIsHighDefinition = vc.IsHighDefinition;
                            if (!vc.IsHighDefinition)
                            {
                                vc.IsHighDefinition = true;
                                vc.SwitchStream(1);
                                vc.Zoomed = false;
                            }
                            Environments.IsContinueSSTimer(false);
                            // The saved cell is where the exit branch re-adds the spot.
                            _rowIndex = tlpMain.GetPositionFromControl(vc).Row;
                            _columnIndex = tlpMain.GetPositionFromControl(vc).Column;

                            if (_floatPTZ != null)
                            {
                                _floatPTZ.SetVisible(false);
                                _floatPTZ.Type = 1;
                            }
                            FloatWindow fw = new FloatWindow();
                            fw.SendTo(vc);
                            fw.ExitFullScreen += new EventHandler(FloatWindow_ExitFullScreen);
                            fw.Show(this);

                            Outputer.WriteLog("[Tom.Reed@DivisionViewTableLayoutControl]", "Add Full Spot Active Form Handle For Joystick {0}", fw.Handle.ToInt64());
                            Environments.ActiveFormHandleForJoystick.Add(fw.Handle.ToInt64());
                        }
                        else
                        {
                            // Exit: the spot goes back to its saved cell and gets focus, and its
                            // window leaves the joystick list and is closed and disposed.
                            if (_floatPTZ != null)
                            {
                                _floatPTZ.Type = 0;
                                _floatPTZ.SetVisible(false);
                            }
                            fullScreenControl.SendToBig = _oldSendToBig;
                            FloatWindow fw = fullScreenControl.Parent as FloatWindow;
                            if (Environments.ActiveFormHandleForJoystick.Contains(fw.Handle.ToInt64())) Environments.ActiveFormHandleForJoystick.Remove(fw.Handle.ToInt64());
                            tlpMain.Controls.Add(fullScreenControl, _columnIndex, _rowIndex);
                            fullScreenControl.OnGotFocus(new EventArgs());
                            // Stream and zoom are restored only if the entry changed them, and
                            // aspect ratio is applied again after the stream switch.
                            if (fullScreenControl.IsHighDefinition != _oldIsHighDefinition)
                            {
                                fullScreenControl.IsHighDefinition = _oldIsHighDefinition;
                                if (_oldIsHighDefinition) fullScreenControl.SwitchStream(1);
                                else fullScreenControl.SwitchStream(2);
                                fullScreenControl.Zoomed = false;
                                fullScreenControl.KeepAspectRatio(fullScreenControl.Keeped);
                            }

                            if (Environments.IsSMR5000 || Environments.SeriesName == "NVR")
                            {
                                bool result = true;
                                if (_view != null)
                                {
                                    if (_view.Style != "3x3" && _view.Style != "4x4")
                                    {
                                        result = false;
                                    }
                                }
                                if (result)
                                {
                                    foreach (ViewControl v in _vcts)
                                    {
                                        if (v == fullScreenControl) continue;
                                        if (v.Tag != null) v.PlayForExitFullForLiveview();
                                    }
                                }
                            }
                            fw.Close();
                            fw.Dispose();
                            fw = null;
                            Environments.IsContinueSSTimer(true);
                            // Turns Esc handling back on for a hosting full-screen window,
                            // matching the UnRegisterEscEvent on entry.
                            if (tlpMain != null && tlpMain.Parent != null && tlpMain.Parent is FloatWindow)
                            {
                                FloatWindow currentFw = tlpMain.Parent as FloatWindow;
                                currentFw.RegisterEscEvent();
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        Outputer.WriteLog("[SAM.HOLT@DivisionViewTableLayoutControl]", ex);
                    }
                }
                else if (_playType == PlayType.Playback)
                {
                    // Three states decide the playback action: no spot in pnlFull and the focused
                    // spot still in the grid (enter pnlFull); a spot in pnlFull (return it); or
                    // the focused spot in a FloatWindow (take it out of the window).
                    ViewControl vc = GetFocusedViewControl();

                    // Value passed to DivisionChanged: 1 when one spot ends up filling the area, 4
                    // otherwise.
                    int Style = 4;

                    if (_playbackFullSpotVct == null && vc.Parent is TableLayoutPanel)
                    {
                        //switch full
                        pnlFull.Size = tlpMain.Size;
                        // The cell is saved before the spot is added to pnlFull, because that
                        // removes it from the table; pnlFull was just sized over the grid to show
                        // it.
                        _rowIndex = tlpMain.GetPositionFromControl(vc).Row;
                        _columnIndex = tlpMain.GetPositionFromControl(vc).Column;
                        pnlFull.Controls.Add(vc);
                        _playbackFullSpotVct = vc;

                        Style = 1;
                    }
                    else if (_playbackFullSpotVct != null && _playbackFullSpotVct.Parent is Panel)
                    {
                        //switch normal
                        tlpMain.Controls.Add(_playbackFullSpotVct, _columnIndex, _rowIndex);
                        // The spot is back in its saved cell, and pnlFull shrinks to ORIGINAL_SIZE
                        // so it no longer hides the grid.
                        _playbackFullSpotVct = null;
                        pnlFull.Size = ORIGINAL_SIZE;

                        Style = 4;
                    }
                    else if (vc.Parent is FloatWindow)
                    {
                        // More than one playback division: the spot goes back to its saved cell
                        // and the window closes.
                        if (Environments._playBackDivisionNum != 1 && _vcts.Count != 1)
                        {
                            // switch normal

                            if (_floatPTZ != null)
                            {
                                _floatPTZ.Type = 0;
                                _floatPTZ.SetVisible(false);
                            }
                            FloatWindow fw = vc.Parent as FloatWindow;
                            if (Environments.ActiveFormHandleForJoystick.Contains(fw.Handle.ToInt64())) Environments.ActiveFormHandleForJoystick.Remove(fw.Handle.ToInt64());
                            tlpMain.Controls.Add(vc, _columnIndex, _rowIndex);
                            // Each spot in frame-by-frame mode outputs one frame after the layout
                            // change.
                            foreach (ViewControl tempvc in _vcts)
                            {
                                if (tempvc.IsFrameByFrameMode() == 1)
                                {
                                    tempvc.OutputOneFrame();
                                }
                            }
                            fw.Close();
                            fw.Dispose();
                            fw = null;
                            if (tlpMain != null && tlpMain.Parent != null && tlpMain.Parent is FloatWindow)
                            {
                                FloatWindow currentFw = tlpMain.Parent as FloatWindow;
                                currentFw.RegisterEscEvent();
                            }
                        }
                        else
                        {
                            // Single-division playback: the replay control is taken out of the
                            // window before the window is closed and disposed, because disposing a
                            // form also disposes its child controls. The spot then goes into
                            // pnlFull when EnableFour is set, or back into the grid otherwise.
                            FloatWindow fw = vc.Parent as FloatWindow;
                            if (Environments.ActiveFormHandleForJoystick.Contains(fw.Handle.ToInt64())) Environments.ActiveFormHandleForJoystick.Remove(fw.Handle.ToInt64());
                            if (_replayControl != null)
                            {
                                if (fw.Controls.Contains(_replayControl)) fw.Controls.Remove(_replayControl);
                            }
                            fw.Close();
                            fw.Dispose();

                            Style = 1;

                            if (Environments.EnableFour)
                            {
                                //switch full
                                pnlFull.Size = tlpMain.Size;
                                pnlFull.Controls.Add(vc);
                            }
                            else
                            {
                                _rowIndex = tlpMain.GetPositionFromControl(vc).Row;
                                _columnIndex = tlpMain.GetPositionFromControl(vc).Column;
                                tlpMain.Controls.Add(vc, _columnIndex, _rowIndex);
                            }
                        }
                        // When the saved parent is a FloatWindow, the replay control is re-added
                        // there in front, and _replayControlParent becomes
                        // _replayControlBaseParent. Otherwise the control goes back into its saved
                        // parent, docked to fill, and the saved parent is cleared.
                        if (_replayControl != null && _replayControlParent != null)
                        {
                            if (_replayControlParent is FloatWindow)
                            {
                                FloatWindow fw = _replayControlParent as FloatWindow;
                                _replayControl.Dock = DockStyle.None;
                                fw.ReplayControl = _replayControl;
                                fw.Controls.Add(_replayControl);
                                fw.Controls.SetChildIndex(_replayControl, 0);
                                fw.LocationReplayControl(false);
                                ReflectionUtil.InvokeMethod(_replayControl.GetType(), "ChangeVisibleForTimeSearchFullScreen", _replayControl, new object[] { false });
                                _replayControlParent = _replayControlBaseParent;
                            }
                            else
                            {
                                _replayControlParent.Controls.Add(_replayControl);
                                _replayControl.Dock = DockStyle.Fill;
                                if (_replayControlParent is FloatWindow)
                                { }
                                else
                                    ReflectionUtil.InvokeMethod(_replayControl.GetType(), "ChangeVisibleForTimeSearchFullScreen", _replayControl, new object[] { true });
                                _replayControlParent = null;
                            }
                        }
                    }
                    // Every spot refreshes after the layout change, and subscribers get the new
                    // style value.
                    foreach (ViewControl v in _vcts)
                    {
                        v.RefreshViewControl();
                    }
                    OnDivisionChanged(Style);
                }
                HideVeil();
                // Floating DIO and PNP forms of live spots follow the new positions. The PTZ
                // overlay is hidden and placed again.
                if (_playType == PlayType.Live)
                {
                    foreach (ViewControl vct in _vcts)
                    {
                        vct.LocationFloatDIOAreaForm();
                        vct.LocationFloatPNPAreaForm();
                    }
                }
                if (_floatPTZ != null)
                {
                    _floatPTZ.SetVisible(false);
                    _floatPTZ.LocationFLoatPTZWindow();
                }
            }
        }

        public void HideFloatPTZForm()
        {
            if (_floatPTZ != null)
            {
                _floatPTZ.SetVisible(false);
            }
        }

        public void GetFileExist(string serverId, int cameraId, DateTime begin, DateTime end)
        {
            // Sends request 298 for one camera and time range. It calls the Dispatcher's
            // SendRequest(form, code, server ID, flag, arguments), which is found by reflection in
            // the DLL named by Environments.DLL_IRONHIDE.
            ReflectionUtil.InvokeStaticMethod(Environments.DLL_IRONHIDE, "Veltario.NVR.IronHide.Dispatcher", "SendRequest",
                new Type[] { typeof(BizFormBase), typeof(int), typeof(string), typeof(bool), typeof(object[]) }, new object[] { this, 298, serverId, false, new object[] { cameraId, begin, end } });
        }

        #endregion

        #region ILoadLanguage Members

        public void LoadLanguage()
        {
        }

        #endregion

        #region Data

        /// <summary>
        /// Receives Dispatcher answers by code. 27 and 292 go to the spots that sent those
        /// requests, 335 is only logged, and any other code is ignored.
        /// </summary>
        public override void LoadData(int did, object data)
        {
            switch (did)
            {
                case 27:
                    getInstancePlaybackSeconcSuccess(data);
                    break;
                case 292:
                    getRecordingSeconcSuccess(data);
                    break;
                case 335:
                    if (data is EnabledStateType)
                    {
                        ViewControl vc = GetViewControl();
                        if (vc != null)
                        {
                            EnabledStateType pstatus = (EnabledStateType)data;
                            Outputer.WriteLine("abcded", "{0}", pstatus.ToString());
                        }
                    }
                    break;
                default:
                    break;
            }
        }

        #endregion


        #region Public Methods
        public void SelectIndex(int index, bool isReSelect)
        {
            // Moves focus from the current spot to index, updating _currentIndex, and gives the
            // new spot audio. In live mode the other pool spots are muted unless a default audio
            // camera is set; in playback they are always muted. Selecting the current spot again
            // is skipped unless isReSelect is true.
            if (index < _vcts.Count)
            {
                if (index == _currentIndex && !isReSelect) return;
                ViewControl org = GetViewControl();
                _currentIndex = index;
                // org was read before _currentIndex changed, so it is the previously selected
                // spot.
                org.Focused = false;
                ViewControl vct = GetViewControl(index);
                vct.Focused = true;
                if (_playType == PlayType.Live)
                {
                    if (!Environments.DefaultAudioEnabled)
                    {
                        AudioGet(_vcts[index]);
                        vct.IsMute = false;
                    }
                }
                else
                {
                    AudioGetForPlayback(_vcts[index]);
                    vct.IsMute = false;
                }
            }
        }

        public void SetVillPanel(bool isHide)
        {
            // true lifts the veil; false covers the grid.
            if (isHide)
            {
                HideVeil();
            }
            else
            {
                ShowVeil();
            }
        }

        public void PlayPNP(int index, ViewInfor viewInfor, List<Control> pnpViewControlList)
        {
            // Opens PNP output from the spot at index into the given controls, only for a PNP view
            // and a valid index.
            if (viewInfor != null && viewInfor.ViewType == ViewType.PNP)
            {
                if (index >= 0 && index < _vcts.Count)
                {
                    ViewControl vct = _vcts[index];
                    vct.OpenPNP(viewInfor, pnpViewControlList);
                }
            }
        }

        public void ViewControlClick(ViewControl vct)
        {
            try
            {
                // Selects the spot first. In playback, if the spot's grandparent is a FloatWindow,
                // that window records it as its focused spot.
                SelectViewControl(vct);
                if (_playType == PlayType.Playback)
                {
                    if (vct.Parent.Parent != null && vct.Parent.Parent is FloatWindow)
                    {
                        FloatWindow fw = vct.Parent.Parent as FloatWindow;
                        fw.FocusedViewControl = vct;
                    } 
                }
            }
            catch (Exception ex)
            {
                Outputer.WriteLog("[Tom.Reed@DivisionTableLayoutControl]", ex);
            }
        }

        public void OpenVoice(bool allCamera)
        {
            // Opens audio through the native library, either for the selected spot or, with
            // allCamera, for every spot whose camera is connected or reconnecting. Nothing happens
            // when no camera qualifies; otherwise any earlier session is closed first.
            List<CameraInfor> cameras = new List<CameraInfor>();

            if (!allCamera)
            {
                ViewControl vct = GetViewControl();
                if (vct.Tag != null && (vct.CurrentConnectState == ConnectStateType.Connected || vct.CurrentConnectState == ConnectStateType.Reconnecting))
                {
                    object tag = vct.Tag;
                    CameraInfor camera = tag as CameraInfor;
                    if (camera != null)
                    {
                        cameras.Add(camera);
                    }
                }
            }
            else
            {
                foreach (ViewControl vct in _vcts)
                {
                    if (vct.Tag != null && (vct.CurrentConnectState == ConnectStateType.Connected || vct.CurrentConnectState == ConnectStateType.Reconnecting))
                    {
                        object tag = vct.Tag;
                        CameraInfor camera = tag as CameraInfor;
                        if (camera != null)
                        {
                            cameras.Add(camera);
                        }
                    }
                }
            }
            if (cameras.Count > 0)
            {
                Outputer.WriteLine("[Tom.Reed@DivisionViewTableLayoutControl@OpenVoice]", "dcClose Start");
                int ret1 = dcClose();
                Outputer.WriteLine("[Tom.Reed@DivisionViewTableLayoutControl@OpenVoice]", "dcClose Ret {0}", ret1);
                // Connect To Camera
                unsafe
                {
                    // Each record carries the server IP converted by StringToBytes with
                    // Encoding.Unicode and copied into its serverIp buffer, along with the
                    // configured dual-audio port and the camera ID.
                    In_AudioCamera[] cameraParams = new In_AudioCamera[cameras.Count];
                    for (int i = 0; i < cameras.Count; i++)
                    {
                        CameraInfor camera = cameras[i];
                        In_AudioCamera param = default(In_AudioCamera);
                        byte[] hostAddress = ConvertDataTypeUtil.StringToBytes(camera.Owner.ServerIp, System.Text.Encoding.Unicode);
                        for (int j = 0; j < hostAddress.Length; j++)
                        {
                            param.serverIp[j] = hostAddress[j];
                        }
                        param.serverPort = (uint)Environments.DualAudioPort;
                        param.cameraId = (uint)camera.CameraId;
                        cameraParams[i] = param;
                    }
                    // fixed pins the managed array, so the native call receives a pointer that
                    // stays valid for the whole call.
                    fixed (In_AudioCamera* vDevice = cameraParams)
                    {
                        Outputer.WriteLine("[Tom.Reed@DivisionViewTableLayoutControl@OpenVoice]", "dcConnect Start");
                        int ret2 = dcConnect(vDevice, (uint)cameras.Count);
                        Outputer.WriteLine("[Tom.Reed@DivisionViewTableLayoutControl@OpenVoice]", "dcConnect Ret {0}", ret2);
                    }
                }
                // Only a single-camera session is remembered, for CloseLastVoice to compare
                // against.
                if (!allCamera)
                {
                    _voiceCamera = cameras[0];
                }
                else
                {
                    _voiceCamera = null;
                }
            }
        }

        #endregion

        #region Private Methods

        private void tlpMain_DragDrop(object sender, DragEventArgs e)
        {
            // The drop point is converted from screen to table coordinates to find the spot under
            // it. A fish-eye wrapper stands in for its spot, and a drop outside any spot is
            // ignored.
            Control control = tlpMain.GetChildAtPoint(tlpMain.PointToClient(new Point(e.X, e.Y)));
            if (control == null) return;
            ViewControl pre = null;
            if (control is FishEyeControl)
            {
                FishEyeControl pfe = control as FishEyeControl;
                pre = pfe.Vct;
            }
            else
            {
                pre = tlpMain.GetChildAtPoint(tlpMain.PointToClient(new Point(e.X, e.Y))) as ViewControl;
            }
            if (pre == null) return;
            DivisionView div = this.Parent as DivisionView;

            // oldIndex is the target spot's position in this control's list. Unless a branch
            // returns early, that spot is selected again and the index is sent with
            // DivisionDragDrop at the end.
            int oldIndex = _vcts.IndexOf(pre);
            object data = null;

            switch (_playType)
            {
                case PlayType.Live:
                    TableLayoutPanel pnl = sender as TableLayoutPanel;
                    // A grid hosted in a FloatWindow, directly or one level up, accepts no live
                    // drops; the target spot is only selected again.
                    if (pnl.Parent is FloatWindow)
                    {
                        this.SelectIndex(oldIndex, true);
                        return;
                    }
                    if (pnl.Parent.Parent is FloatWindow)
                    {
                        this.SelectIndex(oldIndex, true);
                        return;
                    }

                    // View drop: the view's spot count (taken from its style for a System view) is
                    // checked against a limit of 72 open spots across this screen and float
                    // windows, but only when it needs more spots than this grid has. Example: 60
                    // open, 9 here and 25 new gives 76, which is refused; with 16 here it gives
                    // 69, which passes.
                    if (e.Data.GetDataPresent(typeof(ViewInfor)))
                    {
                        ViewInfor tempViewInfor = (ViewInfor)e.Data.GetData(typeof(ViewInfor));
                        int dts = tempViewInfor.DivisionNum;
                        if (tempViewInfor.ViewType == ViewType.System)
                        {
                            dts = Environments.GetViewStyleDivisionNum(tempViewInfor.Style);
                        }

                        int tempHasOpendCount = div.getCurrentTotalViewCount();
                        tempHasOpendCount += div.GetProcessFloatWindowViewCount();
                        int selfViewConunt = div.Vcts.Count;
                        if (dts > selfViewConunt)
                        {
                            if ((tempHasOpendCount - selfViewConunt + dts) > 72)
                            {
                                AlarmBox.Show(2110, AlarmType.AlertContinue, 72);
                                SelectIndex(oldIndex, true);
                                return;
                            }
                        }


                        // On these systems a 2x2 view needs CheckFloatWindow4Hight to pass and
                        // then turns Enable4High off; any other style turns Enable4High on.
                        if (Environments.IsSMR8000 || Environments.IsSMR6000)
                        {
                           
                            if (tempViewInfor.Style == "2x2")
                            {
                                if (!Environments.CheckFloatWindow4Hight())
                                {
                                    AlarmBox.Show(this, 2299, AlarmType.AlertContinue);
                                    return;
                                }
                                else
                                {
                                    Environments.Enable4High = false;
                                }
                            }
                            else
                            {
                                Environments.Enable4High = true;
                            }
                        }
              
                        // The current spots are cleared and the selection is reset before the view
                        // is passed on through DivisionDragDrop.
                        div.UninitializeControl();
                        _currentIndex = 0;

                        data = e.Data.GetData(typeof(ViewInfor));
                    }
                    else if (e.Data.GetDataPresent(typeof(ViewSequenceInfor)))
                    {

                        // A sequence is checked one view at a time against the same limit.
                        // flagFor2X2 stays true once any 2x2 view has been seen, so every later
                        // view in the sequence repeats the 2x2 check.
                        bool flagFor2X2 = false;
                        ViewSequenceInfor temp = (ViewSequenceInfor)e.Data.GetData(typeof(ViewSequenceInfor));
                        if (temp.Views.Count > 0)
                        {
                            foreach (ViewInfor view in temp.Views)
                            {
                                ViewInfor tempViewInfor = view;
                                if (tempViewInfor.Style == "2x2")
                                {
                                    flagFor2X2 = true;
                                }


                                int dts = tempViewInfor.DivisionNum;
                                int tempHasOpendCount = div.getCurrentTotalViewCount();
                                tempHasOpendCount += div.GetProcessFloatWindowViewCount();
                                int selfViewConunt = div.Vcts.Count;
                                if (dts > selfViewConunt)
                                {
                                    if ((tempHasOpendCount - selfViewConunt + dts) > 72)
                                    {
                                        AlarmBox.Show(2110, AlarmType.AlertContinue, 72);
                                        SelectIndex(oldIndex, true);
                                        return;
                                    }
                                }


                                if (Environments.IsSMR8000 || Environments.IsSMR6000)
                                {
                                    if (flagFor2X2)
                                    {
                                        if (!Environments.CheckFloatWindow4Hight())
                                        {
                                            AlarmBox.Show(this, 2299, AlarmType.AlertContinue);
                                            return;
                                        }
                                        else
                                        {
                                            Environments.Enable4High = false;
                                        }
                                    }
                                    else
                                    {
                                        Environments.Enable4High = true;
                                    }
                                }
                            }

                        }
                        div.UninitializeControl();
                        _currentIndex = 0;

                        data = e.Data.GetData(typeof(ViewSequenceInfor));
                    }
                    else if (e.Data.GetDataPresent(typeof(CameraInfor)))
                    {
                        // A camera drop is refused while the domain is in Setup and on a spot that
                        // shows a plug-in page or image. On a non-main PNP spot it is dropped
                        // silently.
                        if (Environments.JudgeDomainMessageType(DomainMessageType.Setup))
                        {
                            AlarmBox.Show(2158);
                            SelectIndex(oldIndex, true);
                            return;
                        }

                        if (pre.isHavePlug())
                        {

                            this.SelectIndex(oldIndex, true);
                            return;
                        }
                        if (pre.PnpOther)
                        {
                            return;
                        }

                        data = e.Data.GetData(typeof(CameraInfor));
                        CameraInfor cameraInfo = data as CameraInfor;

                        // The spot takes the camera and the view cell is passed to
                        // Environments.UpdateView, but no connection starts in this method; the
                        // camera also goes out through DivisionDragDrop.
                        pre.Tag = cameraInfo;

                        List<ViewControl> templist = div.Vcts;
                        int TemcurrentIndex = 0;
                        // For a System view the cell index is offset by the first spot of the
                        // current sequence page. Example: spot 2 on a page starting at 16 is saved
                        // as cell 18.
                        if (div.CurrentView.ViewType == ViewType.System)
                        {
                            TemcurrentIndex = templist.IndexOf(pre);
                            int paigeStartIndex = div.GetStartIndexInCurrentSequenceExPage();
                            TemcurrentIndex = paigeStartIndex + TemcurrentIndex;
                        }
                        else
                        {
                            TemcurrentIndex = templist.IndexOf(pre);
                        }

                        ViewCellInfor viewCell = new ViewCellInfor
                        {
                            CameraId = cameraInfo.CameraId,
                            Index = TemcurrentIndex,
                            ServerId = cameraInfo.Owner.ServerId
                        };

                        ViewInfor currentView = div.CurrentView;

                        Environments.UpdateView(currentView, viewCell);
                    }
                    else if (e.Data.GetDataPresent(typeof(List<CameraInfor>)))
                    {
                        if (Environments.JudgeDomainMessageType(DomainMessageType.Setup))
                        {
                            AlarmBox.Show(2158);
                            SelectIndex(oldIndex, true);
                            return;
                        }

                        if (pre.isHavePlug())
                        {

                            this.SelectIndex(oldIndex, true);
                            return;
                        }

                        if (pre.PnpOther)
                        {
                            return;
                        }

                        // Camera-list drop: the question flag is set again and res starts true, so
                        // when no occupied spot is hit, no question is asked.
                        _askCoverFlag = true;
                        bool res = true;
                        data = e.Data.GetData(typeof(List<CameraInfor>));
                        List<CameraInfor> cameraInfos = data as List<CameraInfor>;

                        // A main PNP spot takes only the first camera; the list object from the
                        // drag data is trimmed in place.
                        if (pre.PnpMain)
                        {
                            if (cameraInfos.Count > 0)
                            {
                                CameraInfor cameraInfo = cameraInfos[0];
                                cameraInfos.Clear();
                                cameraInfos.Add(cameraInfo);
                            }
                        }

                        // Cameras go into spots from oldIndex onward and then wrap to the spots
                        // before oldIndex. Example: 4 spots, oldIndex 2 and 4 cameras land in
                        // spots 2, 3, 0 and 1; a fifth and sixth camera give indexes 6 and 7 and
                        // are skipped.
                        int rightCount = -1;
                        for (int i = 0; i < cameraInfos.Count; i++)
                        {
                            int newIndex = oldIndex + i;
                            if (!(newIndex < _vcts.Count))
                            {
                                rightCount++;
                                if (rightCount < _vcts.Count && rightCount < oldIndex)
                                {
                                    newIndex = rightCount;
                                }
                            }

                            if (newIndex < _vcts.Count)
                            {
                                CameraInfor cameraInfo = cameraInfos[i];
                                ViewControl vct = _vcts[newIndex];
                                // A spot counts as occupied when its state is anything but
                                // NoSetCamera or when it has a plug-in. Only the first occupied
                                // spot asks, and that answer is reused for the rest of the drop.
                                if (vct.CurrentConnectState != ConnectStateType.NoSetCamera || vct.isHavePlug())
                                {
                                    if (_askCoverFlag)
                                    {
                                        string cameraName = string.Empty;
                                        if (vct.Tag != null && vct.Tag is CameraInfor)
                                        {
                                            cameraName = (vct.Tag as CameraInfor).CameraName;
                                        }
                                        _askCoverFlag = false;
                                        DialogResult dr = new ReplaceCheckWindow(this, cameraName, newIndex).ShowDialog(this);
                                        if (dr != DialogResult.Yes)
                                        {
                                            res = false;
                                        }
                                        else
                                        {
                                            res = true;
                                        }
                                    }
                                    if (res)
                                    {
                                        vct.Tag = cameraInfo;

                                        List<ViewControl> templist = div.Vcts;
                                        int TemcurrentIndex = templist.IndexOf(vct);
                                        ViewCellInfor viewCell = new ViewCellInfor
                                        {
                                            CameraId = cameraInfo.CameraId,
                                            Index = TemcurrentIndex,
                                            ServerId = cameraInfo.Owner.ServerId
                                        };

                                        ConnectView(newIndex);
                                        ViewInfor currentView = div.CurrentView;
                                        Environments.UpdateView(currentView, viewCell);
                                    }
                                }
                                else//no camera
                                {
                                    // Empty spots take the camera without asking. In both branches
                                    // the cell index comes from the parent DivisionView's list and
                                    // the spot connects at once.
                                    vct.Tag = cameraInfo;

                                    List<ViewControl> templist = div.Vcts;
                                    int TemcurrentIndex = templist.IndexOf(vct);
                                    ViewCellInfor viewCell = new ViewCellInfor
                                    {
                                        CameraId = cameraInfo.CameraId,
                                        Index = TemcurrentIndex,
                                        ServerId = cameraInfo.Owner.ServerId
                                    };

                                    ConnectView(newIndex);
                                    ViewInfor currentView = div.CurrentView;
                                    Environments.UpdateView(currentView, viewCell);
                                }
                            }
                        }
                        // Names of the cameras from position _vcts.Count onward are listed in one
                        // alarm. Because placement wraps, these are exactly the cameras that found
                        // no spot.
                        string camerasNames = "";
                        for (int i = _vcts.Count; i < cameraInfos.Count; i++)
                        {
                            camerasNames += cameraInfos[i].CameraName + ",";
                        }
                        if (camerasNames.EndsWith(",")) camerasNames =
                            camerasNames.Substring(0, camerasNames.Length - 1);
                        if (!string.IsNullOrEmpty(camerasNames))
                        {
                            AlarmBox.Show(1104, AlarmType.AlertContinue, camerasNames);
                        }
                    }
                    break;
                case PlayType.Playback:
                    // A playback drop passes on only a single camera; any other data leaves the
                    // event data null.
                    if (e.Data.GetDataPresent(typeof(CameraInfor)))
                    {
                        data = e.Data.GetData(typeof(CameraInfor));
                    }
                    break;
            }
            // Reached by every drop that did not return early, including view, sequence and
            // playback drops.
            SelectIndex(oldIndex, true);
            OnDivisionDragDrop(new DivisionDragDropEventArgs(oldIndex, data));
        }

        private void pnlFull_DragDrop(object sender, DragEventArgs e)
        {
            // A camera dropped on the playback full-spot panel goes to
            // Environments.OnTimeSearchCameraClick instead of the DivisionDragDrop path.
            if (e.Data.GetDataPresent(typeof(CameraInfor)))
            {
                object data = e.Data.GetData(typeof(CameraInfor));
                CameraInfor camera = data as CameraInfor;
                Environments.OnTimeSearchCameraClick(camera);
            }
        }

        private void tlpMain_DragEnter(object sender, DragEventArgs e)
        {
            // Accepts only the four payload types that the drop handlers read. pnlFull shares this
            // handler, although its own drop handler reads only a single camera.
            if (e.Data.GetDataPresent(typeof(ViewInfor))
                || e.Data.GetDataPresent(typeof(ViewSequenceInfor))
                || e.Data.GetDataPresent(typeof(CameraInfor))
                || e.Data.GetDataPresent(typeof(List<CameraInfor>)))
            {
                e.Effect = DragDropEffects.Move;
            }
            else
            {
                e.Effect = DragDropEffects.None;
            }
        }

        private void tlpMain_SizeChanged(object sender, EventArgs e)
        {
            // While the veil is shown it follows the grid's size, and a hidden veil at
            // ORIGINAL_SIZE is left alone. In the boot-from-DOM state ORIGINAL_SIZE is 50 by 50,
            // so the full-size veil keeps tracking the grid.
            if (!pnlVeil.Size.Equals(ORIGINAL_SIZE))
            {
                pnlVeil.Size = tlpMain.Size;
            }
        }

        private void FloatWindow_ExitFullScreen(object sender, EventArgs e)
        {
            FloatWindow fw = sender as FloatWindow;
            // FullType 3 runs SwitchFullScreen and 2 runs SwitchFullSpot; any other value does
            // nothing.
            switch (fw.FullType)
            {
                case 3:
                    SwitchFullScreen();
                    break;

                case 2:
                    SwitchFullSpot();
                    break;
            }

        }

        private void ViewControl_OnViewDblClick(object sender, AxViewControlLib._DViewControlEvents_OnViewDblClickEvent e)
        {
            try
            {
                ViewControl vct = sender as ViewControl;
                // A spot in frame-by-frame mode outputs one frame before the toggle, and its menu
                // is closed.
                if (vct.IsFrameByFrameMode() == 1)
                {
                    vct.OutputOneFrame();
                }
                // force to close menu when double click the view
                vct.HideMenu();
                ViewControlFullScreen(vct);
            }
            catch (Exception ex)
            {
                Outputer.WriteLog("[Tom.Reed@DivisionTableLayoutControl]", ex);
            }
        }


        private void ViewControl_PatrolStatusChanged(object sender, bool e)
        {
            ViewControl vct = sender as ViewControl;
            CameraInfor camera = vct.Tag as CameraInfor;
            // Starts or stops patrol with request 9, passing the camera ID and the PTZ action as
            // an int.
            PTZActionType ptzType = e ? PTZActionType.StartPatrol : PTZActionType.StopPatrol;
            ReflectionUtil.InvokeStaticMethod(Environments.DLL_IRONHIDE, "Veltario.NVR.IronHide.Dispatcher", "SendRequest",
                new Type[] { typeof(BizFormBase), typeof(int), typeof(string), typeof(bool), typeof(object[]) }, new object[] { this, 9, camera.Owner.ServerId, false, new object[] { camera.CameraId, (int)ptzType } });
        }

        private void ViewControl_GotFocus(object sender, EventArgs e)
        {
            if (Environments.CurrentProcessIsFloatWindow) OnViewFocused(sender as ViewControl);

            // Inside a FloatWindow, the window records which spot has focus.
            if (this.Parent is FloatWindow)
            {
                FloatWindow fw = this.Parent as FloatWindow;
                fw.FocusedViewControl = sender as ViewControl;
            }

            // Audio is set on a separate thread after a one-second wait, so this handler returns
            // at once. SetViewControlAudio reads CurrentIndex when it wakes, not when focus
            // changed.
            Thread _thread = new Thread(new ThreadStart(SetViewControlAudio));
            _thread.Start();
        }

        private void SetViewControlAudio()
        {
            try
            {
                //we need provide delay to adjust
                Thread.Sleep(1000);
                Outputer.WriteLine("[Ben.Ford", "Turn on Audiio {0}", CurrentIndex);

                // Without a default audio camera, the selected spot is unmuted and the others are
                // left as they are. With one configured, every spot with a camera is muted except
                // those showing that camera.
                if (!Environments.DefaultAudioEnabled)
                {
                    _vcts[CurrentIndex].IsMute = false;
                }
                else
                {
                    foreach (ViewControl vc in _vcts)
                    {
                        if (vc.Tag != null && ((CameraInfor)vc.Tag).Owner != null)
                        {
                            if (((CameraInfor)vc.Tag).CameraId == Environments.DefaultAudioCameraId && ((CameraInfor)vc.Tag).Owner.ServerId == Environments.DefaultAudioServerId)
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
            catch (Exception ex)
            {
                Outputer.WriteLog("Tom.Reed@DivisionViewTablelayoutControl", ex);
            }
        }

        private void ViewControl_OnDShowCrash(object sender, AxViewControlLib._DViewControlEvents_OnDShowCrashEvent e)
        {
            // Outside IsSMR8000 and IsSMR6000, the crashed spot's cell, spans, list index, camera
            // and stream flag are gathered and handed to ViewControlDShowCrach subscribers.
            if (!Environments.IsSMR8000 && !Environments.IsSMR6000)
            {
                Outputer.WriteLog("[KIM.NOLAN]@DShowCrash--DivisionViewTableLayoutControl", "start event  IN IN IN");

                ViewControl vct = sender as ViewControl;
                Outputer.WriteLog("[KIM.NOLAN]@DShowCrash--DivisionViewTableLayoutControl", "start event  get event value");
                int rowIndex = tlpMain.GetPositionFromControl(vct).Row;
                int colnumIndex = tlpMain.GetPositionFromControl(vct).Column;
                int rowSpan = tlpMain.GetRowSpan(vct);
                int colnumSpan = tlpMain.GetColumnSpan(vct);
                int viewIndex = _vcts.IndexOf(vct);
                CameraInfor camera = vct.Tag as CameraInfor;
                ViewControlDShowCrashEventArgs e1 = new ViewControlDShowCrashEventArgs(vct, camera, vct.IsHighDefinition, rowIndex, rowSpan, colnumIndex, colnumSpan, viewIndex);
                Outputer.WriteLog("[KIM.NOLAN]@DShowCrash--DivisionViewTableLayoutControl", "event-viewControl-{0}--rowIndex--{1}--colnumeIndex--{2}--viewIndex--{3}",
                       e1.CrashViewControl, e1.RowIndex, e1.ColumnIndex, e1.ViewIndex);
                Outputer.WriteLog("[KIM.NOLAN]@DShowCrash--DivisionViewTableLayoutControl", "start event  out out out");
                OnViewControlDShowCrash(e1);
            }
            else
            {
                // On IsSMR8000 or IsSMR6000 the crash is reported as an out-of-memory alarm
                // instead, and Environments.NoMem is set.
                if (_showNoMem) return;
                _showNoMem = true;
                Environments.NoMem = true;
                AlarmBox.Show(2301);
                _showNoMem = false;
            }
        }

        private void vct_getRecordingSecond(object sender, EventArgs e)
        {
            SendGetRecordingSecondRequest(sender, false);
        }

        private void SendGetRecordingSecondRequest(object obj, bool joystick)
        {
            if (this.InvokeRequired)
            {
                DelegateOfObjectBool dob = new DelegateOfObjectBool(SendGetRecordingSecondRequest);
                Invoke(dob, new object[] { obj, joystick });
            }
            else
            {
                // Runs on the UI thread, only for a live spot on a live screen that is connected,
                // has a camera and is not in instant playback. The spot and the joystick flag are
                // stored before request 292 goes out, because the answer in LoadData needs both.
                if (Environments.PlayType == PlayType.Live && _playType == PlayType.Live)
                {
                    ViewControl vct = obj as ViewControl;
                    if (vct.CurrentConnectState == ConnectStateType.Connected && vct.Tag != null && !vct.IsInstantPlayBack)
                    {
                        tempRecordingView = vct;
                        CameraInfor camera = (CameraInfor)vct.Tag;
                        _recordingByJoystick = joystick;
                        ReflectionUtil.InvokeStaticMethod(Environments.DLL_IRONHIDE, "Veltario.NVR.IronHide.Dispatcher", "SendRequest",
                            new Type[] { typeof(BizFormBase), typeof(int), typeof(string), typeof(bool), typeof(object[]) }, new object[] { this, 292, camera.Owner.ServerId, false, new object[] { camera.CameraId } });
                    }
                }
            }
        }

        private void vct_ContextMenuStripOpening(object sender, EventArgs e)
        {
            ViewControl vct = sender as ViewControl;
            // Stores the spot as the recording target and sends request 334 with its camera.
            tempRecordingView = vct;
            CameraInfor camera = (CameraInfor)vct.Tag;
            ReflectionUtil.InvokeStaticMethod(Environments.DLL_IRONHIDE, "Veltario.NVR.IronHide.Dispatcher", "SendRequest",
                new Type[] { typeof(BizFormBase), typeof(int), typeof(string), typeof(bool), typeof(object[]) }, new object[] { this, 334, camera.Owner.ServerId, false, new object[] { camera.CameraId } });
        }

        private void vct_getInstancePlaybackSecond(object sender, EventArgs e)
        {
            ViewControl vct = sender as ViewControl;
            // Stores the spot for the answer to request 27 before sending it.
            tempInstanceplaybackView = vct;
            CameraInfor camera = (CameraInfor)vct.Tag;
            ReflectionUtil.InvokeStaticMethod(Environments.DLL_IRONHIDE, "Veltario.NVR.IronHide.Dispatcher", "SendRequest",
                new Type[] { typeof(BizFormBase), typeof(int), typeof(string), typeof(bool), typeof(object[]) }, new object[] { this, 27, camera.Owner.ServerId, false, new object[] { camera.CameraId } });
        }

        private void ViewControl_OnViewClick(object sender, AxViewControlLib._DViewControlEvents_OnViewClickEvent e)
        {
            try
            {
                ViewControl vct = sender as ViewControl;
                // Selection comes first; then the open voice session is closed if this spot shows
                // a different connected camera.
                ViewControlClick(vct);
                CloseLastVoice(vct);
            }
            catch (Exception ex)
            {
                Outputer.WriteLog("[Tom.Reed@DivisionTableLayoutControl]", ex);
            }
        }

        private void ViewControl_OnViewMouseLeave(object sender, AxViewControlLib._DViewControlEvents_OnViewMouseLeaveEvent e)
        {
            ViewControl vct = sender as ViewControl;
            // Leaving the focused spot hides the PTZ overlay; leaving an unfocused spot does
            // nothing.
            if (vct.Focused)
            {
                if (_floatPTZ != null)
                {
                    _floatPTZ.SetVisible(false);
                }
            }
        }
        private void ViewControl_OnViewMouseMove(object sender, AxViewControlLib._DViewControlEvents_OnViewMouseMoveEvent e)
        {
            ViewControl vct = sender as ViewControl;
            // PTZ regions are worked out only over the focused spot. Over any other spot the
            // overlay is hidden unless it is attached to that spot.
            bool b = false;
            if (!vct.Focused)
            {
            }
            else
            {
                b = true;
            }

            if (b)
            {
                if (_floatPTZ != null)
                {
                    int left;
                    int right;
                    int top;
                    int bottom;
                    // The overlay reports the column edges (left, right) and row edges (top,
                    // bottom) of a 3 by 3 grid over the spot, and the pointer's cell picks an area
                    // code: top row 11, 2, 12; middle row 0, disabled centre -100, 1; bottom row
                    // 13, 3, 14. Example: left 100, right 200, top 80, bottom 160 and the pointer
                    // at (250, 170) give 14.
                    _floatPTZ.GetXYIn9Grids(out left, out right, out top, out bottom);
                    int area = -1;
                    if (e.x >= 0 && e.x < left && e.y >= 0 && e.y < top) // Left--Top
                    {
                        area = 11;
                    }
                    else if (e.x >= left && e.x < right && e.y >= 0 && e.y < top) // Middle--Top
                    {
                        area = 2;
                    }
                    else if (e.x >= right && e.x < vct.Width && e.y >= 0 && e.y < top) // Right--Top
                    {
                        area = 12;
                    }
                    else if (e.x >= 0 && e.x < left && e.y >= top && e.y < bottom) // Left--Middle
                    {
                        area = 0;
                    }
                    else if (e.x >= left && e.x < right && e.y >= top && e.y < bottom) // Middle--Middle
                    {
                        area = -100; //disable click "Middle--Middle"
                    }
                    else if (e.x >= right && e.x < vct.Width && e.y >= top && e.y < bottom) // Right--Middle
                    {
                        area = 1;
                    }
                    if (e.x >= 0 && e.x < left && e.y >= bottom && e.y < vct.Height) // Left--Bottom
                    {
                        area = 13;
                    }
                    if (e.x >= left && e.x < right && e.y >= bottom && e.y < vct.Height) // Middle--Bottom
                    {
                        area = 3;
                    }
                    if (e.x >= right && e.x < vct.Width && e.y >= bottom && e.y < vct.Height) // Right--Bottom
                    {
                        area = 14;
                    }

                    Outputer.WriteLine("[Tom.Reed@FloatPTZ]", "{0}", area);
                    // A pointer outside the spot's bounds matches no cell and changes nothing. The
                    // overlay is moved only when the area differs from its current one.
                    if (area == -1) return;
                    if (_floatPTZ != null)
                    {
                        if (_floatPTZ.Area != area)
                        {
                            vct.SetFloatPTZ(_floatPTZ, area);
                        }
                    }
                }
            }
            else
            {
                if (_floatPTZ != null)
                {
                    if (_floatPTZ.Vct != vct)
                    {
                        _floatPTZ.SetVisible(false);
                    }
                }
            }
        }

        private void vct_SwitchedStream(object sender, int e)
        {
            // Stream change from a spot. A value from 1 to 99 is saved in that spot's cell of the
            // current view. Above 100, the value minus 100 is applied to every spot and every
            // stored view. 100 and values of 0 or below do nothing.
            if (_playType == PlayType.Live)
            {
                ViewControl vc = sender as ViewControl;


                ViewInfor vi = null;
                DivisionView div = null;
                FloatWindow fw = null;

                // The view comes from the parent DivisionView or FloatWindow; with neither,
                // nothing is saved.
                if (this.Parent is DivisionView)
                {
                    div = this.Parent as DivisionView;
                    vi = div.CurrentView;
                }
                else if (this.Parent is FloatWindow)
                {
                    fw = this.Parent as FloatWindow;
                    vi = fw.CurrentView;
                    if (vi == null) vi = fw.CurrentView;
                }

                if (vi != null)
                {
                    if (vi.ViewCells != null && vi.ViewCells.Count > 0)
                    {

                        if (e > 0 && e < 100)
                        {
                            int index = 0;
                            // The index comes from the parent DivisionView when there is one,
                            // because its list decides cell numbering; otherwise it comes from
                            // this control's list.
                            if (div != null) index = div.GetViewIndex(vc);
                            else index = _vcts.IndexOf(vc);

                            if (index < vi.ViewCells.Count)
                            {
                                ViewCellInfor vci = vi.ViewCells[index];
                                if (vci != null)
                                {
                                    vci.Stream = e;
                                    Environments.UpdateView(vi, vci);
                                }
                            }
                        }
                        else if (e > 100)
                        {
                            // Example: e 102 gives ed 2. Spots already on standard definition are
                            // skipped, the rest switch to stream 2 and clear IsHighDefinition, and
                            // in stored views only cells on stream 1 move to 2. With ed 1, every
                            // cell not already on 1 is set to 1.
                            int ed = e - 100;
                            foreach (ViewControl tempvc in _vcts)
                            {
                                if (ed == 1 && tempvc.IsHighDefinition)
                                {
                                    continue;
                                }
                                else if (ed == 2 && !tempvc.IsHighDefinition)
                                {
                                    continue;
                                }
                                tempvc.SwitchStream(ed);

                                if (ed == 1) tempvc.IsHighDefinition = true;
                                else tempvc.IsHighDefinition = false;

                                tempvc.IsHighDefinitionForOriginalView = tempvc.IsHighDefinition;

                            }
                            List<ViewInfor> siList = Environments.ViewList;
                            for (int i = 0; i<siList.Count; i++)
                            {
                                ViewInfor si =siList[i];
                                if (si != null)
                                {
                                    if (si.ViewCells != null && si.ViewCells.Count > 0)
                                    {
                                        for (int j = 0; j < si.ViewCells.Count; j++)
                                        {
                                            ViewCellInfor vci = si.ViewCells[j];
                                            if (vci != null)
                                            {
                                                if (ed == 2)
                                                {
                                                    if (vci.Stream == 1)
                                                    {
                                                        vci.Stream = ed;
                                                        Environments.UpdateView(si, vci);
                                                    }
                                                }
                                                else
                                                {
                                                    if (vci.Stream != ed)
                                                    {
                                                        vci.Stream = ed;
                                                        Environments.UpdateView(si, vci);
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        private void AudioGet(ViewControl vct)
        {
            Outputer.WriteLine("[JAY.PARK]", "AudioGet");

            // Mutes every in-use live spot with a camera in Environments.VctPool, except vct. The
            // pool comes from Environments, not from _vcts.
            foreach (ViewControl m_vct in Environments.VctPool.LiveviewPool)
            {
                if (m_vct.IsUsed)
                {

                    if (m_vct.PlayType == PlayType.Live)
                    {
                        if (m_vct.Tag != null)
                        {
                            if (m_vct != vct)
                            {
                                m_vct.IsMute = true;
                            }
                        }
                    }
                }
            }
        }

        private void AudioGetForPlayback(ViewControl vct)
        {
            Outputer.WriteLine("[JAY.PARK]", "AudioGet");

            // Same for the playback pool, where a spot counts when its ServerId is set and its
            // CameraId is not -1.
            foreach (ViewControl m_vct in Environments.VctPool.PlaybackPool)
            {
                if (m_vct.IsUsed)
                {

                    if (m_vct.PlayType == PlayType.Playback)
                    {
                        if (m_vct.ServerId != null && m_vct.ServerId != "" && m_vct.CameraId != -1)
                        {
                            if (m_vct != vct)
                            {
                                m_vct.IsMute = true;
                            }
                        }
                    }
                }
            }
        }
        private void ViewControl_ClickRevertPresetPoint(object sender, EventArgs e)
        {
            ViewControl vct = sender as ViewControl;
            CameraInfor camera = vct.Tag as CameraInfor;
            // Sends PTZ request 9 with the action value 8 for this camera.
            ReflectionUtil.InvokeStaticMethod(Environments.DLL_IRONHIDE, "Veltario.NVR.IronHide.Dispatcher", "SendRequest",
                new Type[] { typeof(BizFormBase), typeof(int), typeof(string), typeof(bool), typeof(object[]) }, new object[] { this, 9, camera.Owner.ServerId, false, new object[] { camera.CameraId, 8 } });
        }

        private void ViewControl_ClickPresetPoint(object sender, PresetInfor e)
        {
            ViewControl vct = sender as ViewControl;
            CameraInfor camera = vct.Tag as CameraInfor;
            // Request 12 carries the chosen preset along with the camera ID.
            ReflectionUtil.InvokeStaticMethod(Environments.DLL_IRONHIDE, "Veltario.NVR.IronHide.Dispatcher", "SendRequest",
                new Type[] { typeof(BizFormBase), typeof(int), typeof(string), typeof(bool), typeof(object[]) }, new object[] { this, 12, camera.Owner.ServerId, false, new object[] { camera.CameraId, e } });
        }

        private void ViewControl_ClickPluginImage(object sender, EventArgs e)
        {
            // Plug-in images are refused while the domain is in Setup.
            if (Environments.JudgeDomainMessageType(DomainMessageType.Setup))
            {
                AlarmBox.Show(2158);
                return;
            }

            ViewControl vct = sender as ViewControl;
            string fileName = "";

            // On SMR and NVR series a USB device must be found before the built-in open dialog is
            // shown; on others the product file dialog is used. An empty file name ends the
            // handler.
            if (Environments.SeriesName == "SMR" || Environments.SeriesName == "NVR")
            {

                if (!Veltario.NVR.CommonLibrary.Utility.USBUtil.ScanSerialDevice())
                {
                    AlarmBox.Show(3118);

                    return;
                }

                OpenDialog open = new OpenDialog(string.Empty, "JPEG(*.JPEG;*.JPG;*.BMP;*.TIF;*.PNG)|*.JPEG;*.JPG;*.BMP;*.TIF;*.PNG", "JPEG(*.JPEG;*.JPG;*.BMP;*.TIF;*.PNG)|*.JPEG;*.JPG;*.BMP;*.TIF;*.PNG");
                open.ShowDialog(this);
                if (open.DialogResult == System.Windows.Forms.DialogResult.OK)
                {
                    fileName = open.FileFullName;
                }
            }
            else
            {
                fileName = ProductManager.ShowOpenFileDialog(".jpg", "JPEG(*.JPEG;*.JPG;*.BMP;*.TIF;*.PNG)|*.JPEG;*.JPG;*.BMP;*.TIF;*.PNG", this);
            }
            if (fileName == "") return;

            // 限制上传图片大小
            try
            {

                System.IO.FileInfo fileinfo = new System.IO.FileInfo(fileName);
                // Size in megabytes, rounded to two places; anything over 5 is refused. Example:
                // 5,300,000 bytes gives 5.05 and is refused, while 5,242,880 gives exactly 5.00
                // and passes. If reading the size throws, the error is logged and the upload goes
                // ahead.
                decimal iLength = Math.Round(Convert.ToDecimal(fileinfo.Length) / (1024 * 1024), 2);

                 if (iLength > 5)
                {
                    AlarmBox.Show(1102);
                     return;
                 }
                
                   
                
            }
            catch (Exception ex)
            {
                Outputer.WriteLog("[Tom.Reed@DivisionViewTableLayoutControl]", ex);
            }


            string plugImage = fileName;
            // The image is shown in the spot at once, before the upload result is known.
            plugImageToView(plugImage, vct);


            String pvtStr = "";
            String chantStr = "";
            String iStr = "";


            DivisionView div = this.Parent as DivisionView;

            // The view ID and spot index are sent only when the parent is a DivisionView;
            // otherwise both go as empty strings.
            if (this.Parent is DivisionView)
            {

                pvtStr = div.CurrentView.ViewId.ToString();
                chantStr = div.Vcts.IndexOf(vct).ToString();

            }



            picPath = fileName;

            // Address sent with the upload: the domain's IP unless it is 127.0.0.1. In that case
            // it is the address entered at login when the machine has more than two local
            // addresses, and otherwise its first non-loopback address.
            if (Environments.LoginDomain.DomainIp != "127.0.0.1")
            {
                iStr = Environments.LoginDomain.DomainIp;
            }
            else
            {
                List<string> listLocaldesIp = SystemUtil.GetLocalIpList();
                if (listLocaldesIp.Count > 2)
                {
                    iStr = Environments.LoginInputIP;
                }
                else
                {

                    foreach (string strIp in listLocaldesIp)
                    {
                        if (strIp != "127.0.0.1")
                        {
                            iStr = strIp;
                            break;
                        }
                    }
                }
            }


            // The spot is queued before the upload so that the domain's completion message can
            // find it. A result of 0 or below takes it off the queue, and -100 gets its own alarm.
            _plugImageVctList.Add(vct);
            int re = SystemUtil.uploadPlugImageP2P(fileName, pvtStr, chantStr, iStr);

            if (!(re > 0))
            {
                _plugImageVctList.Remove(vct);

                if (re == -100)
                {
                    AlarmBox.Show(2201, AlarmType.AlertContinue);
                }
                else
                {
                    AlarmBox.Show(3104, AlarmType.AlertContinue);
                }
            }
            else
            {
                // After a successful upload, the UI thread sleeps two seconds.
                Thread.Sleep(2000);
            }
        }

        private void ViewControl_ClickPluginHtml(object sender, EventArgs e)
        {
            // Asks for a URL, replaces any overlay with a browser showing it, and saves the URL in
            // the spot's view cell. A spot with no camera is saved with camera ID -1 and an empty
            // server ID.
            if (Environments.JudgeDomainMessageType(DomainMessageType.Setup))
            {
                AlarmBox.Show(2158);
                return;
            }

            ViewControl vct = sender as ViewControl;

            DivisionView div = this.Parent as DivisionView;
            Veltario.NVR.Common.Forms.ChooseHTML ch = new Veltario.NVR.Common.Forms.ChooseHTML();
            DialogResult dr = ch.ShowDialog(this);
            if (dr == DialogResult.OK)
            {
                string url = ch.URL;
                if (vct.isHavePlug())
                {
                    vct.removePlug();
                }
                createWebbrowse(url, vct);
                List<ViewControl> templist = null;
                // The cell index and the view come from the parent DivisionView when there is one,
                // otherwise from this control.
                if (div == null)
                {
                    templist = _vcts;
                }
                else
                {
                    templist = div.Vcts;
                }
                int TemcurrentIndex = templist.IndexOf(vct);
                CameraInfor cameraInfo = null;
                if (vct.Tag == null)
                {
                    cameraInfo = new CameraInfor();
                    cameraInfo.CameraId = -1;
                    ServerInfor info = new ServerInfor();
                    info.ServerId = "";
                    cameraInfo.Owner = info;
                }
                else
                {
                    cameraInfo = (CameraInfor)vct.Tag;
                }
                ViewCellInfor viewCell = new ViewCellInfor
                {
                    CameraId = cameraInfo.CameraId,
                    Index = TemcurrentIndex,
                    ServerId = cameraInfo.Owner.ServerId,
                    URL = url,
                    Path = ""
                };
                ViewInfor viewInfor = null;
                if (div == null)
                {
                    viewInfor = _view;
                }
                else
                {
                    viewInfor = div.CurrentView;
                }
                Environments.UpdateView(viewInfor, viewCell);
            }
            ch.Dispose();

        }

        private void ViewControl_ClickManualRecording(object sender, int e)
        {
            ViewControl vct = sender as ViewControl;
            // Request 279 with the camera ID and e. The joystick recording path also reaches this,
            // with 0 or -1.
            CameraInfor camera = (CameraInfor)vct.Tag;
            ReflectionUtil.InvokeStaticMethod(Environments.DLL_IRONHIDE, "Veltario.NVR.IronHide.Dispatcher", "SendRequest",
                new Type[] { typeof(BizFormBase), typeof(int), typeof(string), typeof(bool), typeof(object[]) }, new object[] { this, 279, camera.Owner.ServerId, false, new object[] { camera.CameraId, e } });
        }

        private void ViewControl_ClickInstantPlayBack(object sender, int e)
        {
            OpenInstantPlayback(sender, e);
        }

        private void OpenInstantPlayback(object obj, int e)
        {
            // Opens a modal instant-playback player for the spot's camera on the UI thread. It
            // runs only when both the screen and this control are live and no player is open, and
            // it disposes the player when the dialog closes.
            if (this.InvokeRequired)
            {
                DelegateOfObjectInt doi = new DelegateOfObjectInt(OpenInstantPlayback);
                Invoke(doi, new object[] { obj, e });
            }
            else
            {
                if (Environments.PlayType == PlayType.Live && _playType == PlayType.Live)
                {
                    if (_mediaPlayer == null && Environments.PlayType == PlayType.Live)
                    {
                        ViewControl vct = obj as ViewControl;
                        if (vct.Tag != null)
                        {
                            CameraInfor camera = (CameraInfor)vct.Tag;
                            DateTime time = DateTime.Now;
                            time.AddSeconds(e * -1);
                            _mediaPlayer = new MediaPlayer();
                            _mediaPlayer.AsForm();
                            // Camera ID -1 is sent as 0.
                            _mediaPlayer.InitializePlayFile(camera.Owner.ServerId, camera.CameraId == -1 ? 0 : camera.CameraId, time, e, PlayType.Playback);
                            _mediaPlayer.ShowDialog(this);
                            _mediaPlayer.Dispose();
                            _mediaPlayer = null;
                        }
                    }
                }
            }
        }

        private void ViewControl_ClickImageSettings(object sender, EventArgs e)
        {
            ViewControl vct = sender as ViewControl;
            if (vct.Tag != null)
            {
                // The image-settings form is created by reflection from the DLL named by
                // Environments.DLL_CAMERA, with the spot's camera, and shown modally over the
                // spot.
                Form form = ReflectionUtil.CreateInstance(Environments.DLL_CAMERA, "Veltario.NVR.Modules.CameraManager.Forms.ImageForm", new object[] { vct.Tag }) as Form;
                form.ShowDialog(vct);
                form.Dispose();
            }
        }

        //Plugin image and URL
        public void wb_Navigated(object sender, WebBrowserNavigatedEventArgs e)
        {
            WebBrowser temp = sender as WebBrowser;
            // Layout from createPlugPanel: the browser's parent holds the browser at index 0 and
            // the toolbar at index 1, and the toolbar's first two children are back and forward.
            // Each button is enabled, with its normal image, only when the browser can navigate
            // that way.
            PictureBox back = (PictureBox)temp.Parent.Controls[1].Controls[0];
            PictureBox forward = (PictureBox)temp.Parent.Controls[1].Controls[1];
            if (temp.CanGoBack)
            {
                back.Enabled = true;
                back.Image = Resources.back;
            }
            else
            {
                back.Enabled = false;
                back.Image = Resources.back_null;
            }
            if (temp.CanGoForward)
            {
                forward.Enabled = true;
                forward.Image = Resources.forward;
            }
            else
            {
                forward.Enabled = false;
                forward.Image = Resources.forward_null;
            }
        }

        private void del_Click(object sender, EventArgs e)
        {
            // Removes the overlay from its spot. A spot still in the upload queue is only taken
            // off the queue; otherwise its view cell is saved with an empty URL and path.
            if (Environments.JudgeDomainMessageType(DomainMessageType.Setup))
            {
                AlarmBox.Show(2158);
                return;
            }

            DivisionView div = this.Parent as DivisionView;

            PictureBox del = sender as PictureBox;
            // Close button, then toolbar, then overlay panel, then the spot, as createPlugPanel
            // builds them and the callers add them to the spot.
            ViewControl vct = del.Parent.Parent.Parent as ViewControl;
            vct.removePlug();

            if (_plugImageVctList.Contains(vct))
            {
                _plugImageVctList.Remove(vct);

            }

            else
            {
                List<ViewControl> templist = null;
                if (div == null)
                {
                    templist = _vcts;
                }
                else
                {
                    templist = div.Vcts;
                }
                int TemcurrentIndex = templist.IndexOf(vct);
                CameraInfor cameraInfo = null;
                if (vct.Tag == null)
                {
                    cameraInfo = new CameraInfor();
                    cameraInfo.CameraId = -1;
                    ServerInfor info = new ServerInfor();
                    info.ServerId = "";
                    cameraInfo.Owner = info;
                }
                else
                {
                    cameraInfo = (CameraInfor)vct.Tag;
                }
                ViewCellInfor viewCell = new ViewCellInfor
                {
                    CameraId = cameraInfo.CameraId,
                    Index = TemcurrentIndex,
                    ServerId = cameraInfo.Owner.ServerId,
                    URL = "",
                    Path = ""
                };
                ViewInfor viewInfor = null;
                if (div == null)
                {
                    viewInfor = _view;
                }
                else
                {
                    viewInfor = div.CurrentView;
                }
                Environments.UpdateView(viewInfor, viewCell);
            }


        }

        /// <summary>
        /// Pressed and released images for the overlay toolbar buttons, which createPlugPanel
        /// wires.
        /// </summary>
        public void home_MouseDown(object sender, MouseEventArgs e)
        {
            PictureBox home = sender as PictureBox;
            home.Image = Resources.home_click;
        }

        public void home_MouseUp(object sender, MouseEventArgs e)
        {
            PictureBox home = sender as PictureBox;
            home.Image = Resources.home;
        }
        public void refresh_MouseDown(object sender, MouseEventArgs e)
        {
            PictureBox l = sender as PictureBox;
            l.Image = Resources.refresh_click;
        }
        public void refresh_MouseUp(object sender, MouseEventArgs e)
        {
            PictureBox l = sender as PictureBox;
            l.Image = Resources.refresh;
        }
        public void forward_MouseDown(object sender, MouseEventArgs e)
        {
            PictureBox l = sender as PictureBox;
            l.Image = Resources.forward_click;
        }
        public void forward_MouseUp(object sender, MouseEventArgs e)
        {
            PictureBox l = sender as PictureBox;
            l.Image = Resources.forward;
        }
        public void back_MouseDown(object sender, MouseEventArgs e)
        {
            PictureBox l = sender as PictureBox;
            l.Image = Resources.back_click;
        }
        public void back_MouseUp(object sender, MouseEventArgs e)
        {
            PictureBox l = sender as PictureBox;
            l.Image = Resources.back;
        }
        public void del_MouseUp(object sender, MouseEventArgs e)
        {
            PictureBox l = sender as PictureBox;
            l.Image = Resources.close;
        }
        public void del_MouseDown(object sender, MouseEventArgs e)
        {
            PictureBox l = sender as PictureBox;
            l.Image = Resources.close_click;
        }
        public void back_Click(object sender, EventArgs e)
        {
            PictureBox back = sender as PictureBox;
            // The button's parent is the toolbar, and the toolbar's parent holds the browser at
            // index 0.
            WebBrowser temp = (WebBrowser)back.Parent.Parent.Controls[0];
            temp.GoBack();
        }
        public void forward_Click(object sender, EventArgs e)
        {
            PictureBox forward = sender as PictureBox;
            WebBrowser temp = (WebBrowser)forward.Parent.Parent.Controls[0];
            temp.GoForward();
        }
        public void refresh_Click(object sender, EventArgs e)
        {
            PictureBox refresh = sender as PictureBox;
            WebBrowser temp = (WebBrowser)refresh.Parent.Parent.Controls[0];
            temp.Refresh();
        }
        public void home_Click(object sender, EventArgs e)
        {
            PictureBox home = sender as PictureBox;
            WebBrowser temp = (WebBrowser)home.Parent.Parent.Controls[0];
            temp.GoHome();
        }
        public void pb_MouseDown(object sender, MouseEventArgs e)
        {
            PictureBox hidButton = sender as PictureBox;
            // Passes a mouse press to the button's grandparent spot as viewMouseDown(false).
            ViewControl container = hidButton.Parent.Parent as ViewControl;
            container.viewMouseDown(false);
        }
        private void Environments_DomainUpdated(object sender, DomainMessageType e)
        {
            // Live only: an upload-complete message whose self IP is local copies the image and
            // saves the cell for the first queued spot.
            if (_playType != PlayType.Live) return;
            if (e == DomainMessageType.UploadPlugImageSuccess)
            {
                string destinyIp = Environments.GetDomainMessage(e).MessageData["selfip"];
                Outputer.WriteLog("[Tom.Reed-PlugImage] ", "Upload plug image ip {0}", destinyIp);
                string fileName = Environments.GetDomainMessage(e).MessageData["filename"];
                string fileId = Environments.GetDomainMessage(e).MessageData["fileid"];
                if (SystemUtil.IpIsLocal(destinyIp))
                {
                    getUploadPlugImageSuccess(fileId);
                }
            }
        }

        private void Environments_TimeSearchCameraClick(object sender, CameraInfor e)
        {
            // Time-search camera in playback. With one division it goes to the selected spot. With
            // several, while some spot is empty, it goes to the selected spot if that spot is
            // empty, or else to the next index. When every spot has a camera, it replaces the
            // selected spot.
            if (_playType == PlayType.Playback)
            {
                if (Environments._playBackDivisionNum == 1)
                {
                    OnDivisionDragDrop(new DivisionDragDropEventArgs(_currentIndex, e));
                }
                else
                {
                    if (!IsAllChanngel())
                    {
                        if (!IsExistCameraInChannel(_currentIndex))
                        {
                            OnDivisionDragDrop(new DivisionDragDropEventArgs(_currentIndex, e));
                        }
                        else
                        {
                            // The step wraps after index 3, so it cycles through spots 0 to 3: a
                            // selected spot 3 gives 0.
                            _currentIndex++;
                            if (_currentIndex > 3)
                            {
                                _currentIndex = 0;
                            }

                            OnDivisionDragDrop(new DivisionDragDropEventArgs(_currentIndex, e));
                        }
                    }
                    else
                    {
                        OnDivisionDragDrop(new DivisionDragDropEventArgs(_currentIndex, e));
                    }
                }
            }
        }
        private bool IsAllChanngel()
        {
            // True only when every spot has a non-empty ServerId; an empty list gives false.
            bool isAll = false;
            foreach (var item in _vcts)
            {
                if (item.ServerId != "")
                {
                    isAll = true;
                }
                else
                {
                    isAll = false;
                    break;
                }
            }
            return isAll;
        }
        private bool IsExistCameraInChannel(int index)
        {
            if (_vcts[index].ServerId != "")
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        private int FindNearViewIndex(int index)//recurve function
        {
            if (index < _vcts.Count)
            {
                if (_vcts[index].ServerId == "")
                {
                    if (index < 4)
                    {
                        return index;
                    }
                    else
                    {
                        return 0;
                    }
                }
                else
                {
                    index++;
                    return FindNearViewIndex(index);
                }
            }
            else
            {
                return 0;
            }
        }
        private void Environments_LogoutNVRServer(object sender, ServerInfor e)
        {
            LogoutNVRServer(e);
        }

        private void LogoutNVRServer(ServerInfor server)
        {
            // Runs on the UI thread. Live spots showing a camera from the logged-out server are
            // disconnected and marked NoConneted.
            if (this.InvokeRequired)
            {
                DelegateOfServerInfor dos = new DelegateOfServerInfor(LogoutNVRServer);
                this.Invoke(dos, new object[] { server });
            }
            else
            {

                if (_playType != PlayType.Live) return;

                CameraInfor camera = null;
                foreach (Control control in tlpMain.Controls)
                {
                    if (control is ViewControl)
                    {
                        ViewControl vct = control as ViewControl;
                        camera = vct.Tag as CameraInfor;
                        if (camera != null)
                        {
                            if (camera.Owner.ServerId == server.ServerId)
                            {
                                vct.UninitializeLiveView(true);
                                vct.CurrentConnectState = ConnectStateType.NoConneted;
                            }
                        }

                    }
                }
            }
        }

        private void Environments_stopDeleteCamera(object sender, CameraInfor e)
        {
            // Each spot showing the deleted camera is uninitialized with false, kept in use, set
            // to NoSetCamera, and has its DIO form closed and fish-eye turned off. Its Tag still
            // holds the camera.
            foreach (ViewControl vct in _vcts)
            {
                CameraInfor camera = vct.Tag as CameraInfor;
                if (camera != null)
                {
                    if (camera.Owner.ServerId == e.Owner.ServerId && camera.CameraId == e.CameraId)
                    {
                        vct.UninitializeLiveView(false);
                        vct.IsUsed = true;
                        vct.CurrentConnectState = ConnectStateType.NoSetCamera;
                        vct.CloseFloatDIOAreaForm();
                        vct.DisableFisyeye();
                    }
                }
            }
        }

        private void Environments_ViewUpdatedFail(object sender, EventArgs e)
        {
        }

        private void Environments_LogoutDomainServer(object sender, EventArgs e)
        {
            LogoutDomainServer();
        }

        private void Environments_LoginServerAdded(object sender, ServerInfor e)
        {
            // When a server's cameras load, live spots of that server that are closed for live
            // view are set to Reconnecting and restarted with the no-argument InitializeLiveView.
            if (this._playType != PlayType.Live) return;

            if (_view != null)
            {
                CameraInfor camera = null;
                foreach (Control control in tlpMain.Controls)
                {
                    if (control is ViewControl)
                    {
                        ViewControl vct = control as ViewControl;
                        camera = vct.Tag as CameraInfor;
                        if (camera != null)
                        {
                            if (camera.Owner.ServerId == e.ServerId)
                            {
                                if (vct.ClosedForLiveview)
                                {
                                    vct.CurrentConnectState = ConnectStateType.Reconnecting;
                                    vct.UninitializeLiveView(true);
                                    vct.InitializeLiveView();
                                }
                            }
                        }
                    }
                }
            }
        }
        private void pnlContainer_SizeChanged(object sender, EventArgs e)
        {
            // A playback title panel tells its spot, stored in its Tag by CreateDivisionLayout,
            // the new render size when the panel resizes.
            PlugInPanel pip = sender as PlugInPanel;
            ViewControl vc = pip.Tag as ViewControl;
            if (vc != null)
            {
                vc.RefreshFloatWindowEx(pip.Width, pip.Height);
                Outputer.WriteLine("[SAM.HOLT]@DivisionViewTableLayoutControl", "RefreshFloatWindow()");
            }
        }

        private void Environments_SMRButtonPlayView(object sender, SMRButtonPlayViewEventHandlerArgs e)
        {
            // Live SMR request to play a view. It needs a DivisionView parent, and the same spot
            // limit and 2x2 checks as a view drop apply.
            if (_playType == PlayType.Playback) return;

            DivisionView div = this.Parent as DivisionView;

            int index = 0;
            object obj = null;
            ViewInfor viewInfor = e.ViewInfor;

            FloatWindow fw = null;
            // Exit-only request: a grid in a full-screen window is brought back and the window is
            // closed, and nothing else happens.
            if (this.tlpMain.Parent is FloatWindow && e.IsExitFullWindow)
            {
                fw = this.tlpMain.Parent as FloatWindow;
                this.Controls.Add(this.tlpMain);
                fw.Close();
                fw.Dispose();
                fw = null;
                return;
            }

            // For a System view the spot count comes from the style, as in a view drop.
            int dts = viewInfor.DivisionNum;
            if (viewInfor.ViewType == ViewType.System)
            {
                dts = Environments.GetViewStyleDivisionNum(viewInfor.Style);
            }

            int tempHasOpendCount = div.getCurrentTotalViewCount();
            tempHasOpendCount += div.GetProcessFloatWindowViewCount();
            int selfViewConunt = div.Vcts.Count;
            if (dts > selfViewConunt)
            {
                if ((tempHasOpendCount - selfViewConunt + dts) > 72)
                {
                    AlarmBox.Show(2110, AlarmType.AlertContinue, 72);
                    SelectIndex(index, true);
                    return;
                }
            }


            if (Environments.IsSMR8000 || Environments.IsSMR6000)
            {
                
                if (viewInfor.Style == "2x2")
                {
                    if (!Environments.CheckFloatWindow4Hight())
                    {
                        AlarmBox.Show(this, 2299, AlarmType.AlertContinue);
                        return;
                    }
                    else
                    {
                        Environments.Enable4High = false;
                    }
                }
                else
                {
                    Environments.Enable4High = true;
                }
            }

            // The grid is taken out of its full-screen window before the rebuild. It is put back
            // afterwards unless the request also exits full screen.
            if (this.tlpMain.Parent is FloatWindow)
            {
                fw = this.tlpMain.Parent as FloatWindow;
                this.Controls.Add(this.tlpMain);
            }


            // If this control itself sits in a FloatWindow, spot 0 is selected again and nothing
            // else happens.
            if (this.tlpMain.Parent.Parent is FloatWindow)
            {
                this.SelectIndex(index, true);
                return;
            }


            // The spots are cleared, and the view goes out through DivisionDragDrop as index 0.
            div.UninitializeControl();
            _currentIndex = 0;

            obj = viewInfor;
            SelectIndex(index, true);
            OnDivisionDragDrop(new DivisionDragDropEventArgs(index, obj));

            if (fw != null)
            {
                if (!e.IsExitFullWindow)
                {
                    fw.Controls.Add(this.tlpMain);
                }
                else
                {
                    fw.Close();
                    fw.Dispose();
                    fw = null;
                }
            }
        }

        private void Environments_SMRButtonNextControl(object sender, SMRButtonPlayViewEventHandlerArgs e)
        {
            // Moves full screen to the next spot, wrapping from the last to 0. Nothing happens
            // when no spot is full, because the list does not contain null.
            ViewControl vct = GetFullScreenControl();
            if (_vcts.Contains(vct))
            {
                int index = _vcts.IndexOf(vct);
                if (index == _vcts.Count - 1) index = 0;
                else index++;

                ViewControl n_vct = _vcts[index];

                FloatWindow fw = vct.Parent as FloatWindow;

                // The current spot goes back to its saved cell and, if it is not high definition,
                // back to stream 2.
                tlpMain.Controls.Add(vct, _columnIndex, _rowIndex);
                if (!vct.IsHighDefinition) vct.SwitchStream(2);

                // Unless exiting, the next spot's cell is saved and the same window shows it; with
                // IsExitFullWindow the window closes instead.
                if (!e.IsExitFullWindow)
                {
                    _rowIndex = tlpMain.GetPositionFromControl(n_vct).Row;
                    _columnIndex = tlpMain.GetPositionFromControl(n_vct).Column;
                    fw.SendTo(n_vct);
                    fw.CheckStream();
                }
                else
                {
                    fw.Close();
                    fw.Dispose();
                    fw = null;
                    Environments.IsContinueSSTimer(true);
                }
            }

        }

        private void vct_ChangeVideoState(object sender, EventArgs e)
        {
            ChangeVideoLight();
        }

        private void Environments_ChangeVideoStatus(object sender, EventArgs e)
        {
            ChangeVideoLight();
        }

        private void Environments_JoyStickButtonEvent(object sender, int e)
        {
            try
            {
                // Joystick buttons: 1 and 2 step the selection back or forward, 3 toggles full
                // screen of the selected spot, 10 asks for the recording state and then records,
                // and 11 closes an open instant-playback player or opens one with 300. Other
                // values are ignored.
                if (e == 1 || e == 2)
                {
                    GotoPreOrNextCamera(e);
                }
                else if (e == 3)
                {
                    ViewControl vct = GetViewControl();
                    if (vct == null) return;
                    ViewControlFullScreen(vct);
                }
                else if (e == 10)
                {
                    ViewControl vct = GetViewControl();
                    if (vct == null) return;
                    SendGetRecordingSecondRequest(vct, true);
                }
                else if (e == 11)
                {
                    // Button 11 works as a toggle: with a player open it only closes it.
                    if (_mediaPlayer != null)
                    {
                        CloseMediaPlayer();
                        return;
                    }

                    ViewControl vct = GetViewControl();
                    if (vct == null) return;
                    OpenInstantPlayback(vct, 300);
                }
            }
            catch (Exception ex)
            {
                Outputer.WriteLog("[Tom.Reed@DivisionViewTableLayoutControl]", ex);
            }
        }

        private void Environments_DownloadDomainFileComplete(object sender, DomainFileType e)
        {
            // DIO areas are loaded into camera data when a DIO domain file arrives in live mode or
            // when login completes, and are then shown for the focused spot.
            if (e == DomainFileType.DIO && Environments.PlayType == PlayType.Live) InitDIOAreaInCameraInfor();
        }

        private void Environments_LoginSystemComplete(object sender, EventArgs e)
        {
            InitDIOAreaInCameraInfor();
        }

        private void Environments_UpdateDIOArea(object sender, EventArgs e)
        {
            if (Environments.PlayType == PlayType.Live)
            {
                LoadDIOAreaInCurrentCamera();
            }
        }

        private void InitDIOAreaInCameraInfor()
        {
            Environments.InitDIOAreaInCameraInfor();
            LoadDIOAreaInCurrentCamera();
        }

        private void LoadDIOAreaInCurrentCamera()
        {
            // Only focused spots open their DIO area form.
            foreach (ViewControl vct in _vcts)
            {
                if (vct.Focused)
                {
                    vct.OpenFloatDIOAreaForm();
                }
            }
        }

        private void CloseMediaPlayer()
        {
            if (_mediaPlayer != null)
            {
                // Close is marshalled to the player's own thread when needed. Closing ends the
                // ShowDialog in OpenInstantPlayback, which then disposes the player.
                if (_mediaPlayer.InvokeRequired)
                {
                    MethodInvoker mi = () => CloseMediaPlayer();
                    _mediaPlayer.Invoke(mi);
                }
                else
                {
                    _mediaPlayer.Close();
                }
            }
        }

        private void ViewControl_ClickSendToBig(object sender, EventArgs e)
        {
            ViewControl vct = sender as ViewControl;
            // Swaps this spot's camera with the style's big spot. The big spot takes this camera,
            // connects and is selected; this spot takes the big spot's old camera only if that
            // camera has a server and a camera ID. Example: big index 0 showing A, click on spot 3
            // showing B: spot 0 shows B and spot 3 shows A.
            if (vct.Tag != null)
            {
                CameraInfor thisCameraInfo = vct.Tag as CameraInfor;

                int thisIndex = _vcts.IndexOf(vct);

                ViewControl bigvct = null;
                int bigIndex = 0;

                foreach (ViewStyleInfor style in Environments.DivisionStyleList)
                {
                    if (style.Style == _view.Style)
                    {
                        int index = style.BigIndexForSendToBig;
                        // A style whose big index is -1, or no matching style, leaves bigvct null,
                        // and nothing happens.
                        if (index == -1) break;
                        bigvct = _vcts[index];
                        bigIndex = index;
                        break;
                    }
                }

                if (bigvct != null)
                {
                    object tag = bigvct.Tag;

                    bigvct.Tag = thisCameraInfo;
                    ConnectView(bigIndex);
                    SelectIndex(bigIndex, true);

                    if (tag != null)
                    {
                        CameraInfor otherCameraInfor = tag as CameraInfor;
                        if (otherCameraInfor.Owner.ServerId != "" && otherCameraInfor.Owner.ServerId != null && otherCameraInfor.CameraId != -1)
                        {
                            vct.Tag = otherCameraInfor;
                            ConnectView(thisIndex);
                        }
                    }
                }
            }
        }

        private void ViewControl_ClickClear(object sender, EventArgs e)
        {
            // The list and the view come from the parent DivisionView, or else from the parent
            // FloatWindow. In a window with no current view, the clear stops before saving.
            List<ViewControl> templist = null;
            FloatWindow fw = null;
            DivisionView div = this.Parent as DivisionView;

            if (div != null)
            {
                templist = div.Vcts;
            }
            else
            {
                fw = this.Parent as FloatWindow;
                templist = fw.Vcts;
            }
            ViewControl vct = sender as ViewControl;
            int index = templist.IndexOf(vct);


            SelectIndex(index, true);

            // Cleared cell: camera -1 and empty server, URL and path. The spot is not disconnected
            // here; the stored view is updated and the video-state light is worked out again.
            ViewCellInfor viewCell = new ViewCellInfor()
            {
                CameraId = -1,
                Index = index,
                Path = "",
                URL = "",
                ServerId = ""
            };

            ViewInfor viewInfor = null;
            if (div != null)
            {
                viewInfor = div.CurrentView;
            }
            else
            {
                viewInfor = fw.CurrentView;
                if (fw.CurrentView == null)
                {
                    viewInfor = fw.CurrentView;
                }
                if (viewInfor == null) return;
            }

            Environments.UpdateView(viewInfor, viewCell);
            vct_ChangeVideoState(sender, null);
        }

        private void ChangeVideoLight()
        {
            // Sets the global video-state light from the spots. It is Error if the server reports
            // video loss or any live spot is in VideoLoss, Normal if some live spot is in a state
            // not skipped below, and Unused otherwise. Playback sets neither flag, so it gives
            // Unused unless the server flag is set.
            bool isHaveVideoLoss = false;
            bool isHaveNormal = false;
            int count = _view.DivisionNum;
            ViewControl tempControl = null;
 
            if (!Environments.IsVideoLossByServer)
            {
                if (_vcts != null)
                {
                    // Up to DivisionNum spots are checked, and the first VideoLoss ends the loop.
                    for (int i = 0; i < count; i++)
                    {
                        {
                            if (i < _vcts.Count)
                            {
                                tempControl = _vcts[i];
                                if (_playType == PlayType.Live)
                                {
                                    ConnectStateType con = tempControl.CurrentConnectState;
                                    // Connected, reconnecting, unassigned and disconnected spots
                                    // count neither way.
                                    if (con == ConnectStateType.Connected
                                        || con == ConnectStateType.Reconnecting
                                        || con == ConnectStateType.NoSetCamera
                                        || con == ConnectStateType.NoConneted) continue;
                                    if (con == ConnectStateType.VideoLoss)
                                    {
                                        isHaveVideoLoss = true;
                                        break;
                                    }
                                    // Any other state marks the view as having a normal spot.
                                    isHaveNormal = true;
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                isHaveVideoLoss = true;
            }

            if (isHaveVideoLoss)
                Environments.videoStateType = StateType.Error;
            else if (isHaveNormal && !isHaveVideoLoss)
                Environments.videoStateType = StateType.Normal;
            else
                Environments.videoStateType = StateType.Unused;
            Environments.OnVideoState();
        }
        #endregion

        #region Private Methods

        private void CreateDivisionLayout(int focusedIndex, bool isPlugInViewControl, bool isReset)
        {
            // Builds the grid. It resets selection to 0, sizes rows and columns from the style,
            // and adds one cell control per spot. It then applies spans, stream and SendToBig
            // rules, wires events and sets up PNP. Finally it updates the video light, tells the
            // parent DivisionView the load finished, and lifts the veil.
            _currentIndex = 0;
            int count = _view.DivisionNum;
            // A System view uses the number of spots passed in, not the view's DivisionNum.
            if (_view.ViewType == ViewType.System)
            {
                count = _vcts.Count;
            }
            string divisionStyle = _view.Style;
            ShowVeil();
            tlpMain.Controls.Clear();
            tlpMain.RowStyles.Clear();
            tlpMain.ColumnStyles.Clear();
            int rowCount;
            int columnCount;
            // Rows and columns come from the DivisionStyleList entry whose Style matches; when
            // none matches, both stay 0.
            GetCount(count, divisionStyle, out rowCount, out columnCount);

            tlpMain.RowCount = rowCount;
            tlpMain.ColumnCount = columnCount;
            Outputer.WriteLog("[Tom.Reed]", "Create table layout for view division {0}", count);
            Outputer.WriteLog("[Tom.Reed]", "Create table layout {0} rows {1} cols", rowCount, columnCount);
            // Integer division: 3 rows give 33 each. Every row and every column gets the same
            // value, so they share the space evenly.
            float rowPercentage = 100 / rowCount;
            float columnPercentage = 100 / columnCount;

            // _currentMainViewInfor is refreshed from the parent only for live layouts; in
            // playback it keeps its previous value.
            if (_playType == PlayType.Live)
            {
                ViewInfor viewInfor = null;
                DivisionView div = null;
                FloatWindow fw = null;
                if (this.Parent is DivisionView)
                {
                    div = this.Parent as DivisionView;
                    viewInfor = div.CurrentView;
                }
                else if (this.Parent is FloatWindow)
                {
                    fw = this.Parent as FloatWindow;
                    viewInfor = fw.CurrentView;
                    if (viewInfor == null) viewInfor = fw.CurrentView;
                }
                _currentMainViewInfor = viewInfor;
            }
            // Collects render window handles for synchronized playback.
            List<uint> templist = new List<uint>();
            for (int i = 0; i < count; i++)
            {
                try
                {
                    PlugInPanel pnlContainer = null;
                    ViewControl vct = null;
                    Control insideControl = null;

                    if (isPlugInViewControl)
                    {
                        // Cells beyond the spot list get an empty transparent panel, so the grid
                        // still has count cells.
                        if (i < _vcts.Count)
                        {
                            vct = _vcts[i];

                            // Reset disconnects and resets the spot; in playback it also marks the
                            // spot in use.
                            if (isReset)
                            {
                                vct.UninitializeLiveView(true);
                                vct.Reset();
                                if (_playType == PlayType.Playback)
                                {
                                    vct.IsUsed = true;
                                }
                            }

                            // These handlers are removed by UninitializeDivisionLayout under the
                            // same conditions. Building twice without an uninitialize in between
                            // attaches them twice.
                            if (_isRegistEvent)
                            {
                                if (_playType == PlayType.Live)
                                {
                                    vct.ClickImageSettings += new EventHandler(ViewControl_ClickImageSettings);
                                    vct.ClickInstantPlayBack += new EventHandlerOfInt(ViewControl_ClickInstantPlayBack);
                                    vct.ClickManualRecording += new EventHandlerOfInt(ViewControl_ClickManualRecording);
                                    vct.ClickPluginHtml += new EventHandler(ViewControl_ClickPluginHtml);
                                    vct.ClickPluginImage += new EventHandler(ViewControl_ClickPluginImage);
                                    vct.ClickPresetPoint += new EventHandlerOfPresetInfor(ViewControl_ClickPresetPoint);
                                    vct.ClickRevertPresetPoint += new EventHandler(ViewControl_ClickRevertPresetPoint);
                                    vct.PatrolStatusChanged += new EventHandlerOfBoolean(ViewControl_PatrolStatusChanged);
                                    vct.getInstancePlaybackSecond += new EventHandler(vct_getInstancePlaybackSecond);
                                    vct.getRecordingSecond += new EventHandler(vct_getRecordingSecond);
                                    vct.GotFocus += new EventHandler(ViewControl_GotFocus);
                                    vct.OnDShowCrash += new AxViewControlLib._DViewControlEvents_OnDShowCrashEventHandler(ViewControl_OnDShowCrash);
                                    vct.ContextMenuStripOpening += new EventHandler(vct_ContextMenuStripOpening);
                                    vct.ClickClear += new EventHandler(ViewControl_ClickClear);
                                    vct.ClickSendToBig += new EventHandler(ViewControl_ClickSendToBig);
                                    vct.ChangeVideoState += new EventHandler(vct_ChangeVideoState);
                                }

                                vct.OnViewDblClick += new AxViewControlLib._DViewControlEvents_OnViewDblClickEventHandler(ViewControl_OnViewDblClick);
                                vct.OnViewClick += new AxViewControlLib._DViewControlEvents_OnViewClickEventHandler(ViewControl_OnViewClick);
                                vct.OnViewMouseMove += new AxViewControlLib._DViewControlEvents_OnViewMouseMoveEventHandler(ViewControl_OnViewMouseMove);
                                vct.OnViewMouseLeave += new AxViewControlLib._DViewControlEvents_OnViewMouseLeaveEventHandler(ViewControl_OnViewMouseLeave);
                                vct.SwitchedStream += new EventHandlerOfInt(vct_SwitchedStream);
                            }


                            // A panoramic view shows each spot through a FishEyeControl, which
                            // becomes the cell control; drop hit-testing and uninitialize look
                            // through it to the spot.
                            if (_currentMainViewInfor != null && _currentMainViewInfor.ViewType == ViewType.PanoramicEnvironment)
                            {
                               FishEyeControl  fec=new FishEyeControl(vct);
                               fec.AsControl();
                               fec.Dock = DockStyle.Fill;
                               insideControl = fec;
                            }
                            else
                            {
                                insideControl = vct;
                            }
                        }
                        else
                        {
                            insideControl = CreatePlugInPanel();
                        }
                    }
                    else
                    {
                        // Playback: the spot itself does not enter the grid. Its title panel does,
                        // and further down the spot is told to render into the panel's body
                        // handle.
                        vct = _vcts[i];
                        pnlContainer = CreatePlugInPanel(vct);

                        insideControl = pnlContainer;
                    }

                    // Row and column -1 let the table put each control in the next free cell in
                    // the order they are added; spans default to 1.
                    tlpMain.SetRowSpan(insideControl, 1);
                    tlpMain.SetColumnSpan(insideControl, 1);
                    tlpMain.SetRow(insideControl, -1);
                    tlpMain.SetColumn(insideControl, -1);
                    // Only the first style entry with a matching name is used.
                    foreach (ViewStyleInfor style in Environments.DivisionStyleList)
                    {
                        if (style.Style == divisionStyle)
                        {
                            if (style.SpanRowColumnIndexList.Count > 0)
                            {
                                foreach (KeyValuePair<int, int> indexInfor in style.SpanRowColumnIndexList)
                                {
                                    if (indexInfor.Key == i)
                                    {
                                        // A span is stored as rows times 10 plus columns: 22 gives
                                        // 2 rows by 2 columns, and 31 gives 3 rows by 1 column.
                                        int thisrow = indexInfor.Value/10;
                                        int thiscol = indexInfor.Value%10;
                                        tlpMain.SetRowSpan(insideControl, thisrow);
                                        tlpMain.SetColumnSpan(insideControl, thiscol);
                                        break;
                                    }
                                }
                            }

                            if (vct != null)
                            {
                                // A spot is high definition when its index is in the style's list,
                                // subject to EnableMega when the style checks it, and standard
                                // otherwise. The false set for each non-matching entry is
                                // overwritten when a later entry matches.
                                if (style.HighDefinitionIndexList.Count > 0)
                                {
                                    foreach (int index in style.HighDefinitionIndexList)
                                    {
                                        if (index == i)
                                        {
                                            if (style.CheckEnableMega)
                                            {
                                                if (Environments.EnableMega)
                                                {
                                                    vct.IsHighDefinition = true;
                                                }
                                                else
                                                {
                                                    vct.IsHighDefinition = false;
                                                }
                                            }
                                            else
                                            {
                                                vct.IsHighDefinition = true;
                                            }
                                            break;
                                        }
                                        vct.IsHighDefinition = false;
                                    }
                                }
                                else
                                {
                                    vct.IsHighDefinition = false;
                                }

                                // SendToBig is allowed except at the indexes the style lists; a
                                // style with an empty list turns it off everywhere.
                                vct.SendToBig = true;
                                if (style.UnEnableSendToBigIndexList.Count > 0)
                                {
                                    foreach (int index in style.UnEnableSendToBigIndexList)
                                    {
                                        if (index == i)
                                        {
                                            vct.SendToBig = false;
                                            break;
                                        }
                                    }
                                }
                                else
                                {
                                    vct.SendToBig = false;
                                }

                            }
                            break;
                        }
                    }


                    // One row style per row and one column style per column are added during the
                    // first iterations, so count must be at least the row count and the column
                    // count.
                    if (i < rowCount) tlpMain.RowStyles.Add(new RowStyle(SizeType.Percent, rowPercentage));
                    if (i < columnCount) tlpMain.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, columnPercentage));

                    tlpMain.Controls.Add(insideControl);
                    // Fixes the cell the table just chose as the control's cell position.
                    tlpMain.SetCellPosition(insideControl, tlpMain.GetPositionFromControl(insideControl));
                    if (vct != null)
                    {
                        // Live or given layout: only the focusedIndex spot is focused, and its
                        // watermark is cleared.
                        if (isPlugInViewControl)
                        {
                            if (i == focusedIndex)
                            {
                                vct.Focused = true;
                            }
                            else
                            {
                                vct.Focused = false;
                            }

                            vct.WaterMark = string.Empty;
                        }
                        else
                        {
                            // Synchronized playback of four spots: each spot adds its body handle,
                            // or 0 when it has no server, and the array of four goes to
                            // Environments.Sync after the last spot.
                            if (Environments.IsSyncPlay)
                            {
                                if (count == 4)
                                {
                                    if (vct.ServerId != "")
                                    {
                                        templist.Add(((uint)((int)pnlContainer.Body.Handle)));
                                    }
                                    else
                                    {
                                        templist.Add( 0);
                                    }
                                    if (i == count - 1)
                                    {
                                        OSUtil.StopUxSmsService();
                                        Outputer.WriteLine("SetFloatWindow", "templist cout {0}", templist.Count);
                                        for (int j = 0; j < templist.Count; j++)
                                        {
                                            Outputer.WriteLine("SetFloatWindow Handle", "Handle {0}", templist[j]);
                                        }
                                        if (Environments.Sync != null)
                                        {
                                            Environments.Sync.SetFloatWindow(templist.ToArray());
                                        }
                                    }
                                }
                                else
                                {
                                    // Any other count: the spot's slot in the sync player's list
                                    // gets its handle and the other slots get 0. Example: a single
                                    // spot at sync slot 2 with a server sends [0, 0, h, 0].
                                    List<AxViewControlLib.AxViewControl> tempVctlist =
                                        Environments.Sync.VctList;
                                    int selfIndex = 0;
                                    for (int j = 0; j < tempVctlist.Count; j++)
                                    {
                                        if (tempVctlist[j] == vct)
                                        {
                                            selfIndex = j;
                                            break;
                                        }
                                    }
                                    for (int j = 0; j < 4; j++)
                                    {
                                        if (j == selfIndex)
                                        {
                                            if (vct.ServerId != "")
                                            {
                                                templist.Add(((uint)((int) pnlContainer.Body.Handle)));
                                            }
                                            else
                                            {
                                                templist.Add(0);
                                            }
                                        }
                                        else
                                        {
                                            templist.Add(0);
                                        }
                                    }
                                    if (Environments.Sync != null)
                                    {
                                        Environments.Sync.SetFloatWindow(templist.ToArray());
                                    }
                                }
                            }
                            else
                            {
                                // Playback without sync renders each spot directly into its panel
                                // body.
                                OSUtil.StopUxSmsService();
                                vct.SetFloatWindow(((uint)((int)pnlContainer.Body.Handle)));
                            }
                            // The Tag links the panel back to its spot for
                            // pnlContainer_SizeChanged.
                            pnlContainer.Tag = vct;
                        }
                        if (_playType == PlayType.Live)
                        {
                            if (_currentMainViewInfor != null)
                            {
                                DivisionView div = null;
                                if (this.Parent is DivisionView)
                                {
                                    div = this.Parent as DivisionView;
                                }

                                // Each spot's stream comes from its stored cell: 1 sets high
                                // definition, 2 sets standard, and other values keep the style's
                                // choice. This inner loop covers every spot on each pass of the
                                // outer loop.
                                if (_currentMainViewInfor.ViewCells != null && _currentMainViewInfor.ViewCells.Count > 0)
                                {
                                    for (int n = 0; n < _vcts.Count; n++)
                                    {
                                        ViewControl vc = _vcts[n];
                                        int index = n;
                                        // The cell index comes from the parent DivisionView when
                                        // there is one.
                                        if (div != null) index = div.GetViewIndex(vc);
                                        if (vc != null)
                                        {
                                            if (index < _currentMainViewInfor.ViewCells.Count)
                                            {
                                                ViewCellInfor cell = _currentMainViewInfor.ViewCells[index];
                                                if (cell != null)
                                                {
                                                    int steam = cell.Stream;
                                                    if (steam == 1)
                                                    {
                                                        vc.IsHighDefinition = true;
                                                    }
                                                    else if (steam == 2)
                                                    {
                                                        vc.IsHighDefinition = false;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }

                            // On reset, the current stream choice becomes the spot's original-view
                            // value.
                            if (isReset)
                            {
                                vct.IsHighDefinitionForOriginalView = vct.IsHighDefinition;
                            }

                            // A live spot with no camera shows as NoSetCamera.
                            if (vct.Tag == null)
                            {
                                vct.CurrentConnectState = ConnectStateType.NoSetCamera;
                            }
                        }
                    }
                }
                catch (IndexOutOfRangeException ioor)
                {
                    Outputer.WriteLog("[Tom.Reed]", ioor);
                }
                catch (Exception ex)
                {
                    Outputer.WriteLog("[Tom.Reed]", ex);
                }
            }

            // PNP view: the style's first spot index, or 0 if it has none, is the main spot and
            // gets the area form. Every other spot gets a PNPOutputControl overlay, the shared
            // spot list and its area rectangle from the cell.
            if(_playType == PlayType.Live && _currentMainViewInfor != null && _currentMainViewInfor.ViewType == ViewType.PNP && _vcts != null && _vcts.Count >0)
            {
                List<Control> pnpViewControlList = new List<Control>();
                int spotIndex = 0; 
                ViewStyleInfor thisViewStyle = Environments.GetViewStyle(_currentMainViewInfor.Style, Environments.PnpStyleList);
                if (thisViewStyle.SpotIndexList.Count > 0)
                {
                    spotIndex = thisViewStyle.SpotIndexList[0];
                }
                for (int i = 0; i < _vcts.Count; i++)
                {
                    ViewControl vc = _vcts[i];
                                        
                    if (i == spotIndex)
                    {
                        vc.PnpMain = true;                    
                        vc.OpenFloatPNPAreaForm();
                        vc.PnpViewInfor = _currentMainViewInfor;
                        vc.PnpAllViewControList = _vcts;
                    }
                    else
                    {
                        PNPOutputControl pnpOutputControl = new PNPOutputControl(vc);
                        pnpOutputControl.AsControl();
                        pnpOutputControl.Dock = DockStyle.Fill;
                        pnpOutputControl.Tag = "pnpOutputControl";
                        pnpOutputControl.Dvt = this;
                        vc.Controls.Add(pnpOutputControl);
                        vc.PnpOutputControl = pnpOutputControl;
                        vc.PnpAllViewControList = _vcts;
                        vc.PnpOther = true;
                        pnpViewControlList.Add(vc);
                        if(_currentMainViewInfor.ViewCells != null && i < _currentMainViewInfor.ViewCells.Count)
                        {
                            ViewCellInfor cell = _currentMainViewInfor.ViewCells[i];
                            string rectDataStr = cell.PnpAreaInfor;
                            if (!string.IsNullOrEmpty(rectDataStr))
                            {
                                // The area text holds eight comma-separated numbers: X, Y, Width
                                // and Height as floats, then BaseWidth, BaseHeight, BorderColor
                                // and BackgroundColor as ints, for example
                                // "0.1,0.2,0.3,0.4,640,480,255,0".
                                string[] rectInfos = rectDataStr.Split(new char[] { ',' });                          
                                PNPAreaInfor areaInfor = new PNPAreaInfor();
                                areaInfor.X = Convert.ToSingle(rectInfos[0]);
                                areaInfor.Y = Convert.ToSingle(rectInfos[1]);
                                areaInfor.Width = Convert.ToSingle(rectInfos[2]);
                                areaInfor.Height = Convert.ToSingle(rectInfos[3]);
                                areaInfor.BaseWidth = Convert.ToInt32(rectInfos[4]);
                                areaInfor.BaseHeight = Convert.ToInt32(rectInfos[5]);
                                areaInfor.BorderColor = Convert.ToInt32(rectInfos[6]);
                                areaInfor.BackgroundColor = Convert.ToInt32(rectInfos[7]);
                                vc.PnpAreaInfor = areaInfor;
                            } 
                        }
                    }
                }
                // The first output spot is selected and marked PnpOtherSelected before PNP starts.
                if(pnpViewControlList.Count > 0)
                {
                    if (pnpViewControlList[0] is ViewControl)
                    {
                        SelectViewControl(pnpViewControlList[0] as ViewControl);
                        SelectIndex(_vcts.IndexOf(pnpViewControlList[0] as ViewControl), true); 
                        (pnpViewControlList[0] as ViewControl).PnpOtherSelected = true;
                    }
                }
                
                PlayPNP(spotIndex, _currentMainViewInfor, pnpViewControlList);
            }

            ChangeVideoLight();
            // The parent DivisionView is told the load finished, with its Tag when set and its
            // current view otherwise.
            if (this.Parent is DivisionView)
            {
                DivisionView div = this.Parent as DivisionView;
                if (div.Tag == null)
                    div.OnLoadLiveViewComplete(div.CurrentView);
                else
                    div.OnLoadLiveViewComplete(div.Tag);
            }

            // In the boot-from-DOM state HideVeil keeps the veil over the grid.
            HideVeil();

            Outputer.WriteLog("[Tom.Reed]", "Create table layout end");

        }

        private PlugInPanel CreatePlugInPanel(ViewControl vct)
        {
            // Playback cell: a black panel whose body fills it and receives the rendered video,
            // under an 18-pixel title bar with the camera name. The label is handed to the spot as
            // Lable.
            PlugInPanel pnlContainer = new PlugInPanel();
            pnlContainer.Dock = DockStyle.Fill;
            pnlContainer.BackColor = Color.Black;
            pnlContainer.Margin = new Padding(0);

            Panel pnlPlayer = new Panel();
            pnlPlayer.Dock = DockStyle.Fill;
            pnlPlayer.Margin = new Padding(0);
            pnlContainer.Controls.Add(pnlPlayer);

            pnlContainer.Body = pnlPlayer;

            Panel pnlInfor = new Panel();
            pnlInfor.Height = 18;
            pnlInfor.BorderStyle = BorderStyle.FixedSingle;
            pnlInfor.BackColor = Color.FromArgb(47, 60, 69);
            pnlInfor.Dock = DockStyle.Top;
            pnlInfor.Margin = new Padding(0);
            pnlContainer.Controls.Add(pnlInfor);

            Label txtTitle = new Label();
            txtTitle.AutoSize = false;
            txtTitle.Text = Environments.GetCameraName(vct.ServerId, vct.CameraId);
            txtTitle.Dock = DockStyle.Fill;
            txtTitle.Padding = new Padding(0);
            txtTitle.ForeColor = Color.White;
            txtTitle.TextAlign = ContentAlignment.MiddleLeft;
            pnlInfor.Controls.Add(txtTitle);
            vct.Lable = txtTitle;
            // Size changes reach the spot through pnlContainer_SizeChanged once the panel's Tag is
            // set.
            pnlContainer.SizeChanged += new EventHandler(pnlContainer_SizeChanged);
            return pnlContainer;
        }

        private Panel CreatePlugInPanel()
        {
            // Filler for cells that have no spot.
            return new Panel
            {
                Dock = DockStyle.Fill,
                BackColor = Color.Transparent
            };
        }

        private void GetCount(int divisionNum, string divisionStyle, out int rowCount, out int columnCount)
        {
            Outputer.WriteLine("[SAM.HOLT@DivisionViewTableLayoutControl]", "DivisionNum -> {0} | DivisionStyle -> {1}", divisionNum, divisionStyle);
            rowCount = 0;
            columnCount = 0;
            foreach (ViewStyleInfor info in Environments.DivisionStyleList)
            {
                if (info.Style == divisionStyle)
                {
                    rowCount = info.RowCount;
                    columnCount = info.ColumnCount;
                    break;
                }
            }
        }
        #endregion

        private void ShowVeil()
        {
            // Sizing the veil to the grid covers it. The veil was added to the form before pnlFull
            // and tlpMain, so it is in front of them.
            pnlVeil.Size = tlpMain.Size;
        }

        public void HideVeil()
        {
            // Hiding shrinks the veil to ORIGINAL_SIZE, except in the boot-from-DOM state, where
            // it stays full size.
            if (Environments.BootFromRAIDButDom)
            {
                pnlVeil.Size = tlpMain.Size;
            }
            else
            {
                pnlVeil.Size = ORIGINAL_SIZE;
            }
        }

        public void createWebbrowse(string url, ViewControl vc)
        {
            // Browser overlay: each navigation updates the toolbar buttons through wb_Navigated,
            // and the overlay is added to the spot before navigation starts.
            WebBrowser wb = new WebBrowser();
            wb.Dock = DockStyle.Fill;
            wb.Navigated += new WebBrowserNavigatedEventHandler(wb_Navigated);
            Panel container = createPlugPanel(wb);
            vc.Controls.Add(container);
            wb.Navigate(url);
        }

        private Panel createPlugPanel(Control obj)
        {
            // Overlay structure: an outer panel tagged "plug" holds the content, a browser or a
            // picture, at index 0 and a 30-pixel toolbar at index 1. For a browser the toolbar has
            // back, forward, refresh and home, placed left to right, and always a close button
            // docked right. The button handlers depend on these indexes and this nesting.
            Panel container = new Panel();
            container.Height = 30;
            container.BackColor = Color.WhiteSmoke;
            container.Dock = DockStyle.Top;
            PictureBox del = new PictureBox();
            del.Image = Resources.close;
            del.Size = Resources.close.Size;
            del.Dock = DockStyle.Right;
            del.Click += new EventHandler(del_Click);
            del.MouseDown += new MouseEventHandler(del_MouseDown);
            del.MouseUp += new MouseEventHandler(del_MouseUp);
            if (obj is WebBrowser)
            {

                PictureBox back = new PictureBox();
                back.Image = Resources.back;
                back.Size = Resources.back.Size;
                back.Enabled = false;
                back.Click += new EventHandler(back_Click);
                back.MouseUp += new MouseEventHandler(back_MouseUp);
                back.MouseDown += new MouseEventHandler(back_MouseDown);
                PictureBox forward = new PictureBox();
                forward.Image = Resources.forward;
                forward.Size = Resources.forward.Size;
                forward.Left = back.Left + back.Width;
                forward.Enabled = false;
                forward.Click += new EventHandler(forward_Click);
                forward.MouseUp += new MouseEventHandler(forward_MouseUp);
                forward.MouseDown += new MouseEventHandler(forward_MouseDown);
                PictureBox refresh = new PictureBox();
                refresh.Image = Resources.refresh;
                refresh.Size = Resources.refresh.Size;
                refresh.Left = forward.Left + forward.Width;
                refresh.Click += new EventHandler(refresh_Click);
                refresh.MouseUp += new MouseEventHandler(refresh_MouseUp);
                refresh.MouseDown += new MouseEventHandler(refresh_MouseDown);
                PictureBox home = new PictureBox();
                home.Image = Resources.home;
                home.Size = Resources.home.Size;
                home.Left = refresh.Left + refresh.Width;
                home.Click += new EventHandler(home_Click);
                home.MouseUp += new MouseEventHandler(home_MouseUp);
                home.MouseDown += new MouseEventHandler(home_MouseDown);
                container.Controls.Add(back);
                container.Controls.Add(forward);
                container.Controls.Add(refresh);
                container.Controls.Add(home);

            }
            container.Controls.Add(del);
            Panel container1 = new Panel
            {
                Tag = "plug",
                Dock = DockStyle.Fill,
                Controls = { obj, container }
            };
            return container1;

        }

        private void getUploadPlugImageSuccess(string newName)
        {
            // Copies the last chosen image into the plug-image folder, named with the domain's
            // file ID plus the original extension, and saves that name in the cell of the first
            // queued spot. Example: picPath ending ".png" with ID "17" gives "17.png". Nothing
            // happens when the path is empty or the file no longer exists.
            if (picPath == "") return;
            if (!System.IO.File.Exists(picPath)) return;

            // The extension is everything after the last dot; a path with no dot gives the whole
            // path.
            string ext = picPath.Substring(picPath.LastIndexOf(".") + 1);
            string dir = PlugImageUtil.GetPlugImageDir();

            string name = newName;
            string destImage = dir + name + "." + ext;
            // Any existing file with that name is overwritten.
            System.IO.File.Copy(picPath, destImage, true);


            if (_plugImageVctList.Count != 0)
            {
                DivisionView div = this.Parent as DivisionView;
                List<ViewControl> templist = null;
                if (div == null)
                {
                    templist = _vcts;
                }
                else
                {
                    templist = div.Vcts;
                }
                // Queue order: the first spot uploaded is the first confirmed.
                ViewControl vct = _plugImageVctList[0];
                _plugImageVctList.RemoveAt(0);
                if (vct != null)
                {
                    int TemcurrentIndex = templist.IndexOf(vct);
                    CameraInfor cameraInfo = null;
                    if (vct.Tag == null)
                    {
                        cameraInfo = new CameraInfor();
                        cameraInfo.CameraId = -1;
                        ServerInfor info = new ServerInfor();
                        info.ServerId = "";
                        cameraInfo.Owner = info;
                    }
                    else
                    {
                        cameraInfo = (CameraInfor)vct.Tag;
                    }
                    ViewCellInfor viewCell = new ViewCellInfor
                    {
                        CameraId = cameraInfo.CameraId,
                        Index = TemcurrentIndex,
                        ServerId = cameraInfo.Owner.ServerId,
                        URL = "",
                        Path = name + "." + ext
                    };
                    ViewInfor viewInfor = null;
                    if (div == null)
                    {
                        viewInfor = _view;
                    }
                    else
                    {
                        viewInfor = div.CurrentView;
                    }
                    Environments.UpdateView(viewInfor, viewCell);
                }
            }

        }

        public void plugImageToView(string plugImage, ViewControl vc)
        {
            // Image overlay: the picture is loaded from the file at once and stretched to fill. An
            // existing overlay is replaced, the spot stops accepting drops, and drops on the
            // overlay set no effect.
            PictureBox pb = new PictureBox();
            pb.Location = new System.Drawing.Point(0, 0);
            pb.Size = new System.Drawing.Size(0, 0);
            pb.SizeMode = PictureBoxSizeMode.StretchImage;
            pb.Dock = DockStyle.Fill;
            pb.Load(plugImage);
            if (vc.isHavePlug())
            {
                vc.removePlug();
            }
            vc.AllowDrop = false;

            Panel container = createPlugPanel(pb);
            container.AutoScroll = true;
            container.DragDrop += new DragEventHandler(panel_DragDrop);
            container.AllowDrop = true;
            vc.Controls.Add(container);
        }
        //delete not dragdrop plugin image
        public void panel_DragDrop(object sender, DragEventArgs e)
        {
            e.Effect = DragDropEffects.None;
        }

        private void getInstancePlaybackSeconcSuccess(object data)
        {
            // Answer to request 27: negative values are ignored, and others go to the spot that
            // asked.
            int value = System.Convert.ToInt32(data);
            if (value >= 0)
            {
                tempInstanceplaybackView.getInstancePlayBackSuccess(value);
            }
        }

        private void getRecordingSeconcSuccess(object data)
        {
            // Answer to request 292. From a spot menu, values of 0 or more go back to that spot.
            // From the joystick, a positive value becomes a manual-recording request with 0 and
            // anything else a request with -1, sent for the stored spot.
            int value = System.Convert.ToInt32(data);
            if (!_recordingByJoystick)
            {
                if (value >= 0)
                {
                    tempRecordingView.getRecodingSecondSuccess(value);
                }
            }
            else
            {
                _recordingByJoystick = false;
                int ret = -1;
                if (value > 0) ret = 0;
                else ret = -1;
                ViewControl_ClickManualRecording(tempRecordingView, ret);
            }
        }

        private void LogoutDomainServer()
        {
            // Live only, on the UI thread: spots are disconnected, the grid is cleared, and a
            // hosting FloatWindow is closed.
            if (this.InvokeRequired)
            {
                DelegateNone dn = new DelegateNone(LogoutDomainServer);
                Invoke(dn);
            }
            else
            {
                if (_playType != PlayType.Live) return;

                UninitializeDivisionLayout();
                if (this.Parent is FloatWindow)
                {
                    FloatWindow fw = this.Parent as FloatWindow;
                    fw.Close();
                }
            }
        }

        #region Float PTZ
        public FloatPTZ CreateFloatPTZ(PlayType playType)
        {
            // Created once, only when the PTZ function is available on a Normal product. Later
            // calls return the same overlay, or null if it was never created.
            if (Environments.IsHaveFunction(ModuleFunctionType.PTZ) && Environments.ProductType == ProductType.Normal)
            {
                if (_floatPTZ == null)
                {
                    _floatPTZ = new FloatPTZ(playType);
                    _floatPTZ.Parent = this;
                }
            }
            return _floatPTZ;
        }

        public void GetPTZStatusByCurrentView()
        {
            // On the UI thread, sends request 335 for the selected spot's camera; LoadData only
            // logs the answer.
            if (this.InvokeRequired)
            {
                DelegateNone dn = new DelegateNone(GetPTZStatusByCurrentView);
                Invoke(dn);
            }
            else
            {
                ViewControl vc = GetViewControl();
                if (vc.Tag != null && vc.Tag is CameraInfor)
                {
                    CameraInfor camera = vc.Tag as CameraInfor;
                    Outputer.WriteLine("abcded", "{0} {1}", camera.Owner.ServerId, camera.CameraId);
                    ReflectionUtil.InvokeStaticMethod(Environments.DLL_IRONHIDE, "Veltario.NVR.IronHide.Dispatcher", "SendRequest",
              new Type[] { typeof(BizFormBase), typeof(int), typeof(string), typeof(bool), typeof(object[]) }, new object[] { this, 335, camera.Owner.ServerId, false, new object[] { camera.CameraId } });
                }
            }
        }

        #endregion
        #region Event Methods

        /// <summary>
        /// Raise helpers: each event fires only when it has subscribers, with this control as
        /// sender.
        /// </summary>
        protected void OnDivisionDragDrop(DivisionDragDropEventArgs e)
        {
            if (DivisionDragDrop != null) DivisionDragDrop(this, e);
        }

        protected void OnDivisionChanged(int e)
        {
            if (DivisionChanged != null) DivisionChanged(this, e);
        }

        protected void OnViewClick(ViewClickEvnetArgs e)
        {
            if (ViewClick != null) ViewClick(this, e);
        }

        public void OnViewFocused(ViewControl e)
        {
            if (ViewFocused != null)
            {
                ViewFocused(this, e);
            }
        }

        protected void OnViewControlDShowCrash(ViewControlDShowCrashEventArgs e)
        {
            if (this.ViewControlDShowCrach != null)
            {
                this.ViewControlDShowCrach(this, e);
            }
        }

        #endregion
        #region Play View BySMR
        private void PlayViewBySMR(bool isPressLong)
        {
            if (Environments.PlayType == PlayType.Playback || Environments.PlayType == PlayType.Download) return;

            if (Environments.ViewList.Count == 0) return;

            DivisionView div = null;
            if (this.Parent is DivisionView)
            {
                div = this.Parent as DivisionView;
            }
            else
            {
                FloatWindow currentFw = this.tlpMain.Parent as FloatWindow;
                div = currentFw.Div;
            }
            ViewControl vct = div.DvtMain.GetFullScreenControl();
            if (vct == null)
            {
                ViewInfor viewInfor = null;

                List<ViewInfor> viewList = Environments.ViewList;
                if (isPressLong)
                {
                    viewInfor = viewList[0];
                }
                else
                {
                    ViewInfor curviewInfor = div.CurrentView;
                    int i = 0;

                    for (i = 0; i < viewList.Count; i++)
                    {
                        ViewInfor view = viewList[i];
                        if (curviewInfor.ViewId == view.ViewId)
                        {
                            break;
                        }
                    }
                    if (i == viewList.Count - 1)
                    {
                        viewInfor = viewList[0];
                    }
                    else
                    {
                        i++;
                        viewInfor = viewList[i];
                    }
                }
                Environments.OnSMRPlayView(viewInfor, isPressLong);
            }
            else
            {
                Environments.OnSMRPlayNextControl(isPressLong);
            }
        }

        private void GotoPreOrNextCamera(int e)
        {
            // Selection moves only when no spot is full screen, the grid is not empty and the
            // screen's play type matches this control's. e 1 steps back and any other value steps
            // forward, wrapping at both ends, so stepping back from 0 goes to the last spot. With
            // a single spot the step lands on the same spot and nothing happens.
            if (this.InvokeRequired)
            {
                DelegateInt di = new DelegateInt(GotoPreOrNextCamera);
                Invoke(di, new object[] { e });
            }
            else
            {
                try
                {
                    ViewControl vct = GetFullScreenControl();
                    if (vct == null)
                        if (tlpMain.Controls.Count != 0 && Environments.PlayType == _playType && vct == null)
                        {
                            if (_vcts != null && _vcts.Count != 0)
                            {
                                int newIndex = _currentIndex;
                                if (e == 1)
                                {
                                    newIndex--;
                                }
                                else
                                {
                                    newIndex++;
                                }
                                if (newIndex < 0)
                                {
                                    newIndex = _vcts.Count - 1;
                                }
                                else if (!(newIndex < _vcts.Count))
                                {
                                    newIndex = 0;
                                }
                                if (newIndex == _currentIndex) return;

                                ViewControl gvct = GetViewControl(newIndex);
                                SelectViewControl(gvct);
                            }
                        }
                }
                catch (Exception ex)
                {
                    Outputer.WriteLog("[Tom.Reed@DivisionViewTableLayoutControl]", ex);
                }
            }
        }
        #endregion
        #region Process Function

        private void ViewControlFullScreen(ViewControl vct)
        {
            // Full-screen entry for double-clicks and the joystick, on the UI thread. In live mode
            // a FloatWindow with FullType 0 ignores it, a one-cell grid toggles full screen of the
            // whole grid, and otherwise a spot whose state is not NoSetCamera or NoConneted
            // toggles full spot. In playback a spot with a server enters or leaves full spot.
            if (this.InvokeRequired)
            {
                DelegateOfViewControl dov = new DelegateOfViewControl(ViewControlFullScreen);
                Invoke(dov, new object[] { vct });
            }
            else
            {
                try
                {
                    if (Environments.PlayType == PlayType.Live && _playType == PlayType.Live)
                    {
                        if (this.Parent is FloatWindow)
                        {
                            FloatWindow fw = this.Parent as FloatWindow;
                            if (fw.FullType == 0) return;
                        }
                        // A grid with one cell switches the whole grid instead of a single spot.
                        if (tlpMain.Controls.Count == 1)
                        {
                            SwitchFullScreen();
                        }
                        else
                        {

                            if (_playType == PlayType.Live && (vct.CurrentConnectState != ConnectStateType.NoSetCamera && vct.CurrentConnectState != ConnectStateType.NoConneted)
                                || (_playType == PlayType.Playback && Environments.LoginAccount.IsHasPermission(PermissionType.Playback)))
                            {
                                SwitchFullSpot();
                            }
                        }
                    }
                    else if (Environments.PlayType == PlayType.Playback && _playType == PlayType.Playback)
                    {
                        if (!string.IsNullOrEmpty(vct.ServerId)) SwitchFullSpotToScreenForTimeSearch();
                    }
                }
                catch (Exception ex)
                {
                    Outputer.WriteLog("[Tom.Reed@DivisionViewTableLayoutControl]", ex);
                }
            }
        }
        #endregion
        private void SelectViewControl(ViewControl vct)
        {
            // Selects the spot, then raises ViewClick with the old and new index and the spot's
            // server and camera. These come from ServerId and CameraId in playback and from the
            // camera Tag in live, and are empty and -1 when there is none. In playback a spot with
            // a camera also gets its context menu turned on.
            int old = _currentIndex;
            int index = _vcts.IndexOf(vct);
            SelectIndex(index, false);
            string serverId = string.Empty;
            int cameraId = -1;
            switch (_playType)
            {
                case PlayType.Playback:
                    serverId = vct.ServerId;
                    cameraId = vct.CameraId;
                    if (serverId != "" && cameraId != -1)
                    {
                        vct.IsShowContextMenuStrip = true;
                    }
                    break;
                case PlayType.Live:
                    CameraInfor camera = vct.Tag as CameraInfor;
                    if (camera != null)
                    {
                        serverId = camera.Owner.ServerId;
                        cameraId = camera.CameraId;
                    }
                    break;
            }
            OnViewClick(new ViewClickEvnetArgs(old, index, serverId, cameraId));
            // Set again after ViewClick, so _currentIndex ends as this spot's index whatever the
            // handlers did.
            _currentIndex = index;
        }
        private void CloseLastVoice(ViewControl vct)
        {
            // Closes the open single-camera voice session when the clicked spot is connected or
            // reconnecting and shows a different camera, then clears _voiceCamera and refreshes
            // the voice button.
            if (vct != null && vct.Tag != null)
            {
                if (vct.CurrentConnectState == ConnectStateType.Connected || vct.CurrentConnectState == ConnectStateType.Reconnecting)
                {
                    if (_voiceCamera != null)
                    {
                        CameraInfor camera = vct.Tag as CameraInfor;
                        if (camera != null)
                        {
                            if (_voiceCamera.Owner.ServerId != camera.Owner.ServerId || _voiceCamera.CameraId != camera.CameraId)
                            {
                                Outputer.WriteLine("[Tom.Reed@DivisionViewTableLayoutControl@CloseLastVoice]", "dcClose Start");
                                int ret1 = dcClose();
                                Outputer.WriteLine("[Tom.Reed@DivisionViewTableLayoutControl@CloseLastVoice]", "dcClose Ret {0}", ret1);
                                _voiceCamera = null;
                                Environments.DVControl.UpdataVoiceBtn();
                            }
                        }
                    }
                }
            }
        }
    }
}
