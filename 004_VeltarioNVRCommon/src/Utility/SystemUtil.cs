/*
 * Signs the client into a domain server and its NVR servers, downloads shared configuration files
 * on background threads, and wraps host chores such as ping, reboot, resolution checks and helper
 * processes. LoginSystem starts LoginSystemThread, which logs into the domain, updates saved
 * settings and fills _tempServerInforList with probed servers. The caller loops until _loadNVRData
 * is set, then logs into each server through LoginAllNVRServer. Per-server login keeps
 * Environments.LoginServers and the system state in step. Each Download method restarts one
 * tracked thread through StartThread, which registers a work-thread type that the thread function
 * later removes.
 */
#region
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.IO.Pipes;
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Security.Principal;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using Veltario.NVR.Common.Biz;
using Veltario.NVR.CommonLibrary.Utility;
using Veltario.NVR.CoreType.Entity;
using Veltario.NVR.Sidewipe.DAO;
using Veltario.NVR.CoreType.PO;
using Veltario.NVR.CommonLibrary.Enums;
using Veltario.NVR.CoreType.Enums;
using Veltario.NVR.I18N;
using Veltario.NVR.VersionManager;
using Veltario.NVR.CommonLibrary.Entity;
#endregion

namespace Veltario.NVR.Common.Utility
{
    public static class SystemUtil
    {
        #region dll import

        /// <summary>
        /// Native reachability check. Ping pins the address bytes for the call and treats a return
        /// of 0 as reachable; any other value counts as unreachable.
        /// </summary>
        [DllImport("CommonFun.dll")]
        private static extern unsafe int ping(byte* ip);

        #endregion

        #region fields

        /// <summary>
        /// Lower-case extensions that GeneratImageList accepts, filled once by the static
        /// constructor. Files also have to pass getIconIndex first, and that check accepts only
        /// jpg, jpeg, png, gif, bmp and icon. So a file such as "1.jfif" is dropped by SortIconFile
        /// before this list is ever consulted.
        /// </summary>
        private static List<string> _iconExtensionList = new List<string>();
        /// <summary>
        /// Each of these fields holds the most recent thread started for one download kind.
        /// StartThread aborts the previous thread of the same kind before it stores the new one,
        /// and KillDownloadThread() aborts every one of them.
        /// </summary>
        private static Thread _tDownEmapFiles = null;
        private static Thread _tDownPluginFiles = null;
        private static Thread _tDownViewConfig = null;
        private static Thread _tDownTVWallViewConfig = null;
        private static Thread _tDownVideoStationConfig = null;
        private static Thread _tDownCameraIcons = null;
        private static Thread _tDownLog = null;
        private static Thread _tDownAlarmMonitor = null;
        private static Thread _tDownDIOArea = null;

        /// <summary>
        /// Result of the latest LoginSystemThread run, which LoginSystem returns. It holds the
        /// pass's ret value, or this same starting code when the thread throws.
        /// </summary>
        private static int _loginSystemErrorCode = 1098;

        /// <summary>
        /// Written by the login worker thread and read by LoginSystem on the calling thread once
        /// _loadNVRData turns true. It holds every server the domain listed: online ones as the
        /// probe's fresh record, offline ones as the domain's record with Onlined false.
        /// </summary>
        private static List<ServerInfor> _tempServerInforList = new List<ServerInfor>();

        /// <summary>
        /// Captured by the worker only after domain login succeeds. LoginSystem then passes these
        /// credentials to LoginAllNVRServer for the per-server logins.
        /// </summary>
        private static string _userName;

        private static string _password;

        /// <summary>
        /// Handshake between LoginSystem and its worker thread. LoginSystem clears it before
        /// starting the worker, and the worker sets it on every way out. The caller keeps
        /// re-entering the loading wait until it sees true.
        /// </summary>
        private static bool _loadNVRData = false;

        /// <summary>
        /// One pipe connection is kept across SendPulseWave calls. It is closed and set back to
        /// null after any send failure, so the next call connects again.
        /// </summary>
        private static NamedPipeClientStream pipeClient = null;

        #endregion

        /// <summary>
        /// Runs once before the first use of the class, so the extension list is complete before
        /// any image scan.
        /// </summary>
        static SystemUtil()
        {
            _iconExtensionList.Add(".png");
            _iconExtensionList.Add(".jpg");
            _iconExtensionList.Add(".jpeg");
            _iconExtensionList.Add(".jpe");
            _iconExtensionList.Add(".jfif");
            _iconExtensionList.Add(".gif");
            _iconExtensionList.Add(".bmp");
            _iconExtensionList.Add(".icon");
        }

        // 伺服器端在Login成功後 也會返回
        public static void UpdateLoginAccount(string userName, string password)
        {
            // The steps run in a fixed order. First the credentials are stored, then LoginAccount
            // is replaced by the domain's account record, then that account's group permissions
            // are read from the local permission database and applied. The lookup reads the
            // database file, so DownloadPermissionFile has to run before this to get current
            // rights, as both LoginSystemThread and DownloadPermissionThread do. Any failure is
            // only logged and can leave Environments partly updated.
            try
            {
                // 取得登入帳號資訊
                Environments.UpdateLoginAccount(userName, password);

                var domainAccountInfor = ReflectionUtil.InvokeStaticMethod(Environments.DLL_DOMAIN_UTILITY, "Veltario.NVR.DomainUtility.DomainUtil", "GetAccountInfor", new object[] { Environments.LoginDomain, Environments.LoginAccount });
                // The "as" cast gives null when the reflected call returns null or another type.
                // The Group access on the next lines then throws, and the catch below logs it.
                Environments.LoginAccount = domainAccountInfor as AccountInfor;

                var tempDAO = new PermissionDAO(Environments.PermissionDBPath, Environments.DBType);
                LinkGroupPermissionInfor temp = tempDAO.Get(Environments.LoginAccount.Group);
                
                //permission
                Environments.LoginAccount.LoadPermissions(temp);
            }
            catch (Exception ex)
            {
                Outputer.WriteLog("[Alex.Kim]", ex);
            }
        }

