/*
 * Acts as the base main-console form: it holds the current camera, server and IO device selection,
 * and reacts to the domain server. DomainMessageProcess sorts each domain event by type. Note
 * label changes ask the user first, user and linking changes are forwarded to Environments, and
 * NVR state or IP events log the server out or back in and can rewrite the domain address in the
 * user config files. LoginSystem sets _isLogin and starts at most one background thread that
 * checks the domain about every ten seconds. After six failed checks in a row it logs out the
 * logged-in NVR servers and starts a five-second retry timer, loginDoMain, which logs back in to
 * the domain and then to the servers. The shared flags _isLogin, _domainOfflineCount, loginTime
 * and Environments.DomainOffline tie these steps together, and the two bulk login and logout
 * methods hop onto the UI thread through Environments.MainForm.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Diagnostics;
using System.Windows.Forms;
using System.Net.Sockets;
using System.Net;
using Veltario.NVR.CommonLibrary.Entity;
using Veltario.NVR.CommonLibrary.Utility;
using Veltario.NVR.CommonLibrary.Biz;
using Veltario.NVR.CoreType.Entity;
using Veltario.NVR.CoreType.Enums;
using Veltario.NVR.OptimusPrime.Base;
using Veltario.NVR.Common.Utility;
using omnicomLib;
using Timer = System.Windows.Forms.Timer;
using System.Timers;

namespace Veltario.NVR.Common.Biz
{
    /// <summary>
    /// Derived consoles override the virtual hooks below (EmbedModule, UpdateFunctions,
    /// InitializeMainConsole), which do nothing here, and inherit the domain message and heartbeat
    /// handling.
    /// </summary>
    public class MainConsoleBase : BizFormBase, IMainConsoleBase
    {
        #region Members
        const int SEARCH_INTERVAL = 10;//second
        /// <summary>
        /// Number of failed domain checks in a row that triggers the bulk NVR logout. Each check is
        /// followed by a 10 s sleep, so the sixth failure comes about 50 s after the first, plus
        /// the time the checks take.
        /// </summary>
        const int MAXIMNUM_OFFLINE_DOMAIN = 6;
        /// <summary>
        /// authority camera id
        /// </summary>
        private int _cameraId = -1;
        /// <summary>
        /// authority server ID camera
        /// </summary>
        private string _currentServerId;

        /// <summary>
        /// current IO device information
        /// </summary>
        private IODeviceInfor _ioDeviceInfor = null;
        /// <summary>
        /// Authority IO device id
        /// </summary>
        private int _ioDeviceId = -1;
        /// <summary>
        /// Connections held here are destroyed by tmrLogout_Tick, which then clears the list and
        /// sets it to null.
        /// </summary>
        private List<ServerInfor> _nvrQueue = null;
        private Timer _tmrHeartBeat = null;
        /// <summary>
        /// Fired once: its tick handler stops it before tearing down _nvrQueue.
        /// </summary>
        private Timer _tmrLogout = null;
        /// <summary>
        /// Written only by the domain heartbeat thread. It goes back to zero after any successful
        /// check and after the bulk logout.
        /// </summary>
        private int _domainOfflineCount = 0;
        /// <summary>
        /// Set by LoginSystem and cleared by LogoutSystem. While it is false, the domain heartbeat
        /// thread just sleeps in 10 s steps and makes no checks.
        /// </summary>
        private bool _isLogin = false;
        /// <summary>
        /// ThreadFunctionNVRHeartBeat sets this back to null when it ends.
        /// </summary>
        private Thread _tNVRHeartBeat = null;

        /// <summary>
        /// Created only while null and never reset, so the heartbeat methods start at most one
        /// domain heartbeat thread for the life of the form.
        /// </summary>
        private Thread _tDomainHeartBeat=null;
        /// <summary>
        /// Not null only while the domain login retry runs. While it exists, the heartbeat thread
        /// skips its checks so failures are not counted during the reconnect.
        /// </summary>
        private System.Timers.Timer loginTime;
        #endregion
        public string CurrentServerId
        {
            get { return _currentServerId; }
            set { _currentServerId = value; }
        }

        /// <summary>
        /// Plain field-backed selection properties with no checks. The camera and IO device ids
        /// stay -1 until something sets them.
        /// </summary>
        public int CurrentCameraId
        {
            get { return _cameraId; }
            set { _cameraId = value; }
        }

        public IODeviceInfor CurrentIODeviceInfor
        {
            get { return _ioDeviceInfor; }
            set { _ioDeviceInfor = value; }
        }

        public int CurrentIODeviceId
        {
            get { return _ioDeviceId; }
            set { _ioDeviceId = value; }
        }
        /// <summary>
        /// Empty virtual hook. Derived consoles supply the behavior.
        /// </summary>
        public virtual void EmbedModule(ModuleBase module, bool isEmbed)
        {
        }

        public virtual void UpdateFunctions(params FunctionInfor[] funcs)
        {
        }

        /// <summary>
        /// Does nothing when no domain is logged in. Otherwise it marks the console as logged in
        /// and makes sure the domain heartbeat thread is running.
        /// </summary>
        public virtual void LoginSystem()
        {
            var time = DateTime.Now;
            Outputer.WriteLine("[ALAN.PARK@MainConsoleBase]", "tmrHeartBeart_Tick at {0}.", time.ToString("yyyy-MM-dd HH:mm:ss:ms"));
            // Checked before the lock because lock on a null reference throws
            // ArgumentNullException. The check is repeated inside the lock.
            if (Environments.LoginDomain == null) return;
            lock (Environments.LoginDomain)
            {
                if (Environments.LoginDomain != null)
                {
                    _isLogin = true;
                    // A later login reuses the existing thread, which picks up again once _isLogin
                    // is true.
                    if (_tDomainHeartBeat == null)
                    {
                        _tDomainHeartBeat = new Thread(ThreadFunctionDomainHeartBeat);
                        _tDomainHeartBeat.IsBackground = true;
                        _tDomainHeartBeat.Start();
                    }
                }
            }
        }

        /// <summary>
        /// Kills every running process whose name, in lower case, equals the literal below, so the
        /// match ignores case. Clearing _isLogin does not end the heartbeat thread; it only makes
        /// the thread idle at the top of its next loop.
        /// </summary>
        public virtual void LogoutSystem()
        {
            Process[] ps = null;
            ps = Process.GetProcesses();
            string name = "floatingwindow";
            foreach (Process p in ps)
            {
                if (name == p.ProcessName.ToLower())
                {
                    p.Kill();
                }
            }
            _isLogin = false;
        }

        /// <summary>
        /// Runs only while a domain is logged in. Any exception in the body, including a failed
        /// cast of message, is logged and swallowed, so steps already done for that message are not
        /// undone.
        /// </summary>
        public override void DomainMessageProcess(object message)
        {
            try{
                if (Environments.LoginDomain != null)
                {
                    if (message != null)
                    {
                        DomainMessageInfor msg = (DomainMessageInfor)message;
                        if (msg == null) return;
                        // Holds the text resource id for the confirmation box. It stays -1 for
                        // events that show no box.
                        int resourceId = -1;

                        switch (msg.Event)
                        {
                            case DomainMessageType.AddNoteLabel:
                            case DomainMessageType.UpdateNoteLabel:
                            case DomainMessageType.DeleteNoteLabel:
                                NoteLabelInfor label = new NoteLabelInfor();
                                label.LabelId = Convert.ToUInt32(msg.MessageData["id"]);
                                string _labelName;
                                // The label name is optional. When the key is missing, _labelName
                                // is null and only the id is used.
                                if (msg.MessageData.TryGetValue("label", out _labelName)) label.LabelName = _labelName;
                                // An add event for a name already in the local list stops here
                                // with no prompt. For example, if "Entrance" is already local, an
                                // add of "Entrance" is ignored. Update and delete events never
                                // stop here.
                                foreach (NoteLabelInfor nli in Environments.NoteLabelList)
                                {
                                    if (msg.Event == DomainMessageType.AddNoteLabel && nli.LabelName == _labelName)
                                    {
                                        return;
                                    }
                                }
                                // Each branch changes local data only when the user answers Yes.
                                // Delete needs only the id.
                                if (msg.Event == DomainMessageType.AddNoteLabel)
                                {
                                    resourceId = 1528; // 1528	L	Note Label [MESSAGE] has been add to domian, Do you want to syn the note label from domain ?
                                    DialogResult result = AlarmBox.Show(resourceId, AlarmType.Information);
                                    if (result == DialogResult.Yes) { Environments.AddNoteLabel(label); }
                                }
                                else if (msg.Event == DomainMessageType.UpdateNoteLabel)
                                {
                                    resourceId = 1529; // 1529	L	Note Label [MESSAGE] has been update to domian, Do you want to syn the note label from domain ?
                                    DialogResult result = AlarmBox.Show(resourceId, AlarmType.Information);
                                    if (result == DialogResult.Yes) { Environments.UpdateNoteLabel(label); }
                                }
                                else if (msg.Event == DomainMessageType.DeleteNoteLabel)
                                {
                                    resourceId = 1530; // 1530	L	Note Label [MESSAGE] has been delete to domian, Do you want to syn the note label from domain ?
                                    DialogResult result = AlarmBox.Show(resourceId, AlarmType.Information);
                                    if (result == DialogResult.Yes) { Environments.DeleteNoteLabel(label.LabelId); }
                                }
                                break;
                            case DomainMessageType.AddUser:
                            case DomainMessageType.DeleteUser:
                            case DomainMessageType.UpdateUser://在多任务进程中,接收到Domain吐出来的信息后,判断当前的服务器是否与Domain是在同一台机器上
                                // User changes are queued and announced only when
                                // isNeedToSyncDomainData judges that the sender machine needs it.
                                if (isNeedToSyncDomainData(msg))
                                {
                                    Environments.AddDomainMessage(msg);
                                    Environments.OnDomainUpdated(msg.Event);
                                }
                            	break;
                            case DomainMessageType.UpdateEventLinking:
                            case DomainMessageType.UpdateGroupMask:
                                // Linking and group mask changes are always queued, and then
                                // Environments raises the updated event for that type.
                                Environments.AddDomainMessage(msg);
                                Environments.OnDomainUpdated(msg.Event);
                            	break;
                            case DomainMessageType.NVRChangeName: //nvr server change name
                                string deviceIP = "";
                                string nvrServerId = msg.MessageData["ip"];
                                if (msg.MessageData.ContainsKey("mid"))
                                {
                                    deviceIP = msg.MessageData["mid"];
                                }
                                if (nvrServerId != "127.0.0.1" && SystemUtil.IpIsLocal(nvrServerId))
                                {
                                    nvrServerId = "127.0.0.1";
                                }
                                else if (nvrServerId == "127.0.0.1")
                                {
                                    if (!SystemUtil.IpIsLocal(Environments.LoginDomain.DomainIp))
                                    {
                                        if (Environments.AccessServerType == AccessServerType.VPN)
                                            nvrServerId = Environments.LoginDomain.DomainIp;
                                    }
                                }
                                // Without a "mid" entry, the server id is looked up from the
                                // adjusted address.
                                if (string.IsNullOrEmpty(deviceIP))
                                    deviceIP = Environments.GetServerId(nvrServerId);
                                // The exit event is raised even when no id was found. Removal and
                                // the console function refresh that follows need a non-empty id
                                // only for the removal.
                                Environments.OnNVRExitDomain(deviceIP);
                                if (!string.IsNullOrEmpty(deviceIP))
                                    Environments.RemoveServer(deviceIP);
                                Environments.OmChangeAddNVRFunctionStatusInConsole();
                                break;
                            case DomainMessageType.UserLogInMachine://多机域紫用户登录
                                // Passes only the user name on. Handlers of the event decide what
                                // to do with it.
                                string user = msg.MessageData["user"];
                                Environments.OnUserLogInOtherMachine(user);
                                break;
                            case DomainMessageType.NVRIPChange:  //nvr server ip change
                            case DomainMessageType.NVROnOffLine:
                            case DomainMessageType.NVR_OFFLINE:
                                // Only NVR_OFFLINE counts as offline. The IP change and
                                // on/off-line events are both handled as online.
                                bool isOnline = msg.Event != DomainMessageType.NVR_OFFLINE;
                                string deviceId = msg.MessageData["nvrmid"];
                                string ip = msg.MessageData["ip"];
                                Outputer.WriteLog("[Ben.Hart@MainConsoleBase]", "NVR serverId {0} {1}", deviceId, msg.Event.ToString());
                                ServerInfor serInfor = Environments.GetServerInfor(deviceId);
                                // An unknown server puts the system into the error state and
                                // raises OnSystemState(1) before giving up on the message.
                                if (serInfor == null)
                                {
                                    Environments.systemStateType = StateType.Error;
                                    Environments.OnSystemState(1);
                                    Outputer.WriteLog("[Ben.Hart@MainConsoleBase]", "There is no NVR {0}", deviceId);
                                    return;
                                }
                                //////////////////for dual channel use
                                if (ip != "127.0.0.1" && SystemUtil.IpIsLocal(ip))
                                {
                                    ip = "127.0.0.1";
                                }
                                else if (ip == "127.0.0.1")
                                {
                                    if (!SystemUtil.IpIsLocal(Environments.LoginDomain.DomainIp))
                                    {
                                        if (Environments.AccessServerType == AccessServerType.VPN)
                                            ip = Environments.LoginDomain.DomainIp;
                                    }
                                }
                                // When the server and the domain are judged to be on the same
                                // machine or link, the domain IP becomes this address. It is then
                                // saved to the selected child of the Domain node in
                                // ServerConfig.xml and to the domain node in SystemConfig.xml.
                                bool isLocal = SystemUtil.CheckNVRServerAndDomainIsInOne(Environments.LoginDomain.DomainIp, ip, Environments.LocalIPWhenLogin);
                                if (isLocal)
                                {
                                    ///是同一网Link
                                    Environments.LoginDomain.DomainIp = ip;
                                    string serverFile = FileManager.GetUserConfigFileName("ServerConfig.xml");
                                    XmlNodeInfor domainServer = XmlUtil.GetNode(serverFile, "Domain");
                                    if (domainServer != null)
                                    {
                                        // The "selected" property is the index of the child entry
                                        // that gets the new address. Other entries are left as
                                        // they are.
                                        int selectedIndex = Convert.ToInt32(domainServer.Properties["selected"]);
                                        for (int index = 0; index < domainServer.ChildNodes.Count; index++)
                                        {
                                            if (index == selectedIndex)
                                            {
                                                domainServer.ChildNodes[index].Properties["ip"] = Environments.LoginDomain.DomainIp.ToString();
                                            }
                                        }
                                    }
                                    XmlUtil.UpdateNode(serverFile, "Domain", domainServer);

                                    XmlNodeInfor xmlNode = XmlUtil.GetNode(FileManager.GetUserConfigFileName("SystemConfig.xml"), "domain");
                                    xmlNode.NodeValue = Environments.LoginDomain.DomainIp;
                                    XmlUtil.UpdateNode(FileManager.GetUserConfigFileName("SystemConfig.xml"), "domain", xmlNode);
                                }
                                // An offline event logs the server out. An online event tries a
                                // relogin.
                                if (!isOnline)
                                {
                                    SystemUtil.LogoutNVRServer(deviceId);
                                    Outputer.WriteLog("[Ben.Hart]", "NVR Server Offline logout server {0}", deviceId);
                                }
                                else
                                {
                                    ServerInfor ser = Environments.GetLoginServer(deviceId);
                                    // Starts as alive. With no open connection it stays 1, so a
                                    // server with no current session is always logged in again.
                                    uint isAlive = 1;
                                    if (ser != null && ser.ServerConnect != null)
                                    {
                                        nvrServer server = ser.ServerConnect;
                                        UInt32 a = 0;
                                        UInt32 b = 0;
                                        ((InvrServer)server).Dispatch(ref isAlive, 0, 0, 0, ref a, ref b);
                                    } 
                                    // While the domain is marked offline, a dead answer is
                                    // overridden and the relogin is still tried.
                                    if (isAlive == 0 && Environments.DomainOffline)
                                    {
                                        isAlive = 1;
                                    }
                                    if (isAlive != 0)
                                    {
                                        ServerInfor server = Environments.GetServerInfor(deviceId);
                                        // Logs in with the stored account credentials. The return
                                        // code is only logged.
                                        int ret = SystemUtil.LoginNVRServer(ref server, Environments.LoginAccount.UserName, Environments.LoginAccount.Password, true, true);
                                        Outputer.WriteLog("[Ben.Hart]", "NVR Server Online Relogin server {0} ret {1}", deviceId, ret);
                                    }
                                }
                                // The stored status is updated first. Then the record gets the
                                // adjusted address, and the change event is raised so listeners
                                // see both.
                                Environments.UpdateServerInfor(deviceId, isOnline);
                                ServerInfor serverInfor = Environments.GetServerInfor(deviceId);
                                serverInfor.ServerIp = ip;
                                Environments.OnNVRIPChange(serverInfor);
                                // For the two listed series names, the state is Normal only if the
                                // server is online and every known server is logged in. For
                                // example, with 3 servers and 2 logged in, the state is Error and
                                // OnSystemState(1) is raised.
                                if (Environments.SeriesName == "SMR" || Environments.SeriesName == "NVR")
                                {
                                    int logout = 0;
                                    if (!isOnline)
                                    {
                                        logout = 1;
                                        Environments.systemStateType = StateType.Error;
                                    }
                                    else
                                    {
                                        if (Environments.AllServers.Count == Environments.LoginServers.Count)
                                        { Environments.systemStateType = StateType.Normal; }
                                        else
                                        {
                                            logout = 1;
                                            Environments.systemStateType = StateType.Error;
                                        }
                                    }
                                    Environments.OnSystemState(logout);
                                }
                                break;
                            case DomainMessageType.ChangeDomainIP:  //change domain server ip
                                // This event names the server by "mid". Unlike the state events
                                // above, an unknown server here is only logged and the system
                                // state is left alone.
                                string nvrId = msg.MessageData["mid"];
                                Outputer.WriteLog("[Ben.Hart@MainConsoleBase]", "NVR {0} IP Change", nvrId);
                                serInfor = Environments.GetServerInfor(nvrId);
                                if (serInfor == null)
                                {
                                    Outputer.WriteLog("[Ben.Hart@MainConsoleBase]", "There is no NVR {0}", nvrId);
                                    return;
                                }
                                ip = msg.MessageData["ip"];
                                Outputer.WriteLog("[Ben.Hart@MainConsoleBase]", "NVR {0} IP Change To {1}", nvrId, ip);
                                //////////////////for dual channel use
                                if (ip != "127.0.0.1" && SystemUtil.IpIsLocal(ip))
                                {
                                    ip = "127.0.0.1";
                                }
                                else if (ip == "127.0.0.1")
                                {
                                    if (!SystemUtil.IpIsLocal(Environments.LoginDomain.DomainIp))
                                    {
                                        if (Environments.AccessServerType == AccessServerType.VPN)
                                            ip = Environments.LoginDomain.DomainIp;
                                    }
                                }
                                // Same persistence step as for the state events, except that
                                // ServerConfig.xml gets the child nodes written through
                                // UpdateNodes.
                                isLocal = SystemUtil.CheckNVRServerAndDomainIsInOne(Environments.LoginDomain.DomainIp, ip, Environments.LocalIPWhenLogin);
                                if (isLocal)
                                {
                                    ///是同一网LInk
                                    Environments.LoginDomain.DomainIp = ip;
                                    string serverFile = FileManager.GetUserConfigFileName("ServerConfig.xml");
                                    XmlNodeInfor domainServer = XmlUtil.GetNode(serverFile, "Domain");
                                    if (domainServer != null)
                                    {
                                        int selectedIndex = Convert.ToInt32(domainServer.Properties["selected"]);
                                        for (int index = 0; index < domainServer.ChildNodes.Count; index++)
                                        {
                                            if (index == selectedIndex)
                                            {
                                                domainServer.ChildNodes[index].Properties["ip"] = Environments.LoginDomain.DomainIp.ToString();
                                            }
                                        }
                                    }
                                    XmlUtil.UpdateNodes(serverFile, "Domain", domainServer.ChildNodes);

                                    XmlNodeInfor xmlNode = XmlUtil.GetNode(FileManager.GetUserConfigFileName("SystemConfig.xml"), "domain");
                                    xmlNode.NodeValue = Environments.LoginDomain.DomainIp;
                                    XmlUtil.UpdateNode(FileManager.GetUserConfigFileName("SystemConfig.xml"), "domain", xmlNode);
                                }
                                // The server record is updated with the adjusted address and then
                                // announced.
                                serInfor.ServerIp = ip;
                                Environments.UpdateServerInfor(serInfor);
                                Environments.OnNVRIPChange(serInfor);
                                break;
                            case DomainMessageType.MutilLoginUser://多机域紫用户登录
                                string noticeUser = msg.MessageData["user"];

                                // Acts only when the notice is about the account logged in here.
                                // It shows message 2340 with that user name and then logs out of
                                // the domain.
                                if (Environments.LoginAccount != null && noticeUser == Environments.LoginAccount.UserName)
                                {
                                    /////显示[MESSAGE]用户在没有机器登陆，请重新登陆！
                                    int messageId = 2340;
                                    AlarmBox.Show(messageId, AlarmType.Information, noticeUser);
                                    Environments.OnLogoutDomain();
                                }
                                break;
                        }
                    }
                    else
                    {
                        // A null message is only logged. Non-domain states skip the method body
                        // entirely.
                        Outputer.WriteLine("[ALAN.PARK]", "DomainMessageProcess message is null!");
                    }
                }
            } catch (Exception ex) {
                // Exceptions from any branch end up here and are not rethrown.
                Outputer.WriteLog("[Ben.Hart]",ex);
            }
        }

        /// <summary>
        /// Starts the domain heartbeat thread the same way LoginSystem does, but leaves _isLogin
        /// unchanged. A thread started here sleeps until a login sets the flag.
        /// </summary>
        private void tmrHeartBeart_Tick(object sender, EventArgs e)
        {
            DateTime time = DateTime.Now;
            Outputer.WriteLine("[ALAN.PARK@MainConsoleBase]", "tmrHeartBeart_Tick at {0}.", time.ToString("yyyy-MM-dd HH:mm:ss:ms"));
            if (Environments.LoginDomain == null) return;
            lock (Environments.LoginDomain)
            {
                if (Environments.LoginDomain != null)
                {
                    if (_tDomainHeartBeat == null)
                    {
                        _tDomainHeartBeat = new Thread(ThreadFunctionDomainHeartBeat);
                        _tDomainHeartBeat.IsBackground = true;
                        _tDomainHeartBeat.Start();
                    }
                }
            }
        }

        /// <summary>
        /// Stops its own timer first so the teardown runs only once. Then it destroys each queued
        /// connection that exists and drops the queue.
        /// </summary>
        private void tmrLogout_Tick(object sender, EventArgs e)
        {
            TimerUtil.Stop(_tmrLogout);
            foreach (var nvr in _nvrQueue)
            {
                if (nvr.ServerConnect != null)
                {
                    ConnectFactory.DestroyConnect(nvr.ServerConnect);
                }
            }
            _nvrQueue.Clear();
            _nvrQueue = null;
        }

        /// <summary>
        /// Empty virtual hook for derived consoles.
        /// </summary>
        protected virtual void InitializeMainConsole()
        {
        }
        private bool isNeedToSyncDomainData(DomainMessageInfor domainMessage)
        {
            List<String> IpList = SystemUtil.GetLocalIpList();
            string selfip = domainMessage.MessageData["selfip"];

            if (IpList.Contains(selfip) || selfip == "127.0.0.1")
            {
                if (!SystemUtil.IpIsLocal(Environments.LoginDomain.DomainIp))
                {
                if (selfip=="127.0.0.1")//本身的IP地址是127.0.0.1，证明不是同一台机器
                    {
                        return true;
                    }
                }
            }else{
                return true;
            }
            return false;
        }
        /// <summary>
        /// 这里希望登陆域紫服务器不要放在UI主线程中,该线程是为查询域紫服务器在线的函数
        /// </summary>
        private void ThreadFunctionDomainHeartBeat()
        {
            // The loop never exits. The thread is a background thread, so it ends with the
            // process.
            while (true)
            {
                // Polls the login flag every 10 s instead of waiting on a signal.
                while (!_isLogin)
                {
                    Thread.Sleep(10 * 1000);
                }
                // Three cases pause checking without counting a failure: the service is still
                // starting, the login retry timer is running, or no domain is set.
                if (Const.ServiceStatu) //如果服务器正在启动，先等启动结束
                {
                    Thread.Sleep(10 * 1000);
                }
                else if (loginTime != null)
                {
                    Thread.Sleep(10 * 1000);
                }
                else if (Environments.LoginDomain == null)
                {
                    Thread.Sleep(10 * 1000);
                }
                else
                {
                    // Defaults to true, and then always takes one of the two values below.
                    object ret = true;
                    // Pings first. Only a reachable domain gets the CheckLoginStatus call, made
                    // through reflection into the domain utility DLL. An unreachable domain counts
                    // as a failed check.
                    bool result = SystemUtil.Ping(Environments.LoginDomain.DomainIp);
                    if (result)
                    {
                        ret = ReflectionUtil.InvokeStaticMethod(Environments.DLL_DOMAIN_UTILITY,
                              "Veltario.NVR.DomainUtility.DomainUtil",
                              "CheckLoginStatus", Environments.LoginDomain);
                    }
                    else
                    {
                        //域服务器ping 不通，为什么会这样呢,怀疑是域服务器主机没有不响应Ping命令 
                        ret = false;
                    }
                    
                    try
                    {
                        // Convert.ToBoolean turns a null reflection result into false, so that
                        // also counts as a failure.
                        if (!Convert.ToBoolean(ret))
                        {
                            _domainOfflineCount++;
                            Outputer.WriteLog("[ALAN.PARK@MainConsoleBase]", "ThreadFunctionDomainHeartBeat DomainOfflineCount -> {0}", _domainOfflineCount);
                            // DomainOffline is set on the first failure, well before the logout
                            // threshold. DomainMessageProcess uses it to force relogins while the
                            // domain is down.
                            Environments.DomainOffline = true;
                            // On the sixth failure in a row, the method logs out the logged-in
                            // servers and resets the count, so a further run of six is needed
                            // before the next logout.
                            if (_domainOfflineCount >= MAXIMNUM_OFFLINE_DOMAIN)
                            {
                                Outputer.WriteLog("[kay.moss]@MainConsoleBase::ThreadFunctionDomainHeartBeat", "DoMain stoped!");
                                Outputer.WriteLog("[kay.moss]@MainConsoleBase::ThreadFunctionDomainHeartBeat", "DoMain stoped! Logout All NVR Server");
                                LogoutAllNVRServerForDomainOffline();
                                _domainOfflineCount = 0;
                                // Only one retry timer exists at a time. loginDoMain clears it
                                // when the domain login succeeds or when no domain is set.
                                if (loginTime == null)
                                {
                                    //只有以前登陆域，现在处于断开状态时才会给登陆域服务器
                                    //尝试登陆域服务器
                                    loginTime = new System.Timers.Timer();
                                    // Fires every 5000 ms and keeps firing, because AutoReset is
                                    // true, until loginDoMain stops it. The Elapsed handler runs
                                    // on a thread-pool thread, not the UI thread.
                                    loginTime.Interval = 5000;
                                    loginTime.AutoReset = true;
                                    loginTime.Elapsed += new ElapsedEventHandler(this.loginDoMain);
                                    loginTime.Enabled = true;
                                    loginTime.Start();
                                    Outputer.WriteLog("[kay.moss]@MainConsoleBase::ThreadFunctionDomainHeartBeat", "login DoMain!");
                                }
                            }
                        }
                        else
                        {
                            // Any success clears both the offline flag and the failure count.
                            Environments.DomainOffline = false;
                            _domainOfflineCount = 0;
                        }
                    }
                    catch (Exception e)
                    {
                        Outputer.WriteLine("[ALAN.PARK@MainConsoleBase]", "ThreadFunctionDomainHeartBeat catch {0}", e);
                    }
                    // Each check is followed by a 10 s pause, which sets the spacing used by the
                    // threshold above.
                    Thread.Sleep(10 * 1000);//10second
                }
            }
        }
        private delegate void login(object sender, ElapsedEventArgs e);

        /// <summary>
        /// Called from the retry timer thread. When not on the UI thread, it re-runs itself through
        /// a synchronous MainForm.Invoke.
        /// </summary>
        private void LogAllNVRServerForDomainOnLine()
        {
            if (Environments.MainForm.InvokeRequired)
            {
                var login = new DelegateNone(LogAllNVRServerForDomainOnLine);

                Environments.MainForm.Invoke(login);
            }
            else
            {
                // Collects each server id once, because AllServers can list the same id more than
                // once.
                List<string> serverIds = new List<string>();
                foreach (var item in Environments.AllServers)
                {
                    if (!serverIds.Contains(item.ServerId))
                        serverIds.Add(item.ServerId);
                }
                foreach (var id in serverIds)
                {
                    // Only servers with no current login session are tried. After each try, the
                    // server is marked online and the state is worked out again.
                    if (Environments.GetLoginServer(id) == null)
                    {
                        var server = Environments.GetServerInfor(id);
                        int ret = SystemUtil.LoginNVRServer(ref server,
                                                            Environments.LoginAccount.UserName,
                                                            Environments.LoginAccount.Password,
                                                            true, true);
                        Environments.UpdateServerInfor(id, true);
                        // Same rule as in the message handler. For example, after the last missing
                        // server logs in, the counts match and the state returns to Normal with a
                        // 0 flag.
                        if (Environments.SeriesName == "SMR" || Environments.SeriesName == "NVR")
                        {
                            int logout = 0;
                            if (Environments.AllServers.Count == Environments.LoginServers.Count)
                            { Environments.systemStateType = StateType.Normal; }
                            else
                            {
                                logout = 1;
                                Environments.systemStateType = StateType.Error;
                            }
                            Environments.OnSystemState(logout);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Called from the domain heartbeat thread and moved onto the UI thread in the same way as
        /// the login method.
        /// </summary>
        private void LogoutAllNVRServerForDomainOffline()
        {
            if (Environments.MainForm.InvokeRequired)
            {
                var logout = new DelegateNone(LogoutAllNVRServerForDomainOffline);

                Environments.MainForm.Invoke(logout);
            }
            else
            {
                // The ids are copied first, so the logout loop does not enumerate LoginServers
                // while logging servers out.
                List<string> serverIds = new List<string>();
                foreach (var item in Environments.LoginServers)
                {
                    if (!serverIds.Contains(item.ServerId))
                        serverIds.Add(item.ServerId);
                }
                foreach (var id in serverIds)
                {
                    // Each server is logged out, marked offline and, for the listed series, puts
                    // the system into the error state.
                    SystemUtil.LogoutNVRServer(id);
                    Environments.UpdateServerInfor(id, false);
                    if (Environments.SeriesName == "SMR" || Environments.SeriesName == "NVR")
                    {
                        Environments.systemStateType = StateType.Error;
                        Environments.OnSystemState(1);
                    }
                }
            }
        }
        /// <summary>
        /// Resolves the host name and returns its first address as text. A failure of any kind, or
        /// an empty address list, gives an empty string.
        /// </summary>
        private String parseDDNS(string ddns)
        {
            string _ip = "";
            try
            {
                System.Net.IPHostEntry host = System.Net.Dns.Resolve(ddns);
                Outputer.WriteLog("[Ben.Hart@LoginWindow]", "DDNS {0} IP Count {1}", ddns, host.AddressList.Length);
                if (host.AddressList.Length > 0)
                {
                    _ip = host.AddressList[0].ToString();
                    Outputer.WriteLog("[Ben.Hart@LoginWindow]", "DDNS {0} IP {1}", ddns, _ip);
                }
            }
            catch (Exception)
            {
            }
            return _ip;
        }

        /// <summary>
        /// Runs on each tick of the retry timer. A failed attempt leaves the timer running, so it
        /// is tried again 5 s later.
        /// </summary>
        private void loginDoMain(object sender, ElapsedEventArgs e)
        {
            try
            {
                Outputer.WriteLog("[kay.moss]@MainConsoleBase::loginDoMian", "begin loginDoMain!");
                // With no domain set, the else branch stops and drops the timer, because there is
                // nothing to log back in to.
                if (Environments.LoginDomain != null)
                {
                    string loginDoMainIp = Environments.LoginDomain.DomainIp;
                    // A DDNS name, when present, is tried ahead of the stored domain IP. If the
                    // name does not resolve, the attempt is skipped for this tick.
                    if (!string.IsNullOrEmpty(Environments.LoginDDNS))
                    {
                        loginDoMainIp = parseDDNS(Environments.LoginDDNS);
                    }
                    if (!string.IsNullOrEmpty(loginDoMainIp))
                    {
                        string domainUserName = Environments.LoginAccount.UserName;
                        string domainPassword = Environments.LoginAccount.Password;
                        object ret = ReflectionUtil.InvokeStaticMethod(Environments.DLL_DOMAIN_UTILITY,
                                                                       "Veltario.NVR.DomainUtility.DomainUtil",
                                                                       "LoginDomainServer", loginDoMainIp, domainUserName,
                                                                       domainPassword);
                        int isSuccess = Convert.ToInt32(ret);
                        // Only return code 0 is handled. Any other code leaves the timer running
                        // for another try.
                        switch (isSuccess)
                        {
                            case 0://"0 Success!";
                                // Stores the address that worked, clears the offline flag, and
                                // drops the timer. Dropping the timer also lets the heartbeat
                                // thread start checking again.
                                Environments.LoginDomain.DomainIp = loginDoMainIp;
                                Environments.DomainOffline = false;
                                loginTime.Stop();
                                loginTime.Enabled = false;
                                loginTime = null;
                                Outputer.WriteLog("[kay.moss]@MainConsoleBase::loginDoMian", "Success!");
                                Outputer.WriteLog("[kay.moss]@MainConsoleBase::loginDoMian", "Success! Login All NVR Server");
                                // After the domain login, each server with no current session is
                                // logged in again on the UI thread.
                                LogAllNVRServerForDomainOnLine();
                                break;
                        }
                    }
                }
                else
                {
                    ///////////////////////////////域服务器登陆为空，说明是未登陆，不需要主动登陆域服务器////////////////////////////////////////
                    loginTime.Stop();
                    loginTime.Enabled = false;
                    loginTime = null;
                    Outputer.WriteLog("[kay.moss]@MainConsoleBase::", "Veltario not login!");
                }

            }
            catch (Exception ex)
            {
                // Exceptions are logged and the timer keeps firing.
                Outputer.WriteLog("[Ben.Hart@MainConsoleBase]", ex);
            }
        }

        /// <summary>
        /// Binds UDP port 7700 and listens for server heartbeats. Ids of logged-in servers start in
        /// licenseIn, and known servers that are not logged in start in licenseOut. Afterwards,
        /// logged-in servers that sent nothing are removed, silent servers that were not logged in
        /// are marked offline, and servers that were not logged in but did send are marked online.
        /// </summary>
        private void ThreadFunctionNVRHeartBeat()
        {
            UdpClient client = null;
            int i = 0;
            while (true)
            {
                try
                {
                    // The socket is created on demand because the finally block closes it after
                    // every pass.
                    if (client == null) client = new UdpClient(7700);
                    Stopwatch sw = new Stopwatch();
                    IPEndPoint localIpEndPoint = null;
                    byte[] content = new byte[1024];
                    List<string> licenseIn = new List<string>();
                    List<string> licenseOut = new List<string>();
                    List<string> licenseOnline = new List<string>();
                    string message = string.Empty;
                    string[] strArray = null;
                    foreach (ServerInfor item in Environments.LoginServers)         //已登陆的
                    {
                        licenseIn.Add(item.ServerId);
                    }
                    foreach (ServerInfor item in Environments.AllServers)           //登陆但未连线的
                    {
                        message = item.ServerId;
                        if (!licenseIn.Contains(message))
                            licenseOut.Add(item.ServerId);
                    }
                    // Keeps reading while the stopwatch reading stays under 10000 ms. Receive
                    // blocks until a datagram arrives.
                    while (sw.ElapsedMilliseconds < 10000)
                    {
                        sw.Start();
                        content = client.Receive(ref localIpEndPoint);
                        message = ConvertDataTypeUtil.ArrayToString(content);
                        Outputer.WriteLine("[ALAN.PARK@MainConsoleBase]", "NVRHeartBeat nvr -> {0}", message);
                        // A valid packet starts with "NVRSERVER" in any case and contains '@'. The
                        // text after the first '@', up to any next '@', is the server id. For
                        // example, "NVRServer@A" marks server A as heard.
                        if (message.ToUpper().StartsWith("NVRSERVER") && message.Contains("@"))
                        {
                            strArray = message.Split('@');
                            if (strArray.Length > 1)
                            {
                                message = strArray[1];
                                // A heard logged-in server stays logged in. A heard server that
                                // was not logged in moves from the offline list to the online
                                // list.
                                if (licenseIn.Contains(message))
                                    licenseIn.Remove(message);
                                if (licenseOut.Contains(message))
                                {
                                    licenseOut.Remove(message);
                                    licenseOnline.Add(message);
                                }
                            }
                        }
                        sw.Stop();
                    }
                    foreach (string item in licenseIn)
                    {
                        message = item;
                        Outputer.WriteLine("[ALAN.PARK@MainConsoleBase]", "[Login -> Logout]: RemoveLoginServer id -> {0}", message);
                        Environments.RemoveLoginServer(message);
                    }
                    foreach (string item in licenseOut)
                    {
                        message = item;
                        Outputer.WriteLine("[ALAN.PARK@MainConsoleBase]", "[Online -> Offline]: UpdateServerInfor id -> {0}", message);
                        Environments.UpdateServerInfor(message, false);
                    }
                    foreach (string item in licenseOnline)
                    {
                        message = item;
                        Outputer.WriteLine("[ALAN.PARK@MainConsoleBase]", "[Offline -> Online]: UpdateServerInfor id -> {0}", message);
                        Environments.UpdateServerInfor(message, true);
                    }
                    Outputer.WriteLine("[ALAN.PARK@MainConsoleBase]", sw.Elapsed);
                }
                catch (Exception e)
                {
                    Outputer.WriteLine("[ALAN.PARK@MainConsoleBase]", "ThreadFunctionNVRHeartBeat catch {0}", e);
                    // After an error, the pass is retried up to four more times with 5 s pauses.
                    // The fifth error falls through to the break and ends the loop.
                    if (i < 4)
                    {
                        i++;
                        Thread.Sleep(5 * 1000);
                        continue;
                    }
                } finally {
                    if (client != null){
                            client.Close();
                            client = null;
                    }
                }
                // Reached after one full pass or after the retries run out, so the method listens
                // only once.
                break;
            }
            try
            {
                _tNVRHeartBeat.Abort();
            }
            catch (Exception e)
            {
                Outputer.WriteLine("[ALAN.PARK@MainConsoleBase]", "ThreadFunctionNVRHeartBeat catch {0}", e);
            }
            finally
            {
                // The field is cleared whether or not the Abort call threw.
                _tNVRHeartBeat = null;
            }
        }
    }
}
