/*
 * Holds application-wide state for the NVR client in static members: class names kept as string
 * constants, startup, config, buffer and database paths, station and domain identifiers, a block
 * of port numbers, the main window handle and forms, the sync player, the database type, and the
 * login and playback state. Because the class is static, each field exists once per application
 * domain and is shared by every caller that touches it. It also publishes many static
 * notifications. Each public event routes subscribe and unsubscribe to a private delegate field
 * with the same name plus Event, and raising an event means invoking that field. Field
 * initializers give the state fields a defined starting value (empty string, zero, null, false,
 * Unlogin, Loop, NA) before any code assigns them.
 */
namespace Veltario.NVR.Common.Biz
{
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;
    using SyncPlayer;

    using Veltario.NVR.CommonLibrary.Event;
    using Veltario.NVR.CoreType.Enums;
    using Veltario.NVR.Common.Forms;
    using Veltario.NVR.Common.Controls;
    using Veltario.NVR.Common.Event;
    using Veltario.NVR.OptimusPrime.Base;

    public static partial class Environments
    {
        #region Constant Field
        /// <summary>
        /// These are const, so the compiler copies each string into every assembly that reads it. A
        /// changed value reaches those assemblies only after they are rebuilt. Each one holds a
        /// namespace-qualified class name as plain text, so the compiler does not check that the
        /// named class exists.
        /// </summary>
        public const string CLASS_DOMAIN_UTIL = "Veltario.NVR.DomainUtility.DomainUtil";
        public const string CLASS_DISPATCHER = "Veltario.NVR.IronHide.Dispatcher";
        public const string CLASS_RECIEVER = "Veltario.NVR.IronHide.Receiver";
        public const string CLASS_IMAGE_FORM = "Veltario.NVR.Modules.CameraManager.Forms.ImageForm";
        public const string CLASS_PATROL_FORM = "Veltario.NVR.Modules.CameraManager.Forms.PatrolForm";
        public const string CLASS_JOYSTICK = "Veltario.NVR.Modules.JoyStickManager.Biz.Joystick";
        public const string CLASS_WIZARD_FORM = "Veltario.NVR.Modules.WizardManager.QuickInstallWizardSmall";
        #endregion

        #region Private Field
        /// <summary>
        /// Empty string rather than null, so a read before assignment yields "" and calling string
        /// methods on it does not throw.
        /// </summary>
        private static string _startupPath = "";
        /// <summary>
        /// Declared public, unlike the private fields around it, so any code can read or replace
        /// this DownControl directly. It has no initializer and starts null.
        /// </summary>
        public static DownControl _dctForVideoClip;
        private static string _configPath = "";
        private static string _bufferPath = "";
        private static string _productSeries = "";
        private static string _stationID = "";
        private static string _domainID = "";
        /// <summary>
        /// Starts null. Code that reads it before assignment gets no DivisionControl.
        /// </summary>
        private static DivisionControl _divisionControl = null;
        private static string _productVersion = "";
        private static string _nvrGroupIp = "";
        /// <summary>
        /// The port fields in this block all start at 0. A read that returns 0 may mean nothing has
        /// assigned that port yet.
        /// </summary>
        private static int _remoteCommunicationPort = 0;
        private static int _localCommunicationPort = 0;
        private static int _internetCommunicationPort = 0;
        private static int _remoteDownloadLogMessagePort = 0;
        private static int _localDownloadLogMessagePort = 0;
        private static int _localDownloadLogDataPort = 0;
        private static int _remoteDownloadLogDataPort = 0;
        private static int _localDataPort = 0;
        private static int _remoteDataPort = 0;
        private static int _dualAudioPort = 0;
        /// <summary>
        /// The loading window, main form and send module start null until assigned.
        /// </summary>
        private static LoadWindow _loadWindow = null;
        /// <summary>
        /// IntPtr.Zero is the null window handle value, so this reads as "no main window" until a
        /// real handle is stored.
        /// </summary>
        private static IntPtr _mainHandle = IntPtr.Zero;
        private static BizFormBase _mainForm = null;
        private static BizFormBase _sendModule = null;

        /// <summary>
        /// Starts null, like the other object references here.
        /// </summary>
        private static SyncPlayer _sync = null;

        /// <summary>
        /// The three database path strings start empty, and _dbType below starts at DBType.NA.
        /// </summary>
        private static string _dbPath = "";
        private static string _cameraDBPath = "";
        private static string _permissionDBPath = "";

        private static DBType _dbType = DBType.NA;

        //for Video Sync
        private static bool _isSyncPlay = false;

