/*
 * Names the messages passed between the domain console, the domain and clients, and each member's
 * summary gives its direction. The messages cover NVRs joining, leaving, changing address and
 * going online or offline, and changes to the domain's address and name. They also cover updates
 * to shared views, TV wall, e-map, icons, labels, plug-in images, permissions, log and alarm
 * settings, user account and session events, and the request for NVRs.
 */
using System;

namespace Veltario.NVR.CoreType.Enums
{
    /// <summary>
    /// Values are implicit and count from 0 in declaration order: NVR_JOIN_DOMAIN is 0, VIEW_UPDATE
    /// 7, USER_LOGOUT 19 and DIO_AREA_UPDATE 24. Related members are not adjacent, since
    /// USER_LOGOUT follows PLUGIN_IMAGE_UPDATE rather than USER_LOGIN (14). A member added anywhere
    /// but the end therefore shifts every later value, and code that stores or compares these as
    /// numbers sees them change.
    /// </summary>
    public enum DomainMessageType
    {
        /// <summary>
        /// Domain console->Domain
        /// </summary>
        NVR_JOIN_DOMAIN,
        /// <summary>
        /// Domain Console->Domain
        /// </summary>
        NVR_QUIT_DOMAIN,
        /// <summary>
        /// Domain Console->Domain
        /// </summary>
        NVR_IP_UPDATE,
        /// <summary>
        /// Domain->Domain Console
        /// </summary>
        NVR_ONLINE,
        /// <summary>
        /// Domain->Domain Console
        /// </summary>
        NVR_OFFLINE,

        /// <summary>
        /// Domain Console->Domain
        /// </summary>
        DOMAIN_IP_UPDATE,
        /// <summary>
        /// Domain Console->Domain
        /// </summary>
        DOMAIN_NAME_UPDATE,
        /// <summary>
        /// Client->domain & Domain->Client(including another client)
        /// </summary>
        VIEW_UPDATE,
        /// <summary>
        /// Client->Domain & Domain->All Client
        /// </summary>
        TVWALL_VIEW_UPDATE,
        /// <summary>
        /// Client->Domain & Domain->All Client
        /// </summary>
        VIDEO_STATION_CONFIG_UPDATE,
        /// <summary>
        /// Client->domain & Domain->Client(including another client)
        /// </summary>
        EMAP_UPDATE,
        /// <summary>
        /// Client->domain & Domain->Client(including another client)
        /// </summary>
        ICON_UPDATE,
        /// <summary>
        /// Client->Domain & Domain->All Client
        /// </summary>
        USER_UPDAET,
        /// <summary>
        /// Client->Domain & Domain->All Client
        /// </summary>
        USER_DELETE,
        /// <summary>
        /// Client->Domain & Domain->All Client
        /// </summary>
        USER_LOGIN,

        /// <summary>
        /// Client->domain & Domain->Client(including another client)
        /// </summary>
        LABEL_CREATE,
        /// <summary>
        /// Client->Domain & Domain->All Client
        /// </summary>
        LABEL_UPDAET,
        /// <summary>
        /// Client->Domain & Domain->All Client
        /// </summary>
        LABEL_DELETE,

        /// <summary>
        /// Client->domain & Domain->Client(including another client)
        /// </summary>
        PLUGIN_IMAGE_UPDATE,

        /// <summary>
        /// Client->Domain & Domain->All Client
        /// </summary>
        USER_LOGOUT,

        /// <summary>
        /// Domain Console->Domain
        /// </summary>
        GET_NVRS,

        /// <summary>
        /// Client->domain & Domain->Client(including another client)
        /// </summary>
        PERMISSION_UPDATE,

        /// <summary>
        /// Client->domain & Domain->Client(including another client)
        /// </summary>
        LOG_CONFIG_UPDATE,

        /// <summary>
        /// Client->domain & Domain->Client(including another client)
        /// </summary>
        ALARM_MONITOR_UPDATE,

        /// <summary>
        /// Client->domain & Domain->Client(including another client)
        /// </summary>
        DIO_AREA_UPDATE,
        NVRIPChange = NVR_IP_UPDATE,
        NVROnOffLine = NVR_ONLINE,
        ChangeDomainIP = DOMAIN_IP_UPDATE,
        Download_View = VIEW_UPDATE,
        Download_TVWall_View = TVWALL_VIEW_UPDATE,
        Download_VideoStation_File = VIDEO_STATION_CONFIG_UPDATE,
        Download_Camera_Icon = ICON_UPDATE,
        UpdateUser = USER_UPDAET,
        DeleteUser = USER_DELETE,
        UserLogInMachine = USER_LOGIN,
        AddNoteLabel = LABEL_CREATE,
        UpdateNoteLabel = LABEL_UPDAET,
        DeleteNoteLabel = LABEL_DELETE,
        UploadPlugImageSuccess = PLUGIN_IMAGE_UPDATE, Download_PlugIn_File = PLUGIN_IMAGE_UPDATE,
        Download_Permission = PERMISSION_UPDATE,
        Download_ServerLog_File = LOG_CONFIG_UPDATE,
        Download_AlarmMonitor_File = ALARM_MONITOR_UPDATE,
        Download_DIOArea = DIO_AREA_UPDATE,
        AddUser = 25,
        UpdateEventLinking = 26,
        UpdateGroupMask = 27,
        NVRChangeName = 28,
        MutilLoginUser = 29,
        Setup = 30,
        SPOT = 31
    }
}
