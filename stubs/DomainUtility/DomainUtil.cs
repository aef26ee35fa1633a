/*
 * Stand-in for DomainUtility.dll, the vendor's client library of the domain server, which the
 * client loads by reflection (Environments.DLL_DOMAIN_UTILITY); neither can be had here. It answers
 * for the stand-in domain of this machine (omnicomLib's Site: the data file Domain/Domain.xml beside
 * this assembly): accounts, NVR servers and their cameras, port maps. The domain's files are served
 * from that Domain folder and uploads replace them there (view configs, Permission.db, LogConfig.xml,
 * AlarmMonitor.xml, DIOAreaConfig.xml; the folders Emap, PlugImages, CameraIcons and VideoStation go
 * out zipped, paths inside relative to the folder); export and playback records are appended to
 * DomainLog.txt there.
 * The domain pushes messages to the windows that InitializeConnection registered, through their
 * DomainMessageProcess(object): "userlogin" to the others when a user logs in, and, when the data
 * file changes, "online"/"offline" and "nvripchange" for its NVRs and "addlabel"/"editlabel"/
 * "deletelabel" for its note labels.
 * Results: LoginDomainServer and CheckUserValidate give 0, or -1 when no domain answers at the
 * address and -7 for an unknown account or a wrong password (LoginDomainErrorCode); the Read* and
 * DownloadFile downloads give 0 for done (DownloadFileResult.Success) and 1 for not;
 * DownloadPermissionFile, the uploads, InitializeConnection and the logs give 1 for done and 0 for not.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using ICSharpCode.SharpZipLib.Zip;
using omnicomLib;
using Veltario.NVR.CoreType.Entity;
using Veltario.NVR.CoreType.Enums;

namespace Veltario.NVR.DomainUtility
{
    public static class DomainUtil
    {
        private const int Done = 1, NotDone = 0;
        private const int Downloaded = 0, NotDownloaded = 1;

        private static readonly object Gate = new object();
        /// <summary>Windows registered for the domain's messages; the last one is the client logging in now.</summary>
        private static readonly List<IntPtr> Clients = new List<IntPtr>();
        private static readonly List<string> Sessions = new List<string>();
        private static Thread _watcher;

        public static int InitializeConnection(IntPtr window, string domainIp)
        {
            if (!Site.Current.IsDomain(domainIp)) return NotDone;
            lock (Gate)
            {
                Clients.Remove(window);
                Clients.Add(window);
                if (_watcher == null)
                {
                    _watcher = new Thread(Watch) { IsBackground = true };
                    _watcher.Start();
                }
            }
            return Done;
        }

        public static List<DomainInfor> SearchDomains()
        {
            Site site = Site.Current;
            var found = new List<DomainInfor>();
            if (site.Ip != "") found.Add(Domain(site, site.Ip));
            return found;
        }

        public static DomainInfor DetectionDomainOnline(string domainIp)
        {
            Site site = Site.Current;
            return site.IsDomain(domainIp) ? Domain(site, domainIp) : null;
        }

        /// <summary>0 when the domain answers at this address, 1 when nothing does.</summary>
        public static uint DetectionDomainOnlineEx(string domainIp)
        {
            return Site.Current.IsDomain(domainIp) ? 0u : 1u;
        }

        public static List<P2PMapInfor> GetAllP2PMapInfor(DomainInfor domain)
        {
            Site site = Site.Current;
            return site.IsDomain(domain.DomainIp) ? Maps(site) : new List<P2PMapInfor>();
        }

        public static int GetP2PMapPort(string type, string key, DomainInfor domain)
        {
            Site site = Site.Current;
            string port = site.IsDomain(domain.DomainIp) ? site.MapValue(type, key) : null;
            return port == null ? 0 : Convert.ToInt32(port);
        }

        public static int LoginDomainServer(string domainIp, string userName, string password)
        {
            Site site = Site.Current;
            if (!site.IsDomain(domainIp)) return (int)LoginDomainErrorCode.ConnectServerFail;
            if (site.Check(userName, password) == null) return (int)LoginDomainErrorCode.UserValidateFailed;
            List<IntPtr> others;
            lock (Gate)
            {
                Sessions.Add(userName);
                others = Clients.Take(Clients.Count - 1).ToList();
            }
            Push(others, Message(site, "userlogin", "user", userName));
            return (int)LoginDomainErrorCode.LoginSuccess;
        }

        public static int LogoutDomainServer(DomainInfor domain, AccountInfor account)
        {
            lock (Gate)
                Sessions.Remove(account.UserName);
            return Done;
        }

        /// <summary>True while the domain answers at the domain's address and holds a login.</summary>
        public static bool CheckLoginStatus(DomainInfor domain)
        {
            lock (Gate)
                return Site.Current.IsDomain(domain.DomainIp) && Sessions.Count > 0;
        }

        public static int CheckUserValidate(DomainInfor domain, string userName, string password)
        {
            Site site = Site.Current;
            if (!site.IsDomain(domain.DomainIp)) return (int)LoginDomainErrorCode.ConnectServerFail;
            return site.Check(userName, password) == null ? (int)LoginDomainErrorCode.UserValidateFailed : (int)LoginDomainErrorCode.LoginSuccess;
        }

        /// <summary>The domain's record of the account: id, group and password.</summary>
        public static AccountInfor GetAccountInfor(DomainInfor domain, AccountInfor account)
        {
            Site.Account known = Site.Current.Accounts.FirstOrDefault(a => a.User == account.UserName);
            if (known == null) return account;
            return new AccountInfor { UserId = known.Id, UserName = known.User, Password = known.Password, Group = known.Group, Onlined = true };
        }

        /// <summary>The NVR servers of the domain, with Onlined telling which answer.</summary>
        public static List<ServerInfor> SearchInDomainNvrs(string domainIp)
        {
            Site site = Site.Current;
            return site.IsDomain(domainIp) ? site.Servers.Select(s => Server(site, s, domainIp)).ToList() : new List<ServerInfor>();
        }

        /// <summary>The NVR at serverIp with its cameras, or null when it does not answer.</summary>
        public static ServerInfor DetectionNVROnline(string domainIp, string serverIp)
        {
            Site site = Site.Current;
            Site.Server server = site.IsDomain(domainIp) ? site.ServerOf(serverIp) : null;
            return server != null && server.Online ? Server(site, server, domainIp) : null;
        }

        public static int DownloadPermissionFile(DomainInfor domain, string path)
        {
            return Serve(domain, "Permission.db", path) ? Done : NotDone;
        }

        public static int ReadViewConfigFile(DomainInfor domain, string path)
        {
            return Result(Serve(domain, "ViewConfig.xml", path));
        }

        public static int ReadTVWallViewConfigFile(DomainInfor domain, string path)
        {
            return Result(Serve(domain, "TVWallViewConfig.xml", path));
        }

        public static int ReadVideoStationConfigFile(DomainInfor domain, string zipPath)
        {
            return Result(ServeZipped(domain, "VideoStation", zipPath));
        }

        public static int ReadEmapFile(DomainInfor domain, string zipPath)
        {
            return Result(ServeZipped(domain, "Emap", zipPath));
        }

        /// <summary>Writes PlugImages.zip into the folder given.</summary>
        public static int ReadPlugInFile(DomainInfor domain, string folder)
        {
            return Result(ServeZipped(domain, "PlugImages", folder + "PlugImages.zip"));
        }

        public static int ReadCameraIcons(DomainInfor domain, string zipPath)
        {
            return Result(ServeZipped(domain, "CameraIcons", zipPath));
        }

        public static int DownloadFile(DomainInfor domain, string path, DomainFileType type)
        {
            switch (type)
            {
                case DomainFileType.LogConfig: return Result(Serve(domain, "LogConfig.xml", path));
                case DomainFileType.AlarmMonitorConfig: return Result(Serve(domain, "AlarmMonitor.xml", path));
                case DomainFileType.DIOAreaConfig: return Result(Serve(domain, "DIOAreaConfig.xml", path));
                default: return NotDownloaded;
            }
        }

        public static int UpdateViewConfigFile(DomainInfor domain, string path)
        {
            return Take(domain, path, "ViewConfig.xml");
        }

        public static int UpdateTVWallViewConfigFile(DomainInfor domain, string path)
        {
            return Take(domain, path, "TVWallViewConfig.xml");
        }

        /// <summary>Adds a plug-in image to the domain's PlugImages.</summary>
        public static int UpdatePlugInFile(DomainInfor domain, string path)
        {
            return Take(domain, path, Path.Combine("PlugImages", Path.GetFileName(path.Replace('\\', '/'))));
        }

        /// <summary>Adds a plug-in image that a client put in a cell (view, index) of a view, from the client at selfIp.</summary>
        public static int UpdatePlugInFileP2P(DomainInfor domain, string path, string viewId, string index, string selfIp)
        {
            return UpdatePlugInFile(domain, path);
        }

        public static int RecordVideoExportLog(DomainInfor domain, string userName, string content)
        {
            return Record(domain, userName, content);
        }

        public static int VideoPlaybackLog(DomainInfor domain, string userName, string message)
        {
            return Record(domain, userName, message);
        }

        private static DomainInfor Domain(Site site, string domainIp)
        {
            return new DomainInfor { DomainId = site.Id, DomainName = site.Name, DomainIp = domainIp, P2PMapInforList = Maps(site) };
        }

        private static List<P2PMapInfor> Maps(Site site)
        {
            return site.Maps.Select(m => new P2PMapInfor { Type = m[0], Key = m[1], Value = m[2] }).ToList();
        }

        private static ServerInfor Server(Site site, Site.Server server, string domainIp)
        {
            var info = new ServerInfor
            {
                ServerId = server.Id,
                ServerName = server.Name,
                ServerIp = server.Ip,
                OmnicomPort = server.OmnicomPort,
                StreamPort = server.StreamPort,
                Module = server.Module,
                MaximumChannel = server.Channels,
                Version = server.Version,
                Onlined = server.Online,
                DomainName = site.Name,
                DomainIp = domainIp
            };
            foreach (KeyValuePair<int, string> camera in server.Cameras)
                info.Cameras.Add(new CameraInfor(info) { CameraId = camera.Key, CameraName = camera.Value });
            return info;
        }

        private static bool Answers(DomainInfor domain)
        {
            return domain != null && Site.Current.IsDomain(domain.DomainIp);
        }

        private static int Result(bool downloaded)
        {
            return downloaded ? Downloaded : NotDownloaded;
        }

        private static bool Serve(DomainInfor domain, string name, string path)
        {
            string file = Path.Combine(Site.Folder, name);
            if (!Answers(domain) || !File.Exists(file)) return false;
            File.Copy(file, path, true);
            return true;
        }

        private static bool ServeZipped(DomainInfor domain, string name, string zipPath)
        {
            string folder = Path.Combine(Site.Folder, name);
            if (!Answers(domain) || !Directory.Exists(folder)) return false;
            new FastZip().CreateZip(zipPath, folder, true, null);
            return true;
        }

        private static int Take(DomainInfor domain, string path, string name)
        {
            if (!Answers(domain) || !File.Exists(path)) return NotDone;
            File.Copy(path, Path.Combine(Site.Folder, name), true);
            return Done;
        }

        private static int Record(DomainInfor domain, string userName, string text)
        {
            if (!Answers(domain)) return NotDone;
            lock (Gate)
                File.AppendAllText(Path.Combine(Site.Folder, "DomainLog.txt"), string.Format("{0:yyyy-MM-dd HH:mm:ss} {1} {2}{3}", DateTime.Now, userName, text, Environment.NewLine));
            return Done;
        }

        private static DomainMessageInfor Message(Site site, string name, params string[] data)
        {
            var message = new DomainMessageInfor { Source = site.Id };
            message.SetMessageEvent(name);
            for (int i = 0; i + 1 < data.Length; i += 2)
                message.MessageData[data[i]] = data[i + 1];
            return message;
        }

        /// <summary>Hands the message to DomainMessageProcess of each window, on the window's thread.</summary>
        private static void Push(IEnumerable<IntPtr> windows, DomainMessageInfor message)
        {
            foreach (IntPtr window in windows)
            {
                Control control = Control.FromHandle(window);
                MethodInfo process = control == null ? null : control.GetType().GetMethod("DomainMessageProcess", new[] { typeof(object) });
                if (process == null || control.IsDisposed) continue;
                control.BeginInvoke(new MethodInvoker(() => process.Invoke(control, new object[] { message })));
            }
        }

        /// <summary>Tells the registered windows what changed in the data file: NVRs and note labels.</summary>
        private static void Watch()
        {
            Site before = Site.Current;
            while (true)
            {
                Thread.Sleep(500);
                Site now = Site.Current;
                if (now == before) continue;
                var messages = new List<DomainMessageInfor>();
                foreach (Site.Server server in now.Servers)
                {
                    Site.Server old = before.Servers.FirstOrDefault(s => s.Id == server.Id);
                    if (old == null) continue;
                    if (old.Ip != server.Ip)
                        messages.Add(Message(now, "nvripchange", "nvrmid", server.Id, "ip", server.Ip));
                    if (old.Online != server.Online)
                        messages.Add(Message(now, server.Online ? "online" : "offline", "nvrmid", server.Id, "ip", server.Ip));
                }
                foreach (KeyValuePair<string, string> label in now.Labels)
                {
                    string old;
                    if (!before.Labels.TryGetValue(label.Key, out old))
                        messages.Add(Message(now, "addlabel", "id", label.Key, "label", label.Value));
                    else if (old != label.Value)
                        messages.Add(Message(now, "editlabel", "id", label.Key, "label", label.Value));
                }
                foreach (KeyValuePair<string, string> label in before.Labels.Where(l => !now.Labels.ContainsKey(l.Key)))
                    messages.Add(Message(now, "deletelabel", "id", label.Key, "label", label.Value));
                List<IntPtr> clients;
                lock (Gate)
                    clients = Clients.ToList();
                foreach (DomainMessageInfor message in messages)
                    Push(clients, message);
                before = now;
            }
        }
    }
}