        /// <summary>
        ///     Login NVR伺服器
        /// 
        ///     TV牆 V大站 設自動登入與重新登入 為同一個Thread 步適合搭配此函式
        /// 
        ///     V大站使用的Login
        /// </summary>
        public static int LoginNVRServer(ref ServerInfor serverInfor, string userName, string password, bool isReLogin, bool dectionNVR)
        {
            // This starting code is what the method returns when the server is already in
            // LoginServers and isReLogin is false, because that branch leaves ret untouched.
            int ret = 1090;

            try
            {
            bool alreadLogin = false;

            // With dectionNVR false, the caller's object is used as is. With dectionNVR true, the
            // domain probes the server, and its returned record replaces serverInfor through the
            // ref parameter. If the probe returns null, the result is CannotConnectNVS.
            object obj = serverInfor;

            if (dectionNVR)
            {
                obj = ReflectionUtil.InvokeStaticMethod(Environments.DLL_DOMAIN_UTILITY, "Veltario.NVR.DomainUtility.DomainUtil", "DetectionNVROnline", new object[] { Environments.LoginDomain.DomainIp, serverInfor.ServerIp });
            }

            if (obj != null)
            {
                serverInfor = obj as ServerInfor;

                // Rewrites the address relative to the domain's address, for example by turning
                // the host's own address into loopback. GetNVRServerLoginIP describes every case.
                serverInfor.ServerIp = GetNVRServerLoginIP(serverInfor.ServerIp, Environments.LoginDomain.DomainIp);

                var LocalIp = SystemUtil.GetLocalIpList()[0];
                var serverIp = serverInfor.ServerIp;
                string serverId = serverInfor.ServerId;

                {
                    Outputer.WriteLog("[SAM.LEE@SystemUtil]", "The NVR {0}-{1} need to Login", serverId, serverIp);

                    //如果伺服器列表中有此uid的server(登入過的)需要先
                    var destServerInfor = Environments.LoginServers.Find(loginServer => loginServer.ServerId == serverId);
                    Outputer.WriteLog("[SAM.LEE@SystemUtil]", "LoginServers count -> {0}", Environments.LoginServers.Count);

                    // These log lines only dump the current login list for diagnosis. They change
                    // no state.
                    Outputer.WriteLog("[SAM.LEE@SystemUtil]", "/////////////////////// LoginNVRServer Iterater LoginServers");
                    Outputer.WriteLog("[SAM.LEE@SystemUtil]", "Step {0} | Login server ip -> {1}", 1, serverIp);
                    Outputer.WriteLog("[SAM.LEE@SystemUtil]", "Step {0} | Begin iterate", 2);

                    foreach (ServerInfor tempServer in Environments.LoginServers)
                    {
                        Outputer.WriteLog("[SAM.LEE@SystemUtil]", "Logined server ip -> {0}", tempServer.ServerIp);
                    }
                    Outputer.WriteLog("[SAM.LEE@SystemUtil]", "Step {0} | End iterate", 3);
                    Outputer.WriteLog("[SAM.LEE@SystemUtil]", "///////////////////////:~");


                    //如果沒找到,或是找到了但是那個NVR已經登入
                    if (destServerInfor == null || isReLogin)
                    {
                        // These defaults apply to a first login. When an existing connection is
                        // torn down, they are overwritten with that record's cached values. They
                        // are copied onto serverInfor after success only when cameras ended up
                        // non-null.
                        List<CameraInfor> cameras = null;
                        int maximumChannel = 0;
                        int module = 0;
                        string serverName = "";
                        string version = "";
                        int streamPort = 9090;
                        int omnicomPort = 2809;

                        // A known server that is still connected has its old connection destroyed
                        // before the new one is made. Its cameras, ports and descriptive fields
                        // are kept so a re-login does not lose them.
                        if (destServerInfor != null)
                        {
                            // 關閉連線後  然後再重新登入 會查不到 該connect 於是就失方了呼叫到vo
                            omnicomLib.nvrServer connect = destServerInfor.ServerConnect;
                            if (connect != null)
                            {
                                ConnectFactory.DestroyConnect(connect);

                                #region 重登 賦值揪錯的地方
                                cameras = destServerInfor.Cameras;
                                maximumChannel = destServerInfor.MaximumChannel;
                                module = destServerInfor.Module;
                                serverName = destServerInfor.ServerName;
                                version = destServerInfor.Version;
                                streamPort = destServerInfor.StreamPort;
                                omnicomPort = destServerInfor.OmnicomPort;
                                // During a normal login the stale entry leaves the list right
                                // away. During a re-login it stays listed until a successful
                                // attempt removes it at the point where the new record is added.
                                if (!isReLogin) Environments.LoginServers.Remove(destServerInfor);
                                #endregion
                            }
                        }

                        //create connect
                        omnicomLib.nvrServer serverConnect = null;
                        // Stays 0 in direct-IP mode. In map mode it holds the port the domain
                        // mapped for this server, and it is stored on serverInfor after a
                        // successful login.
                        int omnicomPortTemp = 0;
                        // In direct-IP mode the connection goes straight to the server address.
                        // Otherwise it goes to the domain's address on the port the domain mapped
                        // for this server id.
                        if (Environments.AccessServerType == AccessServerType.Acess_Server_By_IP)
                        {
                            serverConnect = ConnectFactory.CreateConnect(serverIp, Environments.MainHandle);
                        }
                        else
                        {
                            object omnicomMapPortVar = ReflectionUtil.InvokeStaticMethod(Environments.DLL_DOMAIN_UTILITY, "Veltario.NVR.DomainUtility.DomainUtil", "GetP2PMapPort", new object[] { "NvrOmnicomMap", serverInfor.ServerId, Environments.LoginDomain });
                            omnicomPortTemp = Convert.ToInt32(omnicomMapPortVar);

                            serverConnect = ConnectFactory.CreateConnect(Environments.LoginDomain.DomainIp, Environments.MainHandle, omnicomPortTemp);
                        }



                        if (serverConnect != null)
                        {
                            // Makes at most two attempts. An ApplyIdInvaild or NotNVSIdError
                            // result sets alreadLogin before the check and stops after one try,
                            // reported as NotFoundNVSInFL. Any other failure retries once. For
                            // example, a first native result of 3 becomes 5303 and loops again; if
                            // the second try also fails, the loop breaks with its offset code.
                            while (true)
                            {
                                ret = LoginNVRServer(serverConnect, LocalIp, userName, password, serverInfor.ServerIp);


                                Outputer.WriteLine("[SAM.LEE]", "Login NVR: IP -> {0} | ret -> {1}", serverIp, ret);

                                if (ret == 0)
                                {
                                    // On success the new connection is owned by serverInfor. In
                                    // map mode the mapped port replaces OmnicomPort, unless cached
                                    // values are restored further below.
                                    serverInfor.ServerConnect = serverConnect;
                                    if (Environments.AccessServerType == AccessServerType.Acess_Server_By_MAP)
                                        serverInfor.OmnicomPort = omnicomPortTemp;

                                    #region 記錄登入時間
                                    // A re-login of a listed server is not added to the recent
                                    // list and does not update the login time. A first login
                                    // stores the current local time as "yyyy-MM-dd HH:mm:ss",
                                    // keyed by ServerId, and overwrites any earlier entry.
                                    bool addToRecent = true;
                                    if (destServerInfor != null)
                                    {
                                        addToRecent = false;
                                    }
                                    else
                                    {
                                        try
                                        {
                                            if (!Environments.LoginNVRTime.ContainsKey(serverInfor.ServerId))
                                            {
                                                Environments.LoginNVRTime.Add(serverInfor.ServerId, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
                                            }
                                            else
                                            {
                                                Environments.LoginNVRTime[serverInfor.ServerId] = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                                            }
                                        }
                                        catch (Exception ex)
                                        {
                                            Outputer.WriteLog("[Alex.Kim]", ex);
                                        }
                                    }
                                    #endregion

                                    // cameras is non-null only when an old record was torn down
                                    // above. Its cached data then replaces what the probe or
                                    // caller supplied, including OmnicomPort.
                                    if (cameras != null)
                                    {
                                        serverInfor.Cameras = cameras;
                                        serverInfor.MaximumChannel = maximumChannel;
                                        serverInfor.ServerName = serverName;
                                        serverInfor.Version = version;
                                        serverInfor.Module = module;
                                        serverInfor.StreamPort = streamPort;
                                        serverInfor.OmnicomPort = omnicomPort;
                                    }

                                    serverInfor.Onlined = true;
                                    serverInfor.Reconning = false;

                                    // The old record leaves the list before AddLoginServer adds
                                    // serverInfor, so the new object takes its place.
                                    if (destServerInfor != null)
                                        Environments.LoginServers.Remove(destServerInfor);

                                    Environments.AddLoginServer(serverInfor, addToRecent);

                                    // The state is Success only when every known server is logged
                                    // in. For example, 3 logged in out of 4 known servers gives
                                    // Fail. The chosen value is stored and also raised through
                                    // OnSystemState.
                                    int stateType = (int)StateType.Success;
                                    if (Environments.LoginServers.Count == Environments.AllServers.Count)
                                    {
                                        Environments.systemStateType = StateType.Success;
                                    }
                                    else
                                    {
                                        stateType = (int)StateType.Fail;
                                        Environments.systemStateType = StateType.Fail;
                                    }
                                    Environments.OnSystemState(stateType);

                                    break;
                                }
                                else
                                {
                                    // A failed attempt marks the previously listed record offline.
                                    // That record stays in LoginServers unless an earlier step
                                    // removed it.
                                    if (destServerInfor != null) destServerInfor.Onlined = false;

                                    if (ret == (int)LoginNVRStatus.ApplyIdInvaild ||
                                        ret == (int)LoginNVRStatus.NotNVSIdError)
                                    {
                                        alreadLogin = true;
                                        ret = (int)LoginNVRStatus.NotFoundNVSInFL;
                                    }
                                    else
                                    {
                                        // Other native failure codes are shifted by 5300, so a
                                        // native 3 is reported as 5303.
                                        ret += 5300;
                                    }

                                    if (alreadLogin)
                                    {
                                        break;
                                    }

                                    alreadLogin = true;
                                }
                            }
                            // Any failed outcome destroys the connection made in this call. On
                            // success it stays attached to serverInfor.
                            if (ret != 0)
                                ConnectFactory.DestroyConnect(serverConnect);
                        }
                        else
                        {
                            // CreateConnect returned null, so no login is attempted.
                            ret = (int)LoginNVRStatus.CannotConnectNVS;
                        }
                    }
                    else
                    {
                        // The server is already logged in and this is not a re-login. Nothing is
                        // done, and ret keeps its starting value.
                        Outputer.WriteLog("[SAM.LEE@SystemUtil]", "* * * * * * * * * * *  ret = 1090  * * * * * * * * * * *");
                    }
                }
            }
            else
            {
                // The probe found no online server at that address.
                ret = (int)LoginNVRStatus.CannotConnectNVS;
            }
            }
            catch (Exception ex)
            {
                // An exception is only logged. ret keeps whatever value it had reached, which may
                // be its starting value or a code from the loop.
                Outputer.WriteLog("[Alex.kim]", ex);
            }

            return ret;
        }

        /// <summary>
        ///     創造通訊物件
        /// </summary>
        public static unsafe int LoginNVRServer(omnicomLib.nvrServer connect, string userName, string password)
        {
            // Login without a client address. Both strings are turned into byte buffers by
            // StringUtil.PadEnd and pinned, and their addresses are passed to the COM call as
            // uint. The native result is returned as an int without change.
            uint ret;
            byte[] cuserName = StringUtil.PadEnd(userName);
            byte[] cpassWord = StringUtil.PadEnd(password);

            // The fixed block pins both arrays, so their addresses stay valid only while the
            // native call inside it runs.
            fixed (byte* p = cuserName, q = cpassWord)
            {
                connect.Login(out ret, (uint)p, (uint)q);

                Outputer.WriteLine("[SAM.LEE@SystemUtil]", "LoginNVRServer ret -> {0}", ret);
            }
            return (int)ret;
        }

        /// <summary>
        /// 創造通訊物件
        /// </summary>        
        public static unsafe int LoginNVRServer(omnicomLib.nvrServer connect, string clientIp, string userName, string password, string nvrServerIp)
        {
            // Starts at 0, which is also the value that sends control into the plain Login branch
            // below.
            uint ret = 0;

            // Packs the dotted client address into an int that is passed to LoginEx.
            int ip = ConvertDataTypeUtil.IpToInts(clientIp);

            byte[] cuserName = StringUtil.PadEnd(userName);
            byte[] cpassWord = StringUtil.PadEnd(password);

            fixed (byte* p = cuserName, q = cpassWord)
            {
                // LoginEx is used only for servers that do not resolve to this host.
                if (!IpIsLocal(nvrServerIp))
                    connect.LoginEx(ref ret, (uint)p, (uint)q, (uint)ip);

                // 成功直接回傳
                // 失敗狀況
                //      0x80000001————合法用戶端 但是申請登錄ID不存在
                //      "0x80000002"――來自合法用戶端,登錄ID存在,但地址發生變化
                //      "0x00000003"――非法攻擊,非法客戶端
                //      "0x00000004"――socket_nvs資源耗盡
                //      "0x0000000a"――loginex恢復ok後，返回該值，客戶端重新login
                //      "0x80000010"――非法客戶端,沒有login,直接控制
                if (ret == 0)
                {
                    // Reached when the server is local and LoginEx was skipped, so ret is still 0,
                    // or when LoginEx itself left ret at 0. In both cases the plain Login sets the
                    // value that is returned.
                    connect.Login(out ret, (uint)p, (uint)q);

                    Outputer.WriteLog("[Alex.Kim]-Login NVR Fail Login {0}", ret);
                }
            }

            return (int)ret;
        }

        /// <summary>
        /// Logout NVR server
        /// </summary>
        /// <param name="serverId"></param>
        public static void LogoutNVRServer(string serverId)
        {
            // An unknown id does nothing. Otherwise the record is removed, its connection is
            // destroyed, and the system state is forced to Fail, because fewer servers than known
            // are now logged in.
            ServerInfor serverInfor = Environments.GetLoginServer(serverId);

            if (serverInfor != null)
            {
                Environments.RemoveLoginServer(serverInfor);
                ConnectFactory.DestroyConnect(serverInfor.ServerConnect);

                Environments.systemStateType = StateType.Fail;
                Environments.OnSystemState((int)StateType.Fail);
            }
        }

        /// <summary>
        /// Logout all NVR server
        /// </summary>
        public static void LogoutNVRServer()
        {
            // Destroys every connection, empties the list and removes the login account. Unlike
            // the single-server logout, it does not raise a system state change.
            foreach (ServerInfor serverInfor in Environments.LoginServers)
            {
                ConnectFactory.DestroyConnect(serverInfor.ServerConnect);
            }

            Environments.LoginServers.Clear();

            Environments.RemoveLoginAccount();
        }

        /// <summary>
        /// Logout Domain Server
        /// </summary>
        public static void LogoutDomainServer()
        {
            // Only clears the reference. The download thread functions check LoginDomain for null
            // before applying their results, so downloads still running afterwards skip that step.
            Environments.LoginDomain = null;
        }

        public static bool CheckAccountIdentity(string userName, string password)
        {
            if (Environments.ProductType == ProductType.MainConsole)
            {
                // MC can't fetch available group name currently,
                // so instead of checking with permission validation, we accept the account
                return true;
            }

            int value = -9999;
            // The domain call returns a result code, and only 0 counts as valid. The -9999 start
            // value is always overwritten. A null result converts to 0 and so also counts as
            // valid.
            object resultObj = ReflectionUtil.InvokeStaticMethod(Environments.DLL_DOMAIN_UTILITY, "Veltario.NVR.DomainUtility.DomainUtil", "CheckUserValidate", new object[] { Environments.LoginDomain, userName, password });

            value = Convert.ToInt32(resultObj);

            return (value == 0);
        }

        /// <summary>
        ///     get local ip list
        /// </summary>
        /// <returns></returns>
        public static List<string> GetLocalIpList()
        {
            // Resolves the host name on every call and keeps only IPv4 addresses, then appends
            // 127.0.0.1. For example, a host with one LAN address returns that address followed by
            // loopback. IPv6 addresses are skipped.
            List<string> ipList = new List<string>();
            string hostName = Dns.GetHostName();
            IPAddress[] ipAdrList = Dns.GetHostAddresses(hostName);
            foreach (IPAddress ipAddress in ipAdrList)
            {
                if (ipAddress.AddressFamily == AddressFamily.InterNetwork)
                    ipList.Add(ipAddress.ToString());
            }
            ipList.Add("127.0.0.1");
            return ipList;
        }

        public static bool IpIsLocal(string ip)
        {
            var tempIpList = GetLocalIpList();

            if (tempIpList.Contains(ip))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Same exact string match, but against a list the caller already holds, without resolving
        /// the host again.
        /// </summary>
        public static bool IpIsLocal(string ip, List<string> localIps)
        {
            if (localIps.Contains(ip))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// The server writes its configuration to a fixed "serverconf" file in the download temp
        /// directory. On result 0, that file is copied over fileName and then deleted in the
        /// finally block. Both a nonzero result and a missing temp file give false. An IOException
        /// from the copy is rethrown as a new IOException without the original message, and the
        /// temp file is still removed.
        /// </summary>
        public static unsafe bool ExportNVRConfigFile(ServerInfor server, string fileName)
        {
            uint isExport = 0;
            String tempDir = FileManager.GetDownloadTemporaryDir();
            String tempPath = tempDir + "serverconf";

            // Builds a null-terminated copy of the path in the system's default ANSI code page,
            // because the native side receives a raw byte pointer.
            byte[] tempByteArray = Encoding.Default.GetBytes(tempPath);
            byte[] filePath = new byte[tempByteArray.Length + 1];
            for (int i = 0; i < tempByteArray.Length; i++)
            {
                filePath[i] = tempByteArray[i];
            }
            filePath[tempByteArray.Length] = 0;
            fixed (byte* p = filePath)
            {
                Outputer.WriteLog("[Alex.Kim@SystemUtil]", "ExportNVRConfig ->{0}", tempPath);

                omnicomLib.nvrServer omnicom = server.ServerConnect;
                // server.ServerConnect must already hold a logged-in connection. The download type
                // value selects the server configuration file.
                omnicom.DownloadFile(ref isExport, (uint)Veltario.NVR.CoreType.Enums.NVSDownloadFileType.ServerConfig, (uint)p);

                Outputer.WriteLog("[Alex.Kim@SystemUtil]", "ExportNVRConfig return->{0}", isExport);

                if (isExport == 0)
                {
                    if (File.Exists(tempPath))
                    {
                        try
                        {
                            File.Copy(tempPath, fileName, true);
                            return true;
                        }
                        catch (IOException)
                        {
                            throw new IOException();
                        }
                        finally
                        {
                            if (File.Exists(tempPath))
                            {
                                File.Delete(tempPath);
                            }
                        }
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Copies the chosen file over the fixed temp path first, which throws when the source is
        /// missing, then uploads it as the server configuration. A result of 0 gives true, and any
        /// other value gives false.
        /// </summary>
        public static unsafe bool ImportNVRConfigFile(ServerInfor server, string fileName, bool isReset)
        {
            String tempDir = FileManager.GetDownloadTemporaryDir();
            String tempPath = tempDir + "serverconf";
            File.Copy(fileName, tempPath, true);
            uint isImport = 0;

            // The same null-terminated default-code-page path buffer as in the export.
            byte[] tempByteArray = Encoding.Default.GetBytes(tempPath);
            byte[] filePath = new byte[tempByteArray.Length + 1];
            for (int i = 0; i < tempByteArray.Length; i++)
            {
                filePath[i] = tempByteArray[i];
            }
            filePath[tempByteArray.Length] = 0;
            fixed (byte* p = filePath)
            {
                omnicomLib.nvrServer omnicom = server.ServerConnect;

                var valueToFlag = isReset ? 1 : 0;
                omnicom.UploadFile(ref isImport, (uint)Veltario.NVR.CoreType.Enums.NVSUploadFileType.ServerConfig, (uint)p);

                Outputer.WriteLine("[max.ray]", "ImportNVRConfig return->{0}", isImport);

                if (isImport == 0)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        /// <summary>
        ///     登入系統
        /// </summary>
        /// <param name="domainIp">登入IP</param>
        /// <param name="userName">帳號</param>
        /// <param name="password">密碼</param>
        /// <param name="autoLogin">是否自動登入</param>
        /// <returns></returns>
        public static int LoginSystem(string domainIp, string userName, string password, string ddns, bool autoLogin)
        {
            // Stores the DDNS name before the worker starts, clears the handshake flag, then runs
            // LoginSystemThread on a new thread.
            Environments.LoginDDNS = ddns;

            _loadNVRData = false;

            Thread loginSystemThread = new Thread(delegate()
                {
                    LoginSystemThread(domainIp, userName, password, ddns, autoLogin);
                });
            loginSystemThread.Start();

            // The loop re-enters StartLoad on the main form for as long as the worker has not set
            // _loadNVRData. The worker calls StopLoad on both its normal and exception paths.
            while (!_loadNVRData)
            {
                Environments.StartLoad(Environments.MainForm, 600000);
            }

            // The list is non-empty only after a successful domain login that listed servers. The
            // logins then run through LoginAllNVRServer, which switches to the UI thread when
            // needed.
            if (_tempServerInforList.Count != 0)
            {
                Dictionary<ServerInfor, int> loginFailDictionary = LoginAllNVRServer(_tempServerInforList, _userName, _password);

                // show NVR login failure messages
                if (loginFailDictionary.Count != 0)
                {
                    string loginFailMessage = "";

                    foreach (KeyValuePair<ServerInfor, int> kvp in loginFailDictionary)
                    {
                        // Only failures with this one code are reported. Each line reads "name -
                        // address : text", with the text looked up under "AB_" plus the code. Any
                        // other failure code produces no message.
                        if (kvp.Value == 1010)
                        {
                            string msg = I18N.Adapter.GetValue("AB_" + kvp.Value);
                            msg = kvp.Key.ServerName + " - " + kvp.Key.ServerIp + " : " + msg;
                            loginFailMessage += msg + "\r\n";
                        }
                    }

                    if (!string.IsNullOrEmpty(loginFailMessage))
                        AlarmBox.Show(loginFailMessage, 10000, AlarmType.ERROR);
                }

                // Cleared so a later call does not log into the same servers again.
                _tempServerInforList.Clear();
            }

            // On success, one login log entry stamped with the current local time in Unix seconds
            // is passed by reflection to the receiver under code 104.
            if (_loginSystemErrorCode == (int)Veltario.NVR.CoreType.Enums.LoginDomainErrorCode.LoginSuccess)
            {
                List<LogInfor> list = new List<LogInfor>();
                LogInfor logInfor = new LogInfor();
                logInfor.ShowLogin = true;
                logInfor.LogLevel = 2;
                logInfor.LogType = 2;

                logInfor.LogTime = DateTimeUtil.ToUnixSeconds(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, DateTime.Now.Hour, DateTime.Now.Minute, DateTime.Now.Second);
                list.Add(logInfor);

                ReflectionUtil.InvokeStaticMethod(Environments.DLL_IRONHIDE, "Veltario.NVR.IronHide.Receiver", "CallBackLoadDataByReflect", new object[] { 104, list });
            }

            return _loginSystemErrorCode;
        }

        /// <summary>
        /// Each pass of the do loop probes the domain, logs in and collects servers. Only the
        /// continue for auto-login on SMR or NVR series starts another pass. For example, an
        /// offline domain without the NVOP code leaves ret at 1098, which is not in the excluded
        /// list, so a new pass starts at once. Every other outcome publishes ret and breaks.
        /// </summary>
        private static void LoginSystemThread(string domainIp, string userName, string password, string ddns, bool autoLogin)
        {
            try
            {
            do
            {
                // Emptied at the start of each pass, so a retry does not keep servers from an
                // earlier pass.
                _tempServerInforList.Clear();

                int ret = 1098;

                Outputer.WriteLog("[SAM.LEE]", "DetectionDomainOnline DomainIp -> {0}", domainIp);

                // Returns a DomainInfor when the domain answers and null otherwise.
                object obj = ReflectionUtil.InvokeStaticMethod(Environments.DLL_DOMAIN_UTILITY, "Veltario.NVR.DomainUtility.DomainUtil",
                                                                "DetectionDomainOnline", new object[] { domainIp });

                Outputer.WriteLog("[SAM.LEE@SystemUtil", "LoginSystem.DetectionDomainOnline ret -> {0}", obj != null);

                if (obj != null)
                {
                    DomainInfor domain = obj as DomainInfor;
                    Environments.DomainID = domain.DomainId;

                    //Domain Login
                    obj = ReflectionUtil.InvokeStaticMethod(Environments.DLL_DOMAIN_UTILITY, "Veltario.NVR.DomainUtility.DomainUtil",
                                                            "LoginDomainServer", new object[] { domainIp, userName, password });
                    // The domain login result is compared with LoginDomainErrorCode values. Only
                    // LoginSuccess continues the setup below.
                    ret = Convert.ToInt32(obj);
                    Outputer.WriteLog("[Alex.Kim@SystemUtil]", "LoginDomainServer ret {0}", ret);

                    if (ret == (int)LoginDomainErrorCode.LoginSuccess)
                    {
                        // After success, the credentials are written to SystemConfig.xml and the
                        // auto-login settings are synced. LoginDomain is set before the downloads
                        // below, because they pass it to the domain utility.
                        updateXmlUserPwd(userName, password, domainIp);
                        setAotoLogin();

                        Environments.IsLoginFlag = true;
                        //Update login domain' infor            
                        Environments.LoginDomain = domain;

                        try
                        {
                            var filePath = FileManager.GetUserConfigFileName("ServerConfig.xml");

                            // ServerConfig.xml keeps at most six Domain entries. The embedded
                            // client keeps entry 0 fixed and trims from index 1, while other
                            // models trim from the front. With 9 entries, the embedded client
                            // drops indexes 1 to 3 and keeps entry 0 plus the last five; others
                            // drop indexes 0 to 2 and keep the last six.
                            var domainOptionList = XmlUtil.GetAllNodes(filePath, "Domain");
                            if (domainOptionList.Count > 6)
                            {
                                if (Environments.ProductModle == ProductModleType.EmbeddedClient)
                                {
                                    domainOptionList.RemoveRange(1, domainOptionList.Count - 6);
                                }
                                else
                                {
                                    domainOptionList.RemoveRange(0, domainOptionList.Count - 6);
                                }
                            }

                            int addCurrentIndex = 0;

                            //找看看按照IP是否已經有存取過 這樣分別連SC時,因為有SC 也有SW 會在ServerConfig允許有相同IP被記錄
                            XmlNodeInfor targetSelectOption = null;

                            // An entry matches on its ip property, using the DDNS name when one
                            // was given and the domain address otherwise. The first match wins,
                            // and its index becomes the selected entry.
                            foreach (XmlNodeInfor domainOption in domainOptionList)
                            {
                                XmlNodeInfor temp = domainOption;

                                string matchIp = domain.DomainIp;
                                if (!string.IsNullOrEmpty(ddns))
                                    matchIp = ddns;

                                if (temp.Properties["ip"].Equals(matchIp))
                                {
                                    targetSelectOption = temp;

                                    addCurrentIndex = domainOptionList.IndexOf(temp);
                                    break;
                                }
                            }

                            if (targetSelectOption != null)
                            {
                                targetSelectOption.Properties["name"] = domain.DomainName;
                                if (string.IsNullOrEmpty(ddns))
                                    targetSelectOption.Properties["ip"] = domain.DomainIp;
                                else
                                    targetSelectOption.Properties["ip"] = ddns;
                            }
                            else
                            {
                                // With no match and six entries already stored, the oldest
                                // removable entry goes: index 1 for the embedded client, index 0
                                // otherwise. The new entry is then appended, so with six entries
                                // the selected index becomes 5.
                                if (domainOptionList.Count == 6)
                                {
                                    if (Environments.ProductModle == ProductModleType.EmbeddedClient)
                                    {
                                        domainOptionList.RemoveAt(1);
                                    }
                                    else
                                    {
                                        domainOptionList.RemoveAt(0);
                                    }
                                }
                                addCurrentIndex = domainOptionList.Count;

                                XmlNodeInfor domainOption = new XmlNodeInfor("Property");
                                domainOption.Properties["name"] = domain.DomainName;
                                if (string.IsNullOrEmpty(ddns))
                                    domainOption.Properties["ip"] = domain.DomainIp;
                                else
                                    domainOption.Properties["ip"] = ddns;

                                domainOptionList.Add(domainOption);
                            }

                            // The list is written first and the selected attribute second. Any
                            // exception in this block is swallowed, and login goes on without the
                            // saved list.
                            XmlUtil.UpdateNodes(filePath, "Domain", domainOptionList);
                            XmlUtil.UpdateNode(filePath, "Domain", new KeyValuePair<string, string>("selected", addCurrentIndex.ToString()));
                        }
                        catch (Exception)
                        {
                        }

                        // The permission file has to be in place before UpdateLoginAccount reads
                        // the group permissions from it.
                        DownloadPermissionFile();

                        UpdateLoginAccount(userName, password);

                        obj = ReflectionUtil.InvokeStaticMethod(Environments.DLL_DOMAIN_UTILITY, "Veltario.NVR.DomainUtility.DomainUtil",
                                                                "SearchInDomainNvrs", new object[] { domainIp });
                        // A result that is not a server list throws here, and the outer catch
                        // turns the pass into the error code 1098.
                        List<ServerInfor> serversList = (List<ServerInfor>)obj;

                        foreach (ServerInfor tempServer in serversList)
                        {
                            tempServer.ServerIp = GetNVRServerLoginIP(tempServer.ServerIp, domainIp);
                        }

                        _tempServerInforList.Clear();

                        _userName = userName;
                        _password = password;

                        // Each listed server is probed. An online server is replaced by the
                        // probe's record with Onlined true. An offline one keeps the domain's
                        // record with Onlined false. Both kinds are added in list order.
                        for (int i = 0; i < serversList.Count; i++)
                        {
                            ServerInfor tempServer = serversList[i];

                            object dectionObj = ReflectionUtil.InvokeStaticMethod(Environments.DLL_DOMAIN_UTILITY, "Veltario.NVR.DomainUtility.DomainUtil",
                                                                                  "DetectionNVROnline", new object[] { Environments.LoginDomain.DomainIp, tempServer.ServerIp });
                            if (dectionObj != null)
                            {
                                ServerInfor tempServerInfor = dectionObj as ServerInfor;
                                // The probe's record carries its own address, so the address is
                                // rewritten again.
                                tempServerInfor.ServerIp = GetNVRServerLoginIP(tempServerInfor.ServerIp, domainIp);

                                tempServerInfor.Onlined = true;
                                _tempServerInforList.Add(tempServerInfor);
                            }
                            else
                            {
                                tempServer.Onlined = false;
                                _tempServerInforList.Add(tempServer);
                            }
                        }
                    }
                }
                else
                {
                    // The domain did not answer the first probe. The extended probe tells whether
                    // the reason maps to NVOP; any other answer leaves ret at its starting value.
                    object kv = ReflectionUtil.InvokeStaticMethod(Environments.DLL_DOMAIN_UTILITY, "Veltario.NVR.DomainUtility.DomainUtil",
                                                "DetectionDomainOnlineEx", new object[] { domainIp });

                    if ((int)Convert.ToUInt32(kv) == -100)
                    {
                        ret = (int)LoginDomainErrorCode.NVOP;
                    }
                }

                {
                    if (autoLogin && (Environments.SeriesName == "SMR" || Environments.SeriesName == "NVR") //自動登入-本地端- 且 Reconnect MC
                        && (ret != (int)LoginDomainErrorCode.LoginSuccess
                            && ret != (int)LoginDomainErrorCode.ConnectDDNSFail
                            && ret != (int)LoginDomainErrorCode.ConnectServerFail
                            && ret != (int)LoginDomainErrorCode.KillClienetFail
                            && ret != (int)LoginDomainErrorCode.UserValidateFailed))
                    {
                        continue; //ref:29661
                    }
                }

                // Publishes the result before setting the flag, so LoginSystem reads the final
                // code once it sees the flag.
                _loginSystemErrorCode = ret;
                _loadNVRData = true;

                Environments.StopLoad(ProcessResultType.Success, 0);

                break;

            } while (true);
            }
            catch (Exception ex)
            {
                // Any exception ends the thread with the generic code. The loading view is
                // stopped, and the flag is set below.
                Outputer.WriteLine("[Alex.Kim@SystemUtil]", ex);
                _loginSystemErrorCode = 1098;
                Environments.StopLoad(ProcessResultType.Success, 0);
            }

            // Set on every exit path, including the exception path, so the waiting loop in
            // LoginSystem always ends.
            _loadNVRData = true;
        }

        /// <summary>
        ///     登入所有server清單中的NVR(通報登入時 是當可連上伺服器時 會bind from ward Login)
        /// </summary>
        /// <param name="serverList"></param>
        /// <param name="userName"></param>
        /// <param name="password"></param>
        private static Dictionary<ServerInfor, int> LoginAllNVRServer(List<ServerInfor> serversList, string userName, string password)
        {

            // When called off the UI thread, the same method is re-invoked on the main form's
            // thread and its result is returned. The logins below therefore always run on the UI
            // thread.
            if (Environments.MainForm.InvokeRequired)
            {
                DelegateOfLoginAllNVRServer temp = LoginAllNVRServer;
                return Environments.MainForm.Invoke(temp, serversList, userName, password) as Dictionary<ServerInfor, int>;
            }
            else
            {
                Dictionary<ServerInfor, int> loginFailDictionary = new Dictionary<ServerInfor, int>();

                for (int i = 0; i < serversList.Count; i++)
                {
                    ServerInfor tempServer = serversList[i];

                    // Every server is registered with AddServer. Only online ones are logged in,
                    // without a second probe because dectionNVR is false. Offline servers are only
                    // registered.
                    if (tempServer.Onlined)
                    {
                        Environments.AddServer(tempServer);
                        int loginResult = LoginNVRServer(ref tempServer, userName, password, false, false);

                        int stateType = (int)StateType.Success;
                        // The same rule as in LoginNVRServer: Success only when logged-in and
                        // known server counts match. Every failure forces Fail.
                        if (loginResult == (int)LoginNVRStatus.LoginNVRSuccess)
                        {
                            if (Environments.LoginServers.Count == Environments.AllServers.Count)
                            {
                                Environments.systemStateType = StateType.Success;
                            }
                            else
                            {
                                stateType = (int)StateType.Fail;
                                Environments.systemStateType = StateType.Fail;
                            }
                        }
                        else
                        {
                            // A server that is already a key keeps its first failure code.
                            if (!loginFailDictionary.ContainsKey(tempServer))
                                loginFailDictionary.Add(tempServer, loginResult);
                            stateType = (int)StateType.Fail;
                            Environments.systemStateType = StateType.Fail;
                        }
                        Environments.OnSystemState(stateType);
                    }
                    else
                    {
                        Environments.AddServer(tempServer);
                    }
                }

                return loginFailDictionary;
            }
        }

        //Get global file 
        public static void GetGlobalConfigFiles()
        {

            // Does nothing on NVR series or when BootFromRAIDButDom is set. Otherwise it starts
            // the download threads in a fixed order and returns without waiting for them. The view
            // thread runs the DIO area download when it finishes, and the TV wall thread runs the
            // video station download.
            if (Environments.SeriesName == "NVR" || Environments.BootFromRAIDButDom) return;

            Outputer.WriteLog("[SAM.LEE@SystemUtil]", "start GetGlobalConfigFiles DownloadCameraIcons Out");
            DownloadCameraIcons();
            Outputer.WriteLog("[SAM.LEE@SystemUtil]", "GetGlobalConfigFiles DownloadCameraIcons Out");



            //SMR要判斷P2P
            if (Environments.SeriesName != "SMR" || Environments.DownloadView)
            {

                Outputer.WriteLog("[SAM.LEE@SystemUtil]", "start GetGlobalConfigFiles DownloadViewConfig Out");
                DownloadViewConfig();
                Outputer.WriteLog("[SAM.LEE@SystemUtil]", "GetGlobalConfigFiles DownloadViewConfig Out");

                Environments.DownloadView = true;
            }
            else if (Environments.SeriesName == "SMR")
            {
                if (IpIsLocal(Environments.LoginDomain.DomainIp))
                {

                    Outputer.WriteLog("[SAM.LEE@SystemUtil]", "start GetGlobalConfigFiles DownloadViewConfig Out");
                    DownloadViewConfig();
                    Outputer.WriteLog("[SAM.LEE@SystemUtil]", "GetGlobalConfigFiles DownloadViewConfig Out");

                    Environments.DownloadView = true;
                }
            }




            Outputer.WriteLog("[SAM.LEE@SystemUtil]", "start GetGlobalConfigFiles DownloadPluginFiles Out");
            DownloadPluginFiles();
            Outputer.WriteLog("[SAM.LEE@SystemUtil]", "GetGlobalConfigFiles DownloadPluginFiles Out");



            Outputer.WriteLog("[SAM.LEE@SystemUtil]", "start GetGlobalConfigFiles DownloadEmapFiles Out");
            DownloadEmapFiles();
            Outputer.WriteLog("[SAM.LEE@SystemUtil]", "GetGlobalConfigFiles DownloadEmapFiles Out");



            if (Environments.EnableTVWall)
            {
                DownloadTVWallViewConfig();
            }


            Outputer.WriteLog("[SAM.LEE@SystemUtil]", "start GetGlobalConfigFiles DownloadLogConfig Out");
            DownloadLogConfig();
            Outputer.WriteLog("[SAM.LEE@SystemUtil]", "start GetGlobalConfigFiles DownloadLogConfig Out");

            Outputer.WriteLog("[SAM.LEE@SystemUtil]", "start GetGlobalConfigFiles DownloadAlarmMonitorConfig Out");
            DownloadAlarmMonitorConfig();
            Outputer.WriteLog("[SAM.LEE@SystemUtil]", "start GetGlobalConfigFiles DownloadAlarmMonitorConfig Out");
        }

        /// <summary>
        /// Each wrapper passes its own field by ref, so StartThread can abort and replace the
        /// previous run of that download kind.
        /// </summary>
        public static void DownloadCameraIcons()
        {
            StartThread(ref _tDownCameraIcons, WorkThreadType.Download_Camera_Icon,
                        ThreadFunctionDownloadCameraIcons);
        }

        public static void DownloadViewConfig()
        {
            StartThread(ref _tDownViewConfig, WorkThreadType.Download_View_Config,
                        ThreadFunctionDownloadViewConfig);
        }

        public static void DownloadTVWallViewConfig()
        {
            StartThread(ref _tDownTVWallViewConfig, WorkThreadType.Download_TVWall_Config,
                        ThreadFunctionDownloadTVWallViewConfig);
        }

        /// <summary>
        /// The same thread function also runs directly at the end of the TV wall download thread,
        /// where StartThread is not involved. It registers its work-thread type itself on entry.
        /// </summary>
        public static void DownloadVideoStationConfig()
        {
            StartThread(ref _tDownVideoStationConfig, WorkThreadType.Download_VideoStation_Config,
                        ThreadFunctionDownloadVideoStationConfig);
        }

        public static void DownloadPluginFiles()
        {
            StartThread(ref _tDownPluginFiles, WorkThreadType.Download_PlugIn_File,
                        ThreadFunctionDownloadPluginFiles);
        }

        public static void DownloadEmapFiles()
        {
            StartThread(ref _tDownEmapFiles, WorkThreadType.Download_Emap_File, ThreadFunctionDownloadEmapFiles);
        }

        // whichever thread is alive don't use this,
        // since you cannot make sure domain permission is updated ahead the thread
        public static void DownloadPermissionThread()
        {
            // Runs synchronously. It downloads the permission database, reapplies permissions with
            // the stored account credentials, then clears the pending domain message and raises
            // the success event.
            DownloadPermissionFile();

            //permission
            UpdateLoginAccount(Environments.LoginAccount.UserName, Environments.LoginAccount.Password);

            Environments.RemoveDomainMessage(DomainMessageType.Download_Permission);
            Environments.OnLoadPermissionSuccess(new EventArgs());
        }

        // if other thread is used, you can call this,
        // permission will get updated at last
        public static void DownloadPermission()
        {
            // This thread is not stored in any field, so KillDownloadThread() does not abort it.
            Thread message = new Thread(() => DownloadPermissionThread());
            message.Start();
        }

        /// <summary>
        /// Deletes a leftover temp copy first, so the existence check after the download only sees
        /// a fresh file. Only a domain result of 1 with the file present replaces the local
        /// database. The old database is first copied to a ".back" file. Exceptions are logged,
        /// which can leave the database untouched or partly replaced.
        /// </summary>
        private static void DownloadPermissionFile()
        {
            try
            {
                string tempDir = FileManager.GetDownloadTemporaryDir();
                string tempPath = tempDir + "Permission.db";
                if (File.Exists(tempPath))
                {
                    File.Delete(tempPath);
                }

                var obj = ReflectionUtil.InvokeStaticMethod(Environments.DLL_DOMAIN_UTILITY, "Veltario.NVR.DomainUtility.DomainUtil",
                                                "DownloadPermissionFile", new object[] { Environments.LoginDomain, tempPath });

                if (Convert.ToInt32(obj) == 1)
                {
                    if (File.Exists(tempPath))
                    {
                        if (File.Exists(Environments.PermissionDBPath))
                            File.Copy(Environments.PermissionDBPath, Environments.PermissionDBPath + ".back", true);
                        File.Copy(tempPath, Environments.PermissionDBPath , true);
                        File.Delete(tempPath);
                    }
                }
            }
            catch (Exception ex)
            {
                Outputer.WriteLog("[Alex.Kim@SystemUtil@DownloadPermissionFile]", ex);
                return;
            }
        }

        public static void DownloadLogConfig()
        {
            StartThread(ref _tDownLog, WorkThreadType.Download_ServerLog_File,
                        ThreadFunctionDownloadLogConfig);
        }

        public static void DownloadAlarmMonitorConfig()
        {
            StartThread(ref _tDownAlarmMonitor, WorkThreadType.Download_AlarmMonitor_File,
                       ThreadFunctionDownloadAlarmMonitorConfig);
        }

        public static void DownloadDIOAreaConfig()
        {
            StartThread(ref _tDownDIOArea, WorkThreadType.Download_DIOArea,
                      ThreadFunctionDownloadDIOAreaConfig);
        }

        /// <summary>
        /// Aborts every tracked download thread, in the order they are listed.
        /// </summary>
        public static void KillDownloadThread()
        {
            KillDownloadThread(_tDownCameraIcons);
            KillDownloadThread(_tDownViewConfig);
            KillDownloadThread(_tDownPluginFiles);
            KillDownloadThread(_tDownEmapFiles);
            KillDownloadThread(_tDownTVWallViewConfig);
            KillDownloadThread(_tDownVideoStationConfig);
            KillDownloadThread(_tDownLog);
            KillDownloadThread(_tDownAlarmMonitor);
            KillDownloadThread(_tDownDIOArea);
        }

        /// <summary>
        /// A null thread is ignored. Thread.Abort raises ThreadAbortException inside the target
        /// thread, and any exception from the Abort call itself is swallowed here.
        /// </summary>
        public static void KillDownloadThread(Thread t)
        {
            if (t != null)
            {
                try
                {
                    t.Abort();
                }
                catch (Exception)
                {
                }
                finally
                {
                    t = null;
                }
            }
        }

        //The method generat image list is thread swape
        public static Dictionary<string, Bitmap> GeneratImageList(EnumImageType iconType)
        {
            // Each numeric value of iconType from 0 to 3 selects one image directory. Any other
            // value leaves picDir null. The result maps file name to an in-memory Bitmap, and a
            // missing directory gives an empty dictionary.
            Dictionary<string, Bitmap> picList = new Dictionary<string, Bitmap>();
            DirectoryInfo picDir = null;

            switch ((int)iconType)
            {
                case 0:
                    picDir = new DirectoryInfo(FileManager.UserConfigPath + @"Images\Server");
                    break;
                case 1:
                    picDir = new DirectoryInfo(FileManager.UserConfigPath + @"Images\Camera");
                    break;
                case 2:
                    picDir = new DirectoryInfo(PlugImageUtil.GetPlugImageTempDir());
                    break;
                case 3:
                    picDir = new DirectoryInfo(FileManager.UserConfigPath + @"Images\DisabledCamera");
                    break;
            }


            if (picDir.Exists)
            {
                // SortIconFile keeps only files with a numeric name and orders them by that
                // number, so the dictionary is filled in numeric order.
                FileInfo[] iCons = SortIconFile(picDir.GetFiles());
                foreach (FileInfo fi in iCons)
                {
                    if (_iconExtensionList.Contains(fi.Extension.ToLower()))
                    {
                        try
                        {
                            if (fi.Length > 0)
                            {
                                // Up to four load attempts. GDI+ reports an unreadable or invalid
                                // image as OutOfMemoryException. The file is then restored from
                                // the matching ImagesBake folder and retried. Without a backup,
                                // the loop stops and the image is left out.
                                for (int x = 0; x <= 3; x++)
                                {
                                    string fullPath = "";

                                    fullPath = fi.FullName;

                                    try
                                    {
                                        // The loaded image is copied into a new Bitmap and the
                                        // original is disposed. Image.FromFile keeps the file
                                        // locked until disposal, and the copy leaves the file free
                                        // for the backup restore.
                                        using (var fileImage = Image.FromFile(fullPath))
                                        {
                                            var bitmap = new Bitmap(fileImage);
                                            picList.Add(fi.Name, bitmap);
                                        }
                                        break; //成功
                                    }
                                    catch (OutOfMemoryException)
                                    {
                                        Outputer.WriteLog("[Alex.Kim@SystemUtil]", "Image {0} is error retry {1}", fi.FullName, x);
                                        //走到exception 代表Image損毀, for 3次進行補償
                                        var imageName = fi.Name;
                                        var bakeFullPath = "";
                                        // Plug-in images (value 2) have no backup folder. The path
                                        // then becomes the config path plus "\" plus the name, and
                                        // a restore happens only if such a file exists.
                                        switch ((int)iconType)
                                        {
                                            case 0:
                                                bakeFullPath = @"ImagesBake\Server";
                                                break;
                                            case 1:
                                                bakeFullPath = @"ImagesBake\Camera";
                                                break;
                                            case 3:
                                                bakeFullPath = @"ImagesBake\DisabledCamera";
                                                break;
                                        }
                                        bakeFullPath = FileManager.UserConfigPath + bakeFullPath + "\\" + imageName;

                                        if (File.Exists(bakeFullPath))
                                        {
                                            File.Copy(bakeFullPath, fi.FullName, true);

                                            continue;
                                        }
                                        break;
                                    }

                                }
                            }
                        }
                        catch (ArgumentException ex)
                        {
                            // An ArgumentException for one file skips only that file; the scan
                            // continues.
                            Outputer.WriteLog("[Alex.Kim]-Load camera icon", ex);
                            continue;
                        }
                    }
                }
            }

            return picList;
        }

        public static void SendPulseWave(string sendMessage)
        {
            try
            {
                StreamWriter sw = null;
                try
                {
                    // Connects lazily to the local named pipe with a 500 ms timeout and reuses it
                    // on later calls. Each call wraps the pipe in a new auto-flushing StreamWriter
                    // that is never disposed, because disposing it would also close the pipe.
                    if (pipeClient == null)
                    {
                        Outputer.WriteLog("[SAM.LEE@SystemUtil]", "Pipe Name {0}", string.Format("{0}Veltario", Const.SOUND_WAVE_1));
                        pipeClient = new
                            NamedPipeClientStream(".", string.Format("{0}Veltario", Const.SOUND_WAVE_1), PipeDirection.InOut, PipeOptions.None,
                                                    TokenImpersonationLevel.Impersonation);
                        pipeClient.Connect(500); //開啟要求
                    }
                    sw = new StreamWriter(pipeClient);
                    sw.AutoFlush = true; //自動flush數據
                    sw.WriteLine(sendMessage);
                }
                catch (Exception ex)
                {
                    // Any send failure drops the pipe and restarts the helper process. The message
                    // that failed is not resent; the next call connects again.
                    Outputer.WriteLog("[SAM.LEE@SystemUtil]", "SendPulseWave Exception -> {0}", ex);
                    if (pipeClient != null)
                    {
                        pipeClient.Close();
                        pipeClient.Dispose();
                        pipeClient = null;
                    }
                    try
                    {
                        // Loops until no process with that name remains, killing each one found.
                        while (Process.GetProcessesByName(Const.SOUND_WAVE_1).Length != 0)
                        {
                            OSUtil.KillProcess(Const.SOUND_WAVE_1);
                        }

                        // When ServiceStatu is set, the helper is only killed and not restarted.
                        if (Const.ServiceStatu)
                            return;
                        string exePath = FileManager.GenerateAbsolutePath(Const.SOUND_WAVE);
                        Outputer.WriteLine("[SAM.LEE@MainConsole]", "ExePath -> {0}", exePath);

                        ProcessStartInfo startInfo = new ProcessStartInfo();
                        // Spaces in the current process name become '#', so "My App" is passed as
                        // ClientName=My#App. The argument string also carries TimeOut=120 and the
                        // series name as Type.
                        var pipeMessage = Process.GetCurrentProcess().ProcessName.Replace(" ", "#");
                        Outputer.WriteLine("[SAM.LEE@MainConsole]", "ClientName -> {0}", pipeMessage);
                        startInfo.FileName = exePath;
                        startInfo.Arguments = string.Format("ClientName={0} TimeOut={1} Type={2}", pipeMessage,
                                                               120, Environments.SeriesName);
                        startInfo.WorkingDirectory = Environments.AppPath;
                        Process temPro;

                        try
                        {
                            temPro = Process.Start(startInfo);
                            Outputer.WriteLog("[SAM.LEE@MainConsole]", "Startup SoundWave Successful!");
                        }
                        catch (Win32Exception startEx)
                        {
                            Outputer.WriteLog("[SAM.LEE@MainConsole]", "Startup SoundWave catch {0}", startEx);
                        }
                    }
                    catch (Exception restartEx)
                    {
                        Outputer.WriteLog("Alex.Kim@Programm", restartEx);
                    }
                }
            }
            finally
            {
            }
        }

        public static void RemeberUserNameAndPassword(string configPath, string userName, string password, bool isUpdate)
        {
            // Stores one "default" node holding the user name, the password protected by
            // CryptographyUtil.ProtectText, and a remember flag. When the file is missing, update
            // mode does nothing and normal mode creates a root-only file, then adds the node. When
            // the file exists, update mode rewrites the node only if a default node with this user
            // name is found, and normal mode always rewrites it.
            FileInfo file = new FileInfo(configPath);

            XmlNodeInfor userData = new XmlNodeInfor();
            userData.NodeName = "default";
            userData.AddProperty("userName", userName);
            userData.AddProperty("password", CryptographyUtil.ProtectText(password));
            userData.AddProperty("rememberFlag", "true");

            if (!file.Exists)
            {
                if (isUpdate)
                    return;

                XmlDocument xmlDoc = new XmlDocument();
                XmlElement root = xmlDoc.CreateElement("root");
                xmlDoc.AppendChild(root);
                XmlUtil.SaveXmlFile(ref xmlDoc, configPath);

                XmlUtil.AddNode(configPath, "root", userData);
            }
            else
            {
                if (isUpdate)
                {
                    XmlNodeInfor node = XmlUtil.GetNode(configPath, "default", new KeyValuePair<string, string>("userName", userName));

                    if (node != null)
                    {
                        XmlUtil.UpdateNode(configPath, userData.NodeName, userData);
                    }
                }
                else
                {
                    XmlUtil.UpdateNode(configPath, userData.NodeName, userData);
                }
            }
        }

        #region get remember user

        //MC or VS domain
        public static string GetDomainConsoleConfigPath()
        {
            // Reads ConfigPath from the HKLM subkey Software\<root
            // name>\<model>-MiddlewareMainConsole. A missing value gives an empty string.
            string productModle = Environments.ProductModle.ToString();
            // vs %vs%-中階VideoStation
            // cs-%cs%-高階CentralStore
            // sc %sc%-更高階系統
            // sw %sw%-異有More系統
            RegistryMainKeyType keyType = RegistryMainKeyType.HKEY_LOCAL_MACHINE;
            string rootKey = ProductManager.GetRegistryKey();
            string subKey = @"Software\" + Veltario.NVR.VersionManager.VersionInfor.ROOT_NAME + @"\" + productModle + "-" + ProductType.MiddlewareMainConsole.ToString();

            Dictionary<string, string> kvp = RegistryUtil.GetProperties(keyType, subKey);
            if (kvp.ContainsKey("ConfigPath"))
            {
                return kvp[@"ConfigPath"];
            }
            else
                return "";
        }

        //SC or VS Client
        public static string GetClientStationConfigPath()
        {
            // Same lookup as GetDomainConsoleConfigPath, but under the MiddlewareStation product
            // key.
            string productModle = Environments.ProductModle.ToString();
            // vs %vs%-中階VideoStation
            // cs-%cs%-高階CentralStore
            // sc %sc%-更高階系統
            // sw %sw%-異有More系統
            RegistryMainKeyType keyType = RegistryMainKeyType.HKEY_LOCAL_MACHINE;
            string rootKey = ProductManager.GetRegistryKey();
            string subKey = @"Software\" + Veltario.NVR.VersionManager.VersionInfor.ROOT_NAME + @"\" + productModle + "-" + ProductType.MiddlewareStation.ToString();
            Dictionary<string, string> kvp = RegistryUtil.GetProperties(keyType, subKey);

            if (kvp.ContainsKey("ConfigPath"))
            {
                return kvp[@"ConfigPath"];
            }
            else
                return "";
        }

        #endregion

        private static void updateXmlUserPwd(string userName, string password, string domainIP)
        {
            // Updates the saved client user name, protected password and domain address in
            // SystemConfig.xml. Each node is changed only when it was found.
            string filePath = FileManager.GetUserConfigFileName("SystemConfig.xml");
            XmlNodeInfor userNameNode = XmlUtil.GetNode(filePath, "clientUserName");
            XmlNodeInfor userPwdNode = XmlUtil.GetNode(filePath, "clientUserPwd");
            XmlNodeInfor userPwdDomain = XmlUtil.GetNode(filePath, "domain");

            if (userNameNode != null)
            {
                userNameNode.NodeValue = userName;
            }
            if (userPwdNode != null)
            {
                userPwdNode.NodeValue = CryptographyUtil.ProtectText(password);
            }

            if (userPwdDomain != null)
            {
                userPwdDomain.NodeValue = domainIP;
            }

            XmlUtil.UpdateNode(filePath, "clientUserName", userNameNode);
            XmlUtil.UpdateNode(filePath, "clientUserPwd", userPwdNode);
            XmlUtil.UpdateNode(filePath, "domain", userPwdDomain);

        }

        private static void setAotoLogin()
        {
            // Acts only when a KillClient node exists. Its isAutoLogin attribute becomes the
            // autoLogin node's value. A kill flag other than "false", compared case-insensitively,
            // is reset to "False".
            string filePath = FileManager.GetUserConfigFileName("SystemConfig.xml");
            string isAutoLogin = string.Empty;
            string isKill = string.Empty;

            XmlNodeInfor autoLoginNode = XmlUtil.GetNode(filePath, "autoLogin");
            XmlNodeInfor killNode = XmlUtil.GetNode(filePath, "KillClient");

            if (killNode != null)
            {
                isAutoLogin = killNode.Properties["isAutoLogin"];
                isKill = killNode.Properties["kill"].ToLower();

                if (!isKill.Equals(@"false")) XmlUtil.UpdateNode(filePath, "KillClient", new KeyValuePair<string, string>("kill", "False"));

                autoLoginNode.NodeValue = isAutoLogin;
                XmlUtil.UpdateNode(filePath, "autoLogin", autoLoginNode);
                XmlUtil.UpdateNode(filePath, "KillClient", new KeyValuePair<string, string>("isAutoLogin", isAutoLogin));
            }
        }

        private static void StartThread(ref Thread t, WorkThreadType workThreadType,
                                        ThreadStart threadFunction)
        {
            // An earlier thread of the same kind is aborted and the reference cleared before a new
            // one starts, so at most one thread per field is tracked. Aborting a finished thread
            // has no effect.
            if (t != null)
            {
                try
                {
                    t.Abort();
                }
                finally
                {
                    t = null;
                }
            }

            // The work-thread type is registered before the thread starts, so the thread
            // function's RemoveCurrentWorkThread always finds an entry to remove.
            Environments.AddCurrentWorkThread(workThreadType);

            t = new Thread(threadFunction);
            t.Start();
        }

        private static void ThreadFunctionDownloadCameraIcons()
        {
            try
            {
                // Downloads the icon zip, then clears the work-thread entry and the pending
                // message whatever the result. Only while still logged in is the zip loaded on
                // Success, or the failure handler run.
                string zipFilePath = FileManager.GetCameraIconZipPath();
                object obj = ReflectionUtil.InvokeStaticMethod(Environments.DLL_DOMAIN_UTILITY,
                                                "Veltario.NVR.DomainUtility.DomainUtil",
                                                "ReadCameraIcons",
                                                new object[]
                                                        {
                                                            Environments.LoginDomain,
                                                            zipFilePath
                                                        });
                Environments.RemoveCurrentWorkThread(WorkThreadType.Download_Camera_Icon);
                Environments.RemoveDomainMessage(DomainMessageType.Download_Camera_Icon);

                if (Environments.LoginDomain != null)
                {
                    int result = Convert.ToInt32(obj);
                    if (result == (int)DownloadFileResult.Success)
                    {
                        Environments.InitializeCameraIcons(zipFilePath);
                    }
                    else
                    {
                        Environments.CameraIconDownloadFailure();
                    }
                }
            }
            catch (Exception ex)
            {
                Outputer.WriteLog("[Alex.Kim]", ex);
                return;
            }
        }

        private static void ThreadFunctionDownloadViewConfig()
        {
            try
            {
                // DownloadingView stays true from here until the finally block, on success and on
                // failure alike.
                Environments.DownloadingView = true;

                Outputer.WriteLog("[Alex.Kim@SystemUtil]", "Download view config start");
                Environments.OnShowInitMessage(Veltario.NVR.I18N.Adapter.GetValue("MA_LBL_DOWNLOADING_VIEW"));

                string filePath = FileManager.GetUserConfigFileName(@"ViewConfig.xml");

                object obj = ReflectionUtil.InvokeStaticMethod(Environments.DLL_DOMAIN_UTILITY,
                                           "Veltario.NVR.DomainUtility.DomainUtil",
                                           "ReadViewConfigFile",
                                           new object[]
                                                    {
                                                        Environments.LoginDomain,filePath
                                                    });
                Outputer.WriteLog("[Alex.Kim@SystemUtil]", "Download view config end");

                Outputer.WriteLog("[Alex.Kim@SystemUtil]", "RemoveCurrentWorkThread view start");
                Environments.RemoveCurrentWorkThread(WorkThreadType.Download_View_Config);
                // The completion check is only logged here; it does not change the flow.
                bool d = Environments.JudgeWorkThreadCompleted(WorkThreadType.Download_View_Config);
                Outputer.WriteLog("[Alex.Kim@SystemUtil]", "RemoveCurrentWorkThread view end {0}", d);

                if (File.Exists(filePath))
                {
                    // Takes the text after the last backslash, so "...\ViewConfig.xml" gives
                    // "ViewConfig.xml". The file is copied over its backup in
                    // ConfigPath\ConfigBake.
                    string fileName = filePath.Substring(filePath.LastIndexOf(@"\") + 1);
                    File.Copy(filePath, Environments.ConfigPath + @"ConfigBake\" + fileName, true);
                }
            }
            catch (Exception ex)
            {
                Veltario.NVR.Common.Biz.Environments.RemoveCurrentWorkThread(WorkThreadType.Download_View_Config);
                Outputer.WriteLog("Alex.Kim@SystemUtil", ex);
            }
            finally
            {
                // The view configuration is loaded whether or not the download succeeded, as long
                // as the domain is still logged in. The DIO area download then runs synchronously
                // on this same thread.
                if (Environments.LoginDomain != null) Environments.InitializeViewConfig();
                Environments.RemoveDomainMessage(DomainMessageType.Download_View);
                Environments.OnShowInitMessage("");
                Environments.DownloadingView = false;

                ThreadFunctionDownloadDIOAreaConfig();
            }
        }

        private static void ThreadFunctionDownloadTVWallViewConfig()
        {
            try
            {
                Outputer.WriteLog("[Alex.Kim@SystemUtil]", "Download TVWall View config start");
                Environments.OnShowInitMessage(Veltario.NVR.I18N.Adapter.GetValue("MA_LBL_DOWNLOADING_VIEW"));

                string filePath = FileManager.GetUserConfigFileName(@"TVWallViewConfig.xml");
                // 避免當機時無讀到AC檔. 後續會用到 XX_TVWall.panel, XX_TVWall.group. 檢查懶惰.
                if (File.Exists(filePath))
                {
                    // The old file is deleted first, so a failed download leaves no file behind
                    // and the default view below is created instead.
                    File.Delete(filePath);
                }

                object obj = ReflectionUtil.InvokeStaticMethod(Environments.DLL_DOMAIN_UTILITY,
                                           "Veltario.NVR.DomainUtility.DomainUtil",
                                           "ReadTVWallViewConfigFile",
                                           new object[]
                                                    {
                                                        Environments.LoginDomain,filePath
                                                    });
                Outputer.WriteLog("[Alex.Kim@SystemUtil]", "Download TVWall View config end");

                Outputer.WriteLog("[Alex.Kim@SystemUtil]", "RemoveCurrentWorkThread TVWall View start");
                Environments.RemoveCurrentWorkThread(WorkThreadType.Download_TVWall_Config);
                bool d = Environments.JudgeWorkThreadCompleted(WorkThreadType.Download_TVWall_Config);
                Outputer.WriteLog("[Alex.Kim@SystemUtil]", "RemoveCurrentWorkThread TVWall View end {0}", d);

                //若下方沒有下載View  需要手動產生1個View系列
                if (!File.Exists(filePath))
                {
                    try
                    {
                        XmlDocument xmlDoc = new XmlDocument();
                        XmlDeclaration xmlDec = xmlDoc.CreateXmlDeclaration("1.0", "UTF-8", null);
                        xmlDoc.AppendChild(xmlDec);
                        XmlElement root = xmlDoc.CreateElement("root");
                        xmlDoc.AppendChild(root);
                        XmlElement viewsNode = xmlDoc.CreateElement("Views");
                        root.AppendChild(viewsNode);
                        XmlElement viewNode = xmlDoc.CreateElement("view");
                        viewsNode.AppendChild(viewNode);

                        // A 3x3 view, so nine empty buttons with ids 0 to 8. The division
                        // attribute matches this count.
                        int nButton = 9;
                        string viewStyle = "3x3";
                        string viewName = "Default View";

                        for (int i = 0; i < nButton; i++)
                        {
                            XmlElement buttonNode = xmlDoc.CreateElement("button");
                            buttonNode.SetAttribute("id", i.ToString());
                            buttonNode.SetAttribute("cameraId", "");
                            buttonNode.SetAttribute("nid", "");
                            buttonNode.SetAttribute("nvrname", "");
                            buttonNode.SetAttribute("url", "");
                            buttonNode.SetAttribute("image", "");

                            viewNode.AppendChild(buttonNode);
                        }
                        viewNode.SetAttribute("id", 12345.ToString());
                        viewNode.SetAttribute("name", viewName);
                        viewNode.SetAttribute("style", viewStyle);
                        viewNode.SetAttribute("division", nButton.ToString());

                        XmlUtil.SaveXmlFile(ref xmlDoc, filePath);
                        // Tells listeners that the view file changed after the default was
                        // written.
                        Environments.UpdateViewCongFile(PlayType.EventNotify);
                    }
                    catch (Exception ex)
                    {
                        Outputer.WriteLog("[Alex.Kim@SystemUtil@CreateTVWallDefaultView]", ex);
                    }
                }

                if (File.Exists(filePath))
                {
                    string fileName = filePath.Substring(filePath.LastIndexOf(@"\") + 1);
                    File.Copy(filePath, Environments.ConfigPath + @"ConfigBake\" + fileName, true);
                }
            }
            catch (Exception ex)
            {
                Veltario.NVR.Common.Biz.Environments.RemoveCurrentWorkThread(WorkThreadType.Download_TVWall_Config);
                Outputer.WriteLog("Alex.Kim@SystemUtil", ex);
            }
            finally
            {
                // The TV wall lists are rebuilt from the file whatever the download result, then
                // the video station download runs synchronously on this thread.
                if (Environments.LoginDomain != null) Environments.InitializeViewConfigForAssignList(Environments.TVWallSequenceList, Environments.TVWallViewList, null, PlayType.EventNotify, FileManager.GetUserConfigFileName(@"TVWallViewConfig.xml"), true);
                Environments.RemoveDomainMessage(DomainMessageType.Download_TVWall_View);
                Environments.OnShowInitMessage("");

                ThreadFunctionDownloadVideoStationConfig();
            }
        }
        private static void ThreadFunctionDownloadVideoStationConfig()
        {
            // Registers itself, because this function also runs directly from the TV wall thread
            // without StartThread.
            Environments.AddCurrentWorkThread(WorkThreadType.Download_VideoStation_Config);
            string localPath = FileManager.GetDownloadTemporaryDir() + "VideoStationConfig.zip";
            try
            {
                if (File.Exists(localPath))
                    File.Delete(localPath);
            }
            catch
            {
            }
            // The returned object is not checked. Whether the zip file exists afterwards decides
            // what happens next.
            object obj = ReflectionUtil.InvokeStaticMethod(Environments.DLL_DOMAIN_UTILITY,
                                                   "Veltario.NVR.DomainUtility.DomainUtil",
                                                   "ReadVideoStationConfigFile",
                                                   new object[]
                                                                {
                                                                    Environments.LoginDomain,
                                                                    localPath
                                                                });
            string tvwallConfigPath = FileManager.GetUserConfigFileNameForTVWall("");

            // Every entry in the TV wall config directory is deleted before the zip is checked, so
            // a missing zip leaves the directory empty. Entries that fail to delete, such as
            // non-empty subdirectories, are skipped without notice.
            if (Directory.Exists(tvwallConfigPath))
            {
                DirectoryInfo di = new DirectoryInfo(tvwallConfigPath);
                FileSystemInfo[] fis = di.GetFileSystemInfos();
                foreach (FileSystemInfo fi in fis)
                {
                    try
                    {
                        fi.Delete();
                    }
                    catch
                    {
                    }
                }
            }

            try
            {
                //unzip and read video station file, remove video station zip file

                if (File.Exists(localPath))
                {
                    // The archive is unpacked into the temp directory. Only the files directly
                    // inside its Matrix folder are copied into the TV wall directory, overwriting
                    // same-named files. The folder and the zip are then deleted.
                    ZipUtil.UnZipFile(localPath, FileManager.GetDownloadTemporaryDir());

                    string libPath = FileManager.GetDownloadTemporaryDir() + "Matrix";
                    if (Directory.Exists(libPath))
                    {
                        DirectoryInfo d = new DirectoryInfo(libPath);
                        FileInfo[] fs = d.GetFiles();
                        foreach (FileInfo f in fs)
                        {
                            File.Copy(f.FullName, tvwallConfigPath + f.Name, true);
                        }

                        Directory.Delete(libPath, true);
                    }
                    File.Delete(localPath);
                }
            }
            catch (Exception e)
            {
                Outputer.WriteLog("[Alex.Kim@SystemUtil]", e);
            }

            Environments.RemoveCurrentWorkThread(WorkThreadType.Download_VideoStation_Config);
            //show event group list at main page
            Environments.RemoveDomainMessage(DomainMessageType.Download_VideoStation_File);
            Environments.OnLoadVideoStationConfigSuccess();
            // The TV wall lists are rebuilt a second time, now with the unpacked video station
            // files in place.
            if (Environments.LoginDomain != null) Environments.InitializeViewConfigForAssignList(Environments.TVWallSequenceList, Environments.TVWallViewList, null, PlayType.EventNotify, FileManager.GetUserConfigFileName(@"TVWallViewConfig.xml"), true);
        }

        private static void ThreadFunctionDownloadEmapFiles()
        {
            Environments.OnShowInitMessage(Veltario.NVR.I18N.Adapter.GetValue("MA_LBL_DOWNLOADING_VIEW"));

            // The domain's result code is handed to InitializeEmapFiles together with the zip
            // path, and only while the domain is still logged in.
            string zipFilePath = EmapUtil.GetEmapZipPath();
            object obj = ReflectionUtil.InvokeStaticMethod(Environments.DLL_DOMAIN_UTILITY,
                                                   "Veltario.NVR.DomainUtility.DomainUtil",
                                                   "ReadEmapFile",
                                                   new object[]
                                                                {
                                                                    Environments.LoginDomain,
                                                                    zipFilePath
                                                                });

            int result = Convert.ToInt32(obj);
            if (Environments.LoginDomain != null) Environments.InitializeEmapFiles(zipFilePath, result);
            Environments.OnShowInitMessage("");
        }

        private static void ThreadFunctionDownloadPluginFiles()
        {
            // The download target is the plug-in image temp directory, which is the same directory
            // GeneratImageList scans for value 2.
            string zipFilePath = PlugImageUtil.GetPlugImageTempDir();
            object obj = ReflectionUtil.InvokeStaticMethod(Environments.DLL_DOMAIN_UTILITY,
                                                   "Veltario.NVR.DomainUtility.DomainUtil",
                                                   "ReadPlugInFile",
                                                   new object[]
                                                                {
                                                                    Environments.LoginDomain,
                                                                    zipFilePath
                                                                });
            Environments.RemoveCurrentWorkThread(WorkThreadType.Download_PlugIn_File);
            Environments.RemoveDomainMessage(DomainMessageType.Download_PlugIn_File);

            int result = Convert.ToInt32(obj);
            if (Environments.LoginDomain != null) Environments.InitializePlugInFiles(zipFilePath, result);
        }

        private static void ThreadFunctionDownloadLogConfig()
        {
            try
            {
                Outputer.WriteLog("[Alex.Kim@SystemUtil]", "Download Log config start");
                Environments.OnShowInitMessage(Veltario.NVR.I18N.Adapter.GetValue("MA_LBL_DOWNLOADING_VIEW"));

                // Deletes the old file first, so an existing file after the download is always a
                // fresh one. The backup copy is made only in that case.
                string filePath = FileManager.GetUserConfigFileName(@"LogConfig.xml"); ;
                if (File.Exists(filePath))
                {
                    File.Delete(filePath);
                }

                object obj = ReflectionUtil.InvokeStaticMethod(Environments.DLL_DOMAIN_UTILITY,
                                           "Veltario.NVR.DomainUtility.DomainUtil",
                                           "DownloadFile",
                                           new object[]
                                                    {
                                                        Environments.LoginDomain,filePath, DomainFileType.ServerLogFile
                                                    });
                Outputer.WriteLog("[Alex.Kim@SystemUtil]", "Download Log config end");

                Outputer.WriteLog("[Alex.Kim@SystemUtil]", "RemoveCurrentWorkThread Log config start");
                Environments.RemoveCurrentWorkThread(WorkThreadType.Download_ServerLog_File);
                bool d = Environments.JudgeWorkThreadCompleted(WorkThreadType.Download_ServerLog_File);
                Outputer.WriteLog("[Alex.Kim@SystemUtil]", "RemoveCurrentWorkThread Log config end {0}", d);

                if (File.Exists(filePath))
                {
                    string fileName = filePath.Substring(filePath.LastIndexOf(@"\") + 1);
                    File.Copy(filePath, Environments.ConfigPath + @"ConfigBake\" + fileName, true);
                }
            }
            catch (Exception ex)
            {
                Environments.RemoveCurrentWorkThread(WorkThreadType.Download_ServerLog_File);
                Outputer.WriteLog("[Alex.Kim@SystemUtil]", ex);
            }
            finally
            {
                // The completion event is raised even when the download failed or threw.
                Environments.OnDownloadDomainFileComplete(DomainFileType.ServerLogFile);
                Environments.RemoveDomainMessage(DomainMessageType.Download_ServerLog_File);
                Environments.OnShowInitMessage("");
            }
        }

        private static void ThreadFunctionDownloadAlarmMonitorConfig()
        {
            try
            {
                Outputer.WriteLog("[Alex.Kim@SystemUtil]", "Download AlarmMonitor config start");
                Environments.OnShowInitMessage(Veltario.NVR.I18N.Adapter.GetValue("MA_LBL_DOWNLOADING_VIEW"));

                // The same delete, download and backup steps as the log config, using the alarm
                // monitor file type.
                string filePath = FileManager.GetUserConfigFileName(@"AlarmMonitor.xml"); ;
                if (File.Exists(filePath))
                {
                    File.Delete(filePath);
                }

                object obj = ReflectionUtil.InvokeStaticMethod(Environments.DLL_DOMAIN_UTILITY,
                                           "Veltario.NVR.DomainUtility.DomainUtil",
                                           "DownloadFile",
                                           new object[]
                                                    {
                                                        Environments.LoginDomain,filePath, DomainFileType.AlarmMonitor
                                                    });
                Outputer.WriteLog("[Alex.Kim@SystemUtil]", "Download AlarmMonitor config end");

                Outputer.WriteLog("[Alex.Kim@SystemUtil]", "RemoveCurrentWorkThread AlarmMonitor config start");
                Environments.RemoveCurrentWorkThread(WorkThreadType.Download_AlarmMonitor_File);
                bool d = Environments.JudgeWorkThreadCompleted(WorkThreadType.Download_AlarmMonitor_File);
                Outputer.WriteLog("[Alex.Kim@SystemUtil]", "RemoveCurrentWorkThread AlarmMonitor config end {0}", d);

                if (File.Exists(filePath))
                {
                    string fileName = filePath.Substring(filePath.LastIndexOf(@"\") + 1);
                    File.Copy(filePath, Environments.ConfigPath + @"ConfigBake\" + fileName, true);
                }
            }
            catch (Exception ex)
            {
                Environments.RemoveCurrentWorkThread(WorkThreadType.Download_AlarmMonitor_File);
                Outputer.WriteLog("[Alex.Kim@SystemUtil]", ex);
            }
            finally
            {
                Environments.OnDownloadDomainFileComplete(DomainFileType.AlarmMonitor);
                Environments.RemoveDomainMessage(DomainMessageType.Download_AlarmMonitor_File);
                Environments.OnShowInitMessage("");
            }
        }

        private static void ThreadFunctionDownloadDIOAreaConfig()
        {
            try
            {
                Outputer.WriteLog("[Alex.Kim@SystemUtil]", "Download DIOArea config start");
                Environments.OnShowInitMessage(Veltario.NVR.I18N.Adapter.GetValue("MA_LBL_DOWNLOADING_VIEW"));

                // Also runs directly from the view download thread, where StartThread has not
                // registered its type. RemoveCurrentWorkThread still runs for it.
                string filePath = FileManager.GetUserConfigFileName(@"DIOAreaConfig.xml"); ;
                if (File.Exists(filePath))
                {
                    File.Delete(filePath);
                }

                object obj = ReflectionUtil.InvokeStaticMethod(Environments.DLL_DOMAIN_UTILITY,
                                           "Veltario.NVR.DomainUtility.DomainUtil",
                                           "DownloadFile",
                                           new object[]
                                                    {
                                                        Environments.LoginDomain,filePath, DomainFileType.DIOFile
                                                    });
                Outputer.WriteLog("[Alex.Kim@SystemUtil]", "Download DIOArea config end");

                Outputer.WriteLog("[Alex.Kim@SystemUtil]", "RemoveCurrentWorkThread DIOArea config start");
                Environments.RemoveCurrentWorkThread(WorkThreadType.Download_DIOArea);
                bool d = Environments.JudgeWorkThreadCompleted(WorkThreadType.Download_DIOArea);
                Outputer.WriteLog("[Alex.Kim@SystemUtil]", "RemoveCurrentWorkThread DIOArea config end {0}", d);

                if (File.Exists(filePath))
                {
                    string fileName = filePath.Substring(filePath.LastIndexOf(@"\") + 1);
                    File.Copy(filePath, Environments.ConfigPath + @"ConfigBake\" + fileName, true);
                }
            }
            catch (Exception ex)
            {
                Environments.RemoveCurrentWorkThread(WorkThreadType.Download_DIOArea);
                Outputer.WriteLog("[Alex.Kim@SystemUtil]", ex);
            }
            finally
            {
                Environments.OnDownloadDomainFileComplete(DomainFileType.DIOFile);
                Environments.RemoveDomainMessage(DomainMessageType.Download_DIOArea);
                Environments.OnShowInitMessage("");
            }
        }

        //==========================================================//

        public static int uploadPlugImage(string fileName)
        {
            string datas = fileName;

            // Returns the domain utility's result code unchanged.
            object obj = ReflectionUtil.InvokeStaticMethod(Environments.DLL_DOMAIN_UTILITY, "Veltario.NVR.DomainUtility.DomainUtil", "UpdatePlugInFile", new object[]{
                Environments.LoginDomain,datas
            });

            int result = Convert.ToInt32(obj);
            return result;
        }

        public static int uploadPlugImageP2P(string fileName, string viewId, string index, string selfIP)
        {
            string datas = fileName;

            // Peer-to-peer variant. It also passes the view id, position index and this client's
            // address.
            object obj = ReflectionUtil.InvokeStaticMethod(Environments.DLL_DOMAIN_UTILITY, "Veltario.NVR.DomainUtility.DomainUtil", "UpdatePlugInFileP2P", new object[]{
                Environments.LoginDomain,datas, viewId, index, selfIP
            });

            int result = Convert.ToInt32(obj);
            return result;
        }

        private static FileInfo[] SortIconFile(FileInfo[] iCons)
        {
            // First keeps only files whose getIconIndex is not -1, then copies them into an array
            // of exactly that size.
            int count = 0;
            FileInfo tempFileInfo = null;
            FileInfo[] iconsA = new FileInfo[iCons.Length];

            //filter image and png file
            for (int i = 0; i < iCons.Length; i++)
            {
                if (getIconIndex(iCons[i]) != -1)
                {
                    iconsA[count++] = iCons[i];
                }
            }

            //1,2,3 ... 11,12,13 ....
            FileInfo[] iconsB = new FileInfo[count];
            for (int i = 0; i < count; i++)
            {
                iconsB[i] = iconsA[i];
            }

            // Exchange sort on the numeric prefix, comparing pairs and swapping out-of-order ones.
            // "10.png", "2.png" and "1.jpg" come out as 1, 2, 10, not in text order. Each
            // comparison parses both names again.
            for (int i = 0; i < count; i++)
            {
                for (int j = i + 1; j < count; j++)
                {
                    if (getIconIndex(iconsB[i]) > getIconIndex(iconsB[j]))
                    {
                        tempFileInfo = iconsB[j];
                        iconsB[j] = iconsB[i];
                        iconsB[i] = tempFileInfo;
                    }
                }
            }

            return iconsB;
        }

        //文件名前必須是數字
        private static int getIconIndex(FileInfo fileInfo)
        {
            // Splits on '.' and checks the second part, so "1.a.png" gives extension "a" and is
            // rejected. The part before the first dot must convert to an int: "007.png" gives 7,
            // "abc.png" throws and gives -1, and "-3.png" gives -3, which the filter keeps.
            string name = fileInfo.Name.Trim();
            string[] nameParts = name.Split(new char[] { '.' });
            if (nameParts.Length < 2)
                return -1;
            string nameEx = nameParts[1].ToLower();

            if (nameEx.Equals("jpg") || nameEx.Equals("jpeg") || nameEx.Equals("png")
                || nameEx.Equals("gif") || nameEx.Equals("bmp") || nameEx.Equals("icon"))
            {
                string preName;

                try
                {
                    preName = fileInfo.Name.Trim();
                    return Convert.ToInt32(preName.Split(new char[] { '.' })[0]);
                }
                catch
                {
                    return -1;
                }
            }
            else
                return -1;
        }

        public static unsafe bool Ping(string ip)
        {
            // The address string is converted to bytes by ConvertDataTypeUtil.StringToBytes and
            // pinned for the native call.
            byte[] by = ConvertDataTypeUtil.StringToBytes(ip);

            fixed (byte* p = by)
            {
                int result = SystemUtil.ping(p);
                if (result == 0)
                    return true;

                return false;
            }
        }

        public static string GetNVRServerLoginIP(string serverIP, string domainIp)
        {
            //NVR server's type is CentralStore
            /*
             * If NVR is local exe NVR 127.0.0.1
             *   If NVR serverIP is local say serverIP is  " My local ip
             *   Else local NOT exist serverIP So,NVR serverIP = domain ip
             * Else NVR is NOT local
             *   If NVR serverIP is 127.0.0.1 say serverIP is  " My local ip
             *   Else local NOT exist serverIP So,NVR serverIP = domain ip
             */
            String retServerIP = serverIP;

            // Domain on this host: a server address that is also this host's, other than loopback,
            // becomes 127.0.0.1. Remote domain: a loopback server address becomes the domain's
            // address in direct-IP mode and stays loopback in map mode. Every other case returns
            // the address unchanged.
            if (SystemUtil.IpIsLocal(domainIp))
            {
                if (serverIP != "127.0.0.1" && SystemUtil.IpIsLocal(serverIP))
                    retServerIP = "127.0.0.1";
            }
            else
            {
                if (serverIP == "127.0.0.1")
                {
                    if (Environments.AccessServerType == AccessServerType.Acess_Server_By_IP)
                        retServerIP = domainIp;
                }
            }
            // The logged "is local" value calls IpIsLocal again, which repeats the DNS lookup.
            Outputer.WriteLog("[Alex.Kim@SystemUtil]", "GetNVRServerLoginIP : Server IP {0},  Domain IP {1}  is local {2}, Return Server IP {3}",
                                 serverIP, domainIp, IpIsLocal(domainIp), retServerIP);
            return retServerIP;
        }

        public static bool CheckNVRServerAndDomainIsInOne(string domainIP, string serverIP,
                                                          List<string> localIPList)
        //重新MALogin時帶入HostList 不要重新在Refix一次
        {
            foreach (string ip in localIPList)
            {
                Outputer.WriteLog("[Alex.Kim@SystemUtil]", "CheckNVRServerAndDomainIsInOne : Local IP List {0}", ip);
            }
            Outputer.WriteLog("[Alex.Kim@SystemUtil]", "CheckNVRServerAndDomainIsInOne : Domain IP {0}, NVR Server IP {1}", domainIP, serverIP);
            // True when both addresses are in the supplied local list, or when the two strings are
            // identical.
            if (SystemUtil.IpIsLocal(domainIP, localIPList) && SystemUtil.IpIsLocal(serverIP, localIPList))
            {
                return true;
            }
            else
            {
                if (domainIP == serverIP)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        public static void RebootSystem()
        {
            try
            {
                // Exceptions from the reboot call are logged and not rethrown.
                ShutdownUtil.Reboot();
            }
            catch (Exception e)
            {
                Outputer.WriteLog("[Alex.Kim@]", e);
            }
        }

        public static void ShutdownSystem()
        {
            try
            {
                // Exceptions from the power-off call are logged and not rethrown.
                ShutdownUtil.PowerOff();
            }
            catch (Exception e)
            {
                Outputer.WriteLog("[Alex.Kim@]", e);
            }
        }

        public static void CheckResolution()
        {
            string currentResolution;
            try
            {
                // The resolution string is expected as "WxH". It is accepted when the width is
                // over 1280, or the width is at least 1280 and the height at least 1024. So
                // 1280x1024 and 1366x768 pass, and 1280x800 does not. An accepted resolution only
                // kills the sound helper.
                currentResolution = ScreenUtil.GetCurrentResolution();
                int _currentResolutionWidth = Convert.ToInt32(currentResolution.Split('x')[0]);
                int _currentResolutionHieight = Convert.ToInt32(currentResolution.Split('x')[1]);
                if ((_currentResolutionWidth > 1280) || ((_currentResolutionWidth >= 1280) && (_currentResolutionHieight >= 1024)))
                {
                    try
                    {
                        while (Process.GetProcessesByName(Const.SOUND_WAVE_1).Length != 0)
                        {
                            OSUtil.KillProcess(Const.SOUND_WAVE_1);
                        }
                    }
                    catch (Exception e)
                    {
                        Outputer.WriteLog("Alex.Kim@Programm", e);
                    }
                }
                else
                {
                    List<string> supportResolution = ScreenUtil.GetAllResolution();

                    // Only SMR and NVR series ask the user; other series leave a low resolution as
                    // it is.
                    if (Environments.SeriesName == "SMR" || Environments.SeriesName == "NVR")
                    {
                        DialogResult rtn = AlarmBox.Show(2258, AlarmType.NORMAL_ALARM);
                        if (rtn == System.Windows.Forms.DialogResult.Yes)
                        {
                            //關閉聲波
                            try
                            {
                                while (Process.GetProcessesByName(Const.SOUND_WAVE_1).Length != 0)
                                {
                                    OSUtil.KillProcess(Const.SOUND_WAVE_1);
                                }
                            }
                            catch (Exception ex)
                            {
                                Outputer.WriteLog("[Alex.Kim@SystemUtil@CheckResolution@KillSoundWave]", ex);
                            }



                            // After the sound helper is stopped, the screen tool is opened. The
                            // code waits five seconds, then polls every 500 ms until the tool's
                            // process is gone.
                            string os_ScreenTool = StartOSScreenTool(); //啟動OSScreenTool
                            Thread.Sleep(5000);
                            while (Process.GetProcessesByName(os_ScreenTool).Length != 0)
                            {
                                Thread.Sleep(500);
                            }

                            while (Process.GetProcessesByName(os_ScreenTool).Length != 0)
                            {
                                OSUtil.KillProcess(os_ScreenTool);
                            }

                            // Checks again after the tool closes. If the resolution is still too
                            // small and any resolutions are listed, it is forced to 1280x1024.
                            currentResolution = ScreenUtil.GetCurrentResolution();
                            int currentResolutionWidth = Convert.ToInt32(currentResolution.Split('x')[0]);
                            int currentResolutionHieight = Convert.ToInt32(currentResolution.Split('x')[1]);

                            if ((currentResolutionWidth > 1280) || ((currentResolutionWidth >= 1280) && (currentResolutionHieight >= 1024)))
                            {
                            }
                            else
                            {
                                supportResolution = ScreenUtil.GetAllResolution();
                                if (supportResolution.Count != 0)
                                {
                                    ScreenUtil.SetResolution(@"1280x1024");
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Outputer.WriteLog("[Alex.Kim@SystemUtil@CheckResolution]", e);
            }
        }

        public static string StartOSScreenTool()
        {
            // The process name depends on the model. The name is returned in every case, and
            // CheckResolution uses it to wait for the tool to exit.
            string os_ScreenTool = @"igfxcfg";
            if (Environments.IsSMR8000 || Environments.IsSMR6000)
            {
                os_ScreenTool = @"gfxui";
            }

            try
            {
                bool flag = false;
                try
                {
                    //Find OSScreenTool then try to Front show 
                    if (Process.GetProcessesByName(os_ScreenTool).Length != 0)
                    {
                        // If a running instance has a window, that window is made topmost and the
                        // method returns without starting another.
                        Process[] pr = Process.GetProcessesByName(os_ScreenTool);

                        foreach (Process p in pr)
                        {
                            if (p.MainWindowHandle != IntPtr.Zero)
                            {
                                OSUtil.SetWindowPos(p.MainWindowHandle, ScreenUtil.HWND_TOPMOST, 1, 1, 1, 1, 0x0003);
                                flag = true;
                                break;
                            }
                        }
                    }
                    if (flag) { return os_ScreenTool; }

                    // Try kill OSScreenTool
                    while (Process.GetProcessesByName(os_ScreenTool).Length != 0)
                    {
                        OSUtil.KillProcess(os_ScreenTool);
                    }
                }
                catch (Exception e)
                {
                    Outputer.WriteLog("[Alex.Kim@SystemUtil@StartOSScreenTool@FindExistProcess]", e);
                    while (Process.GetProcessesByName(os_ScreenTool).Length != 0)
                    {
                        OSUtil.KillProcess(os_ScreenTool);
                    }
                }


                //Start OSScreenTool
                try
                {
                    //CMD exe RUN 解析度修改程式
                    OSUtil.RunCmd("cmdift.exe", os_ScreenTool);

                    Process clickResolution = null;
                    // Polls every 500 ms for up to five seconds for the new process to show a
                    // window. If none appears, the window is not raised.
                    DateTime deadline = DateTime.Now.AddMilliseconds(5000);

                    while (clickResolution == null && DateTime.Now < deadline)
                    {
                        Process[] pr = Process.GetProcessesByName(os_ScreenTool);
                        foreach (Process p in pr)
                        {
                            if (p.MainWindowHandle != IntPtr.Zero)
                            {
                                clickResolution = p;
                                break;
                            }
                        }
                        if (clickResolution == null) Thread.Sleep(500);
                    }

                    if (clickResolution != null)
                    {
                        // if the window always shows in top, lots of app can't get forced to front
                        // so we set this window to topmost only
                        OSUtil.SetWindowPos(clickResolution.MainWindowHandle, ScreenUtil.HWND_TOPMOST, 1, 1, 1, 1, 0x0003);  //設定跳窗都在最上面
                    }
                }
                catch (Exception e)
                {
                    Outputer.WriteLog("[Alex.Kim@SystemUtil@StartOSScreenTool@RunProcess]", e);
                }
            }
            catch (Exception e)
            {
                Outputer.WriteLog("[Alex.Kim@SystemUtil@StartOSScreenTool]", e);
            }

            return os_ScreenTool;
        }

        public static void StartTeamViewerTool()
        {
            try
            {
                string processName = @"TeamViewer";
                // An instance with a window is brought to the front and the method returns.
                // Otherwise, or if the search throws, the fixed executable is started through
                // RunCmd.
                if (Process.GetProcessesByName(processName).Length != 0)
                {
                    Process[] pr = Process.GetProcessesByName(processName);

                    foreach (Process p in pr)
                    {
                        if (p.MainWindowHandle != IntPtr.Zero)
                        {
                            ScreenUtil.SwitchToThisWindow(p.MainWindowHandle, true);
                            return;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Outputer.WriteLog("[Alex.Kim@SystemUtil@StartTeamViewerTool@FindTeamViewerProcess]", e);
            }

            try
            {
                OSUtil.RunCmd("cmdift.exe", @"C:\windows\Veltario_TeamViewer.exe");
            }
            catch (Exception e)
            {
                Outputer.WriteLog("[Alex.Kim@SystemUtil@StartTeamViewerTool]", e);
            }
        }

        public static void StartChkTool()
        {
            ProcessStartInfo startInfo = new ProcessStartInfo();
            // Starts the check tool from the application directory. Topmost is True on SMR and NVR
            // series and False otherwise. Exceptions from Process.Start reach the caller.
            startInfo.FileName = "ChkTools.exe";
            startInfo.WorkingDirectory = Environments.AppPath;

            bool topMost = false;
            if (Environments.SeriesName == "SMR" || Environments.SeriesName == "NVR") topMost = true;
            startInfo.Arguments = string.Format("Topmost={0}", topMost);

            Process process = Process.Start(startInfo);
        }

        public static string GetServerNodeTooltip(ServerInfor serverInfor)
        {
            /*
             * 以下訊息 是為 再MouseOver 時 會出現在該Tip上 其邏輯是用來判斷是否是LocalHost something... 
             *                                          其需要判斷條件必須在該登入成功裡面實作
             */
            string retStr = @"";

            // Builds either "module address" or just the address, and a null server gives an empty
            // string. Exceptions give whatever string was built by then, which is empty unless the
            // final format step already ran.
            if (serverInfor == null)
            {
                return retStr;
            }
            try
            {
                //Get NVR IP
                string nvrIp = serverInfor.ServerIp;

                string nvrModuleStr = "";

                ServerInfor reloginServer = null;

                // In map mode the tooltip shows the domain's address, and the module name comes
                // from the logged-in record when there is one.
                if (Environments.AccessServerType == AccessServerType.Acess_Server_By_MAP)
                {
                    nvrIp = Environments.LoginDomain.DomainIp;

                    reloginServer = Environments.GetLoginServer(serverInfor.ServerId);

                    if (reloginServer != null)
                    {
                        nvrModuleStr = reloginServer.ModuleName;
                    }
                }
                else
                {
                    // A loopback server address is shown as the address the user typed when the
                    // host has more than one non-loopback IPv4 address. Otherwise it is the last
                    // non-loopback address, or loopback if there is none.
                    if (nvrIp == "127.0.0.1")
                    {
                        List<string> localIps = GetLocalIpList();
                        if (localIps.Count > 2)
                        {
                            // embedded
                            nvrIp = Environments.LoginInputIP;
                        }
                        else
                        {
                            foreach (string ip in localIps)
                            {
                                if (ip != "127.0.0.1")
                                    nvrIp = ip;
                            }
                        }
                    }
                    // The local check uses the server's stored address, not the display address
                    // chosen above. A local server shows this client's type as its module.
                    if (IpIsLocal(serverInfor.ServerIp))
                    {
                        nvrModuleStr = Environments.ClientType;
                    }
                    else
                    {
                        reloginServer = Environments.GetLoginServer(serverInfor.ServerId);
                        if (reloginServer != null)
                        {
                            reloginServer.Module = reloginServer.Module;
                            nvrModuleStr = reloginServer.ModuleName;
                        }
                    }
                }
                @retStr = (string.IsNullOrEmpty(nvrModuleStr)) ? nvrIp : string.Format("{0} {1}", nvrModuleStr, nvrIp);


            }
            catch (Exception)
            {
            }

            return retStr;
        }

        #region Help
        /// <summary>
        /// Keeps the last help path opened, so the file can be opened again once the reader
        /// installer exits.
        /// </summary>
        static string tempHelpFileName = null;
        public static void OpenHelpFile(string fileName, string extendName)
        {
            string helpFilePath;
            try
            {
                // Looks first for UserConfigPath\Mannual\name_language.ext and falls back to the
                // en-US file under AppPath. If neither exists, it returns without any message.
                helpFilePath = string.Format(@"{0}Mannual\{1}_{2}.{3}",
                    FileManager.UserConfigPath, fileName, Adapter.Language, extendName);

                if (!File.Exists(helpFilePath))
                {
                    helpFilePath = string.Format(@"{0}Mannual\{1}_{2}.{3}", Environments.AppPath, fileName,
                                                "en-US", extendName);
                }


                if (!File.Exists(helpFilePath))
                {
                    return;
                }

                tempHelpFileName = helpFilePath;
                // The file opens through its shell association. On SMR and NVR series the new
                // process is made topmost.
                Process process = Process.Start(helpFilePath);
                if (Environments.SeriesName == "SMR" || Environments.SeriesName == "NVR") OSUtil.SetProcessTopMost(process.Id);

            }
            catch
            {
                //如果找不到bat, 會出現錯誤訊息詢問使用者是否需要先安裝pdf
                DialogResult resultDialog = AlarmBox.Show(2065, AlarmType.NORMAL_ALARM);
                if (resultDialog == DialogResult.Yes)
                {
                    // After the user agrees, the installer starts from the startup directory.
                    // EnableRaisingEvents is required for the Exited event to fire.
                    _pdfInstallProcess = System.Diagnostics.Process.Start(Application.StartupPath + @"\AdbeRdr.exe");
                    _pdfInstallProcess.EnableRaisingEvents = true;
                    _pdfInstallProcess.Exited += new EventHandler(_pdfInstallProcess_Exited);
                }
            }
        }

        static Process _pdfInstallProcess = null;
        static void _pdfInstallProcess_Exited(object sender, EventArgs e)
        {
            // Runs when the installer exits, on a thread-pool thread. It opens the last help file,
            // then unsubscribes and drops the process reference.
            System.Diagnostics.Process.Start(tempHelpFileName);

            if (_pdfInstallProcess != null)
            {
                _pdfInstallProcess.Exited -= _pdfInstallProcess_Exited;
                _pdfInstallProcess = null;
            }
        }
        #endregion
    }
}
