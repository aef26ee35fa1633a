/*
 * Extends the ActiveX video control to keep the per-pane state of one live or playback view: a
 * play list of colon-separated file items, the current index and time, the play state, the volume
 * and mute, focus and borders, and picture-in-picture (PNP) links to other views. The constructor
 * routes each native player event, plus resize, move and context-menu opening, to a handler on
 * this instance. Most properties only store a value, but several setters also push the change into
 * the native player: IsBackPlay, Speed, Volume and IsMute, CurrentPlayState and
 * CurrentConnectState. Focused coordinates borders and floating areas across sibling PNP views.
 * The file-item helpers at the end turn list entries of the form
 * server:camera:year:month:day:hour:minute into indexes, server and camera ids, file names and
 * start times.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Veltario.NVR.CommonLibrary.Utility;
using Veltario.NVR.CommonLibrary.Event;
using Veltario.NVR.CommonLibrary.Entity;
using Veltario.NVR.CommonLibrary;
using Veltario.NVR.CommonLibrary.Biz;
using Veltario.NVR.CoreType.Enums;
using Veltario.NVR.CoreType.Entity;
using AxViewControlLib;
using Veltario.NVR.CoreType;
using Veltario.NVR.CoreType.PO;
using Veltario.NVR.Common;
using Veltario.NVR.Common.Controls;
using Veltario.NVR.Common.Event;
using Veltario.NVR.Common.Forms;

namespace Veltario.NVR.Common.Biz
{
    public partial class ViewControl : AxViewControlLib.AxViewControl
    {
        #region const 控制视频显示模式
        private const Int16 LIVE_VIEW_MODE = 0;
        private const Int16 REMOTE_PLAY_MODE = 1;
        private const Int16 LOCAL_PLAY_MODE = 2;
        private const Int16 INSTANT_PLAY_MODE = 3;
        #endregion
        private string _currentLoadFileName = "";
        private System.Threading.Thread t;
        private int _containMaskRet;
        private int _withoutMaskRet;
        DownControl downControl;
        ReplayType _replayType;

        public string _saveVideoPath;

        //是否自动切换文件
        private bool isAutojump = false;
        //切换文件是否成功
        private bool _isSuccess = false;
        /// <summary>
        /// Cleared together with the play index and seek time when an event-search playback reaches
        /// Stop in CurrentPlayState.
        /// </summary>
        public string CurrentLoadFileName { get { return _currentLoadFileName; } set { _currentLoadFileName = value; } }

        //是否夸天(将期转换成绝对的日期)
        private bool _isAcrossDay = false;
        /// <summary>
        /// 有当前加载的文件index的好多天的列表
        /// </summary>
        private List<int> _daysList = new List<int>();
        /// <summary>
        /// 有当前加载的文件index列表的好多年的列表
        /// </summary>
        private List<int> _yearsList = new List<int>();
        /// <summary>
        /// 有当前加载的文件index列表的好多月的列表
        /// </summary>
        private List<int> _monthsList = new List<int>();
        /// <summary>
        /// Reset to an empty string by the event-search Stop branch of CurrentPlayState.
        /// </summary>
        private string _currentFileName = string.Empty;
        private FloatPTZ _floatPTZ;
        private FloatForm _floatForm;
        private FloatMetaAreaForm _floatDIOAreaForm;
        private FloatMetaAreaForm _floatPNPAreaForm;

        public ContextMenuStrip _cms = new ContextMenuStrip();
        /// <summary>
        /// Entries are file items of the form server:camera:year:month:day:hour:minute. ServerId
        /// and CameraId fall back to parsing entry 0, and GetFileItem, GetFileIndex and
        /// GetFileItemTime read the list by position.
        /// </summary>
        private List<string> _playList = new List<string>();
        /// <summary>
        /// Set back to 0 when an event-search playback stops, so the next run starts from the first
        /// list entry.
        /// </summary>
        private int _playIndex = 0;
        /// <summary>
        /// Holds -1 while no index is set, and returns to -1 on event-search Stop.
        /// </summary>
        private int _initIndex = -1;
        private bool _backJumpFlag = false;
        private bool _isInitFrameByFrame = false;
        /// <summary>
        /// The side effects tied to a state change run only through the CurrentPlayState setter.
        /// Writing the field directly skips them.
        /// </summary>
        private PlayStateType _playState = PlayStateType.None;
        private ConnectStateType _connectState = ConnectStateType.Connected;
        private bool _looped = false;
        /// <summary>
        /// Reapplied on every focus change: the Focused setter assigns IsMute to itself, which
        /// calls SetVolume again.
        /// </summary>
        private bool _isMute = false;
        /// <summary>
        /// Changed only through Speed, which forwards new values to SetPlaySpeed and ignores
        /// repeats.
        /// </summary>
        private int _speed = 0;

        //voloume
        private int _volume = 100;
        private int sVolume = 0;

        /// <summary>
        /// These three fields are exposed read-only through Year, Month and Day.
        /// </summary>
        private int _year = 0;//装载的端年
        private int _month = 0;//装载的端月份
        private int _playmode = 0;
        private int _day = 0;//装载的段日期
        private string _cueIn = string.Empty;//切片起始时间
        //增加边缘时帧进模式判断，有ivx代码删除替换
        FrameModelState frameModelState = FrameModelState.FrameModelIn;

        private string _cueOut = string.Empty;//切片结束时间
        private bool _focused = false;
        /// <summary>
        /// Cached "hh:mm:ss" text. The PlayTime getter refreshes it from the native player, and the
        /// event-search Stop branch resets it to "00:00:00".
        /// </summary>
        private string _playTime = "00:00:00";
        /// <summary>
        /// Decides behaviour elsewhere in this class. Focus raises OnGotFocus only in Normal, and
        /// only EventSearch closes and resets the view on Stop. Assigning it through PlayType also
        /// rebuilds the context menu.
        /// </summary>
        private PlayType _playType = PlayType.Normal;//播放状态（本地播放还是先报播放）
        /// <summary>
        /// Emptied in the constructor. The LoadFileList setter can replace it with a caller's
        /// dictionary, which the caller then shares.
        /// </summary>
        private Dictionary<int, string> _loadFileList = new Dictionary<int, string>();


        private bool _isShowContextMenuStrip = true;//是否现在Contextmenustrip
        /// <summary>
        /// While true, gaining focus draws no border and touches no PNP state.
        /// </summary>
        private bool _isVISearchorEventSearch = false;//是否是视频搜索或事件搜索
        private bool _isInstantPlayBack = false;
        private bool _isCameraLive = false;
        private bool _zoomed = false;
        /// <summary>
        /// Public field that is also exposed read-only as Keeped, so code outside the class can
        /// still write it directly.
        /// </summary>
        public bool _keeped = false;

        private bool _isHighDefinition = false;
        private bool _isHighDefinitionForOriginalView = false;//原始尺寸的蓝光清晰度控制。。
        /// <summary>
        /// 预设点列表
        /// </summary>
        private List<PresetInfor> _presetList = new List<PresetInfor>();

        /// <summary>
        /// 当前的seektime
        /// </summary>
        private String _currentSeekTime = "";


        private bool _isUsed = false;

        /// <summary>
        /// 判断是不是倒放
        /// </summary>
        private bool _isBackPlay = false;

        public List<Int32> ServerFileList = new List<int>();

        private PlayStateType _displayStateType = PlayStateType.None;

        #region TS1700

        private bool isload = false;
        private int _start = 0;
        private int _stopIndex = 144;
        private bool isSave = false;

        private bool _isLocalModel = false;
        public bool IsLocalModel { get { return _isLocalModel; } }

        private bool _sendToBig = false;
        private bool _continueLoopWhenStop = false;
        /// <summary>
        /// Starts as true. CloseingForLiveview has only a getter, so its flag can change only
        /// inside the class.
        /// </summary>
        private bool _closedForLiveview = true;
        private bool _closeingForLiveview = false;

        /// <summary>
        /// Starts at -1 and is read and written only through CurrentFileIndex here.
        /// </summary>
        private int _currentFileIndex = -1;//正在播放文件的Index      

        private string _serverIdForProcessFloat = "";
        /// <summary>
        /// 播放的Server的Id
        /// </summary>
        public string ServerIdForProcessFloat
        {
            get { return _serverIdForProcessFloat; }
            set { _serverIdForProcessFloat = value; }
        }
        private string _serverIpForProcessFloat = "";
        /// <summary>
        /// 播放的Server的IP
        /// </summary>
        public string ServerIpForProcessFloat
        {
            get { return _serverIpForProcessFloat; }
            set { _serverIpForProcessFloat = value; }
        }
        private int _cameraIdForProcessFloat = -1;
        /// <summary>
        /// 播放的cameraId
        /// </summary>
        public int CameraIdForProcessFloat
        {
            get { return _cameraIdForProcessFloat; }
            set { _cameraIdForProcessFloat = value; }
        }
        private int _streamPortForProcessFloat = 9090;
        /// <summary>
        /// 播放的srteam端口
        /// </summary>
        public int StreamPortForProcessFloat
        {
            get { return _streamPortForProcessFloat; }
            set { _streamPortForProcessFloat = value; }
        }
        private bool _isProcess = false;

        /// <summary>
        /// 当前是否是TVWall播放。。 做处理
        /// </summary>
        private bool _playForTVWall = false;
        /// <summary>
        /// tvwall中控制204 都没有播放了。。--- 暴力所致啊
        /// </summary>
        public bool PlayForTVWall { get { return _playForTVWall; } set { _playForTVWall = value; } }

        /// <summary>
        /// 文件列表。
        /// </summary>
        public Dictionary<int, string> LoadFileList
        {
            // The getter returns the live dictionary rather than a copy, so callers edit this
            // view's list directly.
            get { return _loadFileList; }
            set { _loadFileList = value; }
        }

        //
        // 标记换段后的播放状态
        // 0: intialization
        // 1: seeking ... after
        //
        public int Playmode
        {
            // Only stored here. The comment above lists 0 for initialisation and 1 for after
            // seeking.
            get { return _playmode; }
            set
            {
                _playmode = value;
            }
        }

        public bool IsInitFrameByFrame
        {
            get { return _isInitFrameByFrame; }
            set { _isInitFrameByFrame = value; }
        }

        //强制不同步
        private bool _neverSyncPlayback = false;
        #endregion

        #region 画写在Label中的时间
        /// <summary>
        /// The label is assigned from outside through Lable. A null value means no label has been
        /// attached.
        /// </summary>
        Label _lable = null;
        #endregion
       
        /// <summary>
        /// 分屏放大缩小时使用
        /// </summary>
        private Dictionary<String, Control> _multiOneDic = new Dictionary<String, Control>();

        #region PNP
        /// <summary>
        /// When true, the Focused setter treats this view as the main PNP picture and restores the
        /// highlight of whichever sibling was last selected, instead of drawing its own border.
        /// </summary>
        private bool _pnpMain = false;
        /// <summary>
        /// Marks this view as a PNP sub picture. On focus it shows its output-control border and
        /// asks PnpMainVct to show the floating area for it. On focus loss both are hidden again.
        /// </summary>
        private bool _pnpOther = false;
        /// <summary>
        /// Left unchanged when this sub view loses focus. That lets the main view re-highlight it
        /// later, and only another sub view gaining focus clears it.
        /// </summary>
        private bool _pnpOtherSelected = false;
        /// <summary>
        /// Sibling views handled by the Focused setter. Entries that are not ViewControl instances
        /// are skipped.
        /// </summary>
        private List<Control> _pnpViewControlList = new List<Control>();
        private PNPAreaInfor _pnpAreaInfor = null;
        /// <summary>
        /// The main picture that owns this sub view's floating area. It may be null, and every call
        /// through it in Focused is null-checked.
        /// </summary>
        private ViewControl _pnpMainVct = null;
        private ViewInfor _pnpViewInfor = null;
        private PNPOutputControl _pnpOutputControl = null;

        private List<ViewControl> _pnpAllViewControList = new List<ViewControl>();
        #endregion
        #region preset point menu
        private ToolStripMenuItem tmiPresetPoint = null;
        private ToolStripMenuItem tmiRevert = null;
        private ToolStripMenuItem tmiTrigger = null;
       

        private ToolStripMenuItem tmiEnhance;
        private ToolStripMenuItem tmiDigital;
        public ToolStripMenuItem tmiInstantPlayBack;
        public ToolStripMenuItem itemSnapShot;
        public ToolStripMenuItem itemAlarmManagement;
        private ToolStripMenuItem tmiManulRecording;
        private ToolStripMenuItem tmiImageSettings;
        public ToolStripMenuItem tmiScreenSize;
        private ToolStripMenuItem tmiPlugIn;
        private ToolStripMenuItem tmiSendToBig;
        private ToolStripMenuItem tmiReconnect;
        private ToolStripMenuItem tmiClear;
        private ToolStripMenuItem tmiSwitchStream;
        private ToolStripMenuItem tmiSwitchStream1;
        private ToolStripMenuItem tmiSwitchStream2;
        private ToolStripMenuItem tmiSwitchStream2ToAll;

        private ToolStripMenuItem tmiInstantPlayBackSecond5;
        private ToolStripMenuItem tmiInstantPlayBackSecond20;
        private ToolStripMenuItem tmiInstantPlayBackMinute1;
        private ToolStripMenuItem tmiInstantPlayBackMinute5;
        private ToolStripMenuItem tmiInstantPlayBackMinute15;
        private ToolStripMenuItem tmiInstantPlayBackMinute30;
        private ToolStripMenuItem tmiInstantPlayBackMinute40;
        private ToolStripMenuItem tmiManualRecordingMinute5;
        private ToolStripMenuItem tmiManualRecordingMinute10;
        private ToolStripMenuItem tmiManualRecordingMinute30;
        private ToolStripMenuItem tmiPlugInImage;
        private ToolStripMenuItem tmiPlugInHtml;

        private ToolStripMenuItem tmiOther;
        #endregion

        #region Event

        public event EventHandler GotFocus;//视频显示区域获得焦点
        public event EventHandlerOfOrderType LoadEmptyFile;//载入空文件的事件        
        public event EventHandlerOfInt LoadEmptyFileindex;// 载入空文件的事件
        public event EventHandler ClickPluginImage;
        public event EventHandler ClickPluginHtml;
        public event EventHandler ClickClear;
        public event EventHandler ClickImageSettings;
        public event EventHandlerOfInt ClickInstantPlayBack;
        public event EventHandlerOfInt ClickManualRecording;
        public event EventHandlerOfPresetInfor ClickPresetPoint;
        public event EventHandler ClickRevertPresetPoint;
        public event EventHandler getInstancePlaybackSecond;
        public event EventHandler getRecordingSecond;
        public event EventHandler ContextMenuStripOpening;
        public event EventHandlerOfBoolean PatrolStatusChanged;
        public event EventHandler ClickSendToBig;//右键发送到大画面
        public event BeforeShowPlaybackClearMenuEventHandler BeforeShowPlaybackClearMenu;
        public event EventHandler ClickPlaybackClear;
        public event EventHandler ChangeVideoState;//视频状态改变的事件，用于现实是否可以播放
        public event EventHandlerOfInt SwitchedStream;
        #endregion

        /// <summary>
        /// Empties the list fields first, then subscribes every native player event used by this
        /// class, the WinForms SizeChanged and LocationChanged events, and the context menu's
        /// Opening event to their handlers. Player events therefore reach this instance from
        /// construction on.
        /// </summary>
        public ViewControl()
        {
            _playList.Clear();
            _loadFileList.Clear();
            _daysList.Clear();
            _yearsList.Clear();
            _monthsList.Clear();
            this.OnViewMouseDown += new _DViewControlEvents_OnViewMouseDownEventHandler(ViewControl_OnViewMouseDown);
            this.OnEOF += new _DViewControlEvents_OnEOFEventHandler(ViewControl_OnEOF);
            this.OnPlayerReady += new _DViewControlEvents_OnPlayerReadyEventHandler(ViewControl_OnPlayerReady);
            this.OnConnectFailed += new _DViewControlEvents_OnConnectFailedEventHandler(ViewControl_OnConnectFailed);
            this.OnConnectBreak += new _DViewControlEvents_OnConnectBreakEventHandler(ViewControl_OnConnectBreak);
            this.OnConncetting += new _DViewControlEvents_OnConncettingEventHandler(ViewControl_OnConncetting);
            this.CameraOffline += new _DViewControlEvents_CameraOfflineEventHandler(ViewControl_CameraOffline);
            this.CameraPswError += new _DViewControlEvents_CameraPswErrorEventHandler(ViewControl_CameraPswError);
            this.CameraRtspError += new _DViewControlEvents_CameraRtspErrorEventHandler(ViewControl_CameraRtspError);
            this.CameraUserLimit += new _DViewControlEvents_CameraUserLimitEventHandler(ViewControl_CameraUserLimit);
            this.OnPacketLost += new _DViewControlEvents_OnPacketLostEventHandler(ViewControl_OnPacketLost);
            this.NVRUserLimit += new _DViewControlEvents_NVRUserLimitEventHandler(ViewControl_NVRUserLimit);
            this.CameraIdError += new _DViewControlEvents_CameraIdErrorEventHandler(ViewControl_CameraIdError);
            this.CameraConnecting += new _DViewControlEvents_CameraConnectingEventHandler(ViewControl_CameraConnecting);
            this.CameraOtherError += new _DViewControlEvents_CameraOtherErrorEventHandler(ViewControl_CameraOtherError);
            this.OnConnected += new _DViewControlEvents_OnConnectedEventHandler(ViewControl_OnConnected);
            this.SizeChanged += new EventHandler(ViewControl_SizeChanged);
            this.LocationChanged += new EventHandler(ViewControl_LocationChanged);
            this.OnVideoDeleted += new _DViewControlEvents_OnVideoDeletedEventHandler(ViewControl_OnVideoDeleted);            
            this.OnCameraLost += new _DViewControlEvents_OnCameraLostEventHandler(ViewControl_OnCameraLost);
            this.OnCameraNormal += new _DViewControlEvents_OnCameraNormalEventHandler(ViewControl_OnCameraNormal);
            this.OnDecodeBuffering += new _DViewControlEvents_OnDecodeBufferingEventHandler(ViewControl_OnDecodeBuffering);
            this.OnOutPutOneFrameFinished += new _DViewControlEvents_OnOutPutOneFrameFinishedEventHandler(ViewControl_OnOutPutOneFrameFinished);
            // Opening goes to Cms_Opening, so the menu can be adjusted each time before it is
            // shown.
            this._cms.Opening += new System.ComponentModel.CancelEventHandler(Cms_Opening);
            
        }

        /// <summary>
        /// Returns base.Controls unchanged. It has the same name, so callers get the same
        /// collection whether they go through ViewControl or the base type.
        /// </summary>
        public System.Windows.Forms.Control.ControlCollection Controls
        {
            get
            {
                return base.Controls;
            }
        }
                      

        #region 属性

        public FrameModelState FrameModelState
        {
            get { return frameModelState; }
            set { frameModelState = value; }
        }
        
        /// <summary>
        /// 禁止计算帧时间
        /// </summary>
        public bool IsAutojump
        {
            // Only stored here. Other code reads it to decide whether a file switch was automatic.
            get { return isAutojump; }
            set { isAutojump = value; }
        }

      

        /// <summary>
        /// 是否倒放
        /// </summary>
        public bool IsBackPlay
        {
            get { return _isBackPlay; }
            set
            {
                // The flag is stored before the native call. If SetFramePlayMode throws, the
                // exception is logged and swallowed, and IsBackPlay still reports the new value.
                try
                {
                    _isBackPlay = value;
                    SetFramePlayMode(value);
                }
                catch (Exception exp)
                {
                    Outputer.WriteLog("J.Poe@ViewControl", exp.ToString());
                }
            }
        }

        public bool BackJumpFlag
        {
            get { return _backJumpFlag; }
            set { _backJumpFlag = value; }
        }

        public bool IsSave
        {
            get { return isSave; }
            set { isSave = value; }
        }
                

        public string CurrentFileName
        {
            get { return _currentFileName; }
            set { _currentFileName = value; }
        }

        public DownControl DownControl
        {
            get { return downControl; }
            set { downControl = value; }
        }

        public int Start
        {
            get { return _start; }
            set { _start = value; }
        }

        public int StopIndex
        {
            get { return _stopIndex; }
            set { _stopIndex = value; }
        }

        public ReplayType ReplayType
        {
            get { return _replayType; }
            set { _replayType = value; }
        }

       
        /// <summary>
        /// 是否跨天
        /// </summary>
        public bool IsAcrossDay
        {
            get { return _isAcrossDay; }
            set { _isAcrossDay = value; }
        }

        /// <summary>
        /// 当前的seekTime used by SetTimeLable
        /// </summary>
        public string CurrentSeekTime
        {
            get { return _currentSeekTime; }
            set { _currentSeekTime = value; }
        }

        
        /// <summary>
        /// 是否使用
        /// </summary>
        public bool IsUsed
        {
            get { return _isUsed; }
            set { _isUsed = value; }
        }

        /// <summary>
        /// 装载的一段视频的开始年列表
        /// </summary>
        public List<int> YearsList { get { return _yearsList; } }

        /// <summary>
        /// 装载的视频的开始天列表
        /// </summary>
        public List<int> DaysList { get { return _daysList; } }

        /// <summary>
        /// 装载的一段视频的开始月列表
        /// </summary>
        public List<int> MonthsList { get { return _monthsList; } }

        /// <summary>
        /// 是否是放大状态
        /// </summary>
        public bool Zoomed
        {
            get { return _zoomed; }
            set { _zoomed = value; }
        }

        /// <summary>
        /// 是否是具有焦点
        /// </summary>
        public bool Focused
        {
            get { return _focused; }
            set
            {
                // Border and PNP work runs only when the value actually changes. The GotFocus
                // raise and the floating DIO form code after this block run on every assignment,
                // even a repeated one.
                if (_focused != value)
                {
                    _focused = value;
                    // Assigning IsMute its current value is not a no-op: the setter calls
                    // SetVolume again with 0 or the stored volume.
                    IsMute = _isMute;
                    //_pnpMain默认是false，除非一个视频首先被点击后被改为true；_pnpOther默认为false，改为true只场合是在有pnp视频上点击了一次后
                    if (value)
                    {
                        if (!IsVISearchOrEventSearch)
                        {
                            // A normal or sub view shows focus as a yellow border, RGB 255,255,0,
                            // switched on with SetBorder(1). SetBorder(0) switches it off
                            // elsewhere in this setter.
                            if (!_pnpMain)
                            {
                                SetBorderColor(255, 255, 0);
                                SetBorder(1);
                                //当改变维点击后的画面的焦点时。如果是子画面，则则刷新父画面，并显示子画面框，及法附画面边框
                                if (_pnpOther == true)
                                {
                                    ShowPNPOutputControlBorder();
                                    if(PnpMainVct != null)
                                    {
                                        PnpMainVct.ShowFloatPNPArea(this);
                                    }
                                    _pnpOtherSelected = true;
                                    //对于同一个父画面下的其它子画面有焦点的则去焦点
                                    if (_pnpViewControlList.Count > 0)
                                    {
                                        foreach (Control control in _pnpViewControlList)
                                        {
                                            if (control is ViewControl)
                                            {
                                                ViewControl vct = control as ViewControl;
                                                // Skips this instance, which may itself be in the
                                                // sibling list, so the state just set above is not
                                                // undone.
                                                if (vct != this)
                                                {
                                                    vct.PnpOtherSelected = false;
                                                    vct.SetBorder(0);
                                                    vct.HidePNPOutputControlBorder();
                                                    if (vct.PnpMainVct != null)
                                                    {
                                                        vct.PnpMainVct.HideFloatPNPArea(vct);
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            //当改变后的画面是主画面时
                            else
                            {

                                /* 将所有的点击后的状态置为否，只需将PnpOtherSelected状态为ture时需要特殊处理
                                 */
                                if (_pnpViewControlList.Count > 0)
                                {
                                    foreach (Control control in _pnpViewControlList)
                                    {
                                        if (control is ViewControl)
                                        {
                                            ViewControl vct = control as ViewControl;

                                            if (vct.PnpOtherSelected == true)
                                            {
                                                vct.SetBorderColor(255, 255, 0);
                                                vct.SetBorder(1);
                                                vct.ShowPNPOutputControlBorder();
                                                if (vct.PnpMainVct != null)
                                                {
                                                    vct.PnpMainVct.ShowFloatPNPArea(vct);
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // Losing focus clears the border. A sub view also hides its floating area
                        // and output border but keeps PnpOtherSelected, so the main view can
                        // restore it later.
                        SetBorder(0);
                        if (_pnpOther == true)
                        {
                            if (PnpMainVct != null)
                            {
                                PnpMainVct.HideFloatPNPArea(this);
                            }
                            HidePNPOutputControlBorder();
                        }
                    }
                }
                //可以配置当前控件是否处理回放同步的时候
                if (value && _playType == PlayType.Normal) OnGotFocus(new System.EventArgs());
                //PE1800
                if (_focused)
                {
                    // When focus is held and Tag carries a CameraInfor, the DIO area form opens
                    // for that camera's server id and camera id. Any other case, including focus
                    // loss, hides the form.
                    if (Tag != null && Tag is CameraInfor)
                    {
                        CameraInfor camera = Tag as CameraInfor;
                        OpenFloatDIOAreaForm(camera.Owner.ServerId, camera.CameraId);
                    }                    
                }
                else
                {
                    HideFloatDIOAreaForm();
                }
            }
        }

        /// <summary>
        /// 是否是视频搜索或事件搜索
        /// </summary>
        public bool IsVISearchOrEventSearch
        {
            get { return _isVISearchorEventSearch; }
            set { _isVISearchorEventSearch = value; }
        }

        public bool Keeped
        {
            // Read-only view of the public _keeped field.
            get { return _keeped; }
        }

        public bool IsHighDefinition
        {
            get { return _isHighDefinition; }
            set { _isHighDefinition = value; }
        }
        public bool IsHighDefinitionForOriginalView
        {
            get { return _isHighDefinitionForOriginalView; }
            set { _isHighDefinitionForOriginalView = value; }
        }

       
        /// <summary>
        /// 当前的声音,和插件的存储方式反过来的，0声音最大
        /// </summary>
        public int Volume
        {
            get { return _volume; }
            set { 
                // Repeated values are ignored. A new value also sets IsMute: 0 mutes, and anything
                // else unmutes. For example, Volume = 0 leads to IsMute = true and SetVolume(0),
                // while Volume = 50 leads to IsMute = false and SetVolume(50), unless the view
                // plays on a TV wall.
                if (_volume != value) 
                {                 
                Outputer.WriteLine("[J.DOE]", string.Format("设置音量:{0}", value));
                    _volume = value;
                    IsMute = (_volume == 0);
                  
                }
            }
        }

        /// <summary>
        ///  声音开或关
        /// </summary>
        public bool IsMute
        {
            get { return _isMute; }
            set
            {
                try
                {
                    // The flag is stored even if the native call below fails. Exceptions from
                    // SetVolume are logged and swallowed.
                    _isMute = value;
                    Outputer.WriteLine("[J.DOE]", string.Format("设置静音:{0}", _volume));

                    // The player gets 0 when muted or when PlayForTVWall is set. Otherwise it gets
                    // the stored _volume. A TV-wall view therefore stays silent even after
                    // unmuting.
                    if (_isMute)
                    {
                        SetVolume(0);
                    }
                    else
                    {
                        //只有当不是在TVWall上播放时才设置大小。。
                        if (!this._playForTVWall)
                            SetVolume(_volume);
                        else
                            SetVolume(0);
                    }
                }
                catch (Exception exp)
                {
                    Outputer.WriteLine("[J.ROE@ViewControl@IsMute]", exp);
                }
            }
        }
        /// <summary>
        /// 改变当前状态 并支持连续播放
        /// </summary>
        public PlayStateType CurrentPlayState
        {
            get { return _playState; }
            set
            {
                // Only a real state change triggers continuous playback and the event-search
                // reset.
                if (_playState != value)
                {
                    _playState = value;
                    //连续播放
                    if (!Environments.IsSyncPlay || _neverSyncPlayback)
                    {
                        PlayContinue();
                    }
                    if (_playType == PlayType.EventSearch)
                    {
                        // An event-search view that reaches Stop closes the player and returns
                        // index, file names, seek time, play time and initial index to their
                        // defaults, then hides the OSD text. The next search run therefore starts
                        // empty.
                        if (_playState == PlayStateType.Stop)
                        {
                            Close();
                            _playIndex = 0;
                            _currentFileName = "";
                            _currentLoadFileName = "";
                            _currentSeekTime = "";
                            _playTime = "00:00:00";
                            _initIndex = -1;
                            HideOSDMessage();
                        }
                    }
                }
                else
                {
                    //bug:快进暂停的时候播放无效
                    if (_playState == PlayStateType.Play)
                    {
                        base.Play();
                    }
                }
            }
        }

        /// <summary>
        /// 改变连接状态
        /// </summary>
        public ConnectStateType CurrentConnectState
        {
            get { return _connectState; }
            set
            {
                // No change check here. Every assignment, even an unchanged one, stores the state
                // and redraws the OSD message.
                _connectState = value;
                ShowOSDMessage();
            }
        }

        /// <summary>
        /// 是否连续播放
        /// </summary>
        public bool Looped
        {
            get { return _looped; }
            set { _looped = value; }
        }

        /// <summary>
        /// 播放速度
        /// </summary>
        public int Speed
        {
            get { return _speed; }
            set
            {
                // Only changed values reach the player, narrowed to short for SetPlaySpeed.
                if (_speed != value)
                {
                    _speed = value;
                    SetPlaySpeed((short)_speed);
                }
            }
        }
        /// <summary>
        /// 下载的起始的时间
        /// </summary>
        public string CueIn
        {
            get { return _cueIn; }
            set { _cueIn = value; }
        }

        /// <summary>
        /// 下载的结束的时间
        /// </summary>
        public string CueOut
        {
            get { return _cueOut; }
            set { _cueOut = value; }
        }


     

        /// <summary>
        /// for tvwall instant playback
        /// </summary>
        public bool IsInstantPlayBack
        {
            get
            {
                return _isInstantPlayBack;
            }
            set
            {
                _isInstantPlayBack = value;
            }
        }
        /// <summary>
        /// for tvwall instant playback
        /// </summary>
        public bool IsCameraLive
        {
            get
            {
                return _isCameraLive;
            }
            set
            {
                _isCameraLive = value;
            }
        }
        /// <summary>
        /// 当前播放的文件index
        /// </summary>
        public int CurrentFileIndex
        {
            get { return _currentFileIndex; }
            set { _currentFileIndex = value; }
        }
        /// <summary>
        /// 当前播放的时间
        /// </summary>
        public string PlayTime
        {
            get
            {
                // With synchronised playback on and this view not opted out, the time is always
                // read from the native player. Otherwise it is read only in Play or Pause, and in
                // any other state the last cached value is returned, for example "00:00:00" after
                // an event-search stop.
                if (Environments.IsSyncPlay && !_neverSyncPlayback)
                {
                    this.GetCurrentTime(out _playTime);
                }
                else
                {
                    if (_playState == PlayStateType.Play)
                    {
                        this.GetCurrentTime(out _playTime);
                    }
                    if (_playState == PlayStateType.Pause)
                    {
                        this.GetCurrentTime(out _playTime);
                    }
                }
                return _playTime;
            }
            set
            {
                // Only changes the cache. Nothing is sent to the native player, and a later getter
                // call in Play or Pause overwrites it.
                if(_playTime !=value)
                    _playTime = value;
            }
        }
        /// <summary>
        /// 当前播放的帧的时间
        /// </summary>
        public string PlayTimeNoGetCurrentFrameTime
        {
            get
            {
                // Returns the cache without querying the player. It reflects the last PlayTime
                // read or set.
                return _playTime;
            }
        }
        /// <summary>
        /// 当前播放的index
        /// </summary>
        public int PlayIndex
        {
            get { return _playIndex; }
            set { _playIndex = value; }
        }

        /// <summary>
        /// 播放列表
        /// </summary>
        public List<string> PlayList
        {
            get { return _playList; }
        }

        /// <summary>
        /// 播放类型（实时或回放）
        /// </summary>
        public PlayType PlayType
        {
            get { return _playType; }
            // Every assignment rebuilds the context menu through GenerateMenuItem, even when the
            // type is unchanged.
            set { _playType = value; GenerateMenuItem(); }
        }

        /// <summary>
        /// 界面显示的播放状态
        /// </summary>
        public PlayStateType DisplayStateType
        {
            get { return _displayStateType; }
            set { _displayStateType = value; }
        }

        /// <summary>
        /// 播放的Server的Id: the camera in Tag, else the server of the play list
        /// </summary>
        public string ServerId
        {
            get
            {
                // A CameraInfor in Tag with a non-null Owner wins. Otherwise the first field of
                // play list entry 0 is used, and an empty list gives an empty string. For an entry
                // "A:7:...", the result is "A".
                CameraInfor camera = Tag as CameraInfor;
                if (camera != null && camera.Owner != null) return camera.Owner.ServerId;
                return _playList.Count > 0 ? _playList[0].Split(':')[0] : string.Empty;
            }
        }

        /// <summary>
        /// 播放的cameraId: the camera in Tag, else the camera of the play list, -1 for none
        /// </summary>
        public int CameraId
        {
            get
            {
                // A CameraInfor in Tag is used even when its Owner is null, unlike ServerId.
                // Otherwise the second field of entry 0 is parsed, so "A:7:..." gives 7, and an
                // empty list gives -1. Convert.ToInt32 throws FormatException on a non-numeric
                // field.
                CameraInfor camera = Tag as CameraInfor;
                if (camera != null) return camera.CameraId;
                return _playList.Count > 0 ? Convert.ToInt32(_playList[0].Split(':')[1]) : -1;
            }
        }

        /// <summary>
        /// 装载的一段视频的年、月、日
        /// </summary>
        public int Year { get { return _year; } }
        /// <summary>
        /// Year, Month and Day are read-only here. Nothing in this file assigns the backing fields,
        /// so they stay 0 until set inside the class.
        /// </summary>
        public int Month { get { return _month; } }
        public int Day { get { return _day; } }

        public bool ClosedForLiveview
        {
            get { return _closedForLiveview; }
            set { _closedForLiveview = value; }
        }

        public bool CloseingForLiveview
        {
            get { return _closeingForLiveview; }
        }

        public bool ContinueLoopWhenStop
        {
            get { return _continueLoopWhenStop; }
            set { _continueLoopWhenStop = value; }
        }

        public bool SendToBig
        {
            get { return _sendToBig; }
            set { _sendToBig = value; }
        }

        public bool IsShowContextMenuStrip
        {
            get { return _isShowContextMenuStrip; }
            set { _isShowContextMenuStrip = value; }
        }

        public bool IsProcess
        {
            get { return _isProcess; }
            set { _isProcess = value; }
        }

        public bool NeverSyncPlayback
        {
            get { return _neverSyncPlayback; }
            set { _neverSyncPlayback = value; }
        }

        public Label Lable
        {
            get { return _lable; }
            set { _lable = value; }
        }

        public Dictionary<String, Control> MultiOneDic
        {
            get { return _multiOneDic; }
        }

        /// <summary>
        /// Read by the Focused setter to choose between the main-view and sub-view focus paths.
        /// </summary>
        public bool PnpMain
        {
            get { return _pnpMain; }
            set { _pnpMain = value; }
        }

        public bool PnpOther
        {
            get { return _pnpOther; }
            set { _pnpOther = value; }
        }

        /// <summary>
        /// The Focused setter of other views clears this on siblings and reads it from the main
        /// view to restore a highlight.
        /// </summary>
        public bool PnpOtherSelected
        {
            get { return _pnpOtherSelected; }
            set { _pnpOtherSelected = value; }
        }

        public ViewControl PnpMainVct
        {
            get { return _pnpMainVct; }
            set { _pnpMainVct = value; }
        }

        public PNPAreaInfor PnpAreaInfor
        {
            get { return _pnpAreaInfor; }
            set { _pnpAreaInfor = value; }
        }

        public ViewInfor PnpViewInfor
        {
            get { return _pnpViewInfor; }
            set { _pnpViewInfor = value; }
        }

        public PNPOutputControl PnpOutputControl
        {
            get { return _pnpOutputControl; }
            set { _pnpOutputControl = value; }
        }

        public List<ViewControl> PnpAllViewControList
        {
            get { return _pnpAllViewControList; }
            set { _pnpAllViewControList = value; }
        }

        /// <summary>
        /// 播放列表中的文件项 server:camera:year:month:day:hour:minute
        /// </summary>
        public string GetFileItem(int fileIndex)
        {
            // Bounds-checked. Any index outside 0..Count-1, including -1, gives an empty string
            // instead of throwing.
            return fileIndex >= 0 && fileIndex < _playList.Count ? _playList[fileIndex] : string.Empty;
        }

        /// <summary>
        /// 文件项在播放列表中的index, -1 when it is not in the list
        /// </summary>
        public int GetFileIndex(string fileItem)
        {
            // List.IndexOf compares strings exactly with default equality and returns the first
            // match. Duplicate items therefore resolve to the earliest index.
            return _playList.IndexOf(fileItem);
        }

        public int GetFileIndex(object serverId, object cameraId, object year, object month, object day, object hour, object minute)
        {
            // The seven parts are formatted by FileManager.GenerateReplayFileItem and then looked
            // up. A match needs that format to equal the one used when the play list was filled.
            return GetFileIndex(FileManager.GenerateReplayFileItem(serverId, cameraId, year, month, day, hour, minute));
        }

        /// <summary>
        /// 文件项对应的本地录像文件 (.video)
        /// </summary>
        public string GetFileName(int fileIndex)
        {
            // Combines the file item at this index with the current stream number from
            // GetStreamNo(). An out-of-range index passes an empty item to the generator.
            return FileManager.GenerateReplayFileName(GetFileItem(fileIndex), GetStreamNo());
        }

        /// <summary>
        /// 文件项的开始时间
        /// </summary>
        public DateTime GetFileItemTime(int fileIndex)
        {
            // Fields 2 to 6 of the item are year, month, day, hour and minute, and seconds are
            // fixed at 0. For "A:7:y:m:d:h:n", that gives y-m-d h:n:00. Callers must pass a valid
            // index, because an empty item splits into a single field and reading item[2] then
            // throws IndexOutOfRangeException.
            string[] item = GetFileItem(fileIndex).Split(':');
            return new DateTime(Convert.ToInt32(item[2]), Convert.ToInt32(item[3]), Convert.ToInt32(item[4]), Convert.ToInt32(item[5]), Convert.ToInt32(item[6]), 0);
        }
        #endregion
    }
}
