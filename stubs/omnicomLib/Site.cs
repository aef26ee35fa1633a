/*
 * Part of the stand-in for omnicomLib (see nvrServer.cs): the domain server and its NVR servers that
 * stand on this machine in place of the real ones. Their accounts, servers, cameras, port maps and
 * note labels come from the data file Domain/Domain.xml beside this assembly (its source is
 * stubs/DomainUtility/Domain/), which is read again whenever it changes. Each online NVR listens on
 * its stream port, so that the viewer and downloader stand-ins can connect to it; the connections
 * carry no video, and an NVR that goes offline closes them. On that port an NVR answers a request for
 * an I-frame ("PLAY /iframe?ch=.. start=.. end=..", StreamUtil) with a 512-byte "VIDEO" line and a
 * picture of the camera's name and the time asked for. The NVRs of this machine record: see Record.
 * DomainUtility.dll reads the same site.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Text;
using System.Xml.Linq;
using Microsoft.Win32;

[assembly: InternalsVisibleTo("DomainUtility")]

namespace omnicomLib
{
    internal sealed class Site
    {
        internal sealed class Account
        {
            public int Id;
            public string User, Password, Group;
        }

        internal sealed class Server
        {
            public string Id, Name, Ip, Version;
            public int OmnicomPort, StreamPort, Module, Channels;
            public bool Online;
            public List<KeyValuePair<int, string>> Cameras = new List<KeyValuePair<int, string>>();
            public XElement Element;
        }

        internal static readonly string Folder = Path.Combine(Path.GetDirectoryName(typeof(Site).Assembly.Location), "Domain");
        internal static readonly string DataFile = Path.Combine(Folder, "Domain.xml");

        private static readonly object Gate = new object();
        private static readonly Dictionary<string, TcpListener> Listeners = new Dictionary<string, TcpListener>();
        /// <summary>The open connections of each stream port.</summary>
        private static readonly Dictionary<string, List<TcpClient>> Connections = new Dictionary<string, List<TcpClient>>();
        /// <summary>The key where the client installed on this machine keeps its folders (Location, ConfigPath, BufferPath).</summary>
        private const string ClientKey = @"Software\Veltario\VMS-MonitorCenter";
        private const int RecordMs = 5000;
        private static Timer _recorder;
        private static Site _current;
        private static DateTime _stamp;

        internal string Id = "", Name = "", Ip = "";
        internal readonly List<Account> Accounts = new List<Account>();
        internal readonly List<Server> Servers = new List<Server>();
        /// <summary>Port maps of the domain (type, key, value), as the domain gives them for access from the Internet.</summary>
        internal readonly List<string[]> Maps = new List<string[]>();
        /// <summary>Note labels by id.</summary>
        internal readonly Dictionary<string, string> Labels = new Dictionary<string, string>();

        /// <summary>The site as the data file says now.</summary>
        internal static Site Current
        {
            get
            {
                lock (Gate)
                {
                    DateTime stamp = File.Exists(DataFile) ? File.GetLastWriteTimeUtc(DataFile) : DateTime.MinValue;
                    if (_current == null || stamp != _stamp)
                    {
                        _stamp = stamp;
                        _current = stamp == DateTime.MinValue ? new Site() : new Site(XElement.Load(DataFile));
                        _current.Listen();
                        if (_recorder == null) _recorder = new Timer(_ => Record(), null, 0, RecordMs);
                    }
                    return _current;
                }
            }
        }

        private Site()
        {
        }

        private Site(XElement domain)
        {
            Id = (string)domain.Attribute("id") ?? "";
            Name = (string)domain.Attribute("name") ?? "";
            Ip = (string)domain.Attribute("ip") ?? "";
            foreach (XElement account in domain.Elements("Account"))
                Accounts.Add(new Account { Id = (int)account.Attribute("id"), User = (string)account.Attribute("user"), Password = (string)account.Attribute("password"), Group = (string)account.Attribute("group") });
            foreach (XElement server in domain.Elements("Server"))
                Servers.Add(ReadServer(server));
            foreach (XElement map in domain.Elements("Map"))
                Maps.Add(new[] { (string)map.Attribute("type"), (string)map.Attribute("key"), (string)map.Attribute("value") });
            foreach (XElement label in domain.Elements("Label"))
                Labels[(string)label.Attribute("id")] = (string)label.Attribute("name");
        }

        private static Server ReadServer(XElement server)
        {
            var read = new Server
            {
                Id = (string)server.Attribute("id"),
                Name = (string)server.Attribute("name"),
                Ip = (string)server.Attribute("ip"),
                Version = (string)server.Attribute("version") ?? "",
                OmnicomPort = (int?)server.Attribute("omnicomPort") ?? 2809,
                StreamPort = (int?)server.Attribute("streamPort") ?? 9090,
                Module = (int?)server.Attribute("module") ?? 0,
                Channels = (int?)server.Attribute("channels") ?? 16,
                Online = (bool?)server.Attribute("online") ?? true,
                Element = server
            };
            foreach (XElement camera in server.Elements("Camera"))
                read.Cameras.Add(new KeyValuePair<int, string>((int)camera.Attribute("id"), (string)camera.Attribute("name")));
            return read;
        }

        /// <summary>The account with this name and password, or null when the domain refuses them.</summary>
        internal Account Check(string user, string password)
        {
            return Accounts.FirstOrDefault(a => a.User == user && a.Password == password);
        }

        internal bool IsDomain(string ip)
        {
            return Ip != "" && SameHost(Ip, ip);
        }

        internal string MapValue(string type, string key)
        {
            string[] map = Maps.FirstOrDefault(m => m[0] == type && m[1] == key);
            return map == null ? null : map[2];
        }

        /// <summary>The NVR at this address (its own or, through a port map, the domain's) and omnicom port, if it is online.</summary>
        internal Server ServerAt(string ip, int port)
        {
            return Servers.FirstOrDefault(s => s.Online && (SameHost(s.Ip, ip) && s.OmnicomPort == port
                || IsDomain(ip) && MapValue("NvrOmnicomMap", s.Id) == port.ToString()));
        }

        /// <summary>The NVR at this address, online or not.</summary>
        internal Server ServerOf(string ip)
        {
            return Servers.FirstOrDefault(s => SameHost(s.Ip, ip));
        }

        /// <summary>Takes an NVR's configuration as an import gives it, while this process runs.</summary>
        internal void Replace(Server server, XElement configuration)
        {
            lock (Gate)
            {
                Servers[Servers.IndexOf(server)] = ReadServer(configuration);
                Listen();
            }
        }

        /// <summary>
        /// Two addresses name the same host when they are equal or both belong to this machine: the
        /// loopback address 127.0.0.1 or one of its interfaces. Other loopback addresses (127.0.0.2,
        /// ...) stand for other hosts.
        /// </summary>
        internal static bool SameHost(string a, string b)
        {
            if (a == b) return true;
            var own = new List<string> { "127.0.0.1" };
            try
            {
                own.AddRange(Dns.GetHostAddresses(Dns.GetHostName()).Where(x => x.AddressFamily == AddressFamily.InterNetwork).Select(x => x.ToString()));
            }
            catch (SocketException)
            {
            }
            return own.Contains(a) && own.Contains(b);
        }

        /// <summary>Opens the stream port of each online NVR and closes those of the others.</summary>
        private void Listen()
        {
            var wanted = Servers.Where(s => s.Online).Select(s => s.Ip + ":" + s.StreamPort).ToList();
            foreach (string endpoint in Listeners.Keys.Except(wanted).ToList())
            {
                Listeners[endpoint].Stop();
                Listeners.Remove(endpoint);
                lock (Connections[endpoint])
                    foreach (TcpClient client in Connections[endpoint]) client.Close();
            }
            foreach (Server server in Servers.Where(s => s.Online && !Listeners.ContainsKey(s.Ip + ":" + s.StreamPort)))
            {
                var listener = new TcpListener(IPAddress.Parse(server.Ip), server.StreamPort);
                try
                {
                    listener.Start();
                }
                catch (SocketException)
                {
                    continue; // the port is taken: another process of this machine serves it
                }
                Listeners[server.Ip + ":" + server.StreamPort] = listener;
                List<TcpClient> connections = Connections[server.Ip + ":" + server.StreamPort] = new List<TcpClient>();
                Server serving = server;
                new Thread(() => Accept(listener, connections, serving)) { IsBackground = true }.Start();
            }
        }

        /// <summary>Keeps each connection open until its client closes it, or answers its I-frame request.</summary>
        private static void Accept(TcpListener listener, List<TcpClient> connections, Server server)
        {
            try
            {
                while (true)
                {
                    TcpClient client = listener.AcceptTcpClient();
                    lock (connections) connections.Add(client);
                    new Thread(() =>
                    {
                        using (client)
                        {
                            var buffer = new byte[1024];
                            int count;
                            try
                            {
                                while ((count = client.GetStream().Read(buffer, 0, buffer.Length)) > 0)
                                {
                                    string request = Encoding.ASCII.GetString(buffer, 0, count);
                                    if (request.StartsWith("PLAY /iframe?")) { SendFrame(client.GetStream(), server, request); break; }
                                }
                            }
                            catch (Exception e) when (e is IOException || e is ObjectDisposedException)
                            {
                            }
                        }
                        lock (connections) connections.Remove(client);
                    }) { IsBackground = true }.Start();
                }
            }
            catch (Exception e) when (e is SocketException || e is ObjectDisposedException || e is InvalidOperationException)
            {
                // stopped
            }
        }

        /// <summary>
        /// Answers "PLAY /iframe?ch=<camera> start=<Unix seconds> ..." with the 512-byte "VIDEO" line and a PNG of
        /// the camera's name and the start time, as the viewer stand-in paints a frame.
        /// </summary>
        private static void SendFrame(Stream stream, Server server, string request)
        {
            Dictionary<string, string> fields = request.Substring(request.IndexOf('?') + 1).Split(' ')
                .Select(f => f.Split('=')).Where(f => f.Length == 2).ToDictionary(f => f[0], f => f[1]);
            int camera = int.Parse(fields["ch"]);
            DateTime time = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddSeconds(long.Parse(fields["start"])).ToLocalTime();
            string name = server.Cameras.Where(c => c.Key == camera).Select(c => c.Value).FirstOrDefault() ?? "CH " + camera;
            var answer = new byte[512];
            Encoding.ASCII.GetBytes("VIDEO iframe ch=" + camera).CopyTo(answer, 0);
            using (var picture = new MemoryStream())
            {
                using (var frame = new Bitmap(352, 240))
                {
                    using (Graphics g = Graphics.FromImage(frame))
                    using (var font = new Font(FontFamily.GenericSansSerif, 14))
                    {
                        g.Clear(Color.Gray);
                        var center = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center };
                        g.DrawString(name + "\n" + time.ToString("yyyy-MM-dd HH:mm:ss"), font, Brushes.White, new RectangleF(0, 0, frame.Width, frame.Height), center);
                    }
                    frame.Save(picture, ImageFormat.Png);
                }
                stream.Write(answer, 0, answer.Length);
                picture.WriteTo(stream);
            }
        }

        /// <summary>
        /// The NVRs of this machine record all the time, where a client installed on this machine reads a local
        /// server's recordings: the BufferPath of its key, &lt;BufferPath&gt;\&lt;server&gt;\CH_nn\yyyy_MM_dd_HH_mm.video, a
        /// file a 10-minute slot in the form of a fetched clip (AxDownloaderLib). Each online NVR of this machine
        /// has the last day of every camera; the file of the current slot gains the time every few seconds and
        /// ends with EOF once its slot is over.
        /// </summary>
        private static void Record()
        {
            string buffer;
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(ClientKey))
                buffer = key == null ? null : key.GetValue("BufferPath") as string;
            if (string.IsNullOrEmpty(buffer)) return;
            DateTime now = DateTime.Now, current = now.Date.AddHours(now.Hour).AddMinutes(now.Minute / 10 * 10);
            try
            {
                foreach (Server server in Current.Servers.Where(s => s.Online && SameHost(s.Ip, "127.0.0.1")))
                    foreach (KeyValuePair<int, string> camera in server.Cameras)
                    {
                        string folder = Path.Combine(buffer, server.Id, "CH_" + camera.Key.ToString("00"));
                        Directory.CreateDirectory(folder);
                        for (DateTime slot = current.AddDays(-1); slot <= current; slot = slot.AddMinutes(10))
                        {
                            string file = Path.Combine(folder, slot.ToString("yyyy_MM_dd_HH_mm") + ".video");
                            bool exists = File.Exists(file);
                            if (exists && slot < current.AddMinutes(-10)) continue;
                            if (!exists)
                                File.WriteAllText(file, string.Format("VIDEO server={0}:{1} channel={2}\n{3:yyyy-MM-dd HH:mm:ss}\n", server.Ip, server.StreamPort, camera.Key, slot));
                            if (slot == current)
                                File.AppendAllText(file, now.ToString("yyyy-MM-dd HH:mm:ss") + "\n");
                            else if (!File.ReadAllText(file).EndsWith("EOF\n"))
                                File.AppendAllText(file, slot.AddMinutes(10).ToString("yyyy-MM-dd HH:mm:ss") + "\nEOF\n");
                        }
                    }
            }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
            {
                // the folder is gone or not writable: the next round tries again
            }
        }
    }
}
