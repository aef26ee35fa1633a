/*
 * Keeps the video view's right-click menu in step with the view's state, and turns menu clicks
 * into actions or host events. Cms_Opening runs before the menu is shown. It first raises the
 * recording-time query for a connected live or TV-wall view. It then reads digital zoom and
 * aspect-ratio status from the underlying control into _zoomed and _keeped and relabels the
 * matching items. Finally it enables, disables or hides items by play type, connection state,
 * plug-in presence, instant playback, permissions and TV-wall mode. The click handlers rely on
 * those shared flags and on _isHighDefinition, and most of them pass the action on through On...
 * methods or public events. WndProc adds extra repaints on PAINT messages.
 */
using System;
using System.Windows.Forms;
using AxViewControlLib;
using Veltario.NVR.CoreType.Entity;
using Veltario.NVR.Common.Event;
using Veltario.NVR.CoreType.Enums;
using Veltario.NVR.Common.Utility;
using Veltario.NVR.Common.Controls;
using Veltario.NVR.I18N;
using Veltario.NVR.Common.Forms;
using Veltario.NVR.CommonLibrary.Enums;
using Veltario.NVR.CommonLibrary.Utility;

namespace Veltario.NVR.Common.Biz
{
    /// <summary>
    /// Customer viewcontrol: context menu, don't have message operate. holding video and clear video context operate.
    /// </summary>
    public partial class ViewControl : AxViewControl
    {
        #region Method

        /// <summary>
        /// Runs each time the menu opens. Later steps overwrite earlier ones for the same item, so
        /// the final state comes from the last block that touches it. For example, tmiClear is set
        /// by the connection branch, reset by the reconnect branch, and finally turned off by the
        /// live-control permission check. Any exception is logged and swallowed, so the menu may
        /// open with only part of its items updated.
        /// </summary>
        private void Cms_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                // Cancelling does not return, so for PNP products the flags and items below are
                // still refreshed even though the menu will not show.
                if(Environments.ProductType == ProductType.PNP)e.Cancel = true;
                // && binds tighter than ||. The event fires either for a connected, tagged live
                // view that is not in instant playback, or for a connected, tagged TV-wall view
                // whatever its play type.
                if (_playType == PlayType.Realtime && CurrentConnectState == ConnectStateType.Connected && base.Tag != null && !_isInstantPlayBack ||
                    _playForTVWall && CurrentConnectState == ConnectStateType.Connected && base.Tag != null)
                {
                    if (getRecordingSecond != null)
                    {
                        getRecordingSecond(this, new EventArgs()); 
                    }
                }
                
                // The flag is reread from the control on every opening, so tmiDigital_Click
                // toggles from the real zoom state even if zoom was changed elsewhere.
                if (GetDigitalZoomStatus() != 0u)
                {
                    _zoomed = true;
                }
                else
                {
                    _zoomed = false;
                }

                // A nonzero aspect-ratio status means the picture keeps its size. This sets which
                // label the AspectRatio items get below and which way tmiScreenSize_Click toggles.
                if (GetAspectRatioStatus() != 0u)
                {
                    _keeped = true;
                }
                else
                {
                    _keeped = false;
                }

                // Items are matched by Name. The "Other" submenu carries its own AspectRatio item,
                // which gets the same keep/fit label as the top-level one.
                foreach (ToolStripMenuItem mi in _cms.Items)
                {
                    switch (mi.Name)
                    {
                        case "DigitalZoom":
                            mi.Checked = _zoomed;
                            break;
                        case "AspectRatio":
                            if (_keeped)
                            {
                                mi.Text = I18N.Adapter.GetValue("LI_TSP_KEEP_SIZE");
                            }
                            else
                            {
                                mi.Text = I18N.Adapter.GetValue("LI_TSP_FIT_SIZE");
                            }
                            break;
                        case "Other":
                            foreach (ToolStripMenuItem item in mi.DropDownItems)
                            {
                                switch (item.Name)
                                {
                                    case "AspectRatio":
                                        if (_keeped)
                                        {
                                            item.Text = I18N.Adapter.GetValue("LI_TSP_KEEP_SIZE");
                                        }
                                        else
                                        {
                                            item.Text = I18N.Adapter.GetValue("LI_TSP_FIT_SIZE");
                                        }
                                        break;
                                }
                            }
                            break;
                    }
                }

