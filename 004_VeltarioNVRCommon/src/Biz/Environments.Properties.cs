/*
 * Holds the client's global state in the static Environments class and exposes it as properties
 * and events. This state includes the login account, domain and servers, product model flags,
 * network ports, database and config paths, view and sequence lists, and shared UI objects such as
 * the main form and the view-control pool. Most properties read or write one private static field,
 * so every caller in the process shares a single value. A few compute their result. The four port
 * getters choose a local, remote or internet port from AccessServerType and Connect2VMS. The
 * database path getters check the file on each read. The IsSyncPlay setter raises an event and
 * saves the new value to Layout.xml.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using AxDownloaderLib;
using SyncPlayer;
using Veltario.NVR.Common.Event;
using Veltario.NVR.Common.Utility;
using Veltario.NVR.CommonLibrary.Entity;
using Veltario.NVR.CommonLibrary.Utility;
using Veltario.NVR.CoreType.Entity;
using Veltario.NVR.CoreType.Enums;
using Veltario.NVR.CoreType.PO;
using Veltario.NVR.Common.Forms;
using Veltario.NVR.OptimusPrime.Base;

using Veltario.NVR.Common.Controls;
#pragma warning disable
namespace Veltario.NVR.Common.Biz
{
    #region Environments
    public static partial class Environments {
        #region Events

        /// <summary>
        /// These events are static, so a subscriber stays referenced by the class for the life of
        /// the process unless it unsubscribes. When nothing has subscribed, an event's field is
        /// null.
        /// </summary>
        public static event EventHandler logoutDomain;
        public static event Veltario.NVR.CommonLibrary.Event.EventHandlerOfString userLogInOtherMachine;
        public static event EventHandlerOfCameraInfor stopDeleteCamera;
        public static event EventHandler refreshLivecontrol;
        public static event EventHandler DefaultAudioUpdated;
        public static event EventHandlerOfServerInfor NVRIPChange;
        /// <summary>
        /// Raised from the IsSyncPlay setter, and only when that property actually changes value.
        /// </summary>
        public static event Veltario.NVR.CommonLibrary.Event.EventHandlerOfBoolean isDisSyncPlayBack;
        public static event SMRButtonPlayViewEventHandler SMRButtonPlayView;
        public static event SMRButtonPlayNextControlEventHandler SMRButtonNextControl;
        public static event LogoutRecordEmapEventHandler LogoutRecordEmapEvent;
        public static event LoginReadEmapConfigInfoEventHandler LoginReadEmapConfigInfoEvent;
        public static event Veltario.NVR.CommonLibrary.Event.EventHandlerOfString ShowInitMessage;
        public static event EventHandler GenerateImageListForSetupConsole;
        public static event EventHandler OpenHelpForSetupConsole;
        public static event EventHandler DownLoadEmapForImportFromClient;
        public static event EventHandler OpenEmapConfiguration;
        public static event EventHandler OpenCustomerLogo;
        public static event EventHandler SystemState;
        public static event EventHandler VideoState;
        public static event EventHandler DiskError;
        public static event CommonEventHandler ChangeVIPanel;
        public static event CommonEventHandler LockWindows;
        public static event CommonEventHandler ChangeViewExplorer;
        public static event Veltario.NVR.CommonLibrary.Event.EventHandlerOfBoolean OpenWizard;
        public static event EventHandler ChangeAddNVRFunctionStatusInConsole;
        public static event EventHandler SetPlaybackStatus;
        public static event EventHandler ChangeVideoStatus;
        public static event JoystickEventHadler JoyStickEvent;
        public static event Veltario.NVR.CommonLibrary.Event.EventHandlerOfInt JoyStickButtonEvent;
        public static event ChangePasswordEventHandler ChangePasswordEventHandler;
        public static event EventHandler ResetTimeSearchDivision;
        public static event LoadVideoStationInforToUI LoadVideoStationInforToUI;
        public static event EventHandler ChangeVideoStationPort;
        public static event GetPlaybackCameraEventHandler GetPlaybackCameraEventHandler;
        public static event EventHandler AddNVRLicense;
        public static event EventHandlerOfCameraInfor PTZSettingChanged;
        public static event EventHandlerOfViewControl PresetFormFocus;
        public static event Veltario.NVR.CommonLibrary.Event.EventHandlerOfInt PTZActionEvent;
        public static event Veltario.NVR.CommonLibrary.Event.EventHandlerOfBoolean ChangeHollowTopmost;
        public static event EventHandlerOfDomainFileType DownloadDomainFileComplete;
        public static event EventHandler UpdateAlarmMonitorConfig;
        public static event EventHandler UpdateDIOArea;
        public static event EventHandler ChangeFrameModel;
        #endregion

        #region Properties

        #region Flags
        /// <summary>
        /// Plain flag with no validation. Setting it only stores the value and triggers nothing by
        /// itself.
        /// </summary>
        public static bool EnableJoyStick { get { return _enableJoyStick; } set { _enableJoyStick = value; } }


        /// <summary>
        /// The hardware model flags expose only getters, so callers can test them but cannot change
        /// them through these properties.
        /// </summary>
        public static bool IsSMR5000 { get { return _isSMR5000; } }


        public static bool IsSMR6000 { get { return _isSMR6000; } }


        public static bool IsSMR8000 { get { return _isSMR8000; } }


        public static bool IsSMR8000U { get { return _isSMR8000U; } }


        public static bool IsNVR2000 { get { return _isNVR2000; } }


        public static bool IsNVR2100 { get { return _isNVR2100; } }

        /// <summary>
        /// Free-form string with no checks. Null and empty are stored as given.
        /// </summary>
        public static string ClientType
        {
            get { return _clientType; }
            set { _clientType = value; }
        }
#pragma warning restore

        /// <summary>
        /// Plain read/write flag. Assigning it runs no shutdown logic here.
        /// </summary>
        public static bool IsFinshApp
        {
            get { return _isFinshApp; }
            set { _isFinshApp = value; }
        }
        #endregion
        #region Connection
        /// <summary>
        /// Read-only from outside. The backing field can only be assigned inside Environments.
        /// </summary>
        public static string StationID
        {
            get
            {
                return _stationID;
            }
        }

        public static string DomainID
        {
            get { return _domainID; }
            set { _domainID = value; }
        }
        #endregion
        #region Joystick
        public static List<object> Joysticks { get { return _joysticks; } set { _joysticks = value; } }
        /// <summary>
        /// Created as an empty list when the class is first initialised, so it starts out non-null.
        /// </summary>
        private static List<object> _rumblingJoysticks = new List<object>();
        #endregion

        public static bool IsVideoLossByServer
        {
            get
            {
                return _isVideoLossByServer;
            }
            set
            {
                _isVideoLossByServer = value;
            }
        }
        /// <summary>
        /// The getter hands back the shared list itself, not a copy. Items added or removed by one
        /// caller are seen by every other reader.
        /// </summary>
        public static List<int> FloatWindowProcossIdForHight
        {
            get { return _floatWindowProcossIdForHight; }
            set { _floatWindowProcossIdForHight = value; }
        }
        public static bool Enable4High
        {
            get { return _enable4High; }
            set { _enable4High = value; }
        }

        public static bool StartQuickInsatll { get { return _startQuickInsatll; } set { _startQuickInsatll = value; } }

        public static bool StartOnSSD { get { return _startOnSSD; } set { _startOnSSD = value; } }

        public static int PlayBackTime { get { return _playBackTime; } set { _playBackTime = value; } }

        /// <summary>
        /// The name starts with a lower-case letter but the property is a plain accessor.
        /// SystemState (the event) and systemStateType (this property) are separate members.
        /// </summary>
        public static StateType systemStateType { get { return _systemState; } set { _systemState = value; } }

        public static StateType videoStateType { get { return _videoState; } set { _videoState = value; } }

        public static bool EnablePlayBack { get { return _enablePlayBack; } set { _enablePlayBack = value; } }

        public static DivisionControl DVControl { get { return _divisionControl; } set { _divisionControl = value; } }

        #region Path
        /// <summary>
        /// Backed by _startupPath. There is no setter, so callers cannot redirect the application
        /// path through this property.
        /// </summary>
        public static string AppPath { get { return _startupPath; } }

        public static string ConfigPath { get { return _configPath; } }

        /// <summary>
        /// True only when _productModle equals ProductModleType.VMS. Any other model, including
        /// CMS, gives false.
        /// </summary>
        public static bool IsVMS { get { if (_productModle == ProductModleType.VMS) { return true; } else { return false; } } }
        /// <summary>
        /// Same test as IsVMS, but against ProductModleType.CMS. Both can be false at once for any
        /// third model value.
        /// </summary>
        public static bool IsCMS { get { if (_productModle == ProductModleType.CMS) return true; else return false; } }
        #endregion

        #region Mode
        public static bool Connect2VMS
        {
            get { return _connect2VMS; }
            set { _connect2VMS = value; }
        }
        #endregion
        #region Pool
        public static ViewControlPool VctPool
        {
            get { return _vctPool; }
        }
        #endregion
        #region Sync
        /// <summary>
        /// Holds one shared SyncPlayer instance. Replacing it swaps the object for every caller
        /// that reads it afterwards.
        /// </summary>
        public static SyncPlayer.SyncPlayer Sync { get { return _sync; } set { _sync = value; } }
        #endregion
        #region Audio
        public static string DefaultAudioServerId { get { return _defaultAudioServerId; } set { _defaultAudioServerId = value; } }

        /// <summary>
        /// Derived from DefaultAudioServerId rather than stored. A null or empty server id reads as
        /// disabled, and any other string, even whitespace, reads as enabled.
        /// </summary>
        public static bool DefaultAudioEnabled { get { return !String.IsNullOrEmpty(_defaultAudioServerId); } }

        public static int DefaultAudioCameraId { get { return _defaultAudioCameraId; } }
        #endregion
        #region MEM
        /// <summary>
        /// Every assignment writes a log entry before storing the value, even when the new value
        /// equals the old one.
        /// </summary>
        public static bool NoMem
        {
            get { return _noMem; }
            set
            {
                Outputer.WriteLog("NoMemNoMemNoMemNoMem", "NoMemNoMemNoMemNoMem");
                _noMem = value;
            }
        }
        #endregion
        #region UserInfor

        public static AccountInfor LoginAccount { get { return _loginAccount; } set { _loginAccount = value; } }

        public static DomainInfor LoginDomain { get { return _loginDomain; } set { _loginDomain = value; } }

        /// <summary>
        /// There is no setter, but the returned list is the shared instance, so callers can still
        /// change its contents.
        /// </summary>
        public static List<ServerInfor> LoginServers { get { return _loginServers; } }

        public static List<ServerInfor> AllServers { get { return _allServers; } }

        #endregion
        #region Product
        public static ProductType ProductType { get { return _productType; } }

        public static ProductModleType ProductModle { get { return _productModle; } }

        public static string SeriesName { get { return _productSeries; } set { _productSeries = value; } }

        public static string VersionNum { get { return _productVersion; } }

        public static string ProductBuildDate { get { return _productBuildDate; } }

        public static string NvrGroupIp { get { return _nvrGroupIp; } }

        /// <summary>
        /// The internet ports are the values the combined port getters fall back to whenever
        /// AccessServerType is not DomainServer.
        /// </summary>
        public static int InternetCommunicationPort { get { return _internetCommunicationPort; } set { _internetCommunicationPort = value; } }

        public static int InternetDownloadLogMessagePort { get { return _internetDownloadLogMessagePort; } set { _internetDownloadLogMessagePort = value; } }

        public static int InternetDownloadLogDataPort { get { return _internetDownloadLogDataPort; } set { _internetDownloadLogDataPort = value; } }

        public static int InternetDataPort { get { return _internetDataPort; } set { _internetDataPort = value; } }

        /// <summary>
        /// Picks the port in two steps. If AccessServerType is DomainServer, Connect2VMS chooses
        /// between the local port (true) and the remote port (false). Otherwise the internet port
        /// is used. For example, with AccessServerType set to DomainServer and Connect2VMS set to
        /// false, this returns _remoteCommunicationPort. The result is computed on every read, so
        /// it follows later changes to either switch.
        /// </summary>
        public static int CommunicationPort
        {
            get
            {
                if (AccessServerType == AccessServerType.DomainServer)
                {
                    if (_connect2VMS)
                    {
                        return _localCommunicationPort;
                    }
                    else
                    {
                        return _remoteCommunicationPort;
                    }
                }
                else
                {
                    return _internetCommunicationPort;
                }
            }
        }

        /// <summary>
        /// Uses the same decision as CommunicationPort, applied to the data port fields.
        /// </summary>
        public static int DataPort
        {
            get
            {
                if (AccessServerType == AccessServerType.DomainServer)
                {
                    if (_connect2VMS)
                    {
                        return _localDataPort;
                    }
                    else
                    {
                        return _remoteDataPort;
                    }
                }
                else
                {
                    return _internetDataPort;
                }
            }
        }

        /// <summary>
        /// Uses the same decision as CommunicationPort, applied to the log message port fields.
        /// </summary>
        public static int DownloadLogMessagePort
        {
            get
            {
                if (AccessServerType == AccessServerType.DomainServer)
                {
                    if (_connect2VMS)
                    {
                        return _localDownloadLogMessagePort;
                    }
                    else
                    {
                        return _remoteDownloadLogMessagePort;
                    }
                }
                else
                {
                    return _internetDownloadLogMessagePort;
                }
            }
        }

        /// <summary>
        /// Uses the same decision as CommunicationPort, applied to the log data port fields.
        /// </summary>
        public static int DownloadLogDataPort
        {
            get
            {
                if (AccessServerType == AccessServerType.DomainServer)
                {
                    if (_connect2VMS)
                    {
                        return _localDownloadLogDataPort;
                    }
                    else
                    {
                        return _remoteDownloadLogDataPort;
                    }
                }
                else
                {
                    return _internetDownloadLogDataPort;
                }
            }
        }


        /// <summary>
        /// Write-only. It creates the LoadWindow on first use, so the interval can be set before
        /// any load window exists. Later writes reuse the same window.
        /// </summary>
        public static int LoadWindowInterval
        {
            set
            {
                if (_loadWindow == null) _loadWindow = new LoadWindow();
                _loadWindow.Interval = value;
            }
        }

        /// <summary>
        /// Reads from _loadWindow without creating it. The window must already exist, for example
        /// through an earlier write to LoadWindowInterval.
        /// </summary>
        public static int ErrorCode
        {
            get { return _loadWindow.ErrorCode; }
        }



        #endregion

        public static IntPtr MainHandle { get { return _mainHandle; } set { _mainHandle = value; } }

        public static BizFormBase MainForm { get { return _mainForm; } set { _mainForm = value; } }

        public static BizFormBase SendModule { get { return _sendModule; } set { _sendModule = value; } }

        public static int VideoStationPort { get { return _videoStationPort; } set { _videoStationPort = value; } }

        public static string DownloadPath { get { return _bufferPath; } set { _bufferPath = value; } }

        /// <summary>
        /// Each read calls GetViewControl on the pool again. Before returning the control, it
        /// clears the control's menu items and forces the Single play state, so callers get a reset
        /// control each time.
        /// </summary>
        public static ViewControl CasualViewControl
        {
            get
            {
                var c = _vctPool.GetViewControl();
                c.ClearMenuItem();
                c.CurrentPlayState = PlayStateType.Single;
                return c;
            }
        }
        /// <summary>
        /// 保留全局下的Label以便於本地顯示
        /// </summary>
        public static BindingList<NoteLabelInfor> NoteLabelList { get { return _labels; } }

        /// <summary>
        /// Each read first passes the stored path to CheckDataBaseFile and only then returns it.
        /// The same applies to the camera and permission database paths below.
        /// </summary>
        public static string DBPath { get { CheckDataBaseFile(_dbPath); return _dbPath; } }
        public static string CameraDBPath { get { CheckDataBaseFile(_cameraDBPath); return _cameraDBPath; } }
        public static string PermissionDBPath { get { CheckDataBaseFile(_permissionDBPath); return _permissionDBPath; } }
        public static DBType DBType { get { return _dbType; } }

        public static int PlayBackFileMaximumSize
        {
            get { return _playBackFileMaximumSize; }
            set { _playBackFileMaximumSize = value; }
        }

        /// <summary>
        /// The view and sequence lists have setters that replace the whole shared list reference.
        /// Callers that cached the old list keep the old object.
        /// </summary>
        public static List<ViewInfor> ViewList { get { return _views; } set { _views = value; } }

        public static List<ViewSequenceInfor> SequenceList { get { return _sequences; } set { _sequences = value; } }

        public static List<ViewInfor> TVWallViewList { get { return _tvWallViews; } set { _tvWallViews = value; } }

        public static List<ViewSequenceInfor> TVWallSequenceList { get { return _tvWallSequences; } set { _tvWallSequences = value; } }

        /// <summary>
        /// There is no setter, so the style lists keep their instances, while their contents stay
        /// changeable through the returned reference.
        /// </summary>
        public static List<ViewStyleInfor> DivisionStyleList { get { return _divisionStyleList; } }

        public static List<ViewStyleInfor> MuliMonitorInOneStyleList { get { return _muliMonitorInOneStyleList; } }


        public static List<ViewStyleInfor> FishEyeStyleList { get { return _fishEyeStyleList; } }

        public static List<ViewStyleInfor> PnpStyleList { get { return _pnpStyleList; } }

        public static List<LogoInfor> LogoPathList { get { return _logoList; } }

        public static int MaximumFloatWindowNum { get { return _maximumFloatWindowNum; } }
#pragma warning restore

        /// <summary>
        /// Stored as a short, so the value can only range up to 32767.
        /// </summary>
        public static short LiveStreamPort { get { return _liveStreamPort; } }

        public static int DualAudioPort { get { return _dualAudioPort; } }

        public static bool IsLocked { get { return _isLocked; } set { _isLocked = value; } }

        public static string LoginDDNS
        {
            get { return _loginDDNS; }
            set { _loginDDNS = value; }
        }

        /// <summary>
        /// Setting the value it already has does nothing, so no event fires and no file is touched.
        /// </summary>
        public static bool IsSyncPlay
        {
            get { return _isSyncPlay; }
            set
            {
                try
                {
                    if (_isSyncPlay != value)
                    {
                        // The field is updated before the event is raised and the file is written.
                        // A failure in either later step still leaves the new value in place.
                        _isSyncPlay = value;
                        OnIsDisSyncPlayBack(value);
                        // ActiveIndex is written only when sync is turned off, as -1. Turning sync
                        // on leaves the stored ActiveIndex unchanged.
                        int activeIndex = 0;
                        if (!value)
                            activeIndex = -1;
                        string layoutXML = FileManager.GetUserConfigFileName("Layout.xml");
                        // If the user's Layout.xml does not exist, nothing is saved and only the
                        // in-memory flag and the event take effect.
                        if (System.IO.File.Exists(layoutXML))
                        {
                            try
                            {
                                XmlNodeInfor info = XmlUtil.GetNode(layoutXML, "TimerSearch");
                                if (info != null)
                                {
                                    // Adds the key when absent and overwrites it otherwise, so
                                    // repeated toggles never add a duplicate Sync entry. Boolean
                                    // ToString stores "True" or "False".
                                    if (!info.Properties.ContainsKey("Sync"))
                                    {
                                        info.Properties.Add("Sync", value.ToString());
                                    }
                                    else
                                    {
                                        info.Properties["Sync"] = value.ToString();
                                    }
                                    // For example, setting the value to false writes Sync="False"
                                    // and ActiveIndex="-1" into the TimerSearch node. Setting it
                                    // to true writes only Sync="True".
                                    if (activeIndex == -1)
                                    {
                                        if (!info.Properties.ContainsKey("ActiveIndex"))
                                        {
                                            info.Properties.Add("ActiveIndex", activeIndex.ToString());
                                        }
                                        else
                                        {
                                            info.Properties["ActiveIndex"] = activeIndex.ToString();
                                        }
                                    }
                                    // The node is written back only when TimerSearch was found. A
                                    // missing node leaves the file untouched.
                                    XmlUtil.UpdateNode(layoutXML, "TimerSearch", info);
                                }
                            }
                            catch (Exception exception)
                            {
                                Outputer.WriteLog("[Alex.Lin@Environments]", exception);
                            }
                        }

                    }

                }
                catch (Exception exception)
                {
                    Outputer.WriteLine("[Alex.Lin@Environments]", exception);
                }

            }
        }
        /// <summary>
        /// Read-only flags. Callers cannot enable background play or the mega option through these
        /// properties.
        /// </summary>
        public static bool EnablePlayInBackground { get { return _enablePlayInBackground; } }

        public static bool EnableMega { get { return _enableMega; } }
        #endregion
    }

    #endregion
}
