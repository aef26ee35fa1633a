/*
 * Holds the process-wide static state of the Environments partial class and the methods that raise
 * its static events. The state covers login account, domain and servers, views and sequences,
 * TV-wall copies of both, timers with busy/waiting flags, log caches, joystick and float-window
 * bookkeeping, and feature flags, all shared by every caller in the process. Each raiser checks
 * its event for subscribers and invokes it. Most pass null as sender, while the server and label
 * raisers pass the backing collection instead. CheckDataBaseFile seeds a missing database file
 * from a template, and OnDownloadDomainFileComplete moves its raise onto MainForm's thread first.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Threading;

using Veltario.NVR.Common.Event;
using Veltario.NVR.CommonLibrary.Biz;
using Veltario.NVR.CommonLibrary.Utility;
using Veltario.NVR.CoreType.Entity;
using Veltario.NVR.CoreType.Enums;
using Veltario.NVR.CoreType.Exceptions;
using Veltario.NVR.CoreType.PO;
using Veltario.NVR.CoreType;
using Veltario.NVR.Common.Biz;
using Veltario.NVR.OptimusPrime.Base;
using System.Windows.Forms;

namespace Veltario.NVR.Common.Biz
{
    public static partial class Environments
    {

        /// <summary>
        /// Maps a string key to a string value. It starts empty rather than null, so readers can
        /// look up entries without a null check.
        /// </summary>
        private static System.Collections.Generic.Dictionary<string, string> _loginNVRTime = new System.Collections.Generic.Dictionary<string, string>();
        private static DiskActiveTime _diskActiveTime = null;

        private static string _defaultAudioServerId = string.Empty;
        /// <summary>
        /// Starts at -1, paired with an empty _defaultAudioServerId. Neither value is set by any
        /// code in this file.
        /// </summary>
        private static int _defaultAudioCameraId = -1;

        /// <summary>
        /// At most one float window by default. Playing in the background starts enabled.
        /// </summary>
        private static int _maximumFloatWindowNum = 1;
        private static bool _enablePlayInBackground = true;

        #region Graphic Config

        /// <summary>
        /// These public fields can be written by any caller and start as empty strings. Anything
        /// reading them before they are assigned gets "" rather than null.
        /// </summary>
        public static string DLL_DOMAIN_UTILITY = string.Empty;
        public static string DLL_IRONHIDE = string.Empty;
        public static string DLL_CAMERA = string.Empty;
        public static string DLL_JOYSTICK = string.Empty;
        public static string DLL_CORE_TYPE = string.Empty;
        public static string DLL_WIZARD_MANAGER = string.Empty;
        #endregion END
        /// <summary>
        /// Product identity starts as UnKnown with model NX and an empty build date. The model is
        /// used by CheckDataBaseFile when it builds the template path, so a wrong model sends that
        /// lookup to a different Config folder.
        /// </summary>
        private static ProductType _productType = ProductType.UnKnown;
        private static ProductModleType _productModle = ProductModleType.NX;
        private static string _productBuildDate = "";

        /// <summary>
        /// This is a public mutable field rather than a property, so writes to it bypass any change
        /// notification. It defaults to 4 playback divisions.
        /// </summary>
        public static int _playBackDivisionNum = 4;

        #region Network Config

        /// <summary>
        /// Default log-download ports are 15507 and 9080. The data and omnicom ports start at 0,
        /// and the SMR series starts empty, until assigned elsewhere.
        /// </summary>
        private static int _internetDownloadLogMessagePort = 15507;
        private static int _internetDownloadLogDataPort = 9080;
        private static int _internetDataPort = 0;
        private static int _omnicomPort = 0;
        private static string _smrSeries = "";

        #endregion

        #region Stream Config
        /// <summary>
        /// Declared as short, so only port values up to 32767 can be held here. The default is
        /// 9090.
        /// </summary>
        private static short _liveStreamPort = 9090;
        #endregion

        #region Login

        /// <summary>
        /// Permission flags. Mega, SendTo, Four, PlayBack and StorageEdit default to enabled.
        /// Shutdown, Softupdate, EditNVR and TVWall default to disabled.
        /// </summary>
        private static bool _enableMega = true;
        private static bool _enableSendTo = true;
        private static bool _enableFour = true;
        private static bool _enablePlayBack = true;
        private static bool _enableStorageEdit = true;
        private static bool _enableShutdown = false;
        private static bool _enableSoftupdate = false;
        private static bool _enableEditNVR = false;
        private static bool _enableTVWall = false;

        private static bool _loadedView = false;
        /// <summary>
        /// The login account starts as a non-null empty instance, but _loginDomain starts null.
        /// Code reading the domain before a login completes must handle null.
        /// </summary>
        private static AccountInfor _loginAccount = new AccountInfor();
        /// <summary>
        /// Maps a string key to a list of strings.
        /// </summary>
        private static System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<string>> _accountViews = new Dictionary<string, List<string>>();
        private static DomainInfor _loginDomain = null;
        /// <summary>
        /// _loginServers is the sender for the LoginServerAdded and LoginServerRemoved events.
        /// _allServers is the sender for ServerAdded and ServerRemoved. Handlers receive the live
        /// list, not a copy made here.
        /// </summary>
        private static List<ServerInfor> _loginServers = new List<ServerInfor>();
        private static List<ServerInfor> _allServers = new List<ServerInfor>();
        /// <summary>
        /// These three dictionaries are keyed by an int id. They start empty.
        /// </summary>
        private static Dictionary<int, List<string>> _requestQueue = new Dictionary<int, List<string>>();
        private static Dictionary<int, string> _currentServerId = new Dictionary<int, string>();
        private static Dictionary<int, BizFormBase> _sendModules = new Dictionary<int, BizFormBase>();
        private static List<int> _ignoreDid = new List<int>();
        /// <summary>
        /// The play mode starts as Live.
        /// </summary>
        private static PlayType _playType = PlayType.Live;
        #endregion END

        #region ViewControl

        /// <summary>
        /// The view-control pool is null until assigned, so it cannot be used before
        /// initialisation.
        /// </summary>
        private static ViewControlPool _vctPool = null;
        private static List<ViewInfor> _views = new List<ViewInfor>();
        private static List<ViewSequenceInfor> _sequences = new List<ViewSequenceInfor>();
        #endregion END


        /// <summary>
        /// The TV wall keeps its own view and sequence lists, separate from _views and _sequences.
        /// Changing one set does not change the other.
        /// </summary>
        private static List<ViewInfor> _tvWallViews = new List<ViewInfor>();
        private static List<ViewSequenceInfor> _tvWallSequences = new List<ViewSequenceInfor>();


        #region Common Config
        /// <summary>
        /// A BindingList, so list changes can be surfaced as ListChangedEventArgs.
        /// OnLabelListChanged forwards such args with this list as sender.
        /// </summary>
        private static BindingList<NoteLabelInfor> _labels = new BindingList<NoteLabelInfor>();
        #endregion END

        private static bool _bootFromRAIDButDom = false;
        /// <summary>
        /// 1024 * 10 gives 10240 MB as the default maximum playback file size.
        /// </summary>
        private static int _playBackFileMaximumSize = 1024 * 10; //MB
       
        /// <summary>
        /// Domain messages are held in arrival order in this list.
        /// </summary>
        private static List<DomainMessageInfor> _domainMessageQueue = new List<DomainMessageInfor>();

        /// <summary>
        /// Separate style lists for division, multi-monitor-in-one, fish-eye and PnP layouts, plus
        /// logos. All start empty.
        /// </summary>
        private static List<ViewStyleInfor> _divisionStyleList = new List<ViewStyleInfor>();
        private static List<ViewStyleInfor> _muliMonitorInOneStyleList = new List<ViewStyleInfor>();
        private static List<ViewStyleInfor> _fishEyeStyleList = new List<ViewStyleInfor>();
        private static List<ViewStyleInfor> _pnpStyleList = new List<ViewStyleInfor>();
        private static List<LogoInfor> _logoList = new List<LogoInfor>();

        /// <summary>
        /// 0 is liveView, 1 is playback
        /// </summary>
        private static List<WorkThreadType> _currentWorkThreads = new List<WorkThreadType>();

        /// <summary>
        /// Maps a string key to a float window. This is kept apart from _playbackFloatWindows,
        /// which is a plain list.
        /// </summary>
        private static Dictionary<string, Forms.FloatWindow> _playbackSecondWindows = new Dictionary<string, Forms.FloatWindow>();
        /// <summary>
        /// 记录当前打开的FloatWindow
        /// </summary>
        private static List<Forms.FloatWindow> _playbackFloatWindows = new List<Forms.FloatWindow>();

        #region CAMERA ALARM

        private static bool _isLoginFlag = false;
        private static bool _isUpdateDefaultView = false;

        /// <summary>
        /// Camera alarm popups grouped by a string key, in a dictionary type that can be
        /// XML-serialized. OnLogoutDomainServer clears it through CameraAlarmList.
        /// </summary>
        private static XmlSerializerDictionary<string, List<PopupInfor>> _cameraAlarmList = new XmlSerializerDictionary<string, List<PopupInfor>>();
        #endregion END

        private static List<LogInfor> _eventLogList = new List<LogInfor>();
        private static List<LogInfor> _systemLogList = new List<LogInfor>();
        /// <summary>
        /// Playback time defaults to 5. The startup flags that follow default to SSD off, quick
        /// install on, finish-app on and load window visible.
        /// </summary>
        private static int _playBackTime = 5;
        private static bool _startOnSSD = false;
        private static bool _startQuickInsatll = true;
        private static bool _isFinshApp = true;
        private static bool _loadWindowVisible = true;
       
        private static bool _downloadView = true;
        /// <summary>
        /// All series and model flags start false until some code identifies the product.
        /// </summary>
        private static bool _isSMR5000 = false;
        private static bool _isSMR6000 = false;
        private static bool _isSMR8000 = false;
        private static bool _isSMR8000U = false;
        private static bool _isNVR2000 = false;
        private static bool _isNVR2100 = false;
        private static bool _isVideoLossByServer = false;

        /// <summary>
        /// The view and TV-wall view timers each have their own updating and waiting flags. This
        /// lets a refresh requested during a running update be recorded for later, separately for
        /// each.
        /// </summary>
        private static System.Timers.Timer _tmrUpdateView = null;
        private static System.Timers.Timer _tmrUpdateTVWallView = null;
        private static bool _isUpdatingViewConfig = false;
        private static bool _isUpdatingTVWallViewConfig = false;
        private static bool _isWaitingForUpdateViewConfig = false;
        private static bool _isWaitingForUpdateTVWallViewConfig = false;
        private static bool _domainOffline = false;

        /// <summary>
        /// Joystick starts enabled. The live-view-initialised and view-downloading flags start
        /// false.
        /// </summary>
        private static bool _enableJoyStick = true;
        private static bool _InitedLiveviewAfterLoginDomain = false;
        private static bool _downloadingView = false;

        private static bool _connect2VMS = true;

        #region Enums

        /// <summary>
        /// Server access starts as Local.
        /// </summary>
        private static AccessServerType _accessServerType = AccessServerType.Local;

        #endregion

        //JoyStick
        private static List<object> _joysticks = new List<object>();
        /// <summary>
        /// Joystick lock state, plus window handles stored as long for the forms that take joystick
        /// input.
        /// </summary>
        private static bool _isLocked = false;
        private static List<long> _ActiveFormHandleForJoystick = new List<long>();
        /// <summary>
        /// 内存不够
        /// </summary>
        private static bool _noMem = false;
        /// <summary>
        /// Holds process ids as ints for float windows. The high setting is enabled by default.
        /// </summary>
        private static List<int> _floatWindowProcossIdForHight = new List<int>();
        private static bool _enable4High = true;
        /// <summary>
        /// The literal 00 is plain decimal zero in C#, not octal, so the port starts at 0.
        /// </summary>
        private static int _videoStationPort = 00;
        /// <summary>
        /// 记录搜索播放录像的时间段，这是为了给录像锁用的
        /// </summary>
        private static Dictionary<string, DateTime> _playVideoDTList = new Dictionary<string, DateTime>();

        /// <summary>
        /// A list of strings, empty until filled at login. The float-window process flag starts
        /// false.
        /// </summary>
        private static List<string> _localIPWhenLogin = new List<string>();
        private static bool _currentProcessIsFloatWindow = false;

        #region ServerLogs
        /// <summary>
        /// Server logs are cached by int key in one dictionary per category: system, operate and
        /// event. _eventLogsUnlickList holds int ids alongside the event logs.
        /// </summary>
        private static Dictionary<int, LogInfor> _systemLogsDic = new Dictionary<int, LogInfor>();
        private static Dictionary<int, LogInfor> _operateLogsDic = new Dictionary<int, LogInfor>();
        private static Dictionary<int, LogInfor> _eventLogsDic = new Dictionary<int, LogInfor>();
        private static List<int> _eventLogsUnlickList = new List<int>();
        #endregion

        /// <summary>
        /// 用sub的async类进行同时add camera是每个旧的add都会被新的所取代导致loadview严重报错，这里使用队列add camera可以解决数据库压力锁表问题
        /// </summary>
        private static Dictionary<int, CameraInfor> _addCameraToViewList = new Dictionary<int, CameraInfor>();

        /// <summary>
        /// fish eye等需要先记录当前的右边区域的镜头
        /// </summary>
        private static List<ModuleFunctionType> _moduleFunctionList = new List<ModuleFunctionType>();

        /// <summary>
        /// Local video paths, held as plain strings.
        /// </summary>
        private static List<string> _videoLocalPath = new List<string>();

        /// <summary>
        /// By default, replay takes its camera from live view.
        /// </summary>
        private static bool _getReplayCameraFromLiveview = true;

        /// <summary>
        /// Delegate shape for a stop callback taking a result type and an int error code. It is
        /// private to this class.
        /// </summary>
        private delegate void Stop(ProcessResultType retVal, int errorCode);

        /// <summary>
        /// Makes sure the database file exists by copying a template only when it is missing. An
        /// existing file is never overwritten. If no template is found the file stays absent, and
        /// nothing is reported to the caller.
        /// </summary>
        private static void CheckDataBaseFile(string file)
        {
            // Any exception is logged and swallowed, so the caller cannot tell a failed copy from
            // a successful one. For example, a path with no backslash makes LastIndexOf return -1,
            // so Substring(0, -1) throws, and this lands in the catch.
            try
            {
                if (File.Exists(file))
                    return;

                // Splits at the last backslash. "C:\A\B\C\D\x.db" gives the file name "x.db" and
                // the directory "C:\A\B\C\D", which is created if absent so the copy has a target.
                string fileName = file.Substring(file.LastIndexOf("\\") + 1);
                string directory = file.Substring(0, file.LastIndexOf("\\"));
                if (!Directory.Exists(directory))
                {
                    Directory.CreateDirectory(directory);
                }

                string sourcePath;
                // Both sides are lowercased, so the prefix test ignores case.
                if (!file.ToLower().StartsWith("d:\\vms client\\db".ToLower()))
                {
                    // Takes the directory and then trims two more levels. "C:\A\B\C\D\x.db"
                    // becomes "C:\A\B", and the template is looked up at
                    // "C:\A\B\Config\{ProductModle} Client\DB\x.db". A path with too few
                    // backslashes throws here and is caught below.
                    sourcePath = file.Substring(0, file.LastIndexOf("\\"));
                    sourcePath = sourcePath.Substring(0, sourcePath.LastIndexOf("\\"));
                    sourcePath = sourcePath.Substring(0, sourcePath.LastIndexOf("\\"));
                    sourcePath = string.Format("{0}\\Config\\{1} Client\\DB\\{2}", sourcePath, ProductModle, fileName);
                    if (File.Exists(sourcePath))
                    {
                        // Overwrite is true, but the earlier File.Exists check means the target is
                        // absent at this point.
                        File.Copy(sourcePath, file, true);
                    }
                }
                else
                {
                    // For files under the fixed DB prefix, first looks for the template under "db"
                    // resolved by FileManager.
                    sourcePath = FileManager.GenerateAbsolutePath("db\\" + fileName);
                    if (File.Exists(sourcePath))
                    {
                        File.Copy(sourcePath, file, true);
                    }
                    else
                    {
                        // Fallback: trims three backslash segments from the resolved path, then
                        // builds the same Config\{ProductModle} Client\DB template path used in
                        // the other branch.
                        sourcePath = sourcePath.Substring(0, sourcePath.LastIndexOf("\\"));
                        sourcePath = sourcePath.Substring(0, sourcePath.LastIndexOf("\\"));
                        sourcePath = sourcePath.Substring(0, sourcePath.LastIndexOf("\\"));
                        sourcePath = string.Format("{0}\\Config\\{1} Client\\DB\\{2}", sourcePath, ProductModle, fileName);
                        if (File.Exists(sourcePath))
                        {
                            File.Copy(sourcePath, file, true);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The tag string is only a log label; logging is all that happens on failure.
                Outputer.WriteLine("[Alex.Smith@Environment]", ex);
            }
        }

        /// <summary>
        /// Passes _labels as sender, so handlers can read the current label list directly from the
        /// sender.
        /// </summary>
        private static void OnLabelListChanged(ListChangedEventArgs e)
        {
            if (LabelListChangedEvent != null) LabelListChangedEvent(_labels, e);
        }

        /// <summary>
        /// Raised after a login server leaves, with _loginServers as sender and the removed server
        /// as argument.
        /// </summary>
        private static void OnLoginServerRemoved(ServerInfor e)
        {
            if (LoginServerRemovedEvent != null) LoginServerRemovedEvent(_loginServers, e);
        }

        private static void OnLiveView(bool e)
        {
            if (isLiveViewEvent != null) isLiveViewEvent(null, e);
        }

        public static void OnbackPlayClick(bool e)
        {
            if (backPlayClickEvent != null) backPlayClickEvent(null, e);
        }

        /// <summary>
        /// Passes _allServers as sender. ServerUpdated and ServerOnlineStatusChanged pass null
        /// instead.
        /// </summary>
        private static void OnServerAdded(ServerInfor e)
        {
            if (ServerAddedEvent != null) ServerAddedEvent(_allServers, e);
        }

        private static void OnServerRemoved(ServerInfor e)
        {
            if (ServerRemovedEvent != null) ServerRemovedEvent(_allServers, e);
        }

        private static void OnCameraAdded(CameraInfor e)
        {
            if (CameraAddedEvent != null) CameraAddedEvent(null, e);
        }

        public static void OnTimeSearchCameraClick(CameraInfor e)
        {
            if (TimeSearchCameraClickEvent != null) TimeSearchCameraClickEvent(null, e);
        }

        private static void OnCameraUpdated(CameraInfor e)
        {
            if (CameraUpdatedEvent != null) CameraUpdatedEvent(null, e);
        }

        private static void OnCameraDeleted(CameraInfor e)
        {
            if (CameraDeletedEvent != null) CameraDeletedEvent(null, e);
        }

        private static void OnCameraIconChanged(EventArgs e)
        {
            if (CameraIconChangedEvent != null) CameraIconChangedEvent(null, e);
        }

        public static void OnClearView(string e)
        {
            if (ClearViewEvent != null) ClearViewEvent(null, e);
        }

        public static void OnRemoveNVRChangeneedLoadOnServerForTimeSearch(bool e)
        {
            if (RemoveNVRChangeneedLoadOnServerForTimeSearchEvent != null) RemoveNVRChangeneedLoadOnServerForTimeSearchEvent(null, e);
        }

        public static void OnJoyStickButtonClick(int e)
        {
            if (JoyStickButtonEvent != null)
            {
                JoyStickButtonEvent(null, e);
            }
        }

        private static void OnCameraBatchAdded(object e)
        {
            if (CameraBatchAddedEvent != null) CameraBatchAddedEvent(null, e);
        }

        private static void OnLoadViewConfigFailure(EventArgs e)
        {
            if (LoadViewConfigFailureEvent != null) LoadViewConfigFailureEvent(null, e);
        }

        private static void OnViewAdded(ViewInfor e)
        {
            if (ViewAddedEvent != null) ViewAddedEvent(null, e);
        }

        public static void OnViewUpdated(ViewUpdateEventArgs e)
        {
            if (ViewUpdatedEvent != null) ViewUpdatedEvent(null, e);
        }

        /// <summary>
        /// Creates a fresh EventArgs on every call. The caller supplies no details about the
        /// failure.
        /// </summary>
        private static void OnViewUpdatedFail()
        {
            if (ViewUpdatedFailEvent != null) ViewUpdatedFailEvent(null, new EventArgs());
        }

        private static void OnViewDeleted(ViewInfor e)
        {
            if (ViewDeletedEvent != null) ViewDeletedEvent(null, e);
        }

        private static void OnSequenceAdded(ViewSequenceInfor e)
        {
            if (SequenceAddedEvent != null) SequenceAddedEvent(null, e);
        }

        private static void OnSequenceUpdated(ViewSequenceInfor e)
        {
            if (SequenceUpdatedEvent != null) SequenceUpdatedEvent(null, e);
        }

        private static void OnSequenceDeleted(ViewSequenceInfor e)
        {
            if (SequenceDeletedEvent != null) SequenceDeletedEvent(null, e);
        }

        private static void OnSequenceListUpdate(List<ViewSequenceInfor> e)
        {
            if (SequenceListUpdatedEvent != null) SequenceListUpdatedEvent(null, e);
        }

        private static void OnDownloadEmapSuccess(string e)
        {
            if (DownloadEmapSuccessEvent != null) DownloadEmapSuccessEvent(null, e);
        }

        private static void OnDownloadEmapFailure(int e)
        {
            if (DownloadEmapFailureEvent != null) DownloadEmapFailureEvent(null, e);
        }

        private static void OnDownloadPlugimageSuccess(string e)
        {
            if (DownloadPlugImageSuccessEvent != null) DownloadPlugImageSuccessEvent(null, e);
        }

        private static void OnDownloadPlugimageFailure(int e)
        {
            if (DownloadPlugImageFailureEvent != null) DownloadPlugImageFailureEvent(null, e);
        }

        private static void OnAccountLogin(string e)
        {
            if (AccountLoginEvent != null) AccountLoginEvent(null, e);
        }

        private static void OnAccountLogout(string e)
        {
            if (AccountLogoutEvent != null) AccountLogoutEvent(null, e);
        }

        private static void OnLogoutNVRServer(ServerInfor e)
        {
            if (LogoutNVRServerEvent != null) LogoutNVRServerEvent(null, e);
        }

        /// <summary>
        /// Order matters here. LogoutDomainServerEvent handlers run while CameraAlarmList still
        /// holds its entries, then the list is cleared, then logoutDomain fires. Moving the clear
        /// earlier would hide alarms from the first handlers.
        /// </summary>
        private static void OnLogoutDomainServer(EventArgs e)
        {
            if (LogoutDomainServerEvent != null) LogoutDomainServerEvent(null, e);
            CameraAlarmList.Clear();
            OnLogoutDomain();
        }

        public static void OnLogoutDomainServerSaveTimeSearchPlayTime(EventArgs e)
        {
            if (LogoutDomainServerSaveTimeSearchPlayTimeEvent != null) LogoutDomainServerSaveTimeSearchPlayTimeEvent(null, e);
        }

        /// <summary>
        /// Raises the same LogoutDomainServerEvent as OnLogoutDomainServer, but it neither clears
        /// CameraAlarmList nor raises logoutDomain.
        /// </summary>
        private static void OnLogoutDomainServerForClose(EventArgs e)
        {
            if (LogoutDomainServerEvent != null) LogoutDomainServerEvent(null, e);
        }

        private static void OnDownloadCameraIconFailure(EventArgs e)
        {
            if (DownloadCameraIconFailureEvent != null) DownloadCameraIconFailureEvent(null, e);
        }

        private static void OnServerUpdated(ServerInfor e)
        {
            if (ServerUpdatedEvent != null) ServerUpdatedEvent(null, e);
        }

        private static void OnServerOnlineStatusChanged(ServerInfor e)
        {
            if (ServerOnlineStatusChangedEvent != null) ServerOnlineStatusChangedEvent(null, e);
        }

        private static void OnDefaultAudioUpdated(EventArgs e)
        {
            if (DefaultAudioUpdated != null) DefaultAudioUpdated(null, e);
        }

        public static void OnPresetFormFocus(ViewControl vct)
        {
            if (PresetFormFocus != null)
            {
                PresetFormFocus(null, vct);
            }
        }

        public static void OnPTZActionEvent(object sender, int actionType)
        {
            if (PTZActionEvent != null)
            {
                PTZActionEvent(sender, actionType);
            }
        }

        /// <summary>
        /// When MainForm exists and the caller is on another thread, Invoke runs this same method
        /// synchronously on MainForm's thread. There InvokeRequired is false, so the else branch
        /// raises the event on the UI thread. If MainForm is null, the event is raised on the
        /// calling thread instead. Handler exceptions come back to the caller through Invoke.
        /// </summary>
        public static void OnDownloadDomainFileComplete(DomainFileType e)
        {
            if (MainForm != null && MainForm.InvokeRequired)
            {
                DelegateOfDomainFileType handler = new DelegateOfDomainFileType(OnDownloadDomainFileComplete);
                MainForm.Invoke(handler, new object[] { e });
            }
            else
            {
                if (DownloadDomainFileComplete != null)
                {
                    DownloadDomainFileComplete(null, e);
                }
            }
        }

        public static void OnUpdateDIOArea(EventArgs e)
        {
            if (UpdateDIOArea != null)
            {
                UpdateDIOArea(null, e);
            }
        }

        public static void OnChangeFrameModel(EventArgs e)
        {
            if (ChangeFrameModel != null) ChangeFrameModel(null, e);
        }

        public static void OnDomainUpdated(DomainMessageType e)
        {
            if (DomainUpdatedEvent != null) DomainUpdatedEvent(null, e);
        }

        private static void OnLoginServerAdded(ServerInfor e)
        {
            if (LoginServerAddedEvent != null) LoginServerAddedEvent(_loginServers, e);
        }

        private static void OnServerOfCameraLoaded(ServerInfor e)
        {
            if (ServerOfCameraLoadedEvent != null) ServerOfCameraLoadedEvent(null, e);
        }

        private static void OnLoadViewConfigSuccess(PlayType e)
        {
            // Handlers receive the PlayType cast to its int value, not the enum, so they must cast
            // it back to compare.
            if (LoadViewConfigSuccessEvent != null) LoadViewConfigSuccessEvent(null, (int)e);
        }

        public static void OnLoadVideoStationConfigSuccess()
        {
            if (LoadVideoStationConfigSuccessEvent != null) LoadVideoStationConfigSuccessEvent(null, new EventArgs());
        }

        public static void OnLoadPermissionSuccess(EventArgs e)
        {
            if (LoadPermissionSuccessEvent != null) LoadPermissionSuccessEvent(null, e);
        }

        public static void OnBackPlayButtonEnable(bool e)
        {
            if (BackPlayButtonEnableEvent != null) BackPlayButtonEnableEvent(null, e);
        }

        public static void OnViewLoaded(ViewInfor e)
        {
            if (viewLoadedEvent != null) viewLoadedEvent(null, e);
        }

        public static void IsContinueSSTimer(bool e)
        {
            if (isContinueSSTimerEvent != null) isContinueSSTimerEvent(null, e);
        }

        public static void OnPageChanged(int e)
        {
            if (pageChangedEvent != null) pageChangedEvent(null, e);
        }

        public static void FullPtzSetPage(int e)
        {
            if (SetFullPtzPageEvent != null) SetFullPtzPageEvent(null, e);
        }

        public static void OnNVRExitDomain(string e)
        {
            if (NVRExitDomainEvent != null) NVRExitDomainEvent(null, e);
        }

        private static void OnIsDisSyncPlayBack(bool e)
        {
            if (isDisSyncPlayBack != null) isDisSyncPlayBack(null, e);
        }

        public static void OnLogoutDomain()
        {
            if (logoutDomain != null) logoutDomain(null, new EventArgs());
        }

        public static void OnUserLogInOtherMachine(string e)
        {
            if (userLogInOtherMachine != null) userLogInOtherMachine(null, e);
        }

        public static void OnNVRIPChange(ServerInfor e)
        {
            if (NVRIPChange != null) NVRIPChange(null, e);
        }

        public static void OnSMRPlayView(ViewInfor view, bool isExitFullWindow)
        {
            // Carries both the view to play and whether to leave full-window mode.
            // OnSMRPlayNextControl builds the same args type with only the flag.
            if (SMRButtonPlayView != null) SMRButtonPlayView(null, new SMRButtonPlayViewEventHandlerArgs(view, isExitFullWindow));
        }

        public static void OnSMRPlayNextControl(bool isExitFullWindow)
        {
            if (SMRButtonNextControl != null) SMRButtonNextControl(null, new SMRButtonPlayViewEventHandlerArgs(isExitFullWindow));
        }

        public static void OnLogoutRecordEmapEvent(LogoutRecordEmapEventArgs e)
        {
            if (LogoutRecordEmapEvent != null) LogoutRecordEmapEvent(null, e);
        }

        public static void OnLoginReadEmapConfigInfoEvent(LoginReadEmapConfigInfoEventArgs e)
        {
            if (LoginReadEmapConfigInfoEvent != null) LoginReadEmapConfigInfoEvent(null, e);
        }

        public static void OnShowInitMessage(string e)
        {
            if (ShowInitMessage != null) ShowInitMessage(null, e);
        }

        /// <summary>
        /// The state rides as the sender of SystemState, whose handler type carries no value.
        /// </summary>
        public static void OnSystemState(int state)
        {
            if (SystemState != null) SystemState(state, new EventArgs());
        }

        public static void OnVideoState()
        {
            // Like OnSystemState, this passes the value as the sender, here the current
            // _videoState field, with empty EventArgs.
            if (VideoState != null) VideoState(_videoState, new EventArgs());
        }

        public static void OnOpenWizard(bool e)
        {
            if (OpenWizard != null) OpenWizard(null, e);
        }

        /// <summary>
        /// Raises ChangeAddNVRFunctionStatusInConsole with empty EventArgs. Subscribers get no
        /// payload and must read any state they need themselves.
        /// </summary>
        public static void OmChangeAddNVRFunctionStatusInConsole()
        {
            if (ChangeAddNVRFunctionStatusInConsole != null) ChangeAddNVRFunctionStatusInConsole(null, new EventArgs());
        }

        public static void OnLoadVideoStationInforToUI(LoadVideoStationInforToUIEventArgs e)
        {
            if (LoadVideoStationInforToUI != null) LoadVideoStationInforToUI(null, e);
        }

        public static void OnGetPlaybackCameraEventHandler(GetPlaybackCameraEventArgs e)
        {
            if (GetPlaybackCameraEventHandler != null) GetPlaybackCameraEventHandler(null, e);
        }
    }
}
