/*
 * Runs live video on this control and manages the floating overlay windows drawn over it. Each
 * InitializeLiveView variant works out the channel, stream port and server address, tears down any
 * running session, and then hands the connection to a new thread. That thread waits for a pending
 * close thread and the closing flag before it sets the view mode, server and player. The
 * _closeingForLiveview and ClosedForLiveview flags keep opens and closes from overlapping. Event
 * text goes to one float form, configured DIO areas to a second overlay, and picture-in-picture
 * areas to a third overlay whose edits reach the video outputs and the view's saved cells.
 */
#region
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using AxViewControlLib;
using Veltario.NVR.Common.Controls;
using Veltario.NVR.Common.Event;
using Veltario.NVR.Common.Forms;
using Veltario.NVR.CommonLibrary.Biz;
using Veltario.NVR.CommonLibrary.Utility;
using Veltario.NVR.CoreType.Entity;
using Veltario.NVR.CoreType.Enums;
using Veltario.NVR.CoreType.PO;
using Veltario.NVR.OptimusPrime.Base;
#endregion

namespace Veltario.NVR.Common.Biz
{
    public partial class ViewControl : AxViewControl
    {
        /// <summary>
        /// Holds the thread started by UninitializeLiveView(true). The next connect thread joins
        /// it, so a new session does not start while the old one is still being closed. Only the
        /// most recent close thread is kept.
        /// </summary>
        private Thread _closeThread;

        #region public method

        /// <summary>
        /// Use this overload when the caller knows the server id. The port is that server's stream
        /// port, or the global live port when serverId is empty.
        /// </summary>
        public void InitializeLiveView(string serverIp, int cameraId, string serverId)
        {
            // When not in high definition the channel is shifted up by 64, so camera 3 becomes
            // channel 67. Later lines subtract 64 again to look up the camera's DIO areas.
            if (_isHighDefinition == false) cameraId += 64;
            // Closes the previous session on a background thread. Its handle is stored in
            // _closeThread before the connect thread below starts and joins it.
            UninitializeLiveView(true);
            var streamPort = Environments.LiveStreamPort;
            if (serverId != string.Empty) streamPort = Environments.GetServerStreamPort(serverId);
            // Under domain access, every camera is reached through the domain address instead of
            // the given server address.
            if (Environments.AccessServerType == AccessServerType.Domain) serverIp = Environments.LoginDomain.DomainIp;
            PlayFisyeye();
            // DIO areas are stored per camera, so the unshifted id is used here: 67 maps back to
            // 3, and 3 in high definition stays 3.
            OpenFloatDIOAreaForm(serverId, cameraId >= 64 ? cameraId - 64 : cameraId);
            // Connecting runs off the caller's thread because it may block while it joins the
            // close thread and polls the closing flag.
            var t = new Thread(() => InitializeLiveViewInSubThread(serverIp, streamPort, cameraId));
            t.Start();
        }

        /// <summary>
        /// Use this overload when the caller already has the stream port. The server id for the DIO
        /// overlay comes from the CameraInfor in Tag. No overlay opens when Tag holds no camera or
        /// the camera has no owner.
        /// </summary>
        public void InitializeLiveView(string serverIp, int streamPort, int cameraId)
        {
            if (_isHighDefinition == false) cameraId += 64;
            UninitializeLiveView(true);
            if (Environments.AccessServerType == AccessServerType.Domain) serverIp = Environments.LoginDomain.DomainIp;
            PlayFisyeye();
            if (Tag is CameraInfor)
            {
                var cameraInfor = Tag as CameraInfor;
                if (cameraInfor.Owner != null)
                {
                    OpenFloatDIOAreaForm(cameraInfor.Owner.ServerId, cameraId >= 64 ? cameraId - 64 : cameraId);
                }
            }
            var t = new Thread(() => InitializeLiveViewInSubThread(serverIp, streamPort, cameraId));
            t.Start();
        }