        // Global state flag
        private static StateType _systemState = StateType.Unlogin;
        /// <summary>
        /// _systemState just above starts at Unlogin and _videoState at Loop. Both are StateType
        /// fields, so either can hold any StateType value.
        /// </summary>
        private static StateType _videoState = StateType.Loop;
        /// <summary>
        /// Starts null until a ModuleBase is assigned.
        /// </summary>
        private static ModuleBase _MainConsoleManager = null;
        /// <summary>
        /// The login DDNS, input IP and client type strings start empty rather than null.
        /// </summary>
        private static string _loginDDNS = "";
        private static string _loginInputIP = "";
        private static string _clientType = ""; 		
        #endregion

        #region Event Declaration

        /// <summary>
        /// Every event below follows this shape: a private static delegate field, and a public
        /// event whose add and remove apply += and -= to that field. With explicit accessors, C#
        /// does not allow the event name itself to be invoked, so code in this class raises the
        /// event through the field.
        /// </summary>
        private static ListChangedEventHandler LabelListChangedEvent;
        /// <summary>
        /// The event is static, so the field keeps a strong reference to each subscriber's target
        /// object. A form that subscribes and never unsubscribes stays reachable for as long as the
        /// handler remains in the list.
        /// </summary>
        public static event ListChangedEventHandler LabelListChanged
        {
            // Adding the same handler twice puts it in the invocation list twice, so it runs twice
            // each time the field is invoked.
            add { LabelListChangedEvent += value; }
            // Removing a handler that was never added leaves the field unchanged and does not
            // throw. If the same handler was added twice, one removal drops only its last
            // occurrence.
            remove { LabelListChangedEvent -= value; }
        }

        /// <summary>
        /// Plain EventHandler, so subscribers get only a sender and EventArgs, with no payload.
        /// </summary>
        private static EventHandler LoginSystemCompleteEvent;
        public static event EventHandler LoginSystemComplete
        {
            // Handlers run in the order they were added. When the field is invoked directly, an
            // exception thrown by one handler stops the handlers after it.
            add { LoginSystemCompleteEvent += value; }
            // Removing the last handler sets the field back to null, so invoking it afterwards
            // needs a null check.
            remove { LoginSystemCompleteEvent -= value; }
        }

        /// <summary>
        /// Login-server and plain server notifications use separate fields of the same delegate
        /// type. A handler on ServerAdded is not called when LoginServerAddedEvent is invoked, and
        /// the reverse also holds.
        /// </summary>
        private static EventHandlerOfServerInfor LoginServerAddedEvent;
        public static event EventHandlerOfServerInfor LoginServerAdded
        {
            add { LoginServerAddedEvent += value; }
            remove { LoginServerAddedEvent -= value; }
        }

        private static EventHandlerOfServerInfor ServerAddedEvent;
        public static event EventHandlerOfServerInfor ServerAdded
        {
            add { ServerAddedEvent += value; }
            remove { ServerAddedEvent -= value; }
        }

        private static EventHandlerOfServerInfor LoginServerRemovedEvent;
        public static event EventHandlerOfServerInfor LoginServerRemoved
        {
            add { LoginServerRemovedEvent += value; }
            remove { LoginServerRemovedEvent -= value; }
        }

        private static EventHandlerOfServerInfor ServerRemovedEvent;
        public static event EventHandlerOfServerInfor ServerRemoved
        {
            add { ServerRemovedEvent += value; }
            remove { ServerRemovedEvent -= value; }
        }


        /// <summary>
        /// Carries a boolean through EventHandlerOfBoolean.
        /// </summary>
        private static EventHandlerOfBoolean RemoveNVRChangeneedLoadOnServerForTimeSearchEvent;
        public static event EventHandlerOfBoolean RemoveNVRChangeneedLoadOnServerForTimeSearch
        {
            add { RemoveNVRChangeneedLoadOnServerForTimeSearchEvent += value; }
            remove { RemoveNVRChangeneedLoadOnServerForTimeSearchEvent -= value; }
        }
        
        /// <summary>
        /// Updated, camera-loaded and online-status changes each have their own field. A subscriber
        /// must attach to each one it wants, even though all of them share the server delegate
        /// type.
        /// </summary>
        private static EventHandlerOfServerInfor ServerUpdatedEvent;
        public static event EventHandlerOfServerInfor ServerUpdated
        {
            add { ServerUpdatedEvent += value; }
            remove { ServerUpdatedEvent -= value; }
        }

