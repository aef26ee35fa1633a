/*
 * Stand-in for the ActiveX video viewer AxViewControlLib.AxViewControl (the base of Biz/ViewControl),
 * which cannot be had here. It is a renderer stand-in, not a player: a plain control that keeps the
 * state the calls set and paints the camera and the time of its current frame on its surface.
 * - Live view (SetHttpServer2 or PlayStream, then InitPlayer) opens a TCP connection to the NVR's
 *   stream port: OnConncetting, then OnConnected and OnPlayerReady, or OnConnectFailed; OnConnectBreak
 *   when the server closes it. The frame time of a live view is the clock.
 * - Playback reads a clip file as the AxDownloaderLib stand-in writes it (a "VIDEO ..." line, one time
 *   a line for the data fetched so far, "EOF" once complete), or else takes the 10-minute slot from a
 *   name yyyy_MM_dd_HH_mm.video. While playing, a timer moves the frame time at the play speed and
 *   direction, raises OnUpdatePlayPosition each second and, at the end of the data, OnEOF (clip
 *   complete, or its start when playing backward) or OnStreamEnd (data still to come). A seek to a
 *   time of the clip's slot that is not fetched yet raises OnGopDataNeedDownload.
 * - Mouse events of the surface are forwarded as the OnView* events.
 * Events with no such moment here (camera errors, user limits, packet loss, buffering, camera lost or
 * normal, DirectShow crash) are declared for their subscribers and never raised.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows.Forms;

[assembly: InternalsVisibleTo("SyncPlayer")]

namespace AxViewControlLib
{
    public class AxViewControl : Control, ISupportInitialize
    {
        private const int TickMs = 200, FramesPerSecond = 25, ConnectTimeoutMs = 2000;
        private const string TimeFormat = "yyyy-MM-dd HH:mm:ss";
        private readonly object _gate = new object();
        private System.Threading.Timer _timer;
        // Raised by every new start or close, so that a connect still under way is dropped.
        private int _generation;
        private string _host = "", _cameraName = "", _osd = "", _waterMark = "";
        private int _port, _channel, _border, _volume, _frameStep = 1;
        private short _speed, _viewMode;
        // A fisheye camera's view (the picture it is dewarped to) and its mount (modes 6 to 8: desktop, ceiling, wall).
        private ushort _fisheyeMode, _fisheyeMount;
        private uint _floatWindow;
        private TcpClient _link;
        private string _clipFile = "";
        private DateTime _clipFrom, _clipTo, _frameTime, _reported;
        private bool _clipComplete, _running, _wantPlay, _backward, _frameMode, _frameBackward, _lastFrameBackward;
        private bool _zoomOpen, _keepAspect, _osdOpen, _resolutionLimit;
        private float _zoom = 1;
        private Color _borderColor = Color.Yellow;
        // Enhance settings by type (1 gray scale .. 7 saturation), on the 0..100 scale of the sliders.
        private readonly float[] _enhance = { 50, 50, 50, 50, 50, 50, 50, 50 };
        private readonly Dictionary<uint, RectangleF> _outputs = new Dictionary<uint, RectangleF>();

        public event _DViewControlEvents_CameraConnectingEventHandler CameraConnecting;
        public event _DViewControlEvents_CameraIdErrorEventHandler CameraIdError;
        public event _DViewControlEvents_CameraOfflineEventHandler CameraOffline;
        public event _DViewControlEvents_CameraOtherErrorEventHandler CameraOtherError;
        public event _DViewControlEvents_CameraPswErrorEventHandler CameraPswError;
        public event _DViewControlEvents_CameraRtspErrorEventHandler CameraRtspError;
        public event _DViewControlEvents_CameraUserLimitEventHandler CameraUserLimit;
        public event _DViewControlEvents_NVRUserLimitEventHandler NVRUserLimit;
        public event _DViewControlEvents_OnCameraLostEventHandler OnCameraLost;
        public event _DViewControlEvents_OnCameraNormalEventHandler OnCameraNormal;
        public event _DViewControlEvents_OnConncettingEventHandler OnConncetting;
        public event _DViewControlEvents_OnConnectBreakEventHandler OnConnectBreak;
        public event _DViewControlEvents_OnConnectFailedEventHandler OnConnectFailed;
        public event _DViewControlEvents_OnConnectedEventHandler OnConnected;
        public event _DViewControlEvents_OnDShowCrashEventHandler OnDShowCrash;
        public event _DViewControlEvents_OnDecodeBufferingEventHandler OnDecodeBuffering;
        public event _DViewControlEvents_OnEOFEventHandler OnEOF;
        public event _DViewControlEvents_OnGopDataNeedDownloadEventHandler OnGopDataNeedDownload;
        public event _DViewControlEvents_OnOutPutOneFrameFinishedEventHandler OnOutPutOneFrameFinished;
        public event _DViewControlEvents_OnPacketLostEventHandler OnPacketLost;
        public event _DViewControlEvents_OnPlayerReadyEventHandler OnPlayerReady;
        public event _DViewControlEvents_OnStreamEndEventHandler OnStreamEnd;
        public event _DViewControlEvents_OnUpdatePlayPositionEventHandler OnUpdatePlayPosition;
        public event _DViewControlEvents_OnVideoDeletedEventHandler OnVideoDeleted;
        public event _DViewControlEvents_OnViewClickEventHandler OnViewClick;
        public event _DViewControlEvents_OnViewDblClickEventHandler OnViewDblClick;
        public event _DViewControlEvents_OnViewMouseDownEventHandler OnViewMouseDown;
        public event _DViewControlEvents_OnViewMouseLeaveEventHandler OnViewMouseLeave;
        public event _DViewControlEvents_OnViewMouseMoveEventHandler OnViewMouseMove;
        public event _DViewControlEvents_OnViewMouseUpEventHandler OnViewMouseUp;

        public AxViewControl()
        {
            BackColor = Color.Black;
            DoubleBuffered = true;
        }

        public void BeginInit() { }
        public void EndInit() { }

        public string WaterMark
        {
            get { return _waterMark; }
            set { _waterMark = value ?? ""; Repaint(); }
        }

        #region live view
        public void SetHttpServer2(string host, short port, string cameraHost, short channel, string user, string password)
        {
            lock (_gate) { _host = host ?? ""; _port = (ushort)port; _channel = channel; }
        }

        public void SetViewMode(short mode) { _viewMode = mode; }

        public void PlayStream(string host, int port, int httpPort, int channel)
        {
            SetHttpServer2(host, (short)port, host, (short)channel, "", "");
            InitPlayer();
        }

        public void InitPlayer()
        {
            int generation;
            string host;
            int port;
            lock (_gate)
            {
                DropLink();
                _clipFile = "";
                generation = ++_generation;
                host = _host;
                port = _port;
            }
            // The connect starts once OnConncetting is delivered, so that OnConnected can't come first.
            Post(() =>
            {
                OnConncetting?.Invoke(this, new _DViewControlEvents_OnConncettingEvent());
                new Thread(() => Connect(generation, host, port)) { IsBackground = true }.Start();
            });
        }

        private void Connect(int generation, string host, int port)
        {
            var link = new TcpClient();
            bool connected;
            try
            {
                IAsyncResult pending = link.BeginConnect(host, port, null, null);
                connected = pending.AsyncWaitHandle.WaitOne(ConnectTimeoutMs);
                if (connected) link.EndConnect(pending);
                connected = connected && link.Connected;
            }
            catch (Exception)
            {
                connected = false;
            }
            lock (_gate)
            {
                if (generation != _generation || !connected)
                {
                    link.Close();
                    if (generation != _generation) return;
                }
                else
                {
                    _link = link;
                    _frameTime = DateTime.Now;
                }
            }
            if (!connected)
            {
                Post(() => OnConnectFailed?.Invoke(this, new _DViewControlEvents_OnConnectFailedEvent()));
                return;
            }
            StartTimer();
            Post(() =>
            {
                OnConnected?.Invoke(this, new _DViewControlEvents_OnConnectedEvent());
                OnPlayerReady?.Invoke(this, new _DViewControlEvents_OnPlayerReadyEvent());
            });
        }

        public bool IsConnectStream()
        {
            lock (_gate) return _link != null;
        }

        public void UnInitPlayer()
        {
            lock (_gate) { _generation++; DropLink(); _running = false; }
            Repaint();
        }

        public void Close()
        {
            lock (_gate) { _generation++; DropLink(); _clipFile = ""; _running = false; _wantPlay = false; }
            Repaint();
        }

        private void DropLink()
        {
            if (_link != null) { _link.Close(); _link = null; }
        }

        private bool LinkBroken()
        {
            try
            {
                Socket socket = _link.Client;
                if (!socket.Poll(0, SelectMode.SelectRead)) return false;
                if (socket.Available == 0) return true;
                socket.Receive(new byte[socket.Available]);
                return false;
            }
            catch (Exception)
            {
                return true;
            }
        }
        #endregion

        #region playback
        public void PlayFile(string fileName)
        {
            bool loaded;
            lock (_gate)
            {
                _generation++;
                DropLink();
                _running = false;
                loaded = Load(fileName);
            }
            Repaint();
            if (loaded) Post(() => OnPlayerReady?.Invoke(this, new _DViewControlEvents_OnPlayerReadyEvent()));
            else Post(() => OnVideoDeleted?.Invoke(this, new _DViewControlEvents_OnVideoDeletedEvent()));
        }

        public void Play()
        {
            bool run;
            lock (_gate) { _wantPlay = true; run = _running = _clipFile != ""; }
            if (run) StartTimer();
        }

        /// <summary>Resumes after a file change or a seek when the last command was Play.</summary>
        public void PlayContinue()
        {
            bool run;
            lock (_gate) run = _running = _wantPlay && _clipFile != "" && !_frameMode;
            if (run) StartTimer();
        }

        public void Pause()
        {
            lock (_gate) { _wantPlay = false; _running = false; }
        }

        public void Pause(bool hold) { Pause(); }

        public void Stop()
        {
            lock (_gate)
            {
                _wantPlay = false;
                _running = false;
                if (_clipFile != "") _frameTime = _clipFrom;
            }
            Repaint();
        }

        public void Stop(bool hold) { Stop(); }

        /// <summary>Drops the clip on screen, leaving no video.</summary>
        public void CloseNoVideo()
        {
            lock (_gate) { _clipFile = ""; _running = false; }
            Repaint();
        }

        public void SetPlaySpeed(short speed) { _speed = speed; }

        public void SetFramePlayMode(bool backward) { _backward = backward; }

        public int GetClipLength()
        {
            lock (_gate) return _clipFile == "" ? -1 : (int)(_clipTo - _clipFrom).TotalSeconds;
        }

        public int GetCurrentFrameTime(ref short year, ref short month, ref short day, ref short hour, ref short minute, ref short second, ref short millisecond)
        {
            DateTime t;
            bool shown;
            lock (_gate) { t = _frameTime; shown = HasFrame; }
            if (!shown)
            {
                year = month = day = hour = minute = second = millisecond = -1;
                return -1;
            }
            year = (short)t.Year; month = (short)t.Month; day = (short)t.Day;
            hour = (short)t.Hour; minute = (short)t.Minute; second = (short)t.Second; millisecond = (short)t.Millisecond;
            return 0;
        }

        public int SeekToBegin() { return SeekTo(true); }
        public int SeekToEnd() { return SeekTo(false); }

        private int SeekTo(bool begin)
        {
            lock (_gate)
            {
                if (_clipFile == "") return 7;
                _frameTime = begin ? _clipFrom : _clipTo;
            }
            Repaint();
            return 0;
        }

        /// <summary>Seeks within the data already fetched only: 0 done, 6 no video there, 7 no clip.</summary>
        public int SeekTimeExOnly(string time) { return Seek(time, null, false); }

        /// <summary>As SeekTimeExOnly, but a time of the clip's slot not fetched yet asks for it and gives 5.</summary>
        public int SeekTimeFrame(string time) { return Seek(time, null, true); }
        public int SeekTimeFrame(string time, string fileName) { return Seek(time, fileName, true); }
        public int SeekTimeFrame(int hour, int minute, int second) { return Seek(new TimeSpan(hour, minute, second), null, true); }
        public int SeekTimeFrame(int hour, int minute, int second, string fileName) { return Seek(new TimeSpan(hour, minute, second), fileName, true); }

        private int Seek(string time, string fileName, bool fetch)
        {
            string[] parts = (time ?? "").Split(':');
            int hour, minute, second = 0;
            if (parts.Length < 2 || !int.TryParse(parts[0], out hour) || !int.TryParse(parts[1], out minute) ||
                (parts.Length > 2 && !int.TryParse(parts[2], out second)))
                return 6;
            return Seek(new TimeSpan(hour, minute, second), fileName, fetch);
        }

        private int Seek(TimeSpan timeOfDay, string fileName, bool fetch)
        {
            int result;
            DateTime wanted;
            lock (_gate)
            {
                if (fileName != null)
                {
                    string file = fileName.EndsWith(".video") ? fileName : fileName + ".video";
                    if (file != _clipFile && !Load(file)) return 7;
                }
                if (_clipFile == "") return 7;
                wanted = _clipFrom.Date + timeOfDay;
                // A clip still being fetched may have grown since it was read.
                if (wanted > _clipTo && !_clipComplete) ReadClip(_clipFile);
                DateTime slot = _clipFrom.Date.AddHours(_clipFrom.Hour).AddMinutes(_clipFrom.Minute / 10 * 10);
                if (wanted >= _clipFrom && wanted <= _clipTo)
                {
                    _frameTime = wanted;
                    result = 0;
                }
                else
                {
                    result = fetch && wanted >= slot && wanted < slot.AddMinutes(10) ? 5 : 6;
                }
            }
            Repaint();
            if (result == 5)
                Post(() => OnGopDataNeedDownload?.Invoke(this, new _DViewControlEvents_OnGopDataNeedDownloadEvent(
                    (short)wanted.Year, (short)wanted.Month, (short)wanted.Day, (short)wanted.Hour, (short)wanted.Minute, (short)wanted.Second, 0)));
            return result;
        }

        /// <summary>Loads a clip under the lock; the frame goes to its start.</summary>
        private bool Load(string fileName)
        {
            _clipFile = "";
            if (!ReadClip(fileName)) return false;
            _clipFile = fileName;
            _frameTime = _clipFrom;
            _reported = default(DateTime);
            return true;
        }

        private bool ReadClip(string fileName)
        {
            string[] lines;
            try { lines = File.ReadAllLines(fileName); }
            catch (Exception) { return false; }
            DateTime from = DateTime.MaxValue, to = DateTime.MinValue, t;
            bool complete = false;
            foreach (string line in lines)
            {
                if (DateTime.TryParseExact(line, TimeFormat, CultureInfo.InvariantCulture, DateTimeStyles.None, out t))
                {
                    if (t < from) from = t;
                    if (t > to) to = t;
                }
                else if (line == "EOF") complete = true;
                else if (line.StartsWith("VIDEO ") && line.Contains("channel="))
                    int.TryParse(line.Substring(line.IndexOf("channel=") + 8).Split(' ')[0], out _channel);
            }
            if (from > to)
            {
                string name = fileName.Substring(fileName.LastIndexOfAny(new[] { '\\', '/' }) + 1).Replace(".video", "");
                if (!DateTime.TryParseExact(name, "yyyy_MM_dd_HH_mm", CultureInfo.InvariantCulture, DateTimeStyles.None, out from))
                    return false;
                to = from.AddMinutes(10);
                complete = true;
            }
            _clipFrom = from;
            _clipTo = to;
            _clipComplete = complete;
            return true;
        }

        public void SetFrameByFrameMode()
        {
            lock (_gate) { _frameMode = true; _running = false; }
        }

        public void CancelFrameByFrameMode() { _frameMode = false; }
        public int IsFrameByFrameMode() { return _frameMode ? 1 : 0; }
        public void SetFrameByFrameOritation(bool backward) { _frameBackward = backward; }
        public void SetFrameByFrameStep(ushort step) { _frameStep = Math.Max(1, (int)step); }
        public int LastFrameByFrameOritation() { return _lastFrameBackward ? 1 : 0; }

        /// <summary>Shows the frame one step away in the set orientation; at either end of the clip, OnEOF follows.</summary>
        public void OutputOneFrame()
        {
            bool end;
            DateTime? report;
            lock (_gate)
            {
                if (_clipFile == "") return;
                _running = false;
                _lastFrameBackward = _frameBackward;
                DateTime next = _frameTime.AddSeconds((_frameBackward ? -1.0 : 1.0) * _frameStep / FramesPerSecond);
                end = next > _clipTo || next < _clipFrom;
                _frameTime = next > _clipTo ? _clipTo : next < _clipFrom ? _clipFrom : next;
                report = Reportable();
            }
            Repaint();
            Post(() =>
            {
                RaisePosition(report);
                OnOutPutOneFrameFinished?.Invoke(this, new _DViewControlEvents_OnOutPutOneFrameFinishedEvent());
                if (end) OnEOF?.Invoke(this, new _DViewControlEvents_OnEOFEvent());
            });
        }
        #endregion

        #region timer
        private void StartTimer()
        {
            lock (_gate)
            {
                if (_timer == null) _timer = new System.Threading.Timer(_ => Post(Tick), null, TickMs, TickMs);
            }
        }

        private void Tick()
        {
            bool broken = false, eof = false, streamEnd = false;
            DateTime? report = null;
            lock (_gate)
            {
                if (_link != null)
                {
                    broken = LinkBroken();
                    if (broken) DropLink();
                    else _frameTime = DateTime.Now;
                }
                else if (_running && _clipFile != "")
                {
                    DateTime next = _frameTime.AddMilliseconds(TickMs * Math.Pow(2, _speed) * (_backward ? -1 : 1));
                    // A clip still being fetched may have grown since it was read.
                    if (!_backward && next >= _clipTo && !_clipComplete) ReadClip(_clipFile);
                    if (_backward ? next <= _clipFrom : next >= _clipTo)
                    {
                        next = _backward ? _clipFrom : _clipTo;
                        _running = false;
                        eof = _backward || _clipComplete;
                        streamEnd = !eof;
                    }
                    _frameTime = next;
                    report = Reportable();
                }
                if (!_running && _link == null && _timer != null)
                {
                    _timer.Dispose();
                    _timer = null;
                }
            }
            if (broken) OnConnectBreak?.Invoke(this, new _DViewControlEvents_OnConnectBreakEvent());
            RaisePosition(report);
            if (eof) OnEOF?.Invoke(this, new _DViewControlEvents_OnEOFEvent());
            if (streamEnd) OnStreamEnd?.Invoke(this, new _DViewControlEvents_OnStreamEndEvent(_channel));
            Invalidate();
            PaintOutputs();
        }

        /// <summary>The frame time when it has reached another second since the last report (under the lock).</summary>
        private DateTime? Reportable()
        {
            DateTime second = _frameTime.AddTicks(-(_frameTime.Ticks % TimeSpan.TicksPerSecond));
            if (second == _reported) return null;
            _reported = second;
            return second;
        }

        private void RaisePosition(DateTime? t)
        {
            if (t.HasValue)
                OnUpdatePlayPosition?.Invoke(this, new _DViewControlEvents_OnUpdatePlayPositionEvent((short)t.Value.Hour, (short)t.Value.Minute, (short)t.Value.Second));
        }

        /// <summary>Runs an action on the control's thread when it has a window, else right here.</summary>
        private void Post(Action action)
        {
            if (IsHandleCreated && !IsDisposed)
            {
                try { BeginInvoke(action); } catch (InvalidOperationException) { }
                return;
            }
            action();
        }

        private void Repaint()
        {
            if (IsHandleCreated) Post(() => { Invalidate(); PaintOutputs(); });
        }

        internal bool HasFrame { get { return _link != null || _clipFile != ""; } }
        internal bool HasClip { get { lock (_gate) return _clipFile != ""; } }
        internal bool IsRunning { get { lock (_gate) return _running; } }
        internal bool AtEnd { get { lock (_gate) return _clipFile != "" && (_backward ? _frameTime <= _clipFrom : _frameTime >= _clipTo); } }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                lock (_gate)
                {
                    _generation++;
                    DropLink();
                    if (_timer != null) { _timer.Dispose(); _timer = null; }
                }
            }
            base.Dispose(disposing);
        }
        #endregion

        #region picture settings
        public void SetCameraName(string name) { _cameraName = name ?? ""; Repaint(); }
        public void SetBorder(int width) { _border = width; Repaint(); }
        public void SetBorderColor(int red, int green, int blue) { _borderColor = Color.FromArgb(red, green, blue); Repaint(); }
        public void SetVolume(int volume) { _volume = volume; }
        public void SetResolutionLimit(bool limit) { _resolutionLimit = limit; }
        public void SetFisheyeMode(ushort mode) { if (mode >= 6) _fisheyeMount = mode; else _fisheyeMode = mode; Repaint(); }
        public void KeepAspectRatio(bool keep) { _keepAspect = keep; Repaint(); }
        public uint GetAspectRatioStatus() { return _keepAspect ? 1u : 0u; }
        public void OpenDigitalZoom() { _zoomOpen = true; Repaint(); }
        public void CloseDigitalZoom() { _zoomOpen = false; _zoom = 1; Repaint(); }
        public uint GetDigitalZoomStatus() { return _zoomOpen ? 1u : 0u; }
        public void ZoomIn() { if (_zoomOpen) _zoom = Math.Min(8, _zoom * 2); Repaint(); }
        public void ZoomOut() { if (_zoomOpen) _zoom = Math.Max(1, _zoom / 2); Repaint(); }
        public void OSDOpen() { _osdOpen = true; Repaint(); }
        public void OSDClose() { _osdOpen = false; Repaint(); }
        public void OSDSetMsg(string message) { _osd = message ?? ""; Repaint(); }
        public void OSDClear() { _osd = ""; Repaint(); }

        /// <summary>Reads an enhance setting; -1 when no video is shown or the type is unknown.</summary>
        public int GetEnhanceVideoSetting(ref float value, ushort type)
        {
            lock (_gate)
            {
                if (!HasFrame || type == 0 || type >= _enhance.Length) return -1;
                value = _enhance[type];
                return 0;
            }
        }

        public int SetEnhanceVideoSetting(float value, ushort type)
        {
            lock (_gate)
            {
                if (!HasFrame || type == 0 || type >= _enhance.Length) return -1;
                _enhance[type] = value;
            }
            Repaint();
            return 0;
        }

        public int SnapshotBitmap(string fileName) { return Snapshot(fileName, true); }

        /// <summary>The frame alone, without the OSD and watermark drawn over it.</summary>
        public int SnapshotBitmapWithoutMask(string fileName) { return Snapshot(fileName, false); }

        private int Snapshot(string fileName, bool overlays)
        {
            lock (_gate) if (!HasFrame) return -1;
            Size size = ClientSize.Width > 0 && ClientSize.Height > 0 ? ClientSize : new Size(704, 480);
            try
            {
                using (var bitmap = new Bitmap(size.Width, size.Height))
                {
                    using (Graphics g = Graphics.FromImage(bitmap)) Render(g, new Rectangle(Point.Empty, size), overlays);
                    string ext = Path.GetExtension(fileName).ToLowerInvariant();
                    // Through a managed stream, which takes the Windows paths the client passes.
                    using (FileStream file = File.Create(fileName))
                        bitmap.Save(file, ext == ".bmp" ? ImageFormat.Bmp : ext == ".png" ? ImageFormat.Png : ImageFormat.Jpeg);
                }
                return 0;
            }
            catch (Exception)
            {
                return -1;
            }
        }
        #endregion

        #region other windows
        public void SetFloatWindow(uint handle) { _floatWindow = handle; Repaint(); }
        public void RefreshFloatWindowEx(int width, int height) { Repaint(); }
        public void RefreshViewControl() { Repaint(); }
        public void UpdateVideoOutput() { Repaint(); }

        /// <summary>Shows the part (x, y, width, height as fractions of the picture) in another window.</summary>
        public void AddVideoOutput(uint handle, float x, float y, float width, float height, short flag)
        {
            lock (_gate) _outputs[handle] = new RectangleF(x, y, width, height);
            Repaint();
        }

        public void DelVideoOutput(uint handle, short flag)
        {
            lock (_gate) _outputs.Remove(handle);
        }

        private void PaintOutputs()
        {
            if (!IsHandleCreated) return;
            var targets = new List<KeyValuePair<uint, RectangleF>>();
            lock (_gate)
            {
                if (_floatWindow != 0) targets.Add(new KeyValuePair<uint, RectangleF>(_floatWindow, new RectangleF(0, 0, 1, 1)));
                targets.AddRange(_outputs);
            }
            foreach (var target in targets)
            {
                Control window = Control.FromHandle(new IntPtr(unchecked((int)target.Key)));
                RectangleF part = target.Value;
                if (window == null || window.IsDisposed || part.Width <= 0 || part.Height <= 0) continue;
                int width = (int)(window.ClientSize.Width / part.Width), height = (int)(window.ClientSize.Height / part.Height);
                using (Graphics g = window.CreateGraphics())
                    Render(g, new Rectangle((int)(-part.X * width), (int)(-part.Y * height), width, height), true);
            }
        }
        #endregion

        #region surface
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Render(e.Graphics, ClientRectangle, true);
        }

        private void Render(Graphics g, Rectangle area, bool overlays)
        {
            string camera, time;
            bool shown;
            float brightness;
            lock (_gate)
            {
                shown = HasFrame;
                camera = _cameraName != "" ? _cameraName : string.Format("{0} CH {1}", _host, _channel).Trim();
                time = _frameTime.ToString(TimeFormat);
                brightness = _enhance[5];
            }
            g.FillRectangle(Brushes.Black, area);
            if (shown)
            {
                Rectangle frame = area;
                if (_keepAspect)
                {
                    int width = Math.Min(area.Width, area.Height * 16 / 9), height = width * 9 / 16;
                    frame = new Rectangle(area.X + (area.Width - width) / 2, area.Y + (area.Height - height) / 2, width, height);
                }
                int gray = (int)Math.Max(0, Math.Min(255, brightness * 1.6f));
                var state = g.Save();
                g.SetClip(frame);
                if (_zoomOpen && _zoom > 1)
                {
                    g.TranslateTransform(frame.X + frame.Width / 2f, frame.Y + frame.Height / 2f);
                    g.ScaleTransform(_zoom, _zoom);
                    g.TranslateTransform(-(frame.X + frame.Width / 2f), -(frame.Y + frame.Height / 2f));
                }
                using (var fill = new SolidBrush(Color.FromArgb(gray, gray, gray)))
                    g.FillRectangle(fill, frame);
                var center = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center };
                g.DrawString(camera + "\n" + time, Font, gray > 127 ? Brushes.Black : Brushes.White, frame, center);
                g.Restore(state);
            }
            if (overlays)
            {
                if (_osdOpen && _osd != "") g.DrawString(_osd, Font, Brushes.Yellow, area.X + 4, area.Bottom - Font.Height - 4);
                if (_waterMark != "") g.DrawString(_waterMark, Font, Brushes.Gray, area.X + 4, area.Y + 4);
            }
            if (_border > 0)
                using (var pen = new Pen(_borderColor, _border))
                    g.DrawRectangle(pen, area.X, area.Y, area.Width - _border, area.Height - _border);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            OnViewMouseDown?.Invoke(this, new _DViewControlEvents_OnViewMouseDownEvent(e.X, e.Y));
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            OnViewMouseUp?.Invoke(this, new _DViewControlEvents_OnViewMouseUpEvent(e.X, e.Y));
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            OnViewMouseMove?.Invoke(this, new _DViewControlEvents_OnViewMouseMoveEvent(e.X, e.Y));
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            OnViewMouseLeave?.Invoke(this, new _DViewControlEvents_OnViewMouseLeaveEvent());
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            OnViewClick?.Invoke(this, new _DViewControlEvents_OnViewClickEvent());
        }

        protected override void OnDoubleClick(EventArgs e)
        {
            base.OnDoubleClick(e);
            OnViewDblClick?.Invoke(this, new _DViewControlEvents_OnViewDblClickEvent());
        }
        #endregion
    }
}
