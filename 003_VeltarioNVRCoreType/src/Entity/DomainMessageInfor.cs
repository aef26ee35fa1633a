/*
 * Represents a message passed between recorders in a domain: a source, a target, an event kind and
 * a string dictionary of payload values. The event has no setter. It changes only through
 * SetMessageEvent, which turns a textual event name into a DomainMessageType. Payload values such
 * as the sender's address are read from MessageData after it has been filled.
 */
using System;
using System.Collections.Generic;
using Veltario.NVR.CoreType.Enums;

namespace Veltario.NVR.CoreType.Entity
{
    public class DomainMessageInfor
    {
        private string _source;
        public String Source
        {
            get { return _source; }
            set { _source = value; }
        }

        private string _target;
        public String Target
        {
            get { return _target; }
            set { _target = value; }
        }

        /// <summary>
        /// Stays at the enum's default value until SetMessageEvent recognises a name.
        /// </summary>
        private DomainMessageType _event;
        public DomainMessageType Event
        {
            get { return _event; }            
        }

        /// <summary>
        /// Starts empty rather than null, so lookups work on a new message. The setter accepts any
        /// dictionary, and a null one makes GetSenderActionClientIp throw.
        /// </summary>
        private Dictionary<string, string> _messageData = new Dictionary<string, string>();
        public Dictionary<string, string> MessageData
        {
            get
            {
                return _messageData;
            }
            set
            {
                _messageData = value;
            }
        }
        /// <summary>
        /// Lower-cases the name before matching, so "JoinDomain" and "joindomain" both give
        /// NVR_JOIN_DOMAIN. A null name throws at ToLower.
        /// </summary>
        public void SetMessageEvent(string messageEvent)
        {
            switch (messageEvent.ToLower())
            {
                case "joindomain":
                    this._event = DomainMessageType.NVR_JOIN_DOMAIN;
                    break;
                case "exitdomain":
                    this._event = DomainMessageType.NVR_QUIT_DOMAIN;
                    break;
                case "ipchange":
                    this._event = DomainMessageType.DOMAIN_IP_UPDATE;
                    break;
                case "viewupdate":
                    this._event = DomainMessageType.VIEW_UPDATE;
                    break;
                case "tvwallviewconfigupdate":
                    this._event = DomainMessageType.TVWALL_VIEW_UPDATE;
                    break;
                case "videostationconfigupdate":
                    this._event = DomainMessageType.VIDEO_STATION_CONFIG_UPDATE;
                    break;
                case "emapupdate":
                    this._event = DomainMessageType.EMAP_UPDATE;
                    break;
                case "iconsupdate":
                    this._event = DomainMessageType.ICON_UPDATE;
                    break;
                // The plain name and the "_event" suffixed name map to the same state here, and
                // the offline case below works the same way.
                case "online":
                case "online_event":
                    this._event = DomainMessageType.NVR_ONLINE;
                    break;
                case "offline":
                case "offline_event":
                    this._event = DomainMessageType.NVR_OFFLINE;
                    break;
                case "userdelete":
                    this._event = DomainMessageType.USER_DELETE;
                    break;
                case "useredit":
                    this._event = DomainMessageType.USER_UPDAET;
                    break;
                case "userlogin":
                    this._event = DomainMessageType.USER_LOGIN;
                    break;
                case "domainnameupdate":
                    this._event = DomainMessageType.DOMAIN_NAME_UPDATE;
                    break;
                case "addlabel":
                    this._event = DomainMessageType.LABEL_CREATE;
                    break;
                case "editlabel":
                    this._event = DomainMessageType.LABEL_UPDAET;
                    break;
                case "deletelabel":
                    this._event = DomainMessageType.LABEL_DELETE;
                    break;
                case "plugimagesupdate":
                    this._event = DomainMessageType.PLUGIN_IMAGE_UPDATE;
                    break;
                case "userlogout":
                    this._event = DomainMessageType.USER_LOGOUT;
                    break;
                case "nvripchange":
                    this._event = DomainMessageType.NVR_IP_UPDATE;
                    break;
                case "permissionupdate":
                    this._event = DomainMessageType.PERMISSION_UPDATE;
                    break;
                case "logconfigupdate":
                    this._event = DomainMessageType.LOG_CONFIG_UPDATE;
                    break;
                case "alarmmonitorupdate":
                    this._event = DomainMessageType.ALARM_MONITOR_UPDATE;
                    break;
                case "dioareaconfigupdate":
                    this._event = DomainMessageType.DIO_AREA_UPDATE;
                    break;
                // Unrecognised names change nothing, so Event keeps its earlier value, which is
                // the enum default on a new object.
                default:
                    break;
            }
        }

        /// <summary>
        /// Looks up the "selfip" payload entry. When the key is absent, TryGetValue sets the out
        /// value to null, so the caller gets null rather than the empty string it started with.
        /// </summary>
        public string GetSenderActionClientIp()
        {
            string senderIp = "";
            _messageData.TryGetValue("selfip", out senderIp);
            return senderIp;
        }
    }
}
