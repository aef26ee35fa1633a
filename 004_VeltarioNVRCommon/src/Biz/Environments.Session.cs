/*
 * Holds the client's application-wide session state and the static operations around it. These
 * cover startup loading of configuration and feature flags, the view-control pool, the wait
 * window, work-thread tracking, domain-message and per-request server queues, the login account,
 * server lists, note labels and saved views. InitializeEnvironments sets flags such as the TV wall
 * flag, which InitialUpdateViewTimer reads, so it has to run first. InitialViewControlPool must
 * run before any method that touches the pool. The work-thread list is the only shared collection
 * guarded by a lock. Changes to accounts, servers, labels and views are announced through event
 * raisers so other parts of the UI can react.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Timers;
using System.Windows.Forms;

using Veltario.NVR.CommonLibrary.Entity;
using Veltario.NVR.CommonLibrary.Utility;
using Veltario.NVR.CommonLibrary.Biz;
using Veltario.NVR.CommonLibrary.Enums;

using Veltario.NVR.CoreType.Enums;
using Veltario.NVR.CoreType.PO;
using Veltario.NVR.CoreType.Entity;

using Veltario.NVR.Common.Forms;
using Veltario.NVR.Common.Utility;


using Veltario.NVR.OptimusPrime.Base;

namespace Veltario.NVR.Common.Biz
{
    /// <summary>
    /// 整個系統環境參數. 
    /// </summary>
    public static partial class Environments
    {
        #region Static Properties

        /// <summary>
        /// 2010/11/29 隱藏尚未驗證的功能.
        /// 尚未驗證的功能為"主機檢視的設定"中, 送出到第二螢幕與支援44型態的分割數. 
        /// </summary>
        public static bool EnableSendTo { get { return _enableSendTo; } }
        public static bool EnableFour { get { return _enableFour; } }
        public static bool IsLoginFlag { get { return _isLoginFlag; } set { _isLoginFlag = value; } }
        /// <summary>
        /// Assigned only for the SMR product type, and only when the physical-disk idle-time
        /// counter initializes successfully; otherwise it keeps its previous value.
        /// </summary>
        public static DiskActiveTime DiskActiveTime { get { return _diskActiveTime; } }

        public static bool EnableStorageEdit { get { return _enableStorageEdit; } }
        public static bool EnableShutdown { get { return _enableShutdown; } }
        public static bool EnableSoftupdate { get { return _enableSoftupdate; } }
        public static bool EnableEditNVR { get { return _enableEditNVR; } }
        /// <summary>
        /// Turned on by InitializeEnvironments when TVWallConfig.xml exists in the user config
        /// folder, for non-SNC products only.
        /// </summary>
        public static bool EnableTVWall { get { return _enableTVWall; } }
        public static PlayType PlayType { get { return _playType; } set { _playType = value; } }
        public static bool IsUpdateDefaultView { get { return _isUpdateDefaultView; } set { _isUpdateDefaultView = value; } }
        public static XmlSerializerDictionary<string, List<PopupInfor>> CameraAlarmList { get { return _cameraAlarmList; } set { _cameraAlarmList = value; } }
        public static bool LoadedView { get { return _loadedView; } set { _loadedView = value; } }
        public static List<string> LocalIPWhenLogin { get { return _localIPWhenLogin; } set { _localIPWhenLogin = value; } }
        public static List<LogInfor> EventLogList { get { return _eventLogList; } set { _eventLogList = value; } }
        public static List<LogInfor> SystemLogList { get { return _systemLogList; } set { _systemLogList = value; } }

        public static Dictionary<string, DateTime> PlayVideoDTList { get { return _playVideoDTList; } set { _playVideoDTList = value; } }
        public static bool LoadWindowVisible { get { return _loadWindowVisible; } set { _loadWindowVisible = value; } }
        public static bool DownloadView { get { return _downloadView; } set { _downloadView = value; } }
        public static Dictionary<string, string> LoginNVRTime { get { return _loginNVRTime; } set { _loginNVRTime = value; } }
        public static bool DomainOffline { get { return _domainOffline; } set { _domainOffline = value; } }
        public static bool InitedLiveviewAfterLoginDomain { get { return _InitedLiveviewAfterLoginDomain; } set { _InitedLiveviewAfterLoginDomain = value; } }
        public static bool DownloadingView { get { return _downloadingView; } set { _downloadingView = value; } }
        public static AccessServerType AccessServerType { get { return _accessServerType; } set { _accessServerType = value; } }
        public static bool BootFromRAIDButDom { get { return _bootFromRAIDButDom; } set { _bootFromRAIDButDom = value; } }
        public static List<long> ActiveFormHandleForJoystick{ get  { return _ActiveFormHandleForJoystick; } set{_ActiveFormHandleForJoystick = value;}}
        public static ModuleBase MainConsoleManager { get { return _MainConsoleManager; } set { _MainConsoleManager = value; } }
        public static string LoginInputIP { get { return _loginInputIP; } set { _loginInputIP = value; }}
        public static bool CurrentProcessIsFloatWindow { get { return _currentProcessIsFloatWindow; } set { _currentProcessIsFloatWindow = value; } }
        public static List<int> EventLogsUnlickList { get { return _eventLogsUnlickList; } set { _eventLogsUnlickList = value; } }
        public static Dictionary<int, CameraInfor> AddCameraToViewList { get { return _addCameraToViewList; } set { _addCameraToViewList = value; } }
        public static List<string> VideoLocalPath { get { return _videoLocalPath; } set { _videoLocalPath = value; } }
        public static int OmnicomPort { get { return _omnicomPort; } }
        public static bool GetReplayCameraFromLiveview { get { return _getReplayCameraFromLiveview; } set { _getReplayCameraFromLiveview = value; } }
        #endregion

        #region Static Method

        /// <summary>
        /// 初始化動態更新view的timer. 
        /// </summary>
        public static void InitialUpdateViewTimer()
        {
            // Both timers fire every 5000 ms and are only created here, so the Start... methods
            // skip starting them until this has run.
            _tmrUpdateView = new System.Timers.Timer();
            _tmrUpdateView.Interval = 5000D;
            _tmrUpdateView.Elapsed += new ElapsedEventHandler(_tmrUpdateView_Elapsed);

            // The TV wall timer exists only if the flag is already set, so InitializeEnvironments
            // must run before this or the TV wall timer stays null.
            if (EnableTVWall)
            {
                _tmrUpdateTVWallView = new System.Timers.Timer();
                _tmrUpdateTVWallView.Interval = 5000D;
                _tmrUpdateTVWallView.Elapsed += new ElapsedEventHandler(_tmrUpdateTVWallView_Elapsed);
            }
        }

        /// <summary>
        /// 開啟動態更新view的timer. 
        /// </summary>
        public static void StartUpdateViewConfig()
        {
            // The work thread is registered even when the timer is null, so
            // JudgeWorkThreadCompleted reports it as running until RemoveCurrentWorkThread is
            // called.
            Environments.AddCurrentWorkThread(WorkThreadType.UpdateViewConfig);
            if (_tmrUpdateView != null)
            {
                // While the waiting flag is set, further calls do not start the timer again.
                if (!_isWaitingForUpdateViewConfig)
                {
                    _isWaitingForUpdateViewConfig = true;
                    TimerUtil.Start(_tmrUpdateView);
                }
            }
        }

        /// <summary>
        /// 開啟動態更新tvWall view的timer.
        /// </summary>
        public static void StartUpdateTVWallViewConfig()
        {
            // Same pattern as StartUpdateViewConfig, using its own timer and waiting flag for TV
            // wall views.
            Environments.AddCurrentWorkThread(WorkThreadType.UpdateTVWallViewConfig);
            if (_tmrUpdateTVWallView != null)
            {
                if (!_isWaitingForUpdateTVWallViewConfig)
                {
                    _isWaitingForUpdateTVWallViewConfig = true;
                    TimerUtil.Start(_tmrUpdateTVWallView);
                }
            }
        }

        public static void OnSetPlaybackStatus()
        {
            // Raises the event with a null sender, and only when there are subscribers.
            if (SetPlaybackStatus != null)
                SetPlaybackStatus(null, new EventArgs());
        }

        /// <summary>
        /// 初始化view control利池.
        /// </summary>
        /// <param name="liveviewCount"></param>
        /// <param name="playbackCount"></param>
        /// <param name="causeCount"></param>
        public static void InitialViewControlPool(int liveviewCount, int playbackCount, int causeCount)
        {
            // Replaces any existing pool; every pool accessor below, together with SetLiveView and
            // SetViSearchAndEventSearch, dereferences _vctPool.
            _vctPool = new ViewControlPool(liveviewCount, playbackCount, causeCount);
        }

        /// <summary>
        /// 初始化環境設定. 
        /// </summary>
        public static void InitializeEnvironments()
        {
            // Runs before any configuration is loaded, so the loaders below read the recovered
            // files.
            RecoverSpecialFile();

            LoadSystemConfig();
            LoadRegistryConfig();
            // ProductType is checked only after the system and registry configuration have been
            // loaded; SNC products load just those and the user config, then skip to the DLL
            // paths.
            if (ProductType != ProductType.SNC)
            {
                CheckFile();
            }
            LoadUserConfig();
            if (ProductType != ProductType.SNC)
            {
                LoadUserPortConfig();
                LoadSMR5000Config();
                LoadSMR6000Config();
                LoadSMR8000Config();
                LoadNVR2000Config();
                // Each style list is filled from its own XML file in the user config folder and
                // written back through the ref field.
                LoadViewStyleList(FileManager.GetUserConfigFileName("ViewStyle.xml"), ref _divisionStyleList);
                LoadViewStyleList(FileManager.GetUserConfigFileName("MultiInOneMonitorStyle.xml"), ref _muliMonitorInOneStyleList);
                LoadViewStyleList(FileManager.GetUserConfigFileName("FishEyeStyle.xml"), ref _fishEyeStyleList);
                LoadViewStyleList(FileManager.GetUserConfigFileName("PNPStyle.xml"), ref _pnpStyleList);
                LoadBuildConfig();
                InitModuleFunctionList();
                // The TV wall feature is enabled by the presence of the file alone; its contents
                // are not read here.
                if (File.Exists(FileManager.GetUserConfigFileName("TVWallConfig.xml")))
                    _enableTVWall = true;
            }

            // DLL paths are built as absolute paths for every product type, including SNC.
            DLL_DOMAIN_UTILITY = FileManager.GenerateAbsolutePath("DomainUtility.dll");
            DLL_IRONHIDE = FileManager.GenerateAbsolutePath("IronHide.dll");
            DLL_CAMERA = FileManager.GenerateAbsolutePath("CameraManager.dll");
            DLL_JOYSTICK = FileManager.GenerateAbsolutePath("JoyStickManager.dll");
            DLL_CORE_TYPE = FileManager.GenerateAbsolutePath("CoreType.dll");
            DLL_WIZARD_MANAGER = FileManager.GenerateAbsolutePath("WizardManager.dll");

            // AddRange appends, so this set of ids is added to _ignoreDid on every call of this
            // method.
            _ignoreDid.AddRange(new int[] { 104, 64, 149, 65, 60, 11060, 199, 67, 19, 70, 430, 344, 391, 122, 185, 7, 386, 388, 260, 19, 424, 423, 427, 432, 334, 68, 433, 28 });

            if (ProductType == ProductType.SMR)
            {
                DiskActiveTime dt = new DiskActiveTime();
                // Uses the Windows performance counter for idle time across all physical disks;
                // the result is kept only when Init reports success.
                bool enable = dt.Init("\\PhysicalDisk(*)\\% Idle Time");
                if (enable)
                {
                    _diskActiveTime = dt;
                }
            }
        }

        public static void UpdateDefaultAudio(string serverId, int cameraId)
        {
            // Both values are stored before the event is raised, so handlers read the new server
            // and camera.
            _defaultAudioServerId = serverId;
            _defaultAudioCameraId = cameraId;
            OnDefaultAudioUpdated(new EventArgs());
        }

        /// <summary>
        /// Keeps the part of the device name after the first 'Y' and cuts it at the first NUL or
        /// '#'. For example "\\.\DISPLAY2" followed by NUL padding becomes "2". With no 'Y',
        /// IndexOf gives -1, so the whole name is kept.
        /// </summary>
        public static string TrimScreenName(Screen screen)
        {
            string deviceName = screen.DeviceName;
            string trim1 = deviceName.Substring(deviceName.IndexOf('Y') + 1);
            // NULs are mapped to '#' so that one IndexOf finds the end of the name, whether it was
            // padded with NULs or already contained '#'.
            trim1 = trim1.Replace('\0', '#');
            if (trim1.Contains("#")) trim1 = trim1.Substring(0, trim1.IndexOf('#'));
            return trim1;
        }

        public static bool CheckScreenExist(string monitorId)
        {
            // Compares trimmed names, so monitorId must be in the trimmed form TrimScreenName
            // produces.
            foreach (Screen screen in Screen.AllScreens)
            {
                if (Environments.TrimScreenName(screen) == monitorId)
                {
                    return true;
                }
            }
            return false;
        }

        public static Screen GetScreen(string monitorId)
        {
            // Returns the first screen whose trimmed name matches, or null when none does.
            foreach (Screen screen in Screen.AllScreens)
            {
                if (Environments.TrimScreenName(screen) == monitorId)
                {
                    return screen;
                }
            }
            return null;
        }

        public static void SendToSecondaryScreen(Screen screen, FloatWindow floatWindow, PlayType _playType)
        {
            // Screens are keyed by trimmed name, so at most one playback window is kept per
            // screen.
            string screenName = Environments.TrimScreenName(screen);

            if (_playType == PlayType.Playback)
            {
                // The window already on that screen is closed before it is replaced by the new
                // one; play types other than Playback are ignored.
                if (_playbackSecondWindows.ContainsKey(screenName))
                {
                    _playbackSecondWindows[screenName].Close();
                    _playbackSecondWindows[screenName] = floatWindow;
                }
                else
                {
                    _playbackSecondWindows.Add(screenName, floatWindow);
                }
            }
        }

        public static void SendToFloatWindow(FloatWindow floatWindow, PlayType _playType)
        {
            if (_playType == PlayType.Playback)
            {
                // No duplicate check is made, so adding the same window twice keeps two entries.
                _playbackFloatWindows.Add(floatWindow);
            }
        }

        public static void RemoveFromSecondaryScreen(Screen screen, PlayType _playType)
        {
            // A null screen is ignored; the entry is only dropped from the map and the window
            // itself is not closed here.
            if (screen != null)
            {
                string screenName = Environments.TrimScreenName(screen);

                if (_playType == PlayType.Playback)
                {
                    if (_playbackSecondWindows.ContainsKey(screenName))
                        _playbackSecondWindows.Remove(screenName);
                }
            }
        }

        public static void SetViSearchAndEventSearch(bool flag)
        {
            // Only the true case does anything: in-use playback views in both pools that are
            // playing are paused, and a false flag leaves every view as it is.
            if (flag)
            {
                foreach (ViewControl videoView in _vctPool.PlaybackPool)
                {
                    if (videoView.PlayType == PlayType.Playback)
                    {
                        if (videoView.IsUsed)
                        {
                            if (videoView.DisplayStateType == PlayStateType.Play)
                            {
                                videoView.Pause(true);
                                // Both state fields are set to User_Pause so the view is marked as
                                // paused by the user, not stopped by the system.
                                videoView.DisplayStateType = PlayStateType.User_Pause;
                                videoView.CurrentPlayState = PlayStateType.User_Pause;
                            }
                        }
                    }
                }

                // The general pool can also hold playback views, so it is scanned with the same
                // rules as the playback pool.
                foreach (ViewControl videoView in _vctPool.Pool)
                {
                    if (videoView.PlayType == PlayType.Playback)
                    {
                        if (videoView.IsUsed)
                        {
                            if (videoView.DisplayStateType == PlayStateType.Play)
                            {
                                videoView.Pause(true);
                                videoView.DisplayStateType = PlayStateType.User_Pause;
                                videoView.CurrentPlayState = PlayStateType.User_Pause;
                            }
                        }
                    }
                }
            }
        }

        public static void SetLiveView(bool isLiveView)
        {
            try
            {
                // The live-view event is raised before any pausing, and it is raised for both true
                // and false.
                OnLiveView(isLiveView);
                if (isLiveView)
                {
                    // Without synchronized playback each playing view is paused on its own; unlike
                    // SetViSearchAndEventSearch, IsUsed is not checked here.
                    if (!IsSyncPlay)
                    {
                        foreach (ViewControl videoView in _vctPool.PlaybackPool)
                        {
                            if (videoView.PlayType == PlayType.Playback)
                            {
                                if (videoView.DisplayStateType == PlayStateType.Play)
                                {
                                    videoView.PausePlayback(false,true);
                                    videoView.DisplayStateType = PlayStateType.User_Pause;
                                    videoView.CurrentPlayState = PlayStateType.User_Pause;
                                }
                            }
                        }
                    }
                    else
                    {
                        // In synchronized playback one Sync.Pause covers all views, and every
                        // playback view is then marked User_Pause whatever its previous state.
                        if (Sync != null)
                        {
                            Sync.Pause();
                            foreach (ViewControl vc in _vctPool.PlaybackPool)
                            {
                                if (vc.PlayType == PlayType.Playback)
                                {
                                    vc.DisplayStateType = PlayStateType.User_Pause;
                                    vc.CurrentPlayState = PlayStateType.User_Pause;
                                }
                            }
                        }
                    }


                    // Playing playback views in the general pool are paused in both the sync and
                    // non-sync paths.
                    foreach (ViewControl videoView in _vctPool.Pool)
                    {
                        if (videoView.PlayType == PlayType.Playback)
                        {
                            if (videoView.DisplayStateType == PlayStateType.Play)
                            {

                                videoView.Pause(true);
                                videoView.DisplayStateType = PlayStateType.User_Pause;
                                videoView.CurrentPlayState = PlayStateType.User_Pause;
                            }
                        }
                    }
                    
                }
            }catch(Exception ex)
            {
                // Any exception is logged and swallowed, so views after the failing one may be
                // left playing.
                Outputer.WriteLog("dev.a@Environments",ex);
            }
                
        }

        public static void RemoveFromFloatWindow(FloatWindow floatWindow, PlayType _playType)
        {
            if (_playType == PlayType.Playback)
            {
                // Only removes the window from the list; it is not closed here.
                if (_playbackFloatWindows.Contains(floatWindow))
                    _playbackFloatWindows.Remove(floatWindow);
            }
        }

        /// <summary>
        /// 指示某工作執行緒開始執行.
        /// </summary>
        /// <param name="workThread"></param>
        public static void AddCurrentWorkThread(WorkThreadType workThread)
        {
            // The list holds each work-thread type at most once, so a second Add of a running type
            // has no effect.
            lock (_currentWorkThreads)
            {
                if (!_currentWorkThreads.Contains(workThread))
                    _currentWorkThreads.Add(workThread);
            }
        }

        /// <summary>
        /// 指示某工作執行緒執行完畢. 
        /// </summary>
        /// <param name="workThread"></param>
        public static void RemoveCurrentWorkThread(WorkThreadType workThread)
        {
            try
            {
                // Removing a type that is not present is a no-op.
                lock (_currentWorkThreads)
                {
                    if (_currentWorkThreads.Contains(workThread))
                        _currentWorkThreads.Remove(workThread);
                }
            }
            catch (Exception ex)
            {
                Outputer.WriteLog("[DEV.B@Environments.RemoveCurrentWorkThread]", ex);
            }
        }

        /// <summary>
        /// 判斷執行緒是否完成.
        /// </summary>
        /// <param name="workThreads"></param>
        /// <returns></returns>
        public static bool JudgeWorkThreadCompleted(params WorkThreadType[] workThreads)
        {
            lock (_currentWorkThreads)
            {
                // Returns false as soon as any listed type is still running; with no arguments the
                // loop is skipped and the result is true.
                foreach (WorkThreadType workThread in workThreads)
                {
                    if (_currentWorkThreads.Contains(workThread))
                        return false;
                }
            }
            return true;
        }

        /// <summary>
        /// 判斷執行緒是否完成.
        /// </summary>
        /// <returns></returns>
        public static bool JudgeWorkThreadCompleted()
        {
            // Reads Count without taking the lock that the other work-thread methods use.
            if (_currentWorkThreads.Count == 0)
                return true;
            else
                return false;
        }

        public static ViewControl ReplaceViewControl(ViewControl vct)
        {
            // Hands the given control to the pool, which returns the control to use in its place.
            return _vctPool.ReplaceDShowCrash(vct);
        }

        public static List<ViewControl> GetViewControlListForPlayback(int count, PlayType playType)
        {
            return _vctPool.GetViewControlListForPlayback(count, playType);
        }

        public static List<ViewControl> GetViewControlListForLiveview(int count, PlayType playType)
        {
            return _vctPool.GetViewControlListForLiveview(count, playType);
        }

        public static int GetUnusedViewCount()
        {
            return _vctPool.getUnusedViewCount();
        }

        public static int GetUnusedViewCountForLiveview()
        {
            return _vctPool.getUnusedViewCountForLiveview();
        }

        public static int GetUsedViewCount()
        {
            return _vctPool.getUsedViewCount();
        }
        public static int GetUsedViewCountForLiveview()
        {
            return _vctPool.getUsedViewCountForLiveview();
        }

        /// <summary>
        /// 取得DomainEvent裡面的某個Event
        /// </summary>
        /// <param name="messageType">要讀取的event</param>
        /// <returns>回傳DomainMessageInfor, 若是該event並無被加到DomainEvent, 則回傳null</returns>
        public static DomainMessageInfor GetDomainMessage(DomainMessageType messageType)
        {
            // Linear search that returns the first queued message of the given type.
            foreach (DomainMessageInfor message in _domainMessageQueue)
            {
                if (message.Event == messageType)
                    return message;
            }
            return null;
        }

        /// <summary>
        /// Keeps one message of each kind until the work it announces is done (RemoveDomainMessage).
        /// </summary>
        public static void AddDomainMessage(DomainMessageInfor message)
        {
            // A message whose type is already queued is dropped: the earlier one stays and is not
            // replaced.
            if (GetDomainMessage(message.Event) == null)
                _domainMessageQueue.Add(message);
        }

        public static void RemoveDomainMessage(DomainMessageType messageType)
        {
            // Removes every queued message of that type.
            _domainMessageQueue.RemoveAll(delegate(DomainMessageInfor m) { return m.Event == messageType; });
        }

        public static bool JudgeDomainMessageType(DomainMessageType messageType)
        {
            return GetDomainMessage(messageType) != null;
        }

        public static void AddNoteLabel(NoteLabelInfor label)
        {
            _labels.Add(label);
            // The index in the event is the position of the new label, which is always last.
            OnLabelListChanged(new System.ComponentModel.ListChangedEventArgs(System.ComponentModel.ListChangedType.ItemAdded, _labels.Count - 1));
        }

        public static void UpdateNoteLabel(NoteLabelInfor label)
        {
            for (int i = 0; i < _labels.Count; i++)
            {
                // Only the first label with a matching id is replaced; if no label matches,
                // nothing changes and no event is raised.
                if (_labels[i].LabelId == label.LabelId)
                {
                    _labels[i] = label;
                    OnLabelListChanged(new System.ComponentModel.ListChangedEventArgs(System.ComponentModel.ListChangedType.ItemChanged, i));
                    return;
                }
            }
        }

        public static void DeleteNoteLabel(uint labelId)
        {
            for (int i = 0; i < _labels.Count; i++)
            {
                if (_labels[i].LabelId == labelId)
                {
                    _labels.RemoveAt(i);
                    // The event carries the index the label had before removal; if no id matches,
                    // no event is raised.
                    OnLabelListChanged(new System.ComponentModel.ListChangedEventArgs(System.ComponentModel.ListChangedType.ItemDeleted, i));
                    return;
                }
            }
        }

        /// <summary>
        /// True when no float window process started for the high-definition layout still runs.
        /// </summary>
        public static bool CheckFloatWindow4Hight()
        {
            // Prunes the list on every call: ids whose process has exited, or for which no process
            // exists (GetProcessById throws ArgumentException), are removed.
            _floatWindowProcossIdForHight.RemoveAll(delegate(int id)
            {
                try { return System.Diagnostics.Process.GetProcessById(id).HasExited; }
                catch (ArgumentException) { return true; }
            });
            return _floatWindowProcossIdForHight.Count == 0;
        }

        public static List<string> GetAccountViews(string userName)
        {
            // A null user name gets an empty list instead of a failed lookup.
            if (userName == null)
                return new List<string>();

            List<string> names = new List<string>();

            // Returns the list held for that user; unknown users get a new empty list.
            if (_accountViews.TryGetValue(userName, out names))
                return names;
            else
                return new List<string>();
        }

        public static List<string> GetAccountViews()
        {
            // Uses the name of the current login account, which is empty after RemoveLoginAccount.
            return GetAccountViews(_loginAccount.UserName);
        }

        public static bool CheckWaitFormStatus()
        {
            bool flag = false;
            // Reports false when no load window has been created yet.
            if (_loadWindow != null)
                flag = _loadWindow.Visible;
            
            return flag;
        }

        /// <summary>
        /// 開啟等待畫面. 
        /// </summary>
        public static void StartLoad(BizFormBase owner)
        {
            // 60000 ms is the interval used when the caller gives none.
            StartLoad(owner, 60000);
        }

        public static void StartLoad(BizFormBase owner, int interval)
        {
            // The load window is created lazily on first use and reused for every later call.
            if (_loadWindow == null)
                _loadWindow = new LoadWindow();

            _loadWindow.Start(interval , owner);
        }

        /// <summary>
        /// 關閉等待畫面. 
        /// </summary>
        public static void StopLoad(ProcessResultType retVal , int errorCode)
        {
            #region step 1. 判斷是否需要Invoke

            // Without a main form, the call is marshalled to the load window's thread if needed
            // and the window is stopped there.
            if (_mainForm == null)
            {
                if (_loadWindow != null)
                {
                    if (_loadWindow.InvokeRequired)
                    {
                        Stop invoker = new Stop(StopLoad);
                        // Invoke re-enters StopLoad on the window's thread with the same arguments
                        // and blocks the caller until it finishes.
                        _loadWindow.Invoke(invoker, retVal, errorCode);
                    }
                    else
                    {
                        _loadWindow.ErrorCode = errorCode;
                        _loadWindow.Stop(retVal);
                    }
                }
            }
            else
            {
                // With a main form, the whole method is re-run on the main form's thread so the
                // cursor can be changed there.
                if (_mainForm.InvokeRequired)
                {
                    Stop invoker = new Stop(StopLoad);
                    _mainForm.Invoke(invoker, retVal, errorCode);
                }
                else
                {
                    object dModule;
                    
                    if (SendModule != null)
                    {
                        dModule = SendModule;
                        // When the sending module's runtime type is named PopupForm1, the method
                        // returns early and leaves both the cursor and the load window unchanged.
                        if (dModule.GetType().Name == "PopupForm1")
                        {
                            return;
                        }
                    }

                    _mainForm.Cursor = Cursors.Default;

                     if (_loadWindow != null)
                    {
                        if (_loadWindow.InvokeRequired)
                        {
                            Stop invoker = new Stop(StopLoadWindow);
                            _loadWindow.Invoke(invoker, retVal, errorCode);
                        }
                        else
                        {
                            // ErrorCode is set before Stop so the window can read it while
                            // stopping.
                            _loadWindow.ErrorCode = errorCode;
                            _loadWindow.Stop(retVal);
                        }
                    }
                }
            }

            #endregion
        }

        /// <summary>
        /// 關閉等待畫面. 
        /// </summary>
        public static void StopLoadForGetRule(ProcessResultType retVal, int errorCode)
        {
            #region step 1. 判斷是否需要Invoke

            // Same as StopLoad, but without the PopupForm1 early return, so the cursor and the
            // load window are always reset.
            if (_mainForm != null)
            {
                if (_mainForm.InvokeRequired)
                {
                    Stop invoker = new Stop(StopLoadForGetRule);
                    _mainForm.Invoke(invoker, retVal, errorCode);
                }
                else
                {
                    _mainForm.Cursor = Cursors.Default;

                    if (_loadWindow != null)
                    {
                        if (_loadWindow.InvokeRequired)
                        {
                            Stop invoker = new Stop(StopLoadWindow);
                            _loadWindow.Invoke(invoker, retVal, errorCode);
                        }
                        else
                        {
                            _loadWindow.ErrorCode = errorCode;
                            _loadWindow.Stop(retVal);
                        }
                    }
                }
            }
            else
            {
                if (_loadWindow != null)
                {
                    if (_loadWindow.InvokeRequired)
                    {
                        Stop invoker = new Stop(StopLoad);
                        // The marshalled call goes to StopLoad rather than to this method; both
                        // have the same handling when there is no main form.
                        _loadWindow.Invoke(invoker, retVal, errorCode);
                    }
                    else
                    {
                        _loadWindow.ErrorCode = errorCode;
                        _loadWindow.Stop(retVal);
                    }
                }
            }

            #endregion
        }

        /// <summary>
        /// Callers check that _loadWindow is not null before invoking this helper.
        /// </summary>
        private static void StopLoadWindow(ProcessResultType retVal, int errorCode)
        {
            _loadWindow.ErrorCode = errorCode;
            _loadWindow.Stop(retVal);
        }

        public static void InitializeRequestQueue(int did)
        {
            // Any existing queue for this id is discarded and rebuilt with one server id per
            // logged-in server, in login order.
            _requestQueue.Remove(did);
            List<string> serverIds = new List<string>();
            foreach (ServerInfor server in _loginServers)
            {
                serverIds.Add(server.ServerId);
            }
            _requestQueue.Add(did, serverIds);
        }

        public static int GetRequestIdQueueCount(int did)
        {
            if (_requestQueue.ContainsKey(did))
            {
                return _requestQueue[did].Count;
            }
            else
            {
                // -1 means no queue exists for the id, which is distinct from 0 for an existing
                // but empty queue.
                return -1;
            }
        }

        public static void SetServerIdFromQueue(int did, string serverId)
        {
            // Appends to the end of the queue, creating a single-entry queue for a new id.
            if (_requestQueue.ContainsKey(did))
                _requestQueue[did].Add(serverId);
            else
                _requestQueue.Add(did, new List<string>(new string[] { serverId }));
        }

        public static string GetServerIdFromQueue(int did)
        {
            // Pops from the front. For example, with login servers A and B after
            // InitializeRequestQueue, calls return "A", then "B", then an empty string.
            string serverId = string.Empty;
            if (_requestQueue.ContainsKey(did))
            {
                if (_requestQueue[did].Count > 0)
                {
                    serverId = _requestQueue[did][0];
                    _requestQueue[did].RemoveAt(0);
                }
                // The popped id, or an empty string when the queue was empty, is recorded as the
                // current server for this request id; an unknown id changes nothing.
                if (_currentServerId.ContainsKey(did))
                    _currentServerId[did] = serverId;
                else
                    _currentServerId.Add(did, serverId);
            }
            return serverId;
        }

        public static string GetCurrentIdFromQueue(int did)
        {
            // Returns an empty string when no server has been taken from the queue for this id.
            string serverId = string.Empty;
            if (_currentServerId.ContainsKey(did))
                _currentServerId.TryGetValue(did, out serverId);
            return serverId;
        }

        /// <summary>
        /// 更新登入使用者的帳號密碼. 
        /// </summary>
        /// <param name="userName">登入的帳號. </param>
        /// <param name="password">登入的密碼. </param>
        public static void UpdateLoginAccount(string userName, string password)
        {
            // Both values are set before the login event is raised, so handlers see the new
            // account.
            _loginAccount.UserName = userName;
            _loginAccount.Password = password;
            OnAccountLogin(userName);
        }

        /// <summary>
        /// 清除登入使用者的帳號資料.
        /// </summary>
        public static void RemoveLoginAccount()
        {
            // The logout event is raised before the name is cleared, so handlers still receive the
            // old user name; only UserName is cleared, and Password keeps its value.
            OnAccountLogout(_loginAccount.UserName);
            _loginAccount.UserName = string.Empty;
        }

        /// <summary>
        /// 添加nvr至系統列表. 
        /// </summary>
        /// <param name="serverInfor"></param>
        public static void AddServer(ServerInfor serverInfor)
        {
            // A server already in the list, as judged by Contains, is neither added again nor
            // announced.
            if (!_allServers.Contains(serverInfor))
            {
                _allServers.Add(serverInfor);
                OnServerAdded(serverInfor);
            }
        }

        public static void ServerOfCameraLoad(ServerInfor server)
        {
            OnServerOfCameraLoaded(server );
        }

        /// <summary>
        /// 添加nvr至登入列表. 
        /// </summary>
        /// <param name="serverInfor"></param>
        public static void AddLoginServer(ServerInfor serverInfor, bool throwEvent)
        {

            // The list is kept free of duplicates, but when throwEvent is true the event is raised
            // even if the server was already present.
            if (!_loginServers.Contains(serverInfor))
            {
                _loginServers.Add(serverInfor);
            }
            if(throwEvent)
                OnLoginServerAdded(serverInfor);

        }

        /// <summary>
        /// 添加檢視.
        /// </summary>
        /// <param name="viewInfor"></param>
        public static void AddView(ViewInfor viewInfor, PlayType playType)
        {
            string path = "";

            // For any play type other than Liveview or TVWall the path stays empty, and the view
            // is added to neither list and raises no event.
            if (playType == PlayType.Liveview)
                path = FileManager.GetUserConfigFileName("ViewConfig.xml");
            else if (playType == PlayType.TVWall)
                path = FileManager.GetUserConfigFileName("TVWallViewConfig.xml");

            XmlNodeInfor viewNode = new XmlNodeInfor();
            viewNode.NodeName = "view";
            viewNode.Properties.Add("id", viewInfor.ViewId.ToString());
            viewNode.Properties.Add("name", viewInfor.ViewName);
            viewNode.Properties.Add("style", viewInfor.Style);
            viewNode.Properties.Add("division", viewInfor.DivisionNum.ToString());
            viewNode.Properties.Add("type", viewInfor.ViewType.ToString());
            viewNode.Properties.Add("interval", viewInfor.Interval.ToString());
            // Monitor names are joined with commas and the trailing comma is removed, so ["1","2"]
            // becomes "1,2" and an empty list becomes "".
            List<string> monitorNames = viewInfor.MonitorList;
            string monitors = "";
            foreach (string monitorName in monitorNames)
            {
                monitors += monitorName + ",";
            }
            if (!string.IsNullOrEmpty(monitors))
                monitors = monitors.Substring(0, monitors.Length - 1);
            viewNode.Properties.Add("monitors", monitors);
            viewNode.Properties.Add("RowCount", viewInfor.RowCount.ToString());
            viewNode.Properties.Add("ColumnCount", viewInfor.ColumnCount.ToString());
            viewNode.Properties.Add("VideoStationID", viewInfor.VideoStationID);
            List<XmlNodeInfor> cameraNodes = viewNode.ChildNodes;

            // One button node is written per division. For example, DivisionNum 4 with only 2
            // cells gives buttons 2 and 3 with blank attributes.
            for (int index = 0; index < viewInfor.DivisionNum; index++)
            {
                CameraInfor camera = null;
                ViewCellInfor viewCellInfor = null;
                if (viewInfor.ViewCells != null && index < viewInfor.ViewCells.Count)
                {
                    viewCellInfor = viewInfor.ViewCells[index];
                    camera = GetCamera(viewCellInfor.ServerId, viewCellInfor.CameraId);
                }

                XmlNodeInfor cameraNode = new XmlNodeInfor();
                cameraNode.NodeName = "button";
                cameraNode.Properties.Add("id", index.ToString());
                // A cell whose camera is not found is written with blank attributes, so the button
                // count always equals DivisionNum.
                if (camera == null)
                {
                    cameraNode.Properties.Add("cameraId", "");
                    cameraNode.Properties.Add("nid", "");
                    cameraNode.Properties.Add("nvrname", "");
                    cameraNode.Properties.Add("url", "");
                    cameraNode.Properties.Add("image", "");
                }
                else
                {
                    cameraNode.Properties.Add("cameraId", camera.CameraId.ToString());
                    cameraNode.Properties.Add("nid", camera.Owner.ServerId);
                    // The server name is looked up from the camera's owner id, and the result is
                    // used without a null check.
                    cameraNode.Properties.Add("nvrname", GetServerInfor(camera.Owner.ServerId).ServerName);
                    cameraNode.Properties.Add("url", viewCellInfor.URL);
                    cameraNode.Properties.Add("image", viewCellInfor.Path);                
                
                }
                cameraNodes.Add(cameraNode);
            }

            // The node is written to the file first, and the in-memory list, event and update
            // timer follow.
            XmlUtil.AddNode(path, "Views", viewNode);
            if (playType == PlayType.Liveview)
            {
                AddViewToList(_views, viewInfor);
                OnViewAdded(viewInfor);
                StartUpdateViewConfig();
            }
            else if (playType == PlayType.TVWall)
            {
                // TV wall views are tagged with their play type before being stored, so later code
                // can tell them apart from live views.
                viewInfor.PlayType = PlayType.TVWall;
                AddViewToList(_tvWallViews, viewInfor);
                OnViewAdded(viewInfor);
                StartUpdateTVWallViewConfig();
            }
        }

        #endregion
    }
}