        /// <summary>
        /// Runs on its own thread for each open, and the order of steps matters. The state is set
        /// to Connecting first, so a close that finishes meanwhile leaves it as Connecting rather
        /// than Close. The thread then waits for the last close thread and any close in progress
        /// before it marks the control used and reopens it.
        /// </summary>
        private void InitializeLiveViewInSubThread(string serverIp, int streamPort, int channelNo)
        {
            CurrentConnectState = ConnectStateType.Connecting;
            // Copied to a local so that a close thread assigned meanwhile cannot change which
            // thread is null-checked and joined.
            var closeThread = _closeThread;
            if (closeThread != null) closeThread.Join();
            // A close that runs synchronously on another thread is not tracked in _closeThread, so
            // the flag is also polled every 200 ms.
            while (_closeingForLiveview)
            {
                Thread.Sleep(200);
            }
            IsUsed = true;
            // Cleared so the next close really releases the player instead of skipping it as
            // already closed.
            ClosedForLiveview = false;
            SetViewMode((short)LayoutType.Liveview);
            // The stream port and channel are narrowed to short here. The server address is passed
            // for both address parameters.
            SetHttpServer2(serverIp, (short)streamPort, serverIp, (short)channelNo, "", "");
            InitPlayer();
        }

        public void PlayForExitFullForLiveview()
        {
            Play();
        }

        /// <summary>
        /// Full-screen variant. It closes synchronously on the calling thread, so no close thread
        /// is left to join. It passes cameraId to the connect thread without the high-definition
        /// shift that the other overloads apply.
        /// </summary>
        public void InitializeLiveViewForFullScreen(string serverIp, int cameraId, string serverId)
        {
            UninitializeLiveView(false);
            var streamPort = Environments.LiveStreamPort;
            if (serverId != string.Empty) streamPort = Environments.GetServerStreamPort(serverId);
            if (Environments.AccessServerType == AccessServerType.Domain) serverIp = Environments.LoginDomain.DomainIp;
            PlayFisyeye();
            // As in the other overloads, cameraId values of 64 and above are shifted back by 64
            // for the DIO lookup.
            OpenFloatDIOAreaForm(serverId, cameraId >= 64 ? cameraId - 64 : cameraId);
            var t = new Thread(() => InitializeLiveViewInSubThread(serverIp, streamPort, cameraId));
            t.Start();
        }

        /// <summary>
        /// Preview variant. It stores a fresh CameraInfor with the unshifted id in Tag, so later
        /// DIO and default-audio checks see the camera id rather than the channel. No fisheye or
        /// DIO overlay is started here.
        /// </summary>
        public void InitializeLiveViewForPreview(string serverIp, int cameraId, bool isStreamOne, string serverId)
        {
            Outputer.WriteLog("[Sam.Hart@ViewControl]", "InitializeLiveViewForPreview({0}, {1}) begin", serverIp, cameraId);
            var cameraInfor = new CameraInfor { Owner = new ServerInfor { ServerId = serverId }, CameraId = cameraId };
            Tag = cameraInfor;
            // Stream one keeps the id; any other stream adds 64, so camera 5 on the other stream
            // connects to channel 69.
            if (isStreamOne == false) cameraId += 64;
            UninitializeLiveView(false);
            // Set here as well as in the connect thread, so the state reads Connecting as soon as
            // this call returns, right after the synchronous close above.
            CurrentConnectState = ConnectStateType.Connecting;
            var streamPort = Environments.LiveStreamPort;
            if (serverId != string.Empty) streamPort = Environments.GetServerStreamPort(serverId);
            Outputer.WriteLog("[Lee.Moss@ViewControl]", "InitializeLiveViewForPreview streamPort = {0}", streamPort);

            if (Environments.AccessServerType == AccessServerType.Domain) serverIp = Environments.LoginDomain.DomainIp;
            
            var t = new Thread(() => InitializeLiveViewInSubThread(serverIp, streamPort, cameraId));
            t.Start();
        }

        /// <summary>
        /// When closeInSubThread is true, the pause runs on a new thread and this call returns at
        /// once. The optional state change then happens later.
        /// </summary>
        public void PausePlayback(bool closeInSubThread, bool changeStateFlag)
        {
            if (closeInSubThread == false)
            {
                PausePlayback(changeStateFlag);
            }
            else
            {
                var t = new Thread(() => PausePlayback(changeStateFlag));
                t.Start();
            }
        }

        private void PausePlayback(bool changeStateFlag)
        {
            Pause();
            // Only callers that pass true get the paused state recorded. Otherwise the player
            // pauses but _playState keeps its old value.
            if (changeStateFlag) _playState = PlayStateType.Pause;
        }

