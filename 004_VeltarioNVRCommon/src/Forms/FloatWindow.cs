/*
 * Hosts video views outside the main window, in one of several layouts chosen by which SendTo
 * overload is called. These are a borderless full-screen form for one view or a division table
 * with a PTZ panel, a sizable floating window, or a borderless maximized form on another screen.
 * When built with args the form runs in its own process. Shown parses name=value args, reads and
 * deletes the temp account and view files, connects a socket to the main console on a local port,
 * and starts a listener thread. That thread's text commands drive the views through CommonReceive.
 * The _fullType and _playType fields set by SendTo decide which preset callbacks act and what
 * FormClosing tears down; in process mode closing ends the process.
 */
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Windows.Forms;
using System.Drawing;
using System.Diagnostics;
using System.Threading;
using System.IO;
using System.Reflection;
using Veltario.NVR.Common.Biz;
using Veltario.NVR.Common.Controls;
using Veltario.NVR.Common.Event;
using Veltario.NVR.Common.Utility;
using Veltario.NVR.CommonLibrary.Biz;
using Veltario.NVR.CommonLibrary.Controls;
using Veltario.NVR.CommonLibrary.Entity;
using Veltario.NVR.I18N;
using Veltario.NVR.CommonLibrary.Event;
using Veltario.NVR.CommonLibrary.Utility;
using Veltario.NVR.CoreType.Entity;
using Veltario.NVR.CoreType.Enums;
using Veltario.NVR.CoreType.PO;
using Veltario.NVR.Common.Properties;
using Veltario.NVR.CoreType.Exceptions;
using omnicomLib;
using System.Runtime.Serialization.Formatters.Binary;

namespace Veltario.NVR.Common.Forms
{
    public class FloatWindow : ModuleBase, ILoadLanguage
    {
        /// <summary>
        /// Height in pixels that the close button and the PTZ and replay panels shrink to when
        /// hidden, so a thin strip stays at the edge and can still receive MouseEnter to bring them
        /// back.
        /// </summary>
        private const int HIDE_SIZE = 2;

        /// <summary>
        /// Values of _fullType: FLOAT is the sizable floating window, SECONDSCREEN a borderless
        /// form maximized on another screen, PTZONLY a single view with the PTZ panel, DIV a table
        /// layout of views. FormClosing clears every child control only for PTZONLY and otherwise
        /// uninitializes the named division layout control.
        /// </summary>
        private const int FULLTYPE_FLOAT = 0;
        private const int FULLTYPE_SECONDSCREEN = 1;
        private const int FULLTYPE_PTZONLY = 2;
        private const int FULLTYPE_DIV = 3;

        /// <summary>
        /// WndProc hands messages with this id to the Receiver.Process method loaded from the
        /// IronHide assembly, and they never reach the base form handler.
        /// </summary>
        private const int WM_JOYSTICK_MESSAGE = 0x0401;

        /// <summary>
        /// The hidden size keeps the width of 44 but is only HIDE_SIZE tall, while the shown size
        /// equals the designer size of 44x41. The mouse handlers and tmrAutoHide switch between
        /// them by comparing the current Size to these exact values.
        /// </summary>
        private readonly Size HIDE_CLOSE_SIZE = new Size(44, HIDE_SIZE);
        private readonly Size SHOW_CLOSE_SIZE = new Size(44, 41);
        /// <summary>
        /// Size InitPTZControl gives the PTZ panel when the play type is Playback; in Live the
        /// designer size of 417x138 is kept.
        /// </summary>
        private readonly Size SHOW_PTZ_SIZE_FOR_PLAYBACK = new Size(100, 138);

        /// <summary>
        /// Name=value strings from the second constructor; a non-null value puts the form in
        /// process mode. In that mode Shown parses them, the close button removes the screen entry
        /// from the view config, and FormClosing ends the process.
        /// </summary>
        private string[] _args;
        private Socket _socket = null;
        /// <summary>
        /// Set only by SendTo(ViewInfor), the live floating overload used in process mode when no
        /// screen index is given.
        /// </summary>
        private bool _isFloatWindow = false;

        //Joystick
        private Color FLAG_FRAME = Color.FromArgb(37, 120, 194);
        /// <summary>
        /// Passed to EnhancedTrackBar.InitializeFlagsColors in process mode, the no-frame color
        /// first and the frame color second.
        /// </summary>
        private Color FLAG_NO_FRAME = Color.FromArgb(55, 55, 55);
        /// <summary>
        /// Background thread running CreateJoystick, which retries the joystick connection once a
        /// second until it reports Connected.
        /// </summary>
        Thread JostickCreateThread = null;
        /// <summary>
        /// Instance created by reflection from the joystick DLL; its type is not referenced here,
        /// so every property read and method call goes through ReflectionUtil.
        /// </summary>
        private object joystick;

        private IntPtr thisHandle = IntPtr.Zero;
        /// <summary>
        /// Applied to TopMost in Shown only for live windows of the SMR or NVR series.
        /// SendTo(ViewControl) and SendTo(TableLayoutPanel, DivisionView) set it false; the other
        /// overloads leave it true.
        /// </summary>
        private bool _topMost = true;

        /// <summary>
        /// Set by the two playback overloads that build a division layout from the caller's views.
        /// FormClosing then resets the float window handles of those views and clears their Lable.
        /// </summary>
        private bool _clearFloatHandle = false;

        /// <summary>
        /// Tour paging state: _currentPage is 1-based and wraps back to 1 after _totalPage.
        /// _tmrSwitch fires every view Interval seconds and replays the view for the next page.
        /// </summary>
        private int _currentPage = 1;
        private int _totalPage = 1;
        private System.Windows.Forms.Timer _tmrSwitch = new System.Windows.Forms.Timer();
       

        /// <summary>
        /// Starts as PTZONLY and is overwritten by every SendTo overload.
        /// </summary>
        private int _fullType = FULLTYPE_PTZONLY;
        private PlayType _playType = PlayType.Live;
        /// <summary>
        /// Views shown by this form. Some overloads replace it with the caller's list and others
        /// clear and refill it, so after a playback SendTo it is the same list object the caller
        /// holds.
        /// </summary>
        private List<ViewControl> _vcts = new List<ViewControl>();
        private ViewControl _vctFocused = null;
        /// <summary>
        /// Division view given to the DIV overloads. FormClosing removes its ViewGotFocus handler
        /// and nulls the field.
        /// </summary>
        private DivisionView _div = null;
        private Screen _targetScreen = null;

        /// <summary>
        /// Division layout created on the first live floating or second-screen play. Later tour
        /// pages reuse it with the same view controls instead of creating another.
        /// </summary>
        private DivisionViewTableLayoutControl _secondScreenDvt;
        private ViewInfor _currentView = null;
        private FloatPTZ _floatPTZ;

        /// <summary>
        /// -1 means a floating window. Any other value comes from SCREENINDEX, picks the target
        /// screen, and is the screenName of the node deleted from CurrentViewConfig.xml when the
        /// close button is clicked.
        /// </summary>
        private int _screenIndex = -1;

        /// <summary>
        /// Credentials and server text from the args. The user name and password are padded to byte
        /// arrays and passed by pointer to nvrServer.Login, and _LoginServers decides in
        /// InitServerCameraInfor whether a login is attempted at all.
        /// </summary>
        private string _userName = "";
        private string _password = "";
        private string _LoginServers = "";