        private static EventHandlerOfServerInfor ServerOfCameraLoadedEvent;
        public static event EventHandlerOfServerInfor ServerOfCameraLoaded
        {
            add { ServerOfCameraLoadedEvent += value; }
            remove { ServerOfCameraLoadedEvent -= value; }
        }

        private static EventHandlerOfServerInfor ServerOnlineStatusChangedEvent;
        public static event EventHandlerOfServerInfor ServerOnlineStatusChanged
        {
            add { ServerOnlineStatusChangedEvent += value; }
            remove { ServerOnlineStatusChangedEvent -= value; }
        }

        /// <summary>
        /// Camera updates, additions, deletions and the time-search click all share
        /// EventHandlerOfCameraInfor, so one method can serve any of them.
        /// </summary>
        private static EventHandlerOfCameraInfor CameraUpdatedEvent;
        public static event EventHandlerOfCameraInfor CameraUpdated
        {
            add { CameraUpdatedEvent += value; }
            remove { CameraUpdatedEvent -= value; }
        }

        private static EventHandlerOfCameraInfor CameraAddedEvent;
        public static event EventHandlerOfCameraInfor CameraAdded
        {
            add { CameraAddedEvent += value; }
            remove { CameraAddedEvent -= value; }
        }

        private static EventHandlerOfCameraInfor TimeSearchCameraClickEvent;
        public static event EventHandlerOfCameraInfor TimeSearchCameraClick
        {
            add { TimeSearchCameraClickEvent += value; }
            remove { TimeSearchCameraClickEvent -= value; }
        }

        private static EventHandlerOfCameraInfor CameraDeletedEvent;
        public static event EventHandlerOfCameraInfor CameraDeleted
        {
            add { CameraDeletedEvent += value; }
            remove { CameraDeletedEvent -= value; }
        }

        /// <summary>
        /// Batch additions use EventHandlerOfObject rather than the camera delegate, so CameraAdded
        /// handlers cannot be attached here unless their signature matches.
        /// </summary>
        private static EventHandlerOfObject CameraBatchAddedEvent;
        public static event EventHandlerOfObject CameraBatchAdded
        {
            add { CameraBatchAddedEvent += value; }
            remove { CameraBatchAddedEvent -= value; }
        }

        /// <summary>
        /// The three IO device events carry an object payload through EventHandlerOfObject.
        /// </summary>
        private static EventHandlerOfObject IODeviceAddedEvent;
        public static event EventHandlerOfObject IODeviceAdded
        {
            add { IODeviceAddedEvent += value; }
            remove { IODeviceAddedEvent -= value; }
        }

        private static EventHandlerOfObject IODeviceEditedEvent;
        public static event EventHandlerOfObject IODeviceEdited
        {
            add { IODeviceEditedEvent += value; }
            remove { IODeviceEditedEvent -= value; }
        }

        private static EventHandlerOfObject IODeviceDeletedEvent;
        public static event EventHandlerOfObject IODeviceDeleted
        {
            add { IODeviceDeletedEvent += value; }
            remove { IODeviceDeletedEvent -= value; }
        }

        /// <summary>
        /// Carries a string through EventHandlerOfString.
        /// </summary>
        private static EventHandlerOfString ClearViewEvent;
        public static event EventHandlerOfString ClearView
        {
            add { ClearViewEvent += value; }
            remove { ClearViewEvent -= value; }
        }

        private static EventHandler CameraIconChangedEvent;
        public static event EventHandler CameraIconChanged
        {
            add { CameraIconChangedEvent += value; }
            remove { CameraIconChangedEvent -= value; }
        }

        private static EventHandler DownloadCameraIconFailureEvent;
        public static event EventHandler DownloadCameraIconFailure
        {
            add { DownloadCameraIconFailureEvent += value; }
            remove { DownloadCameraIconFailureEvent -= value; }
        }

        /// <summary>
        /// Enabling the back-play button has its own field, separate from backPlayClickEvent
        /// further down, though both carry a boolean.
        /// </summary>
        private static EventHandlerOfBoolean BackPlayButtonEnableEvent;
        public static event EventHandlerOfBoolean BackPlayButtonEnable
        {
            add { BackPlayButtonEnableEvent += value; }
            remove { BackPlayButtonEnableEvent -= value; }
        }

        private static EventHandlerOfDomainMessageType DomainUpdatedEvent;
        public static event EventHandlerOfDomainMessageType DomainUpdated
        {
            add { DomainUpdatedEvent += value; }
            remove { DomainUpdatedEvent -= value; }
        }