                if (_playType == PlayType.Realtime)
                {
                    // A camera live view only adjusts snapshot, alarm management and instant
                    // playback, and then returns early. Stream check marks, plug-in, reconnect,
                    // TV-wall and send-to-big handling never run for it.
                    if (_isCameraLive)
                    {
                        if (!IsConnectStream())
                        {
                            // With no connected stream, instant playback stays available only in
                            // the Nodecode and UnsupportCodec states. Every other disconnected
                            // state disables it.
                            if (CurrentConnectState == ConnectStateType.Nodecode ||
                                CurrentConnectState == ConnectStateType.UnsupportCodec)
                            {
                                this.tmiInstantPlayBack.Enabled = true;  
                            }
                            else
                            {
                                this.tmiInstantPlayBack.Enabled = false;  
                            }
                            
                            this.itemSnapShot.Enabled = false;
                            this.itemAlarmManagement.Enabled = false;
                        }
                        else
                        {
                            this.itemSnapShot.Enabled = true;
                            this.itemAlarmManagement.Enabled = true;
                            this.tmiInstantPlayBack.Enabled = true;
                        }
                        return;
                    }
                    // Stream 1 is checked when _isHighDefinition is true and stream 2 otherwise.
                    // This matches tmiSwitchStream_Click, which sets the flag true only after
                    // switching to stream 1.
                    if (_isHighDefinition)
                    {
                        this.tmiSwitchStream1.Checked = true;
                        this.tmiSwitchStream2.Checked = false;
                    }
                    else
                    {
                        this.tmiSwitchStream1.Checked = false;
                        this.tmiSwitchStream2.Checked = true;
                    }

                    if (!IsConnectStream())
                    {
                        // In instant playback only digital zoom and screen size are turned off.
                        // The other live items keep whatever state they already had.
                        if (!_isInstantPlayBack)
                        {
                            this.tmiDigital.Enabled = false;
                            
                            if (CurrentConnectState == ConnectStateType.Nodecode ||
                                CurrentConnectState == ConnectStateType.UnsupportCodec)
                            {
                                this.tmiInstantPlayBack.Enabled = true;  
                            }
                            else
                            {
                                this.tmiInstantPlayBack.Enabled = false;  
                            }
                            
                            this.tmiManulRecording.Enabled = false;
                            this.tmiPlugIn.Enabled = true;
                            this.tmiScreenSize.Enabled = false;
                            this.tmiPresetPoint.Enabled = false;
                            this.tmiImageSettings.Enabled = false;
                            this.tmiClear.Enabled = false;
                            this.tmiSwitchStream.Enabled = false;
                            this.tmiSwitchStream1.Enabled = false;
                            this.tmiSwitchStream2.Enabled = false;
                            this.tmiSwitchStream2ToAll.Enabled = false;
                            this.tmiSendToBig.Enabled = false;
                        }
                        else
                        {
                            this.tmiDigital.Enabled = false;
                            this.tmiScreenSize.Enabled = false;
                        }
                    }
                    else//已经有连接
                    {
                        // With a plug-in present, most live operations are disabled even though a
                        // stream is connected.
                        if (this.isHavePlug())
                        {
                            if (!_isInstantPlayBack)
                            {
                                this.tmiDigital.Enabled = false;
                                this.tmiInstantPlayBack.Enabled = false;
                                this.tmiManulRecording.Enabled = false;
                                this.tmiScreenSize.Enabled = false;
                                this.tmiPresetPoint.Enabled = false;
                                this.tmiImageSettings.Enabled = false;
                                this.tmiClear.Enabled = false;
                                this.tmiSwitchStream.Enabled = false;
                                this.tmiSwitchStream1.Enabled = false;
                                this.tmiSwitchStream2.Enabled = false;
                                this.tmiSwitchStream2ToAll.Enabled = false;
                                this.tmiSendToBig.Enabled = false;
                            }
                            else
                            {
                                this.tmiDigital.Enabled = false;
                                this.tmiScreenSize.Enabled = false;
                            }
                        }
                        else
                        {
                            if (!_isInstantPlayBack)
                            {
                                this.tmiDigital.Enabled = true;
                                this.tmiManulRecording.Enabled = true;
                                this.tmiScreenSize.Enabled = true;
                                this.tmiPresetPoint.Enabled = true;
                                this.tmiImageSettings.Enabled = true;
                                this.tmiClear.Enabled = true;
                                this.tmiSwitchStream.Enabled = true;
                                this.tmiSwitchStream1.Enabled = true;
                                this.tmiSwitchStream2.Enabled = true;
                                this.tmiSwitchStream2ToAll.Enabled = true;
                                this.tmiSendToBig.Enabled = true;
                                //权限控制
                                LoadPermission();
                                this.tmiInstantPlayBack.Enabled = true;
                            }
                            else
                            {
                                this.tmiDigital.Enabled = true;
                                this.tmiScreenSize.Enabled = true;
                            }
                        }

                        if (!_isInstantPlayBack)
                        {
                            this.tmiPlugIn.Enabled = true;
                        }
                        
                    }

                    // Second pass over reconnect, clear, stream switching and send-to-big. It
                    // overrides the connection-based settings above: off when a plug-in is present
                    // or the state is TimeOut or Interrupted, otherwise on. Instant playback is
                    // left untouched in every case.
                    if (this.isHavePlug())
                    {
                        if (!_isInstantPlayBack)
                        {
                            this.tmiReconnect.Enabled = false;
                            this.tmiClear.Enabled = false;
                            this.tmiSwitchStream.Enabled = false;
                            this.tmiSwitchStream1.Enabled = false;
                            this.tmiSwitchStream2.Enabled = false;
                            this.tmiSwitchStream2ToAll.Enabled = false;
                            this.tmiSendToBig.Enabled = false;
                        }
                    }
                    else
                    {
                        if (CurrentConnectState == ConnectStateType.TimeOut || CurrentConnectState == ConnectStateType.Interrupted)
                        {
                            if (!_isInstantPlayBack)
                            {
                                this.tmiReconnect.Enabled = false;
                                this.tmiClear.Enabled = false;
                                this.tmiSwitchStream.Enabled = false;
                                this.tmiSwitchStream1.Enabled = false;
                                this.tmiSwitchStream2.Enabled = false;
                                this.tmiSwitchStream2ToAll.Enabled = false;
                                this.tmiSendToBig.Enabled = false;
                            }
                        }
                        else
                        {
                            if (!_isInstantPlayBack)
                            {
                                this.tmiReconnect.Enabled = true;
                                this.tmiClear.Enabled = true;
                                this.tmiSwitchStream.Enabled = true;
                                this.tmiSwitchStream1.Enabled = true;
                                this.tmiSwitchStream2.Enabled = true;
                                this.tmiSwitchStream2ToAll.Enabled = true;
                                if (_sendToBig)
                                    this.tmiSendToBig.Enabled = true;
                                else
                                    this.tmiSendToBig.Enabled = false;
                            }
                        }
                        // Applies in every live state, instant playback included, and is the last
                        // word on tmiClear in the live branch.
                        if (!Environments.LoginAccount.IsHasPermission(PermissionType.SERVER_LIVE_CONTROL))
                        {
                            this.tmiClear.Enabled = false;
                        }

                    }
                    //NOTE:Judge the viewcontrol whether play video for TVWall from NevraController
                    if (_playForTVWall)
                    {
                        tmiPlugIn.Enabled = false;
                        //NOTE:PlayForTVWall is not need this function
                        this.tmiSendToBig.Enabled = false;

                    }
                    else
                    {
                        tmiPlugIn.Enabled = true;
                        //NOTE:RUle:if can send to big, send to big.
                        if (_sendToBig)
                            this.tmiSendToBig.Enabled = true;
                        else
                            this.tmiSendToBig.Enabled = false;
                        
                    }
                    // A PNP main view, or a view hosted in a FishEyeControl, never offers screen
                    // size or digital zoom, whatever was decided earlier.
                    if (_pnpMain || this.Parent is FishEyeControl)
                    {
                        if (this.tmiScreenSize != null)
                        {
                            this.tmiScreenSize.Enabled = false;
                        }
                        if (this.tmiDigital != null)
                        {
                            this.tmiDigital.Enabled = false;
                        }
                    }
                }
                else if (_playType == PlayType.Playback)
                {
                    // Digital zoom, enhance and screen size are offered only while playback is in
                    // NormalPlay_1 or NormalPlay_2.
                    if (_displayStateType == PlayStateType.NormalPlay_1 || 
                        _displayStateType == PlayStateType.NormalPlay_2)
                    {
                        tmiDigital.Enabled = true;
                        tmiEnhance.Enabled = true;
                        if (tmiScreenSize != null)
                            tmiScreenSize.Enabled = true;
                    }
                    else
                    {
                        tmiDigital.Enabled = false;
                        tmiEnhance.Enabled = false;
                        if (tmiScreenSize != null)
                            tmiScreenSize.Enabled = false;
                    }

                    // The args start with IsHaveClear false, so Clear is enabled only if a handler
                    // sets it true. With no subscriber, Clear stays disabled.
                    if (BeforeShowPlaybackClearMenu != null)
                    {
                        BeforeShowPlaybackClearMenuEvenArgs args = new BeforeShowPlaybackClearMenuEvenArgs(false);
                        OnBeforeShowPlaybackClearMenu(args);
                        tmiClear.Enabled = args.IsHaveClear;
                    }
                    else
                    {
                        tmiClear.Enabled = false;
                    }

                    // Instant playback hides digital zoom, enhance and clear. Screen size is made
                    // visible in both branches.
                    if (_isInstantPlayBack)
                    {
                        tmiDigital.Visible = false;
                        tmiEnhance.Visible = false;
                        if (tmiScreenSize != null)
                            tmiScreenSize.Visible = true;
                        tmiClear.Visible = false;
                    }
                    else
                    {
                        tmiDigital.Visible = true;
                        tmiEnhance.Visible = true;
                        if (tmiScreenSize != null)
                            tmiScreenSize.Visible = true;
                        tmiClear.Visible = true;
                    }
                }
            }
            catch (Exception ex)
            {
                Veltario.NVR.CommonLibrary.Utility.Outputer.WriteLog("[Sam.Doe@ViewControl]", ex);
            }
        }

        /// <summary>
        /// The action taken depends on _zoomed as refreshed when the menu opened. The flag and the
        /// check mark are then flipped together so they keep matching the control.
        /// </summary>
        private void tmiDigital_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem mi = sender as ToolStripMenuItem;
            if (_zoomed)
                CloseDigitalZoom();
            else
                OpenDigitalZoom();
            _zoomed = !_zoomed;
            mi.Checked = _zoomed;
        }

        private void tmiEnhance_Click(object sender, EventArgs e)
        {
            // Opens a modal dialog owned by this control. The menu handler blocks until the dialog
            // closes.
            VideoWindow window = new VideoWindow(this);
            window.ShowDialog(this);
        }

        /// <summary>
        /// The preset submenu is rebuilt every time it drops down, so it reflects the current
        /// presets rather than a list cached at startup.
        /// </summary>
        private void tmiPresetPoint_DropDownOpening(object sender, EventArgs e)
        {
            CreatePresetPointMenuItem();
        }

        private void tmiPlugInHtml_Click(object sender, EventArgs e)
        {
            OnClickPluginHtml(e);
        }

        private void tmiImageSettings_Click(object sender, EventArgs e)
        {
            OnClickImageSettings(e);
        }

        private void tmiPlugInImage_Click(object sender, EventArgs e)
        {
            OnClickPluginImage(e);
        }

        /// <summary>
        /// Flips the stored flag and applies it at once. The item's keep/fit label is only
        /// refreshed the next time the menu opens.
        /// </summary>
        private void tmiScreenSize_Click(object sender, EventArgs e)
        {
            _keeped = !_keeped;
            KeepAspectRatio(_keeped);
        }

        /// <summary>
        /// Acts only on a connected, tagged live view. The item's Tag holds minutes, which are
        /// converted to seconds: Tag 5 becomes 300.
        /// </summary>
        private void tmiManualRecording_Click(object sender, EventArgs e)
        {
            if (_playType == PlayType.Realtime && CurrentConnectState == ConnectStateType.Connected && base.Tag != null)
            {
                ToolStripMenuItem mi = sender as ToolStripMenuItem;
                OnClickManualRecording(Convert.ToInt32(mi.Tag) * 60);
            }
        }

        private void tmiInstantPlayBack_Click(object sender, EventArgs e)
        {
            // The permission check comes before the play-type check. An account without playback
            // rights sees message 1106 even when nothing would otherwise happen.
            if (!Veltario.NVR.Common.Biz.Environments.LoginAccount.IsHasPermission(PermissionType.SERVER_PLAYBACK_CONTROL))
            {
                AlarmBox.Show(1106, AlarmType.Information);
                return;
            }
            if (_playType == PlayType.Realtime && base.Tag != null)
            {
                ToolStripMenuItem mi = sender as ToolStripMenuItem;
                // Items whose Name contains the SECOND unit name take their Tag as seconds, and
                // all others as minutes. So Tag "30" on a seconds item gives 30, and Tag "2" on a
                // minutes item gives 120.
                int coef = (mi.Name.Contains(UnitType.SECOND.ToString()) ? 1 : 60);
                OnClickInstantPlayBack(coef * Convert.ToInt32(mi.Tag));
            }
        }

        private void tmiPreset_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem mi = sender as ToolStripMenuItem;
            // The as cast yields null when the Tag holds anything other than a PresetInfor, and
            // that null is passed on.
            OnClickPresetPoint(mi.Tag as PresetInfor);
        }

        private void tmiTrigger_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem mi = sender as ToolStripMenuItem;
            // The Tag string holds the patrol state. "Stopped" means this click starts it, and any
            // other value means it stops. The event fires first, and then tmiTrigger's tag and
            // text flip to the opposite action, on the field rather than on the sender.
            bool isRun = mi.Tag.ToString() == "Stopped";
            OnPatrolStatusChanged(isRun);
            if (isRun)
            {
                this.tmiTrigger.Tag = "Running";
                this.tmiTrigger.Text = Veltario.NVR.I18N.Adapter.GetValue("LI_PTB_STOP_IRCONTROL");
            }
            else
            {
                this.tmiTrigger.Tag = "Stopped";
                this.tmiTrigger.Text = Veltario.NVR.I18N.Adapter.GetValue("LI_PTB_RUNIRCONTROL");
            }
        }

        private void tmiRevert_Click(object sender, EventArgs e)
        {
            OnClickRevertPresetPoint(e);
        }

        private void tmiReconnect_Click(object sender, EventArgs e)
        {
            // Reconnect only acts in live view. Clicks in any other play type are ignored.
            switch (_playType)
            {
                case PlayType.Realtime:
                    ReconnectLiveview();
                    break;
            }
        }

        private void tmiSwitchStream_Click(object sender, EventArgs e)
        {
            if (_playType == PlayType.Realtime)
            {
                // When the SPOT domain message type applies and the view is not on a TV wall,
                // message 2158 is shown and no stream is switched.
                if (Environments.JudgeDomainMessageType(DomainMessageType.SPOT) && !_playForTVWall)
                {
                    AlarmBox.Show(2158);
                }
                else
                {
                    ToolStripMenuItem tsmi = sender as ToolStripMenuItem;
                    if (tsmi.Tag != null)
                    {
                        bool switchAll = false;
                        string tag = tsmi.Tag.ToString();
                        // "2ToAll" becomes stream 2 with switchAll set. That path does not call
                        // SwitchStream or change _isHighDefinition here. It only raises
                        // SwitchedStream with the code 102, leaving the switch to the subscriber.
                        if(tag == "2ToAll")
                        {
                            tag = "2";
                            switchAll = true;
                        }
                        if (!switchAll)//切換單個攝影機
                        {
                            if (tag == "1" || tag == "2")
                            {
                                int streamId = Convert.ToInt32(tag);
                                // Asking for the stream already playing does nothing. Stream 1
                                // counts as current when _isHighDefinition is true.
                                if (streamId == 1 && _isHighDefinition) return;
                                if (streamId == 2 && !_isHighDefinition) return;
                                SwitchStream(streamId);
                                if (streamId == 1) 
                                    _isHighDefinition = true;
                                else 
                                    _isHighDefinition = false;

                                if (!_playForTVWall)
                                {
                                    if (SwitchedStream != null)
                                        SwitchedStream(this, streamId);
                                }

                                // Copies the updated state into IsHighDefinitionForOriginalView
                                // after every single-camera switch, TV-wall views included.
                                IsHighDefinitionForOriginalView = IsHighDefinition;
                            }

                        }
                        else//切揜當前ServerIp的所有攝影機
                        {
                            if (!_playForTVWall)
                            {
                                if (SwitchedStream != null)
                                    SwitchedStream(this, 102);
                            }
                        }
                    }
                }  
            }
            
        }

        private void tmiClear_Click(object sender, EventArgs e)
        {
            switch (_playType)
            {
                //Realtime.
                case PlayType.Realtime:
                    // A normal live view tears down its live view before raising the clear and
                    // video-state events. A TV-wall view only raises the clear event. The fisheye
                    // step runs in both live cases but not in playback.
                    if (!_playForTVWall)
                    {
                        UninitializeLiveViewForClear();
                        OnClickClear(sender, e);
                        OnChangeVideoState((sender));
                    }
                    else
                    {
                        OnClickClear(sender, e);
                    }
                    DisableFisyeye();
                    break;
                //Playback.
                case PlayType.Playback:
                    OnPlaybackClickClear(sender, e);
                    break;
            }
        }

        private void tmiSendToBig_Click(object sender, EventArgs e)
        {
            // Raises the event only if someone subscribed. The host performs the actual move.
            if (ClickSendToBig != null)
            {
                ClickSendToBig(this, new EventArgs());
            }
        }

        #endregion

        /// <summary>
        /// Handles only PAINT. Every other message goes straight to the base control.
        /// </summary>
        protected override void WndProc(ref System.Windows.Forms.Message m)
        {
            try
            {
                switch ((WindowsMessageType)m.Msg)
                {
                    case WindowsMessageType.PAINT:
                        // The grandparent is recognised by comparing its type name with the
                        // SearchPlayer name, not by a type check. When it matches, the view forces
                        // a full refresh on each paint.
                        if (this.Parent != null && this.Parent.Parent != null &&
                          this.Parent.Parent.GetType().Name == SearchPlayType.SearchPlayer.ToString())
                        {
                            this.Refresh();
                        }
                        // The output control is refreshed only while it is still one of this
                        // control's children, so a removed control is not repainted.
                        if (_pnpOutputControl != null)
                        {
                            if (this.Controls.Contains(_pnpOutputControl))
                            {
                                _pnpOutputControl.Refresh();
                            }
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                Veltario.NVR.CommonLibrary.Utility.Outputer.WriteLine("[Sam.Doe@ViewControl@WndProc]", ex);
            }
            // The base call sits outside the try, so default message handling still runs when the
            // refreshes above throw.
            base.WndProc(ref m);
        }
    }
}