        /// <summary>
        /// Backing delegate for ExitFullScreen. The Synchronized accessors lock the instance, so
        /// handlers added and removed from different threads do not lose each other's changes.
        /// </summary>
        private EventHandler _exitFullScreen;
        public event EventHandler ExitFullScreen
        {
            [System.Runtime.CompilerServices.MethodImpl(
               System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                // Delegate.Combine returns a new delegate, so the field is replaced rather than
                // changed in place.
                _exitFullScreen = (EventHandler)System.Delegate.Combine(_exitFullScreen, value);
            }

            [System.Runtime.CompilerServices.MethodImpl(
               System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                _exitFullScreen = (EventHandler)System.Delegate.Remove(_exitFullScreen, value);
            }
        }

        /// <summary>
        /// Starts with the close button in its hidden strip and a zero form size; the SendTo
        /// overload called later sets the real bounds, border and panels.
        /// </summary>
        public FloatWindow()
        {
            this.InitializeComponent();
            FontUtil.InitFont(this);
            this.Load += new EventHandler(FloatWindow_Load);
            // Runs before any SendTo while _playType is still Live, so it only moves the PTZ panel
            // down to its hidden strip.
            this.InitPTZControl();

            ptbClose.Size = HIDE_CLOSE_SIZE;
            this.Size = new Size(0, 0);
        }

        /// <summary>
        /// Control指標浮動視窗
        /// </summary>
        /// <param name="liveControl">Control指標</param>
        /// <param name="args">TEMPVIEWDATAPATH = ViewInfor	ACCOUNTINFOR = AccountInfor</param>
        public FloatWindow(Control control, params string[] args)
        {
            this.InitializeComponent();
            FontUtil.InitFont(this);
            this.Load += new EventHandler(FloatWindow_Load);
            this.InitPTZControl();
            
            ptbClose.Size = HIDE_CLOSE_SIZE;
            this.Size = new Size(0, 0);
            // Keeping the args switches on process mode for Shown, ptbClose_Click and FormClosing,
            // even when the array has no recognised entries.
            _args = args;
             // The control becomes a child of this form and is later given the division layout and
             // an InitForProcessFloatWindow call by reflection in InitViewForProcessFloat.
             _liveControl = control;
            if (control != null)
                this.Controls.Add(control);
            try
            {
                if (_args != null)
                {
                    foreach (string arg in _args)
                    {
                        // Only SERIESNAME=SMR is acted on here, before the form is shown, so
                        // maximize and minimize are off from the start. Only the name is
                        // upper-cased, so the value must match SMR exactly, and the loop stops at
                        // the first match.
                        if (arg.Contains("="))
                        {
                            string[] sp = arg.Split('=');
                            string argName = sp[0].ToUpper();
                            string argValue = sp[1];
                            if (argName == "SERIESNAME" && argValue == "SMR")
                            {
                                this.MaximizeBox = false;
                                this.MinimizeBox = false;
                                break;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Outputer.WriteLog("[Jordan.Lee@Floatwindow]", ex);
            }
        }

        public ViewInfor CurrentView
        {
            get { return _currentView; }
        }

        public List<ViewControl> Vcts
        {
            get { return _vcts; }
        }

        public int FullType
        {
            get { return _fullType; }
        }

        /// <summary>
        /// Write-only and passed straight to the PTZ panel; unlike the focus handlers it does not
        /// update _vctFocused.
        /// </summary>
        public ViewControl FocusedViewControl
        {
            set { fullScreenPtzControl.FocusedViewControl = value; }
        }

        public PlayType PlayType
        {
            get { return _playType; }
        }

        public int ViewCount
        {
            get
            {
                return this._vcts.Count;
            }
        }

        public DivisionView Div
        {
            get
            {
                return this._div;
            }
        }

        public string[] Args
        {
            get
            {
                return _args;
            }
        }
        private Control _replayControl;
        public Control ReplayControl
        {
            get
            {
                return _replayControl;
            }
            set
            {
                // The handlers are removed before being added, so assigning the same control again
                // leaves exactly one MouseEnter and one MouseLeave handler on it.
                _replayControl = value;
                if (_replayControl != null)
                {
                    _replayControl.MouseEnter-=new EventHandler(_replayControl_MouseEnter);
                    _replayControl.MouseLeave -= new EventHandler(_replayControl_MouseLeave);
                    _replayControl.MouseEnter += new EventHandler(_replayControl_MouseEnter);
                    _replayControl.MouseLeave += new EventHandler(_replayControl_MouseLeave);
                }
            }
        }

        /// <summary>
        /// Sends to.
        /// </summary>
        /// <param name="vct"></param>
        public void SendTo(ViewControl vct)
        {
            // Full-screen single live view on the primary screen with the PTZ panel and keyboard
            // preview, not top-most. The view fills the form, and the panel shows no page numbers
            // because there is one view.
            this._topMost = false;

            this._playType = PlayType.Live;
            this._fullType = FULLTYPE_PTZONLY;
            this.ptbClose.Visible = false;
            this.KeyPreview = true;
            this.fullScreenPtzControl.Visible = true;

            this._vctFocused = vct;
            // Re-applies the view's own aspect ratio setting to it before it is moved into this
            // form.
            this._vctFocused.KeepAspectRatio(vct.Keeped);
            this.fullScreenPtzControl.FocusedViewControl = vct;
            this.fullScreenPtzControl.SetPageInfor(0, 0, false);
            // The list is cleared and refilled rather than replaced, so it ends up holding only
            // this view.
            this._vcts.Clear();
            this._vcts.Add(vct);

            // The screen's bounds, also where no window manager maximizes (Xvfb): there Mono moves a form
            // of the default start position, and frames one without an icon even when borderless.
            this.StartPosition = FormStartPosition.Manual;
            this.ShowIcon = true;
            this.DesktopBounds = Screen.PrimaryScreen.Bounds;
            this.WindowState = FormWindowState.Maximized;
            this.Controls.Add(vct);

        }

        public void SendTo(ViewInfor view, List<ViewControl> vcts)
        {
            // Playback floating window. The caller's list is kept, not copied, so the Lable and
            // float handle changes FormClosing makes apply to the caller's controls.
            this._vcts = vcts;
            this._playType = PlayType.Playback;
            // _playType must already be Playback here, because InitPTZControl only resizes the
            // panel for that type.
            this.InitPTZControl();
            this._fullType = FULLTYPE_FLOAT;
            this.ptbClose.Visible = false;
            this.KeyPreview = false;
            this.fullScreenPtzControl.Visible = false;
            this.Text = Adapter.GetValue("GF_CONTROL_PLAYBACK") + " - " + Adapter.GetValue("GF_CONTROL_FLOATING_WINDOWS");
            this.FormBorderStyle = FormBorderStyle.Sizable;
            this.Size = new Size(800, 600);
            this.ShowInTaskbar = true;

            // The layout control is added to this form inside
            // CreateDivisionViewTableLayoutControl. Its IsRegistEvent comes out false because the
            // play type is already Playback.
            DivisionViewTableLayoutControl dvt = CreateDivisionViewTableLayoutControl();
            dvt.InitializeDivisionLayout(view, vcts);
            // Registers this window with Environments under its play type. FormClosing removes it
            // again through RemoveFromFloatWindow, which runs only when _args is null.
            Environments.SendToFloatWindow(this, this._playType);
            this._clearFloatHandle = true;
        }

        public void SendTo(ViewInfor view)
        {
            // Live floating window, used by process mode when no screen index is given. It is the
            // only overload that sets _isFloatWindow.
            this._isFloatWindow = true;
            this._playType = PlayType.Live;
            this._fullType = FULLTYPE_FLOAT;
            this.ptbClose.Visible = false;
            this.KeyPreview = false;
            this.fullScreenPtzControl.Visible = false;
            this.FormBorderStyle = FormBorderStyle.Sizable;
            this.Size = new Size(800, 600);
            this.ShowInTaskbar = true;

            this.PlayFloatOrSecondScreenForLiveview(view);
        }

        public void SendTo(Screen targetScreen, ViewInfor view, List<ViewControl> vcts)
        {
            // Playback on a second screen: like the floating playback overload, but borderless and
            // maximized on targetScreen with the close button visible.
            this._vcts = vcts;
            this._playType = PlayType.Playback;
            this.InitPTZControl();
            this._fullType = FULLTYPE_SECONDSCREEN;
            this._targetScreen = targetScreen;
            this.ptbClose.Visible = true;
            this.KeyPreview = false;
            this.fullScreenPtzControl.Visible = false;
            this.FormBorderStyle = FormBorderStyle.None;
            this.DesktopBounds = targetScreen.Bounds;
            this.WindowState = FormWindowState.Maximized;

            // Here the window is registered with the secondary screen before the layout is built,
            // the reverse of the floating playback overload.
            Environments.SendToSecondaryScreen(this._targetScreen, this, this._playType);
            DivisionViewTableLayoutControl dvt = CreateDivisionViewTableLayoutControl();
            dvt.InitializeDivisionLayout(view, vcts);
            this._clearFloatHandle = true;
        }

        public void SendTo(Screen targetScreen, ViewInfor view)
        {
            // Live view on a second screen; the layout and views are built by
            // PlayFloatOrSecondScreenForLiveview.
            this._playType = PlayType.Live;
            this._fullType = FULLTYPE_SECONDSCREEN;
            this._targetScreen = targetScreen;
            this.ptbClose.Visible = true;
            this.KeyPreview = false;
            this.fullScreenPtzControl.Visible = false;
            this.FormBorderStyle = FormBorderStyle.None;
            this.DesktopBounds = targetScreen.Bounds;
            this.WindowState = FormWindowState.Maximized;

            this.PlayFloatOrSecondScreenForLiveview(view);
        }

        /// <summary>
        /// Live division full-screen without a DivisionView. It sets neither _div nor the panel's
        /// page information.
        /// </summary>
        public void SendTo(TableLayoutPanel tlp)
        {
            this._playType = PlayType.Live;
            this._fullType = FULLTYPE_DIV;
            this.ptbClose.Visible = false;
            this.KeyPreview = true;
            this.fullScreenPtzControl.Visible = true;
            this.FormBorderStyle = FormBorderStyle.None;
            this.DesktopBounds = Screen.PrimaryScreen.Bounds;
            this.WindowState = FormWindowState.Maximized;
            this.Controls.Add(tlp);
        }

        public void SendTo(TableLayoutPanel tlp, DivisionView div)
        {
            // Live division full-screen. The PTZ panel starts on the division's current view and
            // page numbers, and the ViewGotFocus handler keeps _vctFocused and the panel in step
            // as focus moves.
            this._topMost = false;
            this._div = div;
            this._playType = PlayType.Live;
            this._fullType = FULLTYPE_DIV;
            this.ptbClose.Visible = false;
            this.KeyPreview = true;
            this.fullScreenPtzControl.Visible = true;
            this.fullScreenPtzControl.FocusedViewControl = div.GetViewControl();
            this.fullScreenPtzControl.SetPageInfor(div.PageNo, div.TotalPageNum, div.IsChildView);
            this.FormBorderStyle = FormBorderStyle.None;
            this.DesktopBounds = Screen.PrimaryScreen.Bounds;
            this.WindowState = FormWindowState.Maximized;
            this._div.ViewGotFocus += new EventHandlerOfViewControl(div_ViewGotFocus);
            this.Controls.Add(tlp);
        }

        public void SendTo(TableLayoutPanel tlp, DivisionView div, PlayType playeType)
        {
            // Same as the live division overload for any play type, but it keeps _topMost, reruns
            // InitPTZControl after setting the play type, and always calls SetPlayBack on the
            // panel.
            this._div = div;
            this._playType = playeType;
            this.InitPTZControl();
            this._fullType = FULLTYPE_DIV;
            this.ptbClose.Visible = false;
            this.KeyPreview = true;
            this.fullScreenPtzControl.Visible = true;
            this.fullScreenPtzControl.FocusedViewControl = div.GetViewControl();
            this.fullScreenPtzControl.SetPageInfor(div.PageNo, div.TotalPageNum, div.IsChildView);
            this.fullScreenPtzControl.SetPlayBack();
            this.FormBorderStyle = FormBorderStyle.None;
            this.DesktopBounds = Screen.PrimaryScreen.Bounds;
            this.WindowState = FormWindowState.Maximized;
            this._div.ViewGotFocus += new EventHandlerOfViewControl(div_ViewGotFocus);
            this.Controls.Add(tlp);
        }

        public void SendTo(ViewControl vct, PlayType palyType)
        {
            // Single view full-screen for a given play type. Unlike SendTo(ViewControl) it sets
            // neither bounds nor start position and leaves _topMost as it was.
            this._playType = palyType;
            this.InitPTZControl();
            this._fullType = FULLTYPE_PTZONLY;
            this.ptbClose.Visible = false;
            this.KeyPreview = true;
            this.fullScreenPtzControl.Visible = true;

            this._vctFocused = vct;
            this.fullScreenPtzControl.FocusedViewControl = vct;
            this.fullScreenPtzControl.SetPageInfor(0, 0, false);
            this.fullScreenPtzControl.SetPlayBack();
            this._vcts.Clear();
            this._vcts.Add(vct);

            this.WindowState = FormWindowState.Maximized;
            this.Controls.Add(vct);
        }

        public void LoadLanguage()
        {
        }

        /// <summary>
        /// Raises ExitFullScreen with this form as sender. It is reached from the PTZ panel's exit
        /// event and from an Escape release seen by the keyboard hook.
        /// </summary>
        protected void OnExitFullScreen(EventArgs e)
        {
            if (this._exitFullScreen != null)
                this._exitFullScreen(this, e);
        }
        private void FloatWindow_Load(object sender, EventArgs e)
        {
            // For VMS products the PTZ panel is hidden when the form loads.
            if (Environments.ProductType == ProductType.VMS)
                fullScreenPtzControl.Visible = false;
        }
        private void FloatWindow_SizeChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Control given to the second constructor; InitViewForProcessFloat hands it the division
        /// layout by reflection.
        /// </summary>
        private Control _liveControl;
        private void fullScreenPtzControl_MouseEnter(object sender, EventArgs e)
        {
            MouseEnterControl();
        }

        private void fullScreenPtzControl_MouseLeave(object sender, EventArgs e)
        {
            MouseLeaveControl(MousePosition);
        }

        private void _replayControl_MouseEnter(object sender, EventArgs e)
        {
            MouseEnterControl();
        }

        private void _replayControl_MouseLeave(object sender, EventArgs e)
        {
            MouseLeaveControl(MousePosition);
        }

        /// <summary>
        /// Entering either the PTZ panel or the replay control slides both fully into view at the
        /// bottom edge.
        /// </summary>
        private void MouseEnterControl()
        {
            this.LocationPTZControl(true);
            this.LocationReplayControl(true); 
        }
        private void MouseLeaveControl(Point mousePointer)
        {
            // With a replay control, the test area starts at 0,0 and its size is the sum of both
            // client sizes. For example, a 300x138 replay control and a 417x138 panel give
            // 717x276.
            Rectangle p = fullScreenPtzControl.ClientRectangle;
            if (_replayControl != null)
            {
                Rectangle c = _replayControl.ClientRectangle;
                p = new Rectangle(c.X + p.X, c.Y + p.Y, c.Width + p.Width, c.Height + p.Height);
            }
            Control control = fullScreenPtzControl;
            if (_replayControl != null)
            {
                control = _replayControl;
            }
            // MousePosition is in screen coordinates, so it is converted to the client coordinates
            // of the replay control when present, else the PTZ panel. Both panels hide only when
            // the point falls outside the area.
            if (!p.Contains(control.PointToClient(mousePointer)))
            {
                this.LocationPTZControl(false);
                this.LocationReplayControl(false);
            }
        }
        /// <summary>
        /// Hovering stops the auto-hide timer and grows the button from its thin strip to full
        /// size.
        /// </summary>
        private void ptbClose_MouseEnter(object sender, EventArgs e)
        {
            TimerUtil.Stop(tmrAutoHide);
            if (ptbClose.Size == HIDE_CLOSE_SIZE)
            {
                ptbClose.Size = SHOW_CLOSE_SIZE;
            }
        }

        private void ptbClose_MouseLeave(object sender, EventArgs e)
        {
            // Only a fully shown button starts the timer; its first tick shrinks the button again.
            if (ptbClose.Size == SHOW_CLOSE_SIZE)
            {
                TimerUtil.ReStart(tmrAutoHide);
            }
        }

        /// <summary>
        /// The timer stops itself on its first tick, so each mouse leave hides the button once.
        /// </summary>
        private void tmrAutoHide_Tick(object sender, EventArgs e)
        {
            if (tmrAutoHide != null) TimerUtil.Stop(tmrAutoHide);
            if (ptbClose != null) ptbClose.Size = HIDE_CLOSE_SIZE;
        }

        private void ptbClose_Click(object sender, EventArgs e)
        {
            // In process mode with a screen index, the screen node whose screenName matches the
            // index is deleted from the user's CurrentViewConfig.xml, if present.
            if (_args != null)
            {
                if (this._screenIndex != -1)
                {
                    string fileName = FileManager.GetUserConfigFileName("CurrentViewConfig.xml");
                    XmlNodeInfor viewNode = XmlUtil.GetNode(fileName, "screen", new KeyValuePair<string, string>("screenName", this._screenIndex.ToString()));
                    if (viewNode != null)
                    {
                        XmlUtil.DeleteNode(fileName, "screen", new KeyValuePair<string, string>("screenName", this._screenIndex.ToString()));
                    }
                }
            }
            // Runs in every mode; _targetScreen is null unless a second-screen overload set it.
            Environments.RemoveFromSecondaryScreen(this._targetScreen, this._playType);
            this.Close();
        }

        //--------------------------

        private void fullScreenPtzControl_HidePanel(object sender, EventArgs e)
        {
            // Hides only the PTZ panel; the replay control stays where it is.
            this.LocationPTZControl(false);
        }

        private void fullScreenPtzControl_ExitFullScreen(object sender, EventArgs e)
        {
            OnExitFullScreen(new System.EventArgs());
        }

        private void fullScreenPtzControl_LoadPresetListFailure(object sender, int e)
        {
            try
            {
                // Preset results are used only for PTZONLY and DIV in Live play and go to the
                // division when set, else to the focused single view. On failure an empty
                // PresetListInfor is passed and exceptions are dropped.
                if (_fullType == FULLTYPE_PTZONLY || _fullType == FULLTYPE_DIV)
                {
                    switch (_playType)
                    {
                        case PlayType.Live:
                            if (this._div != null)
                                this._div.LoadPresetPointList(new PresetListInfor());
                            else
                                this._vctFocused.LoadPresetPointList(new PresetListInfor());
                            break;
                        case PlayType.Playback:
                            break;
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        private void fullScreenPtzControl_LoadPresetListSuccess(object sender, PresetListInfor e)
        {
            try
            {
                // Same routing as the failure handler, but with the received list; exceptions are
                // logged.
                if (_fullType == FULLTYPE_PTZONLY || _fullType == FULLTYPE_DIV)
                {
                    switch (_playType)
                    {
                        case PlayType.Live:
                            if (this._div != null)
                                this._div.LoadPresetPointList(e);
                            else
                                this._vctFocused.LoadPresetPointList(e);
                            break;
                        case PlayType.Playback:
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                Outputer.WriteLog("[Jordan.Lee@FloatWindow]", ex);
            }
        }

        private void fullScreenPtzControl_TurnPage(object sender, int e)
        {
            // The page number raised by the PTZ panel goes straight to the division.
            this._div.TurnPage(e);
        }

        private void tmrSwitch_Tick(object sender, EventArgs e)
        {
            // Replays the current view; for a tour PlayFloatOrSecondScreenForLiveview advances the
            // page before building it.
            this.PlayFloatOrSecondScreenForLiveview(_currentView);
        }

        private void FloatWindow_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                // In process mode, sends CloseForm= followed by this process id to the main
                // console as a padded 512-character block, then closes the socket and clears the
                // field.
                if (this._socket != null)
                {
                    string message = "CloseSecondForm=" + Process.GetCurrentProcess().Id;
                    if (this._isFloatWindow)
                        message = "CloseFloatForm=" + Process.GetCurrentProcess().Id;

                    SendMessageToMainConsole(_socket, "CloseForm=" + Process.GetCurrentProcess().Id);
                    this._socket.Close();
                    this._socket = null;
                }
            }
            catch (Exception ex)
            {
                Outputer.WriteLine("[Jordan.Lee@FloatWindow]", ex);
            }
            try
            {
                // Views where IsFrameByFrameMode returns 1 get OutputOneFrame before teardown;
                // failures are logged and closing goes on.
                foreach (ViewControl vct in _vcts)
                {
                    if (vct.IsFrameByFrameMode() == 1)
                    {
                        vct.OutputOneFrame();
                    }
                }
            }
            catch (Exception ex)
            {
                Outputer.WriteLine("[Jordan.Lee@FloatWindow]", ex);
            }
            

            // The global Escape hook is removed first, so a key release arriving during teardown
            // cannot raise ExitFullScreen on a closing form.
            UnRegisterEscEvent();

            if (_floatPTZ != null)
            {

                _floatPTZ = null;
            }

            // Only in-process windows, those without args, were registered as float windows.
            if (this._args == null)
                Environments.RemoveFromFloatWindow(this, _playType);

            if (_clearFloatHandle)
            {
                // In playback with synchronized play, the sync object is given an array of four
                // zero handles. Otherwise each view's float window handle is set to 0.
                if (this._playType == PlayType.Playback)
                {
                    if (Environments.IsSyncPlay)
                    {
                        uint[] nullHandles = new uint[4];
                        if (Environments.Sync != null)
                        {
                            Environments.Sync.SetFloatWindow(nullHandles);
                        }
                    }
                    else
                    {
                        foreach (ViewControl vct in this._vcts)
                        {
                            vct.SetFloatWindow(0);
                        }
                    }
                }

                if (this._vcts != null)
                {
                    // Clears each view's Lable so the views, which may belong to the caller, carry
                    // no label from this window.
                    foreach (ViewControl vct in this._vcts)
                    {
                        vct.Lable = null;
                    }
                }


            }

            // PTZONLY removes every child control including the single view. The other types
            // detach from the division and uninitialize the layout control, releasing live views
            // only in Live play.
            if (this._fullType == FULLTYPE_PTZONLY)
            {
                this.Controls.Clear();
            }
            else
            {
                if (this._div != null)
                {
                    this._div.ViewGotFocus -= new EventHandlerOfViewControl(div_ViewGotFocus);
                    this._div = null;
                }

                // Found by the name CreateDivisionViewTableLayoutControl gives, searching only
                // direct children; it is uninitialized only when exactly one match exists.
                Control[] cs = this.Controls.Find("DivisionViewTableLayoutControl", false);
                if (cs.Length == 1)
                {
                    DivisionViewTableLayoutControl dvt = cs[0] as DivisionViewTableLayoutControl;
                    dvt.UninitializeDivisionLayout(this._playType == PlayType.Live);
                }
            }

            _vctFocused = null;

            // The panel's focused view is cleared before the panel is closed and disposed, and the
            // field is then nulled.
            if (fullScreenPtzControl != null)
            {
                fullScreenPtzControl.FocusedViewControl = null;
                fullScreenPtzControl.Close();
                fullScreenPtzControl.Dispose();
                fullScreenPtzControl = null;
            }

            // Free the memory
            if (ptbClose != null && ptbClose.Image != null)
            {
                ptbClose.Image.Dispose();
                ptbClose.Image = null;
            }

            if(_replayControl != null)
            {
                 _replayControl.MouseEnter -= new EventHandler(_replayControl_MouseEnter);
                 _replayControl.MouseLeave -= new EventHandler(_replayControl_MouseLeave);
            }
            // In process mode the process is ended here, so the timer disposal and unsubscribing
            // below matter for in-process windows.
            if (this._args != null)
            {
                Process cp = Process.GetCurrentProcess();
                cp.Kill();
            }

            TimerUtil.Stop(this.tmrAutoHide);
            this.tmrAutoHide.Dispose();

            Environments.RemoveSendModule(this);

            Environments.ServerOnlineStatusChanged -= Environments_ServerOnlineStatusChanged;
        }

        private void FloatWindow_Shown(object sender, EventArgs e)
        {
            // Subscribed here and unsubscribed at the end of FormClosing.
            Environments.ServerOnlineStatusChanged += Environments_ServerOnlineStatusChanged;
            this.Deactivate += FloatWindow_Deactivate;
            this.Activated += FloatWindow_Activated;

            // The Escape hook is registered in every mode and removed in FormClosing.
            RegisterEscEvent();
            if (this._args != null)
            {
                int port = 0;
                // Reading Handle makes sure the window handle exists before the form is made
                // MainForm and the joystick and socket threads start.
                thisHandle = this.Handle;
                Environments.MainForm = this;
                EnhancedTrackBar.InitializeFlagsColors(new System.Drawing.Color[] { FLAG_NO_FRAME, FLAG_FRAME });
                // The replay download pool belongs to this form in its own process.
                ReplayFileManager.SetPoolOwner(this);
                ReplayFileManager.InitializeDownControlPool();
                string fileViewConfig = "";
                string fileAccountConfig = "";
                this._screenIndex = -1;
                foreach (string arg in this._args)
                {
                    if (arg.Contains("="))
                    {
                        // A limit of 2 keeps any later '=' inside the value, so
                        // "TEMPVIEWDATAPATH=a=b" yields "a=b".
                        string[] sp = arg.Split(new[] { '=' }, 2);
                        string argName = sp[0].ToUpper();
                        string argValue = sp[1];
                        // The password value is logged as ****** in both log lines; every other
                        // arg is logged as given.
                        string logValue = argName == "PASSWORD" ? "******" : argValue;
                        string logArg = argName == "PASSWORD" ? sp[0] + "=******" : arg;

                        Outputer.WriteLine("[Jordan.Lee@FloatWindow]", "arg {0}", logArg);
                        Outputer.WriteLine("[Jordan.Lee@FloatWindow]", "{0} {1}", argName, logValue);

                        // Names not listed are ignored. A malformed number or boolean for
                        // SCREENINDEX, PORT, COMMPORT or ISLOCKED, or an unknown ACCESS name,
                        // throws out of Shown.
                        switch (argName)
                        {
                            case "TEMPVIEWDATAPATH":
                                fileViewConfig = argValue;
                                break;
                            case "TEMPACCOUNTDATAPATH":
                                fileAccountConfig = argValue;
                                break;
                            case "SCREENINDEX":
                                _screenIndex = Convert.ToInt32(argValue);
                                break;
                            case "USERNAME":
                                _userName = argValue;
                                break;
                            case "PASSWORD":
                                _password = argValue;
                                break;
                            case "SERVER":
                                this._LoginServers = argValue;
                                break;
                            case "ACCESS":
                                Environments.AccessServerType = (AccessServerType)Enum.Parse(typeof(AccessServerType), argValue);
                                break;
                            case "PORT":
                                port = Convert.ToInt32(argValue);
                                break;
                            case "DOMAINIP":
                                // DOMAINIP and COMMPORT each create LoginDomain on first use, so
                                // they may come in either order.
                                if (Environments.LoginDomain == null)
                                {
                                    Environments.LoginDomain = new DomainInfor();
                                }
                                Environments.LoginDomain.DomainIp = argValue;
                                break;
                            case "COMMPORT":
                                if (Environments.LoginDomain == null)
                                {
                                    Environments.LoginDomain = new DomainInfor();
                                }
                                int commPort = Convert.ToInt32(argValue);
                                Environments.LoginDomain.CommPort = commPort;
                                // Exactly 9050 sets Connect2VMS and any other port clears it; when
                                // COMMPORT appears twice the last one wins.
                                if (commPort == 9050)
                                    Environments.Connect2VMS = true;
                                else
                                    Environments.Connect2VMS = false;
                                break;
                            case "SERIESNAME":
                                Environments.SeriesName = argValue;
                                break;
                            case "ISLOCKED":
                                Environments.IsLocked = Convert.ToBoolean(argValue);
                                break;
                        }
                    }
                }


                // Foreground thread running the socket listener on the parsed port, which stays 0
                // when PORT is missing.
                Thread t = new Thread(delegate () { ListenerProcessMessage(port); });
                t.Start();

                // The joystick search loops until connected, so it runs on a background thread
                // that cannot keep the process alive.
                JostickCreateThread = new Thread(() => { CreateJoystick(); });
                JostickCreateThread.IsBackground = true;
                JostickCreateThread.Start();

                // Both temp files are deleted after reading whether or not deserialization
                // succeeds. A missing or unreadable view file leaves the form without views.
                File2LoginAccountInfor(fileAccountConfig);
                ViewInfor view = File2ViewInfor(fileViewConfig);
                if (view != null)
                {

                    // The pool is sized for one page of a tour or for every cell otherwise. A tour
                    // in a 4-division style with 10 cells gives 4, and a normal view with 9 cells
                    // gives 9.
                    int divCount = 0;
                    if (view.ViewType == ViewType.Tour)
                    {
                        divCount = Environments.GetViewStyleDivisionNum(view.Style);
                    }
                    else
                    {
                        divCount = view.ViewCells.Count;
                    }
                    Environments.InitialViewControlPool(divCount, 0, 0);
                    // -1 opens a live floating window. Any other index opens the matching screen,
                    // and if that screen is not found the process is killed.
                    if (this._screenIndex == -1)
                    {
                        this.SendTo(view);
                    }
                    else
                    {
                        Screen targetScreen = Environments.GetScreen(this._screenIndex.ToString());
                        if (targetScreen != null)
                        {
                            this.SendTo(targetScreen, view);
                        }
                        else
                        {
                            Process.GetCurrentProcess().Kill();
                        }
                    }
                }


            }

            // Runs in every mode: live windows of the SMR or NVR series lose maximize and minimize
            // and take _topMost.
            if (this._playType == PlayType.Live)
            {
                if (Environments.SeriesName == "SMR" || Environments.SeriesName == "NVR")
                {
                    this.MaximizeBox = false;
                    this.MinimizeBox = false;
                    this.TopMost = this._topMost;
                }
            }

            // IsLocked may come from the ISLOCKED arg; when true, maximize and minimize are off
            // whatever the series.
            if (Environments.IsLocked)
            {
                this.MaximizeBox = false;
                this.MinimizeBox = false;
            }
        }

        private void Environments_ServerOnlineStatusChanged(object sender, ServerInfor e)
        {
            // Only an offline change matters: live views whose camera's owner has the reported
            // server id are uninitialized, and views without a CameraInfor tag are skipped.
            if (!e.Onlined)
            {
                if (this.PlayType == CoreType.Enums.PlayType.Live)
                {
                    foreach (ViewControl vct in this._vcts)
                    {
                        if (vct.Tag != null)
                        {
                            if (vct.Tag is CameraInfor)
                            {
                                CameraInfor camera = vct.Tag as CameraInfor;
                                if (camera.Owner.ServerId.Equals(e.ServerId))
                                {
                                    vct.UninitializeLiveView(true);
                                }
                            }
                        }
                    }
                }
            }
        }

        //--------------------------

        private void Win32HookUtil_HookEventEvent(object sender, HookEventArgs e)
        {
            // Acts on the release of Escape only, so one key press raises ExitFullScreen once.
            if (!e.PressDown && e.Keys == Keys.Escape) OnExitFullScreen(new EventArgs());
        }

        private void FloatWindow_KeyDown(object sender, KeyEventArgs e)
        {
            // With KeyPreview on, any key with Alt, Ctrl or Shift is logged and marked handled at
            // the form.
            if (e.Alt || e.Control || e.Shift)
            {
                Outputer.WriteLine("[Sam@FloatWindow]", "222");
                Outputer.WriteLine("[Kim.Park@FloatWindow]", e.KeyData);
                e.Handled = true;
            }
        }

        private void dvt_ViewFocused(object sender, ViewControl e)
        {
            // Keeps _vctFocused and the PTZ panel on the view that last took focus.
            this._vctFocused = e;
            this.fullScreenPtzControl.FocusedViewControl = e;
        }

        private void div_ViewGotFocus(object sender, ViewControl e)
        {
            // Same as dvt_ViewFocused; attached to _div by the DIV overloads and removed in
            // FormClosing.
            this._vctFocused = e;
            this.fullScreenPtzControl.FocusedViewControl = e;
        }

        private void FloatWindow_Activated(object sender, EventArgs e)
        {
            try
            {
                Outputer.WriteLine("[Kim.Park@FLoatWindow]", "FloatWindow_Activated");
                // Undoes Deactivate. A division layout control gets its voice enabled, while table
                // layouts and bare views unmute the default audio camera when default audio is on,
                // else the focused view. A view that was already muted at deactivation stays
                // muted.
                foreach (Control control in this.Controls)
                {
                    if (control is DivisionViewTableLayoutControl)
                    {
                        (control as DivisionViewTableLayoutControl).EnableVocie();
                    }
                    else if (control is TableLayoutPanel)
                    {
                        if (Environments.DefaultAudioEnabled)
                        {
                            foreach (Control ctrl in (control as TableLayoutPanel).Controls)
                            {
                                if (ctrl is ViewControl)
                                {
                                    ViewControl vct = ctrl as ViewControl;
                                    CameraInfor camera = vct.Tag as CameraInfor;
                                    if (camera != null)
                                    {
                                        // A view matches the default audio camera when both its
                                        // owner's server id and its camera id equal the configured
                                        // ones.
                                        if (Environments.DefaultAudioServerId == camera.Owner.ServerId && Environments.DefaultAudioCameraId == camera.CameraId)
                                        {
                                            if (!_isMute)
                                            {
                                                vct.IsMute = false;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            if (!_isMute)
                            {
                                // Only the first focused view in the table is unmuted.
                                ViewControl selectViewControl = null;
                                foreach (Control ctrl in (control as TableLayoutPanel).Controls)
                                {
                                    if (ctrl is ViewControl)
                                    {
                                        ViewControl vct = ctrl as ViewControl;
                                        if (vct.Focused)
                                        {
                                            selectViewControl = vct;
                                            break;
                                        }
                                    }
                                }
                                if (selectViewControl != null)
                                    selectViewControl.IsMute = false;
                            }
                        }
                    }
                    else if (control is ViewControl)
                    {
                        ViewControl vct = control as ViewControl;
                        if (Environments.DefaultAudioEnabled)
                        {
                            CameraInfor camera = vct.Tag as CameraInfor;
                            if (camera != null)
                            {
                                if (Environments.DefaultAudioServerId == camera.Owner.ServerId && Environments.DefaultAudioCameraId == camera.CameraId)
                                {
                                    if (!_isMute)
                                    {
                                        vct.IsMute = false;
                                    }
                                }
                            }
                        }
                        else
                        {
                            if (!_isMute)
                            {
                                if (vct!= null)
                                    vct.IsMute = false;
                            }
                        }

                    }
                }
            }
            catch (Exception ex)
            {
                Outputer.WriteLog("[Jordan.Lee@FloatWindow]", ex);
            }
        }

        /// <summary>
        /// Records whether the audio view was already muted when the form was deactivated, so
        /// Activated leaves such a view muted. With several matching views the last one checked
        /// decides.
        /// </summary>
        private bool _isMute = false;
        private void FloatWindow_Deactivate(object sender, EventArgs e)
        {
            try
            {
                Outputer.WriteLine("[Kim.Park@FLoatWindow]", "FloatWindow_Deactivate");
                foreach (Control control in this.Controls)
                {
                    // Mutes the same view Activated would unmute, first storing its previous state
                    // in _isMute. For a bare view only the default audio camera test is applied,
                    // whatever DefaultAudioEnabled is.
                    if (control is DivisionViewTableLayoutControl)
                    {
                        (control as DivisionViewTableLayoutControl).DisableVoice();
                    }
                    else if (control is TableLayoutPanel)
                    {
                        if (Environments.DefaultAudioEnabled)
                        {
                            foreach (Control ctrl in (control as TableLayoutPanel).Controls)
                            {
                                if (ctrl is ViewControl)
                                {
                                    ViewControl vct = ctrl as ViewControl;
                                    CameraInfor camera = vct.Tag as CameraInfor;
                                    if (camera != null)
                                    {
                                        if (Environments.DefaultAudioServerId == camera.Owner.ServerId && Environments.DefaultAudioCameraId == camera.CameraId)
                                        {
                                            if (vct.IsMute)
                                            {
                                                //false:不作改變
                                                _isMute = true;
                                            }
                                            else
                                            {
                                                _isMute = false;
                                                vct.IsMute = true;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Without default audio, only the first focused view in the table is
                            // considered.
                            ViewControl selectViewControl = null;
                            foreach (Control ctrl in (control as TableLayoutPanel).Controls)
                            {
                                if (ctrl is ViewControl)
                                {
                                    ViewControl vct = ctrl as ViewControl;
                                    if (vct.Focused)
                                    {
                                        selectViewControl = vct;
                                        break;
                                    }
                                }
                            }
                            if (selectViewControl != null)
                            {
                                if (selectViewControl.IsMute)
                                {
                                    _isMute = true;
                                }
                                else
                                {
                                    _isMute = false;
                                    selectViewControl.IsMute = true;
                                }
                            }
                            
                        }
                    }
                    else if (control is ViewControl)
                    {
                        ViewControl vct = control as ViewControl;
                        CameraInfor camera = vct.Tag as CameraInfor;
                        if (camera != null)
                        {
                            if (Environments.DefaultAudioServerId == camera.Owner.ServerId && Environments.DefaultAudioCameraId == camera.CameraId)
                            {
                                if (vct.IsMute)
                                {
                                    _isMute = true;
                                }
                                else
                                {
                                    _isMute = false;
                                    vct.IsMute = true;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Outputer.WriteLog("[Jordan.Lee@FloatWindow]", ex);
            }
        }

        private void PlayFloatOrSecondScreenForLiveview(ViewInfor view)
        {
            // On the first call for a tour it sets the switch interval, hooks the tick, computes
            // the page count and takes one page of view controls. Later calls from the timer
            // unhook the previous views and advance the page instead.
            this._currentView = view;
            if (this._currentView.ViewType == ViewType.Tour)
            {
                TimerUtil.Stop(this._tmrSwitch);
                // A non-empty _vcts marks a repeat call from the switch timer rather than the
                // first play.
                if (_vcts != null && _vcts.Count != 0)
                {
                    foreach (ViewControl vct in _vcts)
                    {
                        // InitViewForProcessFloat adds these handlers again for the new page, so
                        // without removing them here each tick would stack another handler on
                        // every view.
                        vct.ClickClear -= new EventHandler(vct_ClickClear);
                        vct.SwitchedStream -= vct_SwitchedStream;
                        vct.GotFocus -= vct_GotFocus;

                    }
                    this._currentPage++;
                    if (this._currentPage > this._totalPage)
                        this._currentPage = 1;
                }
                else
                {
                    // Interval is in seconds, so 5 gives 5000 ms; the tick handler is attached
                    // only on this first call.
                    this._tmrSwitch.Interval = this._currentView.Interval * 1000;
                    this._tmrSwitch.Tick += new EventHandler(tmrSwitch_Tick);
                    int divCount = Environments.GetViewStyleDivisionNum(this._currentView.Style);
                    int totalDiv = this._currentView.DivisionNum;
                    // Ceiling division: 10 cells in a 4-division style give 10 / 4 = 2 plus 1 for
                    // the remainder, so 3 pages.
                    this._totalPage = totalDiv / divCount + (totalDiv % divCount == 0 ? 0 : 1);//Get Total Page
                    this._currentPage = 1;
                    this._vcts = Environments.GetViewControlListForLiveview(divCount, PlayType.Live);
                }
            }
            else
            {
                // For a non-tour view, every call takes view controls for all its divisions.
                this._vcts = Environments.GetViewControlListForLiveview(view.DivisionNum, PlayType.Live);
            }
            try
            {
                // The layout is built once with the first page's view controls; later pages only
                // reload the cells into the same controls.
                if (this._secondScreenDvt == null)
                {
                    this._secondScreenDvt = CreateDivisionViewTableLayoutControl();
                    this._secondScreenDvt.InitializeDivisionLayout(view, PlayType.Live, _vcts);
                }
                // A new float PTZ object replaces the previous one on every call.
                _floatPTZ = this._secondScreenDvt.CreateFloatPTZ(PlayType.Live);
                this.InitViewForProcessFloat(view, this._secondScreenDvt);
                // The timer runs only for tours with more than one page; single-page tours stay
                // still.
                if (this._currentView.ViewType == ViewType.Tour && this._totalPage != 1)
                {
                    TimerUtil.Start(this._tmrSwitch);
                }
            }
            catch (OutOfViewControlPoolException)
            {
                // When the view control pool runs out, alarm 2110 is shown and the form closes
                // without playing.
                AlarmBox.Show(2110, AlarmType.Ignore, new string[] { "45" });
                this.Close();
                return;
            }
        }

        private DivisionViewTableLayoutControl CreateDivisionViewTableLayoutControl()
        {
            // The name must stay as is, because FormClosing finds the control by it. IsRegistEvent
            // follows _playType at creation time, so callers set the play type first.
            DivisionViewTableLayoutControl dvt = new DivisionViewTableLayoutControl();
            dvt.Name = "DivisionViewTableLayoutControl";
            dvt.Dock = DockStyle.Fill;
            dvt.IsRegistEvent = this._playType == PlayType.Live;
            dvt.AsControl();
            this.Controls.Add(dvt);
            return dvt;
        }

        private void ListenerProcessMessage(int port)
        {
            try
            {
                Outputer.WriteLine("[Jordan.Lee@FloatWindow]", "Process FloatWindow Create Client Socket");
                this._socket = SocketFactory.CreateSocketObject("127.0.0.1", port, (int)SocketMode.Client, ProtocolType.Tcp);
                Outputer.WriteLine("[Jordan.Lee@FloatWindow]", "Process FloatWindow Create Client Socket Ret {0}", _socket);
                Outputer.WriteLine("[Jordan.Lee@FloatWindow]", "Process FloatWindow Client Socket Send Process Id {0}", Process.GetCurrentProcess().Id.ToString());
                string message = "ProcessId=" + Process.GetCurrentProcess().Id.ToString();
                // Every message sent either way is a fixed block of 512 characters padded with
                // '\0'.
                message = StringUtil.PadLeft(message, 512, '\0');
                SocketUtil.SendData(_socket, message);

                while (true)
                {
                    Outputer.WriteLine("[Jordan.Lee@FloatWindow]", "Process FloatWindow Client Socket Listener Message");
                    byte[] messageByte = SocketUtil.ReceiveData(_socket, 512);
                    string messageStr = ConvertDataTypeUtil.ArrayToString(messageByte);
                    Outputer.WriteLine("[Jordan.Lee@FloatWindow]", "Process FloatWindow Client Socket Recieve {0}", messageStr);
                    CommonReceive(messageStr);
                }
            }
            catch (Exception ex)
            {
                Outputer.WriteLine("[Jordan.Lee@FloatWindow]", ex);
            }
        }

        private unsafe void CommonReceive(string message)
        {
            try
            {
                // Keywords are matched with Contains in this order, so the first match wins.
                // "Locked" and "UnLocked" must match exactly. The handlers run on the listener
                // thread; only those that change the window marshal to the UI thread through
                // Invoke.
                if (message.Contains("logoutnvr"))
                {
                    // The text after the first '=' is the server id. Views showing that server are
                    // stopped and marked Failed, then the connection of every login server is
                    // destroyed.
                    string serverId = message.Split('=')[1];
                    foreach (ViewControl vct in this._vcts)
                    {
                        if (vct != null)
                        {
                            if (vct.ServerIdForProcessFloat == serverId)
                            {
                                vct.UninitializeLiveView(true);
                                vct.CurrentConnectState = ConnectStateType.Failed;
                            }
                        }
                    }

                    foreach (ServerInfor server in Environments.LoginServers)
                    {
                        if (server.ServerConnect != null)
                            ConnectFactory.DestroyConnect(server.ServerConnect);
                    }

                }
                else if (message.Contains("loginnvr"))
                {
                    // Views on the named server are stopped and restarted from the address, port
                    // and camera saved on each view, or shown as Disconnect when those are empty.
                    // Every login server is then reconnected and logged in again.
                    string serverId = message.Split('=')[1];
                    foreach (ViewControl vct in this._vcts)
                    {
                        if (vct != null)
                        {
                            if (vct.ServerIdForProcessFloat == serverId)
                            {
                                vct.UninitializeLiveView(true);
                                if (vct.ServerIdForProcessFloat == null
                                    || vct.ServerIdForProcessFloat == ""
                                    || vct.CameraIdForProcessFloat == -1)
                                {
                                    vct.CurrentConnectState = ConnectStateType.Disconnect;
                                }
                                else
                                {
                                    vct.InitializeLiveView(vct.ServerIpForProcessFloat, vct.StreamPortForProcessFloat, vct.CameraIdForProcessFloat);
                                }
                            }
                        }
                    }

                    foreach (ServerInfor server in Environments.LoginServers)
                    {
                        if (server.ServerConnect != null)
                            ConnectFactory.DestroyConnect(server.ServerConnect);

                        Environments.MainHandle = this.Handle;
                        nvrServer nvr = null;
                        // IP access connects to the server's own address; otherwise it connects to
                        // the domain address with the server's omnicom port.
                        if (Environments.AccessServerType == AccessServerType.IP)
                            nvr = ConnectFactory.CreateConnect(server.ServerIp, Environments.MainHandle);
                        else
                            nvr = ConnectFactory.CreateConnect(Environments.LoginDomain.DomainIp, Environments.MainHandle, server.OmnicomPort);
                        // A null connection skips the login for that server and leaves its
                        // ServerConnect as it was.
                        if (nvr == null)
                            continue;

                        int ip = ConvertDataTypeUtil.IpToInts(server.ServerIp);
                        byte[] usern = StringUtil.PadEnd(this._userName);
                        byte[] pwd = StringUtil.PadEnd(this._password);
                        UInt32 result = 0;
                        // fixed pins both padded arrays so the addresses passed to Login point at
                        // them for the length of the call.
                        fixed (byte* p = usern, p2 = pwd)
                        {
                            nvr.Login(out result, (uint)p, (uint)p2);
                            Outputer.WriteLine("[Jordan.Lee@FloatWindow]", "Login NVR {0}", result);
                        }
                        server.ServerConnect = nvr;
                    }
                }
                else if (message.Contains("cameradelete"))
                {
                    // Format cameradelete=serverId|cameraId; for example "cameradelete=S1|3" stops
                    // every view showing camera 3 on server S1.
                    string msg = message.Split('=')[1];
                    string serverId = msg.Split('|')[0];
                    int cameraId = Convert.ToInt32(msg.Split('|')[1]);
                    foreach (ViewControl vct in this._vcts)
                    {
                        if (vct != null)
                        {
                            if (vct.ServerIdForProcessFloat == serverId)
                            {
                                if (vct.CameraIdForProcessFloat == cameraId)
                                {
                                    vct.UninitializeLiveView(true);
                                    vct.CurrentConnectState = ConnectStateType.Disconnect;
                                }
                            }
                        }
                    }
                }
                else if (message.Contains("Active"))
                {
                    // Only a floating window reacts. It is restored and activated, and TopMost is
                    // switched on and off to raise it without leaving it top-most.
                    if (this._screenIndex == -1)
                    {
                        this.Invoke(new MethodInvoker(delegate ()
                        {
                            this.WindowState = FormWindowState.Normal;
                            this.Activate();
                            this.TopMost = true;
                            this.TopMost = false;
                        }));
                    }

                }
                else if (message == "Locked")
                {
                    // Lock and unlock change the window only for live windows of the VMS or CMS
                    // series.
                    if (this._playType == PlayType.Live)
                    {
                        if (Environments.SeriesName == "VMS" || Environments.SeriesName == "CMS")
                        {
                            this.Invoke(new MethodInvoker(delegate ()
                            {
                                this.MaximizeBox = false;
                                this.MinimizeBox = false;
                                this.TopMost = true;
                                this.Activate();
                                this.TopMost = false;
                            }));
                        }
                    }
                }
                else if (message == "UnLocked")
                {
                    if (this._playType == PlayType.Live)
                    {
                        if (Environments.SeriesName == "VMS" || Environments.SeriesName == "CMS")
                        {
                            this.Invoke(new MethodInvoker(delegate ()
                            {
                                this.MaximizeBox = true;
                                this.MinimizeBox = true;
                                this.TopMost = false;
                            }));
                        }
                    }
                }
                else if (message.Contains("SyncCameraToMainView"))
                {
                    Outputer.WriteLine("[Jordan.Lee@FloatWindow]", "SyncCameraToMainView Start");
                    // Format SyncCameraToMainView=serverId|serverIp|cameraId|streamPort|index. The
                    // camera is registered even when the index is past the end of _vcts, in which
                    // case no view changes.
                    string[] ss = message.Split('=')[1].Split('|');
                    string serverId = ss[0];
                    string serverIp = ss[1];
                    int cameraId = Convert.ToInt32(ss[2]);
                    int streamPort = Convert.ToInt32(ss[3]);
                    int ControlIndex = Convert.ToInt32(ss[4]);
                    Outputer.WriteLine("[Jordan.Lee@FloatWindow]", "SyncCameraToMainView InitServerCameraInfor Start");
                    CameraInfor camera = InitServerCameraInfor(serverId, serverIp, cameraId, streamPort, 0, "", "");
                    Outputer.WriteLine("[Jordan.Lee@FloatWindow]", "SyncCameraToMainView InitServerCameraInfor End");
                    if (ControlIndex < this._vcts.Count)
                    {
                        ViewControl vct = this._vcts[ControlIndex];
                        vct.Tag = camera;
                        // The view is stopped before being restarted on the new camera, and its
                        // saved fields are updated so later login messages restart the same
                        // camera.
                        vct.UninitializeLiveView(true);
                        vct.InitializeLiveView(serverIp, streamPort, cameraId);
                        vct.ServerIpForProcessFloat = serverIp;
                        vct.CameraIdForProcessFloat = cameraId;
                        vct.ServerIdForProcessFloat = serverId;
                        vct.StreamPortForProcessFloat = streamPort;
                    }
                    Outputer.WriteLine("[Jordan.Lee@FloatWindow]", "SyncCameraToMainView End");
                }
                else if (message.Contains("RemoveCameraToMainView"))
                {
                    // RemoveCameraToMainView=index clears the view at that index; an index past
                    // the end is ignored.
                    int ControlIndex = Convert.ToInt32(message.Split('=')[1]);
                    if (ControlIndex < this._vcts.Count)
                    {
                        ViewControl vct = this._vcts[ControlIndex];
                        vct.UninitializeLiveViewForClear();
                    }
                }
                else if (message.Contains("deleteview"))
                {
                    string viewId = message.Split('=')[1];
                    // Closes only when the deleted view's id matches the view shown here.
                    if (this._currentView != null && viewId == this._currentView.ViewId.ToString())
                    {
                        CloseForm();
                    }
                }
                else if (message.Contains("FullSpot"))
                {
                    string index = message.Split('=')[1];
                    int loc = Convert.ToInt32(index);

                    // FullSpot=index is ignored until the live layout exists.
                    if (this._secondScreenDvt != null)
                    {
                        this._secondScreenDvt.FullSpot(loc);
                    }
                }
                else if (message.Contains("ReconnectCamera"))
                {
                    string index = message.Split('=')[1];
                    int loc = Convert.ToInt32(index);

                    if (loc < this._vcts.Count)
                    {
                        ViewControl vct = this._vcts[loc];
                        vct.ReconnectLiveview();
                    }
                }
                else if (message.Contains("close"))
                {
                    CloseForm();
                }
            }
            catch (Exception ex)
            {
                // Parse errors are logged and the listener keeps receiving.
                Outputer.WriteLog("[Jordan.Lee@FloatWindow]", ex);
            }
        }

        private void CloseForm()
        {
            // The listener thread reaches this method, so it re-invokes itself on the UI thread
            // before closing.
            if (this.InvokeRequired)
            {
                DelegateNone d = new DelegateNone(CloseForm);
                this.Invoke(d);
            }
            else
            {
                this.Close();
            }
        }

        private void InitViewForProcessFloat(ViewInfor view, DivisionViewTableLayoutControl dvt)
        {

            // The live control's type is not referenced here, so it gets the layout and the
            // InitForProcessFloatWindow call by name through reflection.
            if (_liveControl != null)
            {
                ReflectionUtil.SetProperty(_liveControl.GetType(), "DivisionViewTableLayoutControl", _liveControl, dvt);
                ReflectionUtil.InvokeMethod(_liveControl.GetType(), "InitForProcessFloatWindow", _liveControl, null);
            }
            // For the joystick, a floating window registers the process main window handle and a
            // second-screen window its own handle, each added once.
            if (this._screenIndex == -1)
            {
                Outputer.WriteLog("[Jordan.Lee@DivisionViewTableLayoutControl]", "Add Float Window Active Form Handle For Joystick {0}", Process.GetCurrentProcess().MainWindowHandle.ToInt64());
                if (!Environments.ActiveFormHandleForJoystick.Contains(Process.GetCurrentProcess().MainWindowHandle.ToInt64()))
                    Environments.ActiveFormHandleForJoystick.Add(Process.GetCurrentProcess().MainWindowHandle.ToInt64());
            }
            else
            {
                Outputer.WriteLog("[Jordan.Lee@DivisionViewTableLayoutControl]", "Add Float Window Active Form Handle For Joystick {0}", this.Handle.ToInt64());
                if (!Environments.ActiveFormHandleForJoystick.Contains(this.Handle.ToInt64()))
                    Environments.ActiveFormHandleForJoystick.Add(this.Handle.ToInt64());
            }

            // The layout goes to the front of the z-order and then the close button in front of
            // it, so the button stays above the views.
            this.Controls.SetChildIndex(dvt, 0);
            if (this.ptbClose != null)
                this.Controls.SetChildIndex(ptbClose, 0);
            this.Text = view.ViewName + " - " + Adapter.GetValue("GF_CONTROL_FLOATING_WINDOWS");

            // First cell of the current page; page 2 of a 4-division style starts at cell 4.
            // initVctIndex counts views from 0 on each page, so with DivisionNum 10 and 4 views,
            // cells 8 and 9 have no view and are skipped.
            int index = (this._currentPage - 1) * Environments.GetViewStyleDivisionNum(view.Style);
            int initVctIndex = -1;
            for (int i = index; i < view.DivisionNum; i++)
            {
                initVctIndex += 1;
                if (i >= 0 && i < view.ViewCells.Count)
                {
                    ViewCellInfor viewCell = view.ViewCells[i];
                    string serverId = viewCell.ServerId;

                    int cameraId = viewCell.CameraId;
                    string serverIp = viewCell.ServerIp;
                    int streamPort = 0;
                    int omniPort = viewCell.OmnicomPort;
                    string vendor = viewCell.Vendor;
                    string model = viewCell.Model;
                    Outputer.WriteLine("[Jordan.Lee@FloatWindow]", "Omni Port {0}", omniPort);
                    // An empty stream port leaves 0; any other text must parse as an integer or an
                    // exception is thrown.
                    if (viewCell.StreamPort != "")
                        streamPort = int.Parse(viewCell.StreamPort);
                    if (initVctIndex >= 0 && initVctIndex < _vcts.Count)
                    {
                        ViewControl vct = _vcts[initVctIndex];
                        vct.IsProcess = true;
                        // These handlers are removed again when the tour turns the page.
                        vct.ClickClear += new EventHandler(vct_ClickClear);
                        vct.SwitchedStream += new EventHandlerOfInt(vct_SwitchedStream);
                        vct.GotFocus += new EventHandler(vct_GotFocus);
                        if (viewCell != null)
                        {
                            // An empty cell is shown as Disconnect and its saved fields are
                            // cleared, so later loginnvr messages leave it empty.
                            if (serverId == null
                                || serverId == ""
                                || cameraId == -1)
                            {
                                vct.CurrentConnectState = ConnectStateType.Disconnect;
                                vct.Tag = null;
                                vct.ServerIpForProcessFloat = "";
                                vct.CameraIdForProcessFloat = -1;
                                vct.ServerIdForProcessFloat = "";
                            }
                            else
                            {
                                CameraInfor camera = InitServerCameraInfor(
                                    serverId,
                                    serverIp,
                                    cameraId,
                                    streamPort,
                                    omniPort,
                                    vendor,
                                    model);
                                vct.Tag = camera;
                                vct.InitializeLiveView(serverIp, streamPort, cameraId);
                                vct.ServerIpForProcessFloat = serverIp;
                                vct.CameraIdForProcessFloat = cameraId;
                                vct.ServerIdForProcessFloat = serverId;
                                vct.StreamPortForProcessFloat = streamPort;
                            }

                            string url = viewCell.URL;
                            string plugPath = viewCell.Path;
                            // A URL takes precedence over a plug image; any existing plug is
                            // removed before the browser is created. The image is used only when
                            // the file resolved by GetPlugImageName exists.
                            if ((url != null && url != "") || (plugPath != null && plugPath != ""))
                            {
                                if (url != null && url != "")
                                {
                                    if (vct.isHavePlug())
                                    {
                                        vct.removePlug();
                                    }
                                    dvt.createWebbrowse(url, vct);
                                }
                                else
                                {
                                    plugPath = FileManager.GetPlugImageName(plugPath);
                                    if (File.Exists(plugPath))
                                    {
                                        dvt.plugImageToView(plugPath, vct);
                                    }
                                }
                            }
                        }
                        else
                        {
                            vct.CurrentConnectState = ConnectStateType.Disconnect;
                            vct.Tag = null;
                            vct.ServerIpForProcessFloat = "";
                            vct.CameraIdForProcessFloat = -1;
                            vct.ServerIdForProcessFloat = "";
                        }
                    }
                }
            }
            // After the cells are filled, PTZ status is read for the current view and the first
            // view gets focus.
            dvt.GetPTZStatusByCurrentView();
            if (_vcts.Count > 0)
                dvt.OnViewFocused(_vcts[0]);
        }

        private unsafe CameraInfor InitServerCameraInfor(string serverId, string serverIp, int cameraId, int streamPort, int omniPort, string vendor, string model)
        {
            // Builds a camera and a server stub from the given values. The returned object is
            // always this new camera, even when Environments already holds one with the same ids.
            CameraInfor camera = new CameraInfor();
            ServerInfor server = new ServerInfor();
            server.ServerId = serverId;
            server.ServerIp = serverIp;
            server.StreamPort = streamPort;
            camera.Owner = server;
            camera.CameraId = cameraId;
            camera.Vendor = vendor;
            camera.Model = model;
            // A server not yet logged in gets a connection and login only for NVR products whose
            // SERVER arg text contains the id. It is then marked online and added as a login
            // server whatever the login result.
            if (Environments.GetLoginServer(serverId) == null)
            {
                if (Environments.ProductType == ProductType.NVR)
                {
                    if (this._LoginServers.Contains(serverId) == true)
                    {
                        Environments.MainHandle = this.Handle;
                        nvrServer nvr = null;
                        if (Environments.AccessServerType == AccessServerType.IP)
                            nvr = ConnectFactory.CreateConnect(server.ServerIp, Environments.MainHandle);
                        else
                            nvr = ConnectFactory.CreateConnect(Environments.LoginDomain.DomainIp, Environments.MainHandle, omniPort);
                        int ip = ConvertDataTypeUtil.IpToInts(serverIp);
                        byte[] usern = StringUtil.PadEnd(this._userName);
                        byte[] pwd = StringUtil.PadEnd(this._password);
                        UInt32 result = 0;
                        fixed (byte* p = usern, p2 = pwd)
                        {
                            nvr.Login(out result, (uint)p, (uint)p2);
                            Outputer.WriteLine("[Jordan.Lee@FloatWindow]", "Login NVR {0}", result);
                        }
                        server.ServerConnect = nvr;
                    }
                    
                }
                server.Onlined = true;
                Environments.AddLoginServer(server, false);
            }
            if (Environments.GetServerInfor(serverId) == null)
            {
                Environments.AddServer(server);
            }
            // Never null here, because a missing login server was added just above.
            ServerInfor loginServer = Environments.GetLoginServer(serverId);
            List<CameraInfor> cameras = loginServer.Cameras;
            if (cameras == null)
            {
                cameras = new List<CameraInfor>();
                loginServer.Cameras = cameras;
            }
            CameraInfor existCamera = Environments.GetCamera(serverId, cameraId);
            // The camera is added to the login server's list only when Environments does not
            // already know it.
            if (existCamera == null)
                cameras.Add(camera);
            return camera;
        }

        private void vct_SwitchedStream(object sender, int e)
        {
            try
            {
                // Tells the main console that a view switched stream; errors are logged.
                if (this._socket != null)
                {
                    SendMessageToMainConsole(_socket, "SwitchStream");
                }
            }
            catch (Exception ex)
            {
                Outputer.WriteLine("[Jordan.Lee@FloatWindow]", ex);
            }
        }

        private void vct_GotFocus(object sender, EventArgs e)
        {
            ViewControl vct = sender as ViewControl;

            // PTZ status is refreshed only for camera views that sit directly inside a division
            // layout control.
            if (vct.Tag != null && vct.Tag is CameraInfor)
            {
                if (vct.Parent is DivisionViewTableLayoutControl)
                {
                    DivisionViewTableLayoutControl parent = vct.Parent as DivisionViewTableLayoutControl;
                    parent.GetPTZStatusByCurrentView();
                }
            }
        }
        private void vct_ClickClear(object sender, EventArgs e)
        {
            try
            {
                // Tells the main console that a camera was cleared from a view; errors are logged.
                if (this._socket != null)
                {
                    SendMessageToMainConsole(_socket, "RemoveCamera");
                }
            }
            catch (Exception ex)
            {
                Outputer.WriteLine("[Jordan.Lee@FloatWindow]", ex);
            }
        }

        #region KeyBoard

        public void RegisterEscEvent()
        {
            // Global hook event, added in Shown and removed in FormClosing. Removal finds the
            // handler because the target and method are the same.
            Win32HookUtil.HookEventEvent += new HookEventEventHandler(this.Win32HookUtil_HookEventEvent);
        }

        public void UnRegisterEscEvent()
        {
            Win32HookUtil.HookEventEvent -= new HookEventEventHandler(this.Win32HookUtil_HookEventEvent);
        }
        #endregion
        public void LocationReplayControl(bool visible)
        {
            // Puts the replay control just left of the PTZ panel at the bottom. Hidden, only
            // HIDE_SIZE pixels show: in a 600-high form with a 138-high control it sits at y 598,
            // and shown at y 462. The panel height is then set to match the control.
            if (_replayControl!=null)
            {
                if (!visible)
                    _replayControl.Location = new Point(fullScreenPtzControl.Left - _replayControl.Width, this.Height - HIDE_SIZE);
                else
                    _replayControl.Location = new Point(fullScreenPtzControl.Left - _replayControl.Width, this.Height - _replayControl.Height);
                fullScreenPtzControl.Height = _replayControl.Height;
            }
        }
        public void LocationPTZControl(bool visible)
        {
            // Keeps the panel at the right edge. A 417x138 panel in an 800x600 form is shown at
            // 383,462 and hidden at 383,598.
            if (!visible)
                this.fullScreenPtzControl.Location = new Point(this.Width - fullScreenPtzControl.Width, this.Height - HIDE_SIZE);
            else
                this.fullScreenPtzControl.Location = new Point(this.Width - fullScreenPtzControl.Width, this.Height - fullScreenPtzControl.Height);

        }

        private void timer1_Tick(object sender, EventArgs e)
        {
            CheckStream();
        }

        public void CheckStream()
        {
            if (_vcts != null && _vcts.Count != 0)
            {
                foreach (ViewControl vct in _vcts)
                {
                }
            }
        }

        public void OnActive()
        {
            // Marshals to the UI thread when needed, then restores a minimized or maximized window
            // to normal and activates it.
            if (this.InvokeRequired)
            {
                DelegateNone d = new DelegateNone(OnActive);
                this.Invoke(d);
            }
            else
            {
                this.WindowState = FormWindowState.Normal;
                this.Activate();
            }
        }

        private void File2LoginAccountInfor(string tempDataPath)
        {
            // A missing file returns at once. Otherwise AccountInfor is read with BinaryFormatter
            // and set as LoginAccount when not null. Errors are logged, and finally the stream is
            // closed and the file deleted.
            if (!File.Exists(tempDataPath))
                return;

            FileStream fs = null;
            AccountInfor cr = null;
            try
            {
                fs = new FileStream(tempDataPath, FileMode.Open, FileAccess.Read, FileShare.Read);
                BinaryFormatter bf = new BinaryFormatter();
                cr = (AccountInfor)bf.Deserialize(fs);
                if (cr == null)
                {
                    Outputer.WriteLog("[Taylor.Wu@FloatWindow]", "account is null");
                    return;
                }
                else
                {
                    Environments.LoginAccount = cr;
                }
            }
            catch (Exception e)
            {
                Outputer.WriteLog("[Taylor.Wu@FloatWindow]", "FloatWindow catch {0}", e);
            }
            finally
            {
                if (fs != null)
                {
                    fs.Close();
                    fs.Dispose();
                    fs = null;
                }
                Outputer.WriteLine("[Jordan.Lee@FloatWindow]", "Delete Account Temp File {0}", tempDataPath);
                if (File.Exists(tempDataPath))
                    File.Delete(tempDataPath);
            }
        }

        private ViewInfor File2ViewInfor(string tempDataPath)
        {
            // Same steps as File2LoginAccountInfor for a ViewInfor; null is returned for a missing
            // file, a null result or any read error, and the file is always deleted.
            if (!File.Exists(tempDataPath))
                return null;

            FileStream fs = null;
            ViewInfor cr = null;
            try
            {
                fs = new FileStream(tempDataPath, FileMode.Open, FileAccess.Read, FileShare.Read);
                BinaryFormatter bf = new BinaryFormatter();
                cr = (ViewInfor)bf.Deserialize(fs);
                if (cr == null)
                {
                    Outputer.WriteLog("[Taylor.Wu@FloatWindow]", "view is null");
                    return null;
                }
            }
            catch (Exception e)
            {
                Outputer.WriteLog("[Taylor.Wu@FloatWindow]", "FloatWindow catch {0}", e);
                cr = null;
            }
            finally
            {
                if (fs != null)
                {
                    fs.Close();
                    fs.Dispose();
                    fs = null;
                }
                Outputer.WriteLine("[Jordan.Lee@FloatWindow]", "Delete View Temp File {0}", tempDataPath);
                if (File.Exists(tempDataPath))
                    File.Delete(tempDataPath);
            }
            return cr;
        }

        private void InitPTZControl()
        {
            // Playback resizes the panel, switches it to full-window playback mode and frees its
            // background image. In both play types the panel then moves to its hidden strip.
            if (this._playType == PlayType.Playback)
            {
                this.fullScreenPtzControl.Size = SHOW_PTZ_SIZE_FOR_PLAYBACK;
                this.fullScreenPtzControl.FullWindowForPlayBack();
                if (this.fullScreenPtzControl.BackgroundImage != null)
                {
                    this.fullScreenPtzControl.BackgroundImage.Dispose();
                    this.fullScreenPtzControl.BackgroundImage = null;
                }
            }
            this.LocationPTZControl(false);
        }

        private void SendMessageToMainConsole(Socket socket, string message)
        {
            // Pads the message to 512 characters and sends it on _socket; errors are logged, not
            // thrown.
            try
            {
                Outputer.WriteLine("[Jordan.Lee@FloatWindow]", "Send Message {0} to MainConsole Start", message);
                message = StringUtil.PadLeft(message, 512, '\0');
                SocketUtil.SendData(_socket, message);
                Outputer.WriteLine("[Jordan.Lee@FloatWindow]", "Send Message {0} to MainConsole End", message);
            }
            catch (Exception ex)
            {
                Outputer.WriteLine("[Jordan.Lee@FloatWindow]", ex);
            }
        }

        //Joystick

        private void CreateJoystick()
        {
            try
            {
                // The joystick is created with 0 and "FloatWindow". ConnectJoystick and Capture
                // are then called once a second until Connected reads true, and a reflection
                // failure ends the attempt with a log entry.
                joystick = ReflectionUtil.CreateInstance(Environments.DLL_JOYSTICK, "Veltario.NVR.Modules.JoyStickManager.Biz.Joystick", new object[] { 0, "FloatWindow" });
                object obj = ReflectionUtil.GetProperty(joystick.GetType(), "Connected", joystick);
                bool Connected = Convert.ToBoolean(obj);
                while (!Connected)
                {
                    ReflectionUtil.InvokeMethod(joystick.GetType(), "ConnectJoystick", joystick, null);

                    ReflectionUtil.InvokeMethod(joystick.GetType(), "Capture", joystick, null);

                    Thread.Sleep(1000);
                    obj = ReflectionUtil.GetProperty(joystick.GetType(), "Connected", joystick);
                    Connected = Convert.ToBoolean(obj);
                    Outputer.WriteLine("[Jordan.Lee@FloatWindow]", "{0}", Connected);
                }
            }
            catch(Exception e)
            {
                Outputer.WriteLine("[Jordan.Lee@FloatWindow]", e);
            }
        }

        protected override void WndProc(ref System.Windows.Forms.Message m)
        {
            int msg = m.Msg;
            // For this message id the assembly is loaded and Process is looked up on every
            // message, then invoked as a static method with the message.
            if (msg == WM_JOYSTICK_MESSAGE)
            {
                var assembly = Assembly.LoadFile(Environments.DLL_IRONHIDE);
                var type = assembly.GetType("Veltario.NVR.IronHide.Receiver");
                var method = type.GetMethod("Process", new Type[] { typeof(System.Windows.Forms.Message).MakeByRefType() });
                method.Invoke(null, new object[] { m });
            }
            else
            {
                base.WndProc(ref m);
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Disposes the designer container, which owns tmrAutoHide.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FloatWindow));
            this.ptbClose = new System.Windows.Forms.PictureBox();
            this.tmrAutoHide = new System.Windows.Forms.Timer(this.components);
            this.fullScreenPtzControl = new FullScreenPtzControl();
            ((System.ComponentModel.ISupportInitialize)(this.ptbClose)).BeginInit();
            this.SuspendLayout();
            // 
            // ptbClose
            // 
            this.ptbClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.ptbClose.BackColor = System.Drawing.Color.Transparent;
            this.ptbClose.Image = Veltario.NVR.Common.Properties.Resources.fw_close;
            this.ptbClose.Location = new System.Drawing.Point(756, 0);
            this.ptbClose.Margin = new System.Windows.Forms.Padding(0);
            this.ptbClose.Name = "ptbClose";
            this.ptbClose.Size = new System.Drawing.Size(44, 41);
            this.ptbClose.TabIndex = 1;
            this.ptbClose.TabStop = false;
            this.ptbClose.MouseLeave += new System.EventHandler(this.ptbClose_MouseLeave);
            this.ptbClose.Click += new System.EventHandler(this.ptbClose_Click);
            this.ptbClose.MouseEnter += new System.EventHandler(this.ptbClose_MouseEnter);
            // 
            // tmrAutoHide
            // 
            this.tmrAutoHide.Tick += new System.EventHandler(this.tmrAutoHide_Tick);
            // 
            // fullScreenPtzControl
            // 
            this.fullScreenPtzControl.AsControl();
            this.fullScreenPtzControl.Dock = System.Windows.Forms.DockStyle.None;
            this.fullScreenPtzControl.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.fullScreenPtzControl.BackColor = System.Drawing.SystemColors.Control;
            this.fullScreenPtzControl.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("fullScreenPtzControl.BackgroundImage")));
            this.fullScreenPtzControl.ClientSize = new System.Drawing.Size(417, 138);
            this.fullScreenPtzControl.FocusedViewControl = null;
            this.fullScreenPtzControl.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.fullScreenPtzControl.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.fullScreenPtzControl.Location = new System.Drawing.Point(384, 462);
            this.fullScreenPtzControl.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.fullScreenPtzControl.Name = "fullScreenPtzControl";
            this.fullScreenPtzControl.Tag = "417, 138";
            this.fullScreenPtzControl.Visible = false;
            this.fullScreenPtzControl.ExitFullScreen += new EventHandler(this.fullScreenPtzControl_ExitFullScreen);
            this.fullScreenPtzControl.TurnPage += new Veltario.NVR.CommonLibrary.Event.EventHandlerOfInt(this.fullScreenPtzControl_TurnPage);
            this.fullScreenPtzControl.HidePanel += new EventHandler(this.fullScreenPtzControl_HidePanel);
            this.fullScreenPtzControl.MouseEnter += new System.EventHandler(this.fullScreenPtzControl_MouseEnter);
            this.fullScreenPtzControl.MouseLeave += new System.EventHandler(this.fullScreenPtzControl_MouseLeave);
            this.fullScreenPtzControl.LoadPresetListFailure += new Veltario.NVR.CommonLibrary.Event.EventHandlerOfInt(this.fullScreenPtzControl_LoadPresetListFailure);
            this.fullScreenPtzControl.LoadPresetListSuccess += new Veltario.NVR.Common.Event.EventHandlerOfPresetListInfor(this.fullScreenPtzControl_LoadPresetListSuccess);
            // 
            // FloatWindow
            // 
            this.ShowInTaskbar = false;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.Black;
            this.ClientSize = new System.Drawing.Size(800, 600);
            this.Controls.Add(this.fullScreenPtzControl);
            this.Controls.Add(this.ptbClose);
            this.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ShowIcon = false;
            this.Name = "FloatWindow";
            this.Text = "FloatWindow";
            this.SizeChanged += new System.EventHandler(this.FloatWindow_SizeChanged);
            this.Shown += new System.EventHandler(this.FloatWindow_Shown);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FloatWindow_FormClosing);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FloatWindow_KeyDown);
            ((System.ComponentModel.ISupportInitialize)(this.ptbClose)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.PictureBox ptbClose;
        private System.Windows.Forms.Timer tmrAutoHide;
        private FullScreenPtzControl fullScreenPtzControl;
    }
}