        /// <summary>
        /// The success notification carries an int, while LoadViewConfigFailure below is a plain
        /// EventHandler with no payload.
        /// </summary>
        private static EventHandlerOfInt LoadViewConfigSuccessEvent;
        public static event EventHandlerOfInt LoadViewConfigSuccess
        {
            add { LoadViewConfigSuccessEvent += value; }
            remove { LoadViewConfigSuccessEvent -= value; }
        }

        private static EventHandler LoadVideoStationConfigSuccessEvent;
        public static event EventHandler LoadVideoStationConfigSuccess
        {
            add { LoadVideoStationConfigSuccessEvent += value; }
            remove { LoadVideoStationConfigSuccessEvent -= value; }
        }

        private static EventHandler LoadPermissionSuccessEvent;
        public static event EventHandler LoadPermissionSuccess
        {
            add { LoadPermissionSuccessEvent += value; }
            remove { LoadPermissionSuccessEvent -= value; }
        }

        private static EventHandler LoadViewConfigFailureEvent;
        public static event EventHandler LoadViewConfigFailure
        {
            add { LoadViewConfigFailureEvent += value; }
            remove { LoadViewConfigFailureEvent -= value; }
        }

        /// <summary>
        /// The success event carries a string and the failure event an int, so the two need
        /// handlers with different signatures.
        /// </summary>
        private static EventHandlerOfString DownloadEmapSuccessEvent;
        public static event EventHandlerOfString DownloadEmapSuccess
        {
            add { DownloadEmapSuccessEvent += value; }
            remove { DownloadEmapSuccessEvent -= value; }
        }
        private static EventHandlerOfInt DownloadEmapFailureEvent;
        public static event EventHandlerOfInt DownloadEmapFailure
        {
            add { DownloadEmapFailureEvent += value; }
            remove { DownloadEmapFailureEvent -= value; }
        }

        /// <summary>
        /// Same success/failure pairing as the e-map download: a string on success, an int on
        /// failure.
        /// </summary>
        private static EventHandlerOfString DownloadPlugImageSuccessEvent;
        public static event EventHandlerOfString DownloadPlugImageSuccess
        {
            add { DownloadPlugImageSuccessEvent += value; }
            remove { DownloadPlugImageSuccessEvent -= value; }
        }
        private static EventHandlerOfInt DownloadPlugImageFailureEvent;
        public static event EventHandlerOfInt DownloadPlugImageFailure
        {
            add { DownloadPlugImageFailureEvent += value; }
            remove { DownloadPlugImageFailureEvent -= value; }
        }

        /// <summary>
        /// ViewAdded, ViewDeleted and viewLoaded use EventHandlerOfViewInfor, but ViewUpdated uses
        /// ViewUpdateEventHandler, so their handlers are not interchangeable unless the signatures
        /// match.
        /// </summary>
        private static EventHandlerOfViewInfor ViewAddedEvent;
        public static event EventHandlerOfViewInfor ViewAdded
        {
            add { ViewAddedEvent += value; }
            remove { ViewAddedEvent -= value; }
        }

        private static ViewUpdateEventHandler ViewUpdatedEvent;
        public static event ViewUpdateEventHandler ViewUpdated
        {
            add { ViewUpdatedEvent += value; }
            remove { ViewUpdatedEvent -= value; }
        } 

        /// <summary>
        /// Plain EventHandler with no payload.
        /// </summary>
        private static EventHandler ViewUpdatedFailEvent;
        public static event EventHandler ViewUpdatedFail
        {
            add { ViewUpdatedFailEvent += value; }
            remove { ViewUpdatedFailEvent -= value; }
        }

        private static EventHandlerOfViewInfor ViewDeletedEvent;
        public static event EventHandlerOfViewInfor ViewDeleted
        {
            add { ViewDeletedEvent += value; }
            remove { ViewDeletedEvent -= value; }
        }

        /// <summary>
        /// Added, updated and deleted sequences share EventHandlerOfSequenceInfor, while
        /// SequenceListUpdated uses EventHandlerOfViewSequenceInfor.
        /// </summary>
        private static EventHandlerOfSequenceInfor SequenceAddedEvent;
        public static event EventHandlerOfSequenceInfor SequenceAdded
        {
            add { SequenceAddedEvent += value; }
            remove { SequenceAddedEvent -= value; }
        }

        private static EventHandlerOfSequenceInfor SequenceUpdatedEvent;
        public static event EventHandlerOfSequenceInfor SequenceUpdated
        {
            add { SequenceUpdatedEvent += value; }
            remove { SequenceUpdatedEvent -= value; }
        }