        /// <summary>
        /// Returns at once if a close is already running. The float forms are closed and the DIO
        /// overlay hidden on the caller's thread before the player teardown. IsUsed is cleared in
        /// both branches before teardown starts.
        /// </summary>
        public void UninitializeLiveView(bool closeInSubThread)
        {
            if (_closeingForLiveview) return;
            CloseFloatForm();
            HideFloatDIOAreaForm();
            if (closeInSubThread == false)
            {
                IsUsed = false;
                UninitializeLiveView();
            }
            else
            {
                IsUsed = false;
                var t = new Thread(() => UninitializeLiveView());
                // Stored so the next connect thread can join this thread before it reopens the
                // control.
                _closeThread = t;
                t.Start();
            }
        }

        /// <summary>
        /// Guarded by _closeingForLiveview so two teardowns do not overlap. The flag is cleared
        /// only at the end, after the play state is reset, and the connect thread polls it. On a
        /// control that is already closed, a call only resets the play state.
        /// </summary>
        private void UninitializeLiveView()
        {
            if (_closeingForLiveview) return;
            _closeingForLiveview = true;

            if (!ClosedForLiveview)
            {
                UnInitPlayer();
                Close();
                SetCameraName("");
                ClosedForLiveview = true;
                // A connect that has already started keeps its Connecting state; otherwise the
                // control is marked closed.
                if (CurrentConnectState != ConnectStateType.Connecting)
                {
                    CurrentConnectState = ConnectStateType.Close;
                }
            }

            _playState = PlayStateType.None;
            _closeingForLiveview = false;
        }

        /// <summary>
        /// Clears the tile fully. Unlike UninitializeLiveView, it ignores the closing flag, drops
        /// Tag and releases default audio if this tile's camera held it. When the state is already
        /// Close or Failure, only the overlays are touched.
        /// </summary>
        public void UninitializeLiveViewForClear()
        {
            CloseFloatForm();
            HideFloatDIOAreaForm();
            if (_connectState != ConnectStateType.Close && _connectState != ConnectStateType.Failure)
            {
                if (!ClosedForLiveview)
                {
                    UnInitPlayer();
                    Refresh();
                    Close();
                    ClosedForLiveview = true;
                }
                // If this tile's camera is the one set for default audio, the default-audio server
                // id is cleared so it no longer matches this camera.
                if (Tag is CameraInfor && (Tag as CameraInfor).Owner != null && Environments.DefaultAudioEnabled)
                {
                    var cameraInfor = Tag as CameraInfor;
                    if (cameraInfor.CameraId == Environments.DefaultAudioCameraId &&
                        cameraInfor.Owner.ServerId == Environments.DefaultAudioServerId)
                    {
                        Environments.DefaultAudioServerId = string.Empty;
                    }
                }
                Tag = null;
                CurrentConnectState = ConnectStateType.Close;
                _playState = PlayStateType.None;
            }
        }

        /// <summary>
        /// Creates the OSD form on first use and shows it owned by this control. Later calls only
        /// update the text and realign the form.
        /// </summary>
        public void ShowEventOSDInfor(string eventOSD)
        {
            if (_floatForm == null)
            {
                _floatForm = new FloatForm();
                _floatForm.SetOSD(eventOSD);
                LocationFloatForm();
                _floatForm.Show(this);
            }
            else
            {
                _floatForm.SetOSD(eventOSD);
                LocationFloatForm();
            }
        }

        /// <summary>
        /// Covers the whole control in screen coordinates. Call it after the control moves or
        /// resizes so the form stays over it.
        /// </summary>
        public void LocationFloatForm()
        {
            if (_floatForm != null)
            {
                _floatForm.Location = PointToScreen(Point.Empty);
                _floatForm.Size = Size;
            }
        }

        /// <summary>
        /// The field is nulled after closing so the next OSD call builds a new form.
        /// </summary>
        public void CloseFloatForm()
        {
            if (_floatForm != null)
            {
                _floatForm.Close();
                _floatForm = null;
            }
        }

        /// <summary>
        /// Uses the camera held in Tag and does nothing unless this tile is focused. Errors, such
        /// as a camera with no owner, are logged rather than thrown.
        /// </summary>
        public void OpenFloatDIOAreaForm()
        {
            try
            {
                if (_focused && Tag is CameraInfor)
                {
                    var viewCell = Tag as CameraInfor;
                    OpenFloatDIOAreaForm(viewCell.Owner.ServerId, viewCell.CameraId);
                }
            }
            catch (Exception e)
            {
                Outputer.WriteLog("[Alex.Reed@ViewControl]", e);
            }
        }

