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
        DIO_AREA_UPDATE
    }
}