        private static EventHandlerOfViewSequenceInfor SequenceListUpdatedEvent;
        public static event EventHandlerOfViewSequenceInfor SequenceListUpdated
        {
            add { SequenceListUpdatedEvent += value; }
            remove { SequenceListUpdatedEvent -= value; }
        }

        private static EventHandlerOfSequenceInfor SequenceDeletedEvent;
        public static event EventHandlerOfSequenceInfor SequenceDeleted
        {
            add { SequenceDeletedEvent += value; }
            remove { SequenceDeletedEvent -= value; }
        }

        /// <summary>
        /// Login and logout carry a string through EventHandlerOfString.
        /// </summary>
        private static EventHandlerOfString AccountLoginEvent;
        public static event EventHandlerOfString AccountLogin
        {
            add { AccountLoginEvent += value; }
            remove { AccountLoginEvent -= value; }
        }

        private static EventHandlerOfString AccountLogoutEvent;
        public static event EventHandlerOfString AccountLogout
        {
            add { AccountLogoutEvent += value; }
            remove { AccountLogoutEvent -= value; }
        }
        //NVR目前是Client端，需要logout出Server
        private static EventHandlerOfServerInfor LogoutNVRServerEvent;
        /// <summary>
        /// Carries the server information through EventHandlerOfServerInfor.
        /// </summary>
        public static event EventHandlerOfServerInfor LogoutNVRServer
        {
            add { LogoutNVRServerEvent += value; }
            remove { LogoutNVRServerEvent -= value; }
        }

        /// <summary>
        /// The domain logout and the save of the time-search play time are separate EventHandler
        /// fields. Invoking one does not run handlers attached to the other.
        /// </summary>
        private static EventHandler LogoutDomainServerEvent;
        public static event EventHandler LogoutDomainServer
        {
            add { LogoutDomainServerEvent += value; }
            remove { LogoutDomainServerEvent -= value; }
        }
        private static EventHandler LogoutDomainServerSaveTimeSearchPlayTimeEvent;
        public static event EventHandler LogoutDomainServerSaveTimeSearchPlayTime
        {
            add { LogoutDomainServerSaveTimeSearchPlayTimeEvent += value; }
            remove { LogoutDomainServerSaveTimeSearchPlayTimeEvent -= value; }
        }
        /// <summary>
        /// From here on, several event names start lowercase. Subscribers must use them exactly as
        /// declared.
        /// </summary>
        private static EventHandler trialOutDayEvent;
        public static event EventHandler trialOutDay
        {
            add { trialOutDayEvent += value; }
            remove { trialOutDayEvent -= value; }
        }
        private static EventHandlerOfBoolean backPlayClickEvent;
        public static event EventHandlerOfBoolean backPlayClick
        {
            add { backPlayClickEvent += value; }
            remove { backPlayClickEvent -= value; }
        }
        private static EventHandlerOfViewInfor viewLoadedEvent;
        public static event EventHandlerOfViewInfor viewLoaded
        {
            add { viewLoadedEvent += value; }
            remove { viewLoadedEvent -= value; }
        }
        /// <summary>
        /// Carries a boolean through EventHandlerOfBoolean.
        /// </summary>
        private static EventHandlerOfBoolean isContinueSSTimerEvent;
        public static event EventHandlerOfBoolean isContinueSSTimer
        {
            add { isContinueSSTimerEvent += value; }
            remove { isContinueSSTimerEvent -= value; }
        }
        private static EventHandlerOfBoolean isLiveViewEvent;
        public static event EventHandlerOfBoolean isLiveView
        {
            add { isLiveViewEvent += value; }
            remove { isLiveViewEvent -= value; }
        }
        /// <summary>
        /// pageChanged and SetFullPtzPage both carry an int through EventHandlerOfInt, but they are
        /// separate fields.
        /// </summary>
        private static EventHandlerOfInt pageChangedEvent;
        public static event EventHandlerOfInt pageChanged
        {
            add { pageChangedEvent += value; }
            remove { pageChangedEvent -= value; }
        }
        private static EventHandlerOfInt SetFullPtzPageEvent;
        public static event EventHandlerOfInt SetFullPtzPage
        {
            add { SetFullPtzPageEvent += value; }
            remove { SetFullPtzPageEvent -= value; }

        }
        /// <summary>
        /// Carries a string through EventHandlerOfString. Like every event here, it stays null
        /// until something subscribes.
        /// </summary>
        private static EventHandlerOfString NVRExitDomainEvent;
        public static event EventHandlerOfString NVRExitDomain
        {
            add { NVRExitDomainEvent += value; }
            remove { NVRExitDomainEvent -= value; }
        }
        #endregion
    }
}