        /// <summary>
        /// Looks the camera up by server id and camera id. An unknown camera leaves the overlay as
        /// it is.
        /// </summary>
        public void OpenFloatDIOAreaForm(string serverId, int cameraId)
        {
            
            try
            {
                if (_focused)
                {
                    var ownerCamera = Environments.GetCamera(serverId, cameraId);
                    if (ownerCamera != null)
                    {
                        var dioAreaInforList = ownerCamera.DioAreaList;
                        OpenFloatDIOAreaForm(dioAreaInforList);
                    }
                }
            }
            catch (Exception e)
            {
                Outputer.WriteLog("[Alex.Reed@ViewControl]", e);
            }
        }

        /// <summary>
        /// Calls itself again on the UI thread when reached from another thread, because it creates
        /// and moves forms.
        /// </summary>
        public void OpenFloatDIOAreaForm(List<DIOAreaInfor> dioAreaInforList)
        {
            if (InvokeRequired)
            {
                var d = new DelegateOfDioAreaInforList(OpenFloatDIOAreaForm);
                Invoke(d, new object[] { dioAreaInforList });
            }
            else
            {
                try
                {
                    // Only a focused tile that is not a picture-in-picture main view gets the
                    // overlay.
                    if (_focused && (!_pnpMain))
                    {
                        // The overlay is shown only when the parent is a TableLayoutPanel or a
                        // control whose type name is PlayVideoControl. An empty list closes the
                        // overlay. A non-empty list under any other parent leaves it untouched.
                        if (dioAreaInforList.Count > 0 && (Parent is TableLayoutPanel || (Parent != null && Parent.GetType().Name == "PlayVideoControl")))
                        {
                            // The overlay is created once and reused. Later calls show it again
                            // because HideFloatDIOAreaForm hides it rather than closing it.
                            if (_floatDIOAreaForm == null)
                            {
                                _floatDIOAreaForm = new FloatMetaAreaForm(this, 1, true);
                                _floatDIOAreaForm.AreaMouseDown += DIOAreaForm_AreaMouseDown;
                                _floatDIOAreaForm.Show(this);
                            }
                            else _floatDIOAreaForm.Show();

                            LocationFloatDIOAreaForm();
                            // Old rectangles are cleared before the list is added again, so
                            // repeated opens do not stack areas.
                            _floatDIOAreaForm.Clear();

                            foreach (DIOAreaInfor areaInfor in dioAreaInforList)
                            {
                                // Each area is stored against a base size and rescaled to this
                                // control. Heights use Height - 18 to match the overlay, which
                                // starts 18 pixels below the top. The scaled values are written
                                // back into the shared DIOAreaInfor objects.
                                areaInfor.X = MathUtil.GetNewValueByProportion(areaInfor.BaseWidth, Width, areaInfor.XOnBase);
                                areaInfor.Y = MathUtil.GetNewValueByProportion(areaInfor.BaseHeight, Height - 18, areaInfor.YOnBase);
                                areaInfor.Width = MathUtil.GetNewValueByProportion(areaInfor.BaseWidth, Width, areaInfor.WidthOnBase);
                                areaInfor.Height = MathUtil.GetNewValueByProportion(areaInfor.BaseHeight, Height - 18, areaInfor.HeightOnBase);
                                // Areas not marked to show on screen are still rescaled but are
                                // not drawn.
                                if (areaInfor.ShowOnScreen)
                                {
                                    _floatDIOAreaForm.AddRectArea(areaInfor, new SizeF(10f, 10f));
                                    _floatDIOAreaForm.ChangeRectangleTransparent(areaInfor);
                                }
                            }

                            _floatDIOAreaForm.Activate();
                        }
                        else if (dioAreaInforList.Count == 0)
                        {
                            CloseFloatDIOAreaForm();
                        }
                    }
                }
                catch (Exception e)
                {
                    Outputer.WriteLog("[Alex.Reed@ViewControl]", e);
                }
            }
        }

