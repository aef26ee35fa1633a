/*
 * Stand-in for the ActiveX clip downloader AxDownloaderLib.AxDownloader (the base of Biz/DownControl),
 * which fetches a recorded clip from the NVR and cannot be had here. Start() checks that the server set
 * by SetDownloadServer2 is reachable (a short TCP connect to its address and port); if not, it raises
 * DownloadFailed. Otherwise it writes the clip file that InitDownloader asks for,
 * <folder>\yyyy_MM_dd_HH_mm.video (the 10-minute slot of the start time), in the form that the
 * AxViewControlLib stand-in plays: a "VIDEO server=<host:port> channel=<n>" line, then one time a line
 * as each minute of the clip is fetched (Downloading; OnDownloadDataReady after the first), then "EOF"
 * (Downloaded). The clip runs from the start time to the end of its slot, or from the slot's start to
 * the start time when DownloadFromTime asks for the opposite direction. No video data is fetched.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;

namespace AxDownloaderLib
{
    public delegate void _DDownloaderEvents_OnDownloadDataReadyEventHandler(object sender, _DDownloaderEvents_OnDownloadDataReadyEvent e);
    public class _DDownloaderEvents_OnDownloadDataReadyEvent { }
    public delegate void _DDownloaderEvents_DownloadedEventHandler(object sender, _DDownloaderEvents_DownloadedEvent e);
    public class _DDownloaderEvents_DownloadedEvent { }
    public delegate void _DDownloaderEvents_DownloadFailedEventHandler(object sender, _DDownloaderEvents_DownloadFailedEvent e);
    public class _DDownloaderEvents_DownloadFailedEvent { }
    public delegate void _DDownloaderEvents_DownloadingEventHandler(object sender, _DDownloaderEvents_DownloadingEvent e);
    public class _DDownloaderEvents_DownloadingEvent
    {
        /// <summary>Share of the clip fetched, in percent.</summary>
        public int lPos;
        /// <summary>Time of the clip reached.</summary>
        public short wYear, wMonth, wDay, wHour, wMinute, wSecond;
        public _DDownloaderEvents_DownloadingEvent(int lPos, DateTime reached)
        {
            this.lPos = lPos;
            wYear = (short)reached.Year; wMonth = (short)reached.Month; wDay = (short)reached.Day;
            wHour = (short)reached.Hour; wMinute = (short)reached.Minute; wSecond = (short)reached.Second;
        }
    }

    public class AxDownloader : Control, ISupportInitialize
    {
        private const int ConnectTimeoutMs = 2000;
        private readonly object _gate = new object();
        // Raised by every Start, Stop and cancel, so that a transfer that is no longer wanted ends.
        private int _generation;
        private string _host = "", _folder = "", _file = "";
        private int _port, _channel;
        private DateTime _from;
        private bool _backward, _complete;

        public event _DDownloaderEvents_OnDownloadDataReadyEventHandler OnDownloadDataReady;
        public event _DDownloaderEvents_DownloadingEventHandler Downloading;
        public event _DDownloaderEvents_DownloadedEventHandler Downloaded;
        public event _DDownloaderEvents_DownloadFailedEventHandler DownloadFailed;

        public void BeginInit() { }
        public void EndInit() { }

        public void SetDownloadServer2(string host, short port, string user, string password, string streamHost, short channel)
        {
            lock (_gate) { _host = host ?? ""; _port = (ushort)port; _channel = channel; }
        }

        /// <summary>Sets the folder of the clip file and the time the clip starts at.</summary>
        public void InitDownloader(string folder, short year, short month, short day, short hour, short minute, short second)
        {
            lock (_gate)
            {
                _folder = folder ?? "";
                _from = new DateTime(year, month, day, hour, minute, second);
                _backward = false;
            }
        }

        /// <summary>Fetches again from the given time; a non-zero oppositeDirection fetches the slot up to it.</summary>
        public void DownloadFromTime(short year, short month, short day, short hour, short minute, short second, short millisecond, short oppositeDirection)
        {
            lock (_gate)
            {
                _from = new DateTime(year, month, day, hour, minute, second, Math.Max((short)0, millisecond));
                _backward = oppositeDirection != 0;
            }
            Start();
        }

        public void Start()
        {
            int generation;
            lock (_gate) generation = ++_generation;
            new Thread(() => Fetch(generation)) { IsBackground = true }.Start();
        }

        public void Stop()
        {
            lock (_gate) _generation++;
        }

        /// <summary>Stops and removes a clip file that is not complete.</summary>
        public void DownloadCancel()
        {
            string partial;
            lock (_gate)
            {
                _generation++;
                partial = _complete ? "" : _file;
            }
            if (partial != "") File.Delete(partial);
        }

        private void Fetch(int generation)
        {
            string host, folder, file;
            int port, channel;
            DateTime begin, end;
            lock (_gate)
            {
                host = _host; port = _port; channel = _channel; folder = _folder;
                DateTime slot = _from.Date.AddHours(_from.Hour).AddMinutes(_from.Minute / 10 * 10);
                begin = _backward ? slot : _from;
                end = _backward ? _from : slot.AddMinutes(10);
                file = string.Format("{0}\\{1:yyyy_MM_dd_HH}_{2:00}.video", folder, slot, slot.Minute);
            }
            if (!Reachable(host, port))
            {
                if (Current(generation)) Post(() => DownloadFailed?.Invoke(this, new _DDownloaderEvents_DownloadFailedEvent()));
                return;
            }
            try
            {
                lock (_gate)
                {
                    if (generation != _generation) return;
                    _file = file;
                    _complete = false;
                }
                if (folder != "") Directory.CreateDirectory(folder);
                File.WriteAllText(file, string.Format("VIDEO server={0}:{1} channel={2}\n", host, port, channel));
                double total = Math.Max(1, (end - begin).TotalSeconds);
                for (DateTime reached = begin; ; reached = reached.AddMinutes(1))
                {
                    if (reached > end) reached = end;
                    if (!Current(generation)) return;
                    File.AppendAllText(file, reached.ToString("yyyy-MM-dd HH:mm:ss") + "\n");
                    int percent = (int)Math.Round(100 * (reached - begin).TotalSeconds / total);
                    DateTime at = reached;
                    Post(() => Downloading?.Invoke(this, new _DDownloaderEvents_DownloadingEvent(percent, at)));
                    if (reached == begin) Post(() => OnDownloadDataReady?.Invoke(this, new _DDownloaderEvents_OnDownloadDataReadyEvent()));
                    if (reached == end) break;
                }
                File.AppendAllText(file, "EOF\n");
                lock (_gate) _complete = true;
                if (Current(generation)) Post(() => Downloaded?.Invoke(this, new _DDownloaderEvents_DownloadedEvent()));
            }
            catch (IOException)
            {
                if (Current(generation)) Post(() => DownloadFailed?.Invoke(this, new _DDownloaderEvents_DownloadFailedEvent()));
            }
            catch (UnauthorizedAccessException)
            {
                if (Current(generation)) Post(() => DownloadFailed?.Invoke(this, new _DDownloaderEvents_DownloadFailedEvent()));
            }
        }

        private bool Current(int generation)
        {
            lock (_gate) return generation == _generation;
        }

        private static bool Reachable(string host, int port)
        {
            using (var client = new TcpClient())
            {
                try
                {
                    IAsyncResult pending = client.BeginConnect(host, port, null, null);
                    if (!pending.AsyncWaitHandle.WaitOne(ConnectTimeoutMs)) return false;
                    client.EndConnect(pending);
                    return client.Connected;
                }
                catch (Exception)
                {
                    return false;
                }
            }
        }

        /// <summary>Raises an event on the control's thread when it has a window, else right here.</summary>
        private void Post(Action action)
        {
            if (IsHandleCreated && !IsDisposed)
            {
                try { BeginInvoke(action); } catch (InvalidOperationException) { }
                return;
            }
            action();
        }
    }
}