        /// <summary>
        /// Handles a click on a DIO area; the sender is the area itself. A request with command
        /// 440, the area's camera id and its DO port goes to a static SendRequest method. It is
        /// sent only when a main form exists, the area's server is logged in, and neither id is -1.
        /// </summary>
        private void DIOAreaForm_AreaMouseDown(object sender, EventArgs e)
        {
            try
            {
                if (sender is DIOAreaInfor)
                {
                    if (Environments.MainForm != null)
                    {
                        var areaInfor = sender as DIOAreaInfor;
                        if (Environments.GetLoginServer(areaInfor.ServerId) != null && areaInfor.CameraId != -1 && areaInfor.DoPort != -1)
                        {
                            // The method is found by reflection, so a renamed type or a changed
                            // parameter list fails at run time and is logged by the catch below.
                            ReflectionUtil.InvokeStaticMethod(
                                /*assemblyFileName*/Environments.DLL_IRONHIDE,
                                /*typeName*/"Veltario.NVR.IronHide.Dispatcher",
                                /*methodName*/"SendRequest",
                                /*parameterTypes*/new[] { typeof(BizFormBase), typeof(int), typeof(string), typeof(bool), typeof(object[]) },
                                /*invokeArgs*/new object[]
                                {
                                    Environments.MainForm,
                                    /*cmd*/440,
                                    areaInfor.ServerId,
                                    /*crossDomain*/false,
                                    new object[] { areaInfor.CameraId, areaInfor.DoPort }  //parames
                                }
                            );
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Outputer.WriteLog("[Alex.Reed@ViewControl]", ex);
            }
        }

        /// <summary>
        /// 位置变了重新 floatDIOAreaForm 的位置
        /// </summary>
        public void LocationFloatDIOAreaForm()
        {
            // Calls itself again on the UI thread when needed.
            if (InvokeRequired)
            {
                var d = new DelegateNone(LocationFloatDIOAreaForm);
                Invoke(d);
            }
            else
            {
                try
                {
                    if (_floatDIOAreaForm != null)
                    {
                        // Placed 18 pixels below the control's top and made 18 pixels shorter,
                        // which leaves that top strip uncovered.
                        _floatDIOAreaForm.Location = PointToScreen(new Point(Point.Empty.X, Point.Empty.Y + 18));
                        
                        _floatDIOAreaForm.Size = new Size(Size.Width, Size.Height - 18);
                        
                        //find the top-level form (under Mono a form owned by an embedded one, such as the split-screen grid, is never shown)
                        var p = Parent;
                        // Walks up to the first top-level Form. If none is found, the overlay's
                        // owner stays unchanged.
                        while (p != null && !(p is Form && ((Form)p).TopLevel))
                        {
                            p = p.Parent;
                        }
                        if (p != null && p is Form)
                        {
                            _floatDIOAreaForm.Owner = p as Form;
                        }
                   
                        _floatDIOAreaForm.Activate();
                    }
                }
                catch (Exception e)
                {
                    Outputer.WriteLog("[Alex.Reed@ViewControl]", e);
                }
            }
        }

        /// <summary>
        /// Unhooks the click handler before disposing, so the form keeps no link to this control.
        /// The field is nulled so the next open creates a new form.
        /// </summary>
        public void CloseFloatDIOAreaForm()
        {
            try
            {
                if (_floatDIOAreaForm != null)
                {
                    _floatDIOAreaForm.AreaMouseDown -= DIOAreaForm_AreaMouseDown;
                    _floatDIOAreaForm.CloseThis();
                    _floatDIOAreaForm.Close();
                    _floatDIOAreaForm.Dispose();
                    _floatDIOAreaForm = null;
                }
            }
            catch (Exception e)
            {
                Outputer.WriteLog("[Alex.Reed@ViewControl]", e);
            }
        }

        /// <summary>
        /// Keeps the form for reuse by OpenFloatDIOAreaForm. CloseFloatDIOAreaForm is what releases
        /// it.
        /// </summary>
        public void HideFloatDIOAreaForm()
        {
            try
            {
                if (_floatDIOAreaForm != null)
                {
                    _floatDIOAreaForm.Clear();
                    _floatDIOAreaForm.Hide();   // an empty window is not see-through under Mono: it would hide the tile
                }
            }
            catch (Exception e)
            {
                Outputer.WriteLog("[Alex.Reed@ViewControl]", e);
            }
        }

        /// <summary>
        /// Makes this control the picture-in-picture main view. Every ViewControl in the list gets
        /// this control as PnpMainVct and shares the same list. For each one with an area, the
        /// current coordinates move into the base fields and are rescaled to this control. The area
        /// is then bound to its output handle, added to the overlay and sent to the video output.
        /// </summary>
        public void OpenPNP(ViewInfor viewInfor, List<Control> pnpViewControlList)
        {
            OpenFloatPNPAreaForm();

            // The list is kept by reference, so this control and every sub control see the same
            // list object.
            _pnpViewControlList = pnpViewControlList;
            if (_pnpViewControlList.Count > 0)
            {
                var haveSetPnp = false;
                PNPAreaInfor mainPnpAreaInfor = null;
                
                for (int i = 0; i < _pnpViewControlList.Count; i++)
                {
                    var control = _pnpViewControlList[i];
                    if (control is ViewControl)
                    {
                        var vct = control as ViewControl;
                        vct.PnpMainVct = this;
                        vct._pnpViewControlList = _pnpViewControlList;
                        if (vct.PnpAreaInfor != null)
                        {
                            try
                            {
                                vct.PnpAreaInfor.XOnBase = vct.PnpAreaInfor.X;
                                vct.PnpAreaInfor.YOnBase = vct.PnpAreaInfor.Y;
                                vct.PnpAreaInfor.WidthOnBase = vct.PnpAreaInfor.Width;
                                vct.PnpAreaInfor.HeightOnBase = vct.PnpAreaInfor.Height;
                                vct.PnpAreaInfor.X = MathUtil.GetNewValueByProportion(vct.PnpAreaInfor.BaseWidth, Width, vct.PnpAreaInfor.XOnBase);
                                vct.PnpAreaInfor.Y = MathUtil.GetNewValueByProportion(vct.PnpAreaInfor.BaseHeight, Height - 18, vct.PnpAreaInfor.YOnBase);
                                vct.PnpAreaInfor.Width = MathUtil.GetNewValueByProportion(vct.PnpAreaInfor.BaseWidth, Width, vct.PnpAreaInfor.WidthOnBase);
                                vct.PnpAreaInfor.Height = MathUtil.GetNewValueByProportion(vct.PnpAreaInfor.BaseHeight, Height - 18, vct.PnpAreaInfor.HeightOnBase);
                                // The output control's window handle identifies the sub video for
                                // SetVideoOutput and CloseVideoOutput. It is cut to 32 bits.
                                vct.PnpAreaInfor.ViewControlHandle = (uint) vct.PnpOutputControl.OutputHandle.ToInt32();

                                if (_floatPNPAreaForm != null)
                                {
                                    _floatPNPAreaForm.AddRectArea(vct.PnpAreaInfor, new SizeF(10f, 10f));
                                    // Only entry 0 stays visible and becomes the current area; the
                                    // others are added hidden. If entry 0 has no area, no area is
                                    // made current.
                                    if (i != 0)
                                    {
                                        _floatPNPAreaForm.ChangeMetaAreaVisible(vct.PnpAreaInfor, false);
                                    }
                                    else
                                    {
                                        mainPnpAreaInfor = vct.PnpAreaInfor;
                                    }

                                    // Flag 0 is used while opening; area edits use flag 1.
                                    SetPNPAreaToViewControl(vct.PnpAreaInfor, 0);
                                    haveSetPnp = true;
                                }
                            }
                            catch (Exception e)
                            {
                                Outputer.WriteLog("[Alex.Reed@ViewControl@OpenPNP]", e);
                            }
                        }
                    }
                }
                // The output is refreshed once, after all areas are set, rather than after each
                // one.
                if (haveSetPnp)
                {
                    UpdateVideoOutput();
                }

                // mainPnpAreaInfor is only set inside the overlay null check, so the overlay
                // exists here.
                if (mainPnpAreaInfor != null)
                    _floatPNPAreaForm.SetCurrentArea(mainPnpAreaInfor);
            }
        }
        /// <summary>
        /// Builds the PNP overlay once, with its draw, change and delete handlers. Later calls only
        /// place and activate it again.
        /// </summary>
        public void OpenFloatPNPAreaForm()
        {
            try
            {
                if (_floatPNPAreaForm == null)
                {
                    _floatPNPAreaForm = new FloatMetaAreaForm(this, 0, true);
                    _floatPNPAreaForm.AlwayTransparent = true;
                    _floatPNPAreaForm.EnableCustomDraw = true;
                    _floatPNPAreaForm.BeforeAreaDrawEventHandler += PNPAreaForm_BeforeAreaDrawEventHandler;
                    _floatPNPAreaForm.AreaChanging += PNPAreaForm_AreaChanging;
                    _floatPNPAreaForm.AreaChanged += PNPAreaForm_AreaChanged;
                    _floatPNPAreaForm.AreaDeleted += PNPAreaForm_AreaDeleted;
                    _floatPNPAreaForm.Show(this);
                }

                LocationFloatPNPAreaForm();
                _floatPNPAreaForm.Activate();
            }
            catch (Exception e)
            {
                Outputer.WriteLog("[Alex.Reed@ViewControl@OpenFloatPNPAreaForm]", e);
            }
        }

        /// <summary>
        /// When an area is deleted, the matching sub control is found by reference. Its cell's
        /// saved area string is cleared and written back through UpdateView, and its video output
        /// is closed. The cell is chosen by the control's position in _pnpAllViewControList, not in
        /// _pnpViewControlList.
        /// </summary>
        private void PNPAreaForm_AreaDeleted(object sender, FloatMetaAreaChangingArgs e)
        {
            if (e.MetaAreaInfor is PNPAreaInfor)
            {
                try
                {
                    var pnpAreaInfor = (PNPAreaInfor) e.MetaAreaInfor;
                    Outputer.WriteLine("[Alex.Reed@ViewControl@PNPAreaForm_AreaDeleted]", 
                        "pnpAreaInfor {0}, {1}, {2}, {3} {4}", 
                        pnpAreaInfor.ViewControlHandle, 
                        pnpAreaInfor.X,
                        pnpAreaInfor.Y,
                        pnpAreaInfor.Width,
                        pnpAreaInfor.Height);
                    if (_pnpViewInfor != null)
                    {
                        for (int i = 0; i < _pnpViewControlList.Count; i++)
                        {
                            if (_pnpViewControlList[i] is ViewControl)
                            {
                                var vct = _pnpViewControlList[i] as ViewControl;
                                // The main control itself is skipped; only sub views carry areas.
                                if (vct != this)
                                {
                                    if (vct.PnpAreaInfor == pnpAreaInfor)
                                    {
                                        var viewControlIndex = _pnpAllViewControList.IndexOf(vct);
                                        if (_pnpViewInfor.ViewCells != null && viewControlIndex < _pnpViewInfor.ViewCells.Count)
                                        {
                                            var viewCellInfor = _pnpViewInfor.ViewCells[viewControlIndex];
                                            viewCellInfor.PnpAreaInfor = "";
                                            Environments.UpdateView(_pnpViewInfor, viewCellInfor, PlayType.None);
                                            // With a handle of 0, no output is closed and
                                            // PnpAreaInfor stays set on the control.
                                            if (vct.PnpAreaInfor.ViewControlHandle != 0)
                                            {
                                                CloseVideoOutput(vct.PnpAreaInfor.ViewControlHandle, 0);
                                                vct.PnpAreaInfor = null;
                                            }
                                            break;
                                        }
                                        
                                    }
                                }
                            }
                        }
                        
                    }
                }
                catch (Exception exc)
                {
                    Outputer.WriteLog("[Alex.Reed@ViewControl@PNPAreaForm_AreaChanged]", exc);
                }
            }
        }

        /// <summary>
        /// Converts the area to fractions of the video region, using the width and the height minus
        /// 18. Each fraction is rounded to three decimals, so 0.33333 is sent as 0.333. The result
        /// goes to SetVideoOutput with the given flag.
        /// </summary>
        private void SetPNPAreaToViewControl(PNPAreaInfor pnpAreaInfor, int flag)
        {
            int parentWidth = Width;
            int parentHeight = Height - 18;
            float x = (float) Math.Round(pnpAreaInfor.X/parentWidth, 3);
            float y = (float) Math.Round(pnpAreaInfor.Y/parentHeight, 3);
            float width = (float) Math.Round(pnpAreaInfor.Width/parentWidth, 3);
            float height = (float) Math.Round(pnpAreaInfor.Height/parentHeight, 3);

            // Height must be positive, while the other values may be zero. Any negative value
            // skips the update.
            if (x >= 0f && y >= 0f && width >= 0f && height > 0f)
            {
                SetVideoOutput(pnpAreaInfor.ViewControlHandle, x, y, width, height, flag);
            }
        }

        /// <summary>
        /// After a move or resize, the area is first applied to the video output with flag 1. It is
        /// then saved to the matching cell as one comma-joined string, and the cell is written back
        /// through UpdateView.
        /// </summary>
        private void PNPAreaForm_AreaChanged(object sender, FloatMetaAreaChangingArgs e)
        {
            if (e.MetaAreaInfor is PNPAreaInfor)
            {
                try
                {
                    var pnpAreaInfor = (PNPAreaInfor)e.MetaAreaInfor;
                    Outputer.WriteLine("[Alex.Reed@ViewControl@PNPAreaChanged]",
                        "pnpAreaInfor {0}, {1}, {2}, {3} {4}",
                        pnpAreaInfor.ViewControlHandle,
                        pnpAreaInfor.X,
                        pnpAreaInfor.Y,
                        pnpAreaInfor.Width,
                        pnpAreaInfor.Height);
                    SetPNPAreaToViewControl(pnpAreaInfor, 1);
                    if (_pnpViewInfor != null)
                    {
                        for (int i = 0; i < _pnpViewControlList.Count; i++)
                        {
                            if (_pnpViewControlList[i] is ViewControl)
                            {
                                var vct = _pnpViewControlList[i] as ViewControl;
                                if (vct != this)
                                {
                                    if (vct.PnpAreaInfor == pnpAreaInfor)
                                    {
                                        var viewControlIndex = _pnpAllViewControList.IndexOf(vct);
                                        if (_pnpViewInfor.ViewCells != null && viewControlIndex < _pnpViewInfor.ViewCells.Count)
                                        {
                                            var viewCellInfor = _pnpViewInfor.ViewCells[viewControlIndex];
                                            string x = pnpAreaInfor.X.ToString();
                                            string y = pnpAreaInfor.Y.ToString();
                                            string width = pnpAreaInfor.Width.ToString();
                                            string height = pnpAreaInfor.Height.ToString();
                                            string baseWidth = pnpAreaInfor.BaseWidth.ToString();
                                            string baseHeight = pnpAreaInfor.BaseHeight.ToString();
                                            string borderColor = pnpAreaInfor.BorderColor.ToString();
                                            string backgroundColor = pnpAreaInfor.BackgroundColor.ToString();
                                            // The order is x, y, width, height, base width, base
                                            // height, border colour and background colour. Each
                                            // part comes from its plain ToString.
                                            var pnpAreaString = x + "," + y + "," + width + "," + height + "," + baseWidth + "," + baseHeight + "," + borderColor + "," + backgroundColor;
                                            viewCellInfor.PnpAreaInfor = pnpAreaString;
                                            Environments.UpdateView(_pnpViewInfor, viewCellInfor, PlayType.None);
                                            break;
                                        }

                                    }
                                }
                            }
                        }
                    }
                }
                catch (Exception exc)
                {
                    Outputer.WriteLog("[Alex.Reed@ViewControl@PNPAreaForm_AreaChanged]", exc);
                }
            }
        }

        private void PNPAreaForm_AreaChanging(object sender, FloatMetaAreaChangingArgs e)
        {
            
        }

        /// <summary>
        /// Before a new area is drawn, the first sub control marked PnpOtherSelected decides the
        /// result. If it already has an area, the draw is cancelled and that area is reported.
        /// Otherwise a new area bound to its output handle is created and used. With no selected
        /// control, the event arguments are left as they were.
        /// </summary>
        private void PNPAreaForm_BeforeAreaDrawEventHandler(object sender, BeforeFloatMetaAreaDrawArgs e)
        {
            foreach (var control in _pnpViewControlList)
            {
                try
                {
                    if (control is ViewControl)
                    {
                        var vct = control as ViewControl;
                        if (vct.PnpOtherSelected)
                        {
                            if (vct.PnpAreaInfor != null)
                            {
                                e.Cancel = true;
                            }
                            else
                            {
                                e.Cancel = false;
                                vct.PnpAreaInfor = new PNPAreaInfor { ViewControlHandle = (uint) vct.PnpOutputControl.OutputHandle.ToInt32() };
                            }
                            e.MetaAreaInfor = vct.PnpAreaInfor;
                            break;
                        }
                    }
                }
                catch (Exception exc)
                {
                    Outputer.WriteLog("[Alex.Reed@ViewControl@PNPAreaForm_BeforeAreaDrawEventHandler]", exc);
                }
            }
        }
        #endregion
    }
}
