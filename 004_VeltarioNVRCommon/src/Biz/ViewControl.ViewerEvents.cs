/*
 * Reacts to events raised by the ActiveX viewer this control wraps, and reads and formats the time
 * of the frame being played. Each stream-status event shows an on-screen (OSD) message for its
 * connect state. In live play it also passes the sender to OnChangeVideoState, while replay only
 * shows the message. Player-ready and end-of-stream events start replay or reset the context menu,
 * zoom and menu-check state. Size and location events reposition the floating forms. The time
 * helpers read a seven-part frame time from this control or from the shared sync object,
 * range-check the hour, minute and second parts, and fall back to fixed strings. ReleaseMenu
 * detaches handlers from the context-menu items, disposes them and sets their fields to null.
 */
using System;
using System.Windows.Forms;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using System.ComponentModel.Design.Serialization;
using System.Resources;
using Veltario.NVR.Common.Properties;
using Veltario.NVR.CoreType.Enums;
using Veltario.NVR.CommonLibrary.Utility;
using Veltario.NVR.CommonLibrary.Biz;
using System.Drawing.Text;

namespace Veltario.NVR.Common.Biz
{
    public partial class ViewControl : AxViewControlLib.AxViewControl
    {
        #region Public Method (s)

        /// <summary>
        /// view control 本身的mouse down事件;
        /// 目前只處理右鍵才彈跳出contextmenustrip
        /// </summary>
        public void viewMouseDown(Boolean ignoreRight)
        {
            // The menu can open only while this view has focus, is in instant playback, or has
            // _pnpMain set; otherwise the call does nothing.
            if (Focused || _isInstantPlayBack || _pnpMain)
            {
                // ViewControl_OnEOF clears this flag when replay reaches the end of a stream, so
                // the menu stays closed until other code sets the flag again.
                if (_isShowContextMenuStrip)
                {
                    // MouseButtons and MousePosition are the static Control values, read when this
                    // line runs. With ignoreRight true the menu opens whichever button is down;
                    // otherwise it opens only while the right button is held. The menu is shown at
                    // the cursor's screen position.
                    if (ignoreRight || MouseButtons == MouseButtons.Right)
                    {
                        // Only LIVE and REPLAY open the menu, and both open it the same way. Any
                        // other play type reaches no case and shows nothing.
                        switch (_playType)
                        {
                            case PlayType.LIVE:
                                _cms.Show(MousePosition);
                                break;

                            case PlayType.REPLAY:
                                _cms.Show(MousePosition);
                                break;
                        }
                    }                   
                }
            }
        }
        #endregion

        #region Private Method (s)


        #region Form Event
        /// <summary>
        /// If having previous one stream, clear it first than use next one.
        /// </summary>
        private void ViewControl_OnEOF(object sender, AxViewControlLib._DViewControlEvents_OnEOFEvent e)
        {
            // Only replay reacts to end of stream; live views ignore this event.
            if (_playType == PlayType.REPLAY)
            {
                // The sender is used as the ViewControl that reached the end, and its Looped flag
                // is then read.
                var vc = sender as ViewControl;

                // A looping view wraps back to the start, so the menu, zoom and check state are
                // kept as they are.
                if (vc.Looped)
                    return;

                // Stops viewMouseDown from opening the menu and marks the view as no longer zoomed
                // once the stream has ended.
                _isShowContextMenuStrip = false;
                _zoomed = false;

                // Each entry is cast to ToolStripMenuItem by the foreach, so at this point _cms
                // must hold only that item type. Each checked item is unchecked, so no option
                // shows as active for the finished stream.
                foreach (ToolStripMenuItem item in _cms.Items)
                {
                    if (item.Checked) item.Checked = false;
                }
            }
        }

        private void ViewControl_OnPlayerReady(object sender, AxViewControlLib._DViewControlEvents_OnPlayerReadyEvent e)
        {
            // The OSD shows CONNECTED for both live and replay before the play-type branches run.
            SetOSDMessage(ConnectStateType.CONNECTED);

            if (this._playType == PlayType.REPLAY)
            {
                // In sync playback this view's player is not started here, unless
                // _neverSyncPlayback excludes the view from sync.
                if (!Environments.IsSyncPlay || _neverSyncPlayback)
                {
                    // If the state is already STOP, the player is not started just because it
                    // became ready, so an earlier stop holds.
                    if (_playState == PlayStateType.STOP)
                    {
                        return;
                    }

                    // The two property setters may throw; the error is only logged, and base.Play
                    // below still runs.
                    try
                    {
                        DisplayStateType = PlayStateType.PLAY;
                        CurrentPlayState = PlayStateType.PLAY;
                    }
                    catch (Exception err)
                    {
                        Outputer.WriteLine("[Dev.Trace]", err);
                    }

                    // Calls Play on the ActiveX base class to start replay once the displayed and
                    // current states say PLAY.
                    base.Play();
                }
            }
            else
            {
                // For live play only the field is set to PLAY; Play is not called and the property
                // setters used for replay are skipped.
                _playState = PlayStateType.PLAY;
            }
            Outputer.WriteLine("[Dev@ViewControl]", "ViewControl_OnPlayerReady");
        }

        #region Stream-Status Events and Method

        #region Stream-Status Events

        /// <summary>
        /// 連線出現錯誤
        /// </summary>
        private void ViewControl_OnConnectFailed(object sender, AxViewControlLib._DViewControlEvents_OnConnectFailedEvent e)
        {
            // Every numbered status handler below, except buffering and frame output, follows this
            // pattern: set the OSD message for its state, then, only in LIVE play, forward the
            // sender to OnChangeVideoState.
            SetOSDMessage(ConnectStateType.CONNECTION_FAIL);

            if (this._playType == PlayType.LIVE)
                OnChangeVideoState(sender);
        }

        /// <summary>
        /// Camera出現其他的Error
        /// </summary>
        private void ViewControl_CameraOtherError(object sender, AxViewControlLib._DViewControlEvents_CameraOtherErrorEvent e)
        {
            SetOSDMessage(ConnectStateType.CAMERA_CONNECT_OTHER_ERR);

            if (this._playType == PlayType.LIVE)
                OnChangeVideoState(sender);
        }

        /// <summary>
        /// 錄影檔已刪除
        /// </summary>
        private void ViewControl_OnVideoDeleted(object sender, AxViewControlLib._DViewControlEvents_OnVideoDeletedEvent e)
        {
            SetOSDMessage(ConnectStateType.NO_VIDEO);

            if (this._playType == PlayType.LIVE)
                OnChangeVideoState(sender);
        }

        /// <summary>
        /// 連線中斷
        /// </summary>
        private void ViewControl_OnCameraLost(object sender, AxViewControlLib._DViewControlEvents_OnCameraLostEvent e)
        {
            SetOSDMessage(ConnectStateType.CAMERA_LOST);

            if (this._playType == PlayType.LIVE)
                OnChangeVideoState(sender);
        }

        /// <summary>
        /// Buffering
        /// </summary>
        private void ViewControl_OnDecodeBuffering(object sender, AxViewControlLib._DViewControlEvents_OnDecodeBufferingEvent e)
        {
            // Local-model views never show the buffering OSD. This handler calls ShowOSDMessage
            // rather than SetOSDMessage and never calls OnChangeVideoState.
            if (!IsLocalModel)
            {
                ShowOSDMessage(ConnectStateType.BUFFERING);
            }            
        }

        /// <summary>
        /// 顯示完一張Frame
        /// </summary>
        private void ViewControl_OnOutPutOneFrameFinished(object sender, AxViewControlLib._DViewControlEvents_OnOutPutOneFrameFinishedEvent e)
        {
            // Raised once for each frame the player finishes outputting; it passes a new empty
            // EventArgs to the shared Environments frame notification.
            Environments.OnChangeFrameModel(new EventArgs());
        }

        /// <summary>
        /// 連線正常
        /// </summary>
        private void ViewControl_OnCameraNormal(object sender, AxViewControlLib._DViewControlEvents_OnCameraNormalEvent e)
        {
            SetOSDMessage(ConnectStateType.CONNECTED);

            if (this._playType == PlayType.LIVE)
                OnChangeVideoState(sender);
        }

        /// <summary>
        /// Camera連接中
        /// </summary>
        private void ViewControl_CameraConnecting(object sender, AxViewControlLib._DViewControlEvents_CameraConnectingEvent e)
        {
            SetOSDMessage(ConnectStateType.CONNECTING);

            if (this._playType == PlayType.LIVE)
                OnChangeVideoState(sender);
        }

        /// <summary>
        /// 帳號有誤
        /// </summary>
        private void ViewControl_CameraIdError(object sender, AxViewControlLib._DViewControlEvents_CameraIdErrorEvent e)
        {
            SetOSDMessage(ConnectStateType.CAMERA_CONNECT_ID_ERR);

            if (this._playType == PlayType.LIVE)
                OnChangeVideoState(sender);
        }

        /// <summary>
        /// 超過連線上限(NVR)
        /// </summary>
        private void ViewControl_NVRUserLimit(object sender, AxViewControlLib._DViewControlEvents_NVRUserLimitEvent e)
        {
            SetOSDMessage(ConnectStateType.NVR_USER_LIMIT);

            if (this._playType == PlayType.LIVE)
                OnChangeVideoState(sender);
        }

        /// <summary>
        /// 連線封包上限遺失
        /// </summary>
        private void ViewControl_OnPacketLost(object sender, AxViewControlLib._DViewControlEvents_OnPacketLostEvent e)
        {
            // A lost packet is reported with the same CONNECTING message as the connecting events.
            SetOSDMessage(ConnectStateType.CONNECTING);

            if (this._playType == PlayType.LIVE)
                OnChangeVideoState(sender);
        }

        /// <summary>
        /// 超過連線上限(Camera)
        /// </summary>
        private void ViewControl_CameraUserLimit(object sender, AxViewControlLib._DViewControlEvents_CameraUserLimitEvent e)
        {
            SetOSDMessage(ConnectStateType.CAMERA_CONNECT_LIMIT);

            if (this._playType == PlayType.LIVE)
                OnChangeVideoState(sender);
        }

        /// <summary>
        /// RTSP接通錯誤
        /// </summary>
        private void ViewControl_CameraRtspError(object sender, AxViewControlLib._DViewControlEvents_CameraRtspErrorEvent e)
        {
            SetOSDMessage(ConnectStateType.CAMERA_CONNECT_RTSP_ERR);

            if (this._playType == PlayType.LIVE)
                OnChangeVideoState(sender);
        }

        /// <summary>
        /// 密碼出現錯誤
        /// </summary>
        private void ViewControl_CameraPswError(object sender, AxViewControlLib._DViewControlEvents_CameraPswErrorEvent e)
        {
            SetOSDMessage(ConnectStateType.CAMERA_CONNECT_PW_ERR);

            if (this._playType == PlayType.LIVE)
                OnChangeVideoState(sender);
        }

        /// <summary>
        /// 設定線離線錯誤
        /// </summary>
        private void ViewControl_CameraOffline(object sender, AxViewControlLib._DViewControlEvents_CameraOfflineEvent e)
        {
            // Offline is shown with the same CONNECTION_FAIL message as
            // ViewControl_OnConnectFailed.
            SetOSDMessage(ConnectStateType.CONNECTION_FAIL);

            if (this._playType == PlayType.LIVE)
                OnChangeVideoState(sender);
        }

        /// <summary>
        /// 連線中
        /// </summary>
        private void ViewControl_OnConncetting(object sender, AxViewControlLib._DViewControlEvents_OnConncettingEvent e)
        {
            SetOSDMessage(ConnectStateType.CONNECTING);

            if (this._playType == PlayType.LIVE)
                OnChangeVideoState(sender);
        }



        /// <summary>
        /// Connect break
        /// </summary>
        private void ViewControl_OnConnectBreak(object sender, AxViewControlLib._DViewControlEvents_OnConnectBreakEvent e)
        {
        }

        /// <summary>
        /// 連線成功
        /// </summary>
        private void ViewControl_OnConnected(object sender, AxViewControlLib._DViewControlEvents_OnConnectedEvent e)
        {
            // Uses the same CONNECTED message as ViewControl_OnPlayerReady and
            // ViewControl_OnCameraNormal.
            SetOSDMessage(ConnectStateType.CONNECTED);

            if (this._playType == PlayType.LIVE)
                OnChangeVideoState(sender);
        }
        #endregion    

        #endregion

        /// <summary>
        /// A resize moves all three floating forms to match the new bounds, then refreshes the
        /// view.
        /// </summary>
        private void ViewControl_SizeChanged(object sender, EventArgs e)
        {
            LocationFloatForm();
            LocationFloatDIOAreaForm();
            LocationFloatPNPAreaForm();
            RefreshViewControl();
        }
        
        /// <summary>
        /// A move only repositions the floating forms and does not refresh the view, unlike
        /// ViewControl_SizeChanged.
        /// </summary>
        private void ViewControl_LocationChanged(Object sender, EventArgs e)
        {
            LocationFloatForm();
            LocationFloatDIOAreaForm();
            LocationFloatPNPAreaForm();
        }

        #endregion

        /// <summary>
        /// Relocates the floating PTZ form only when this view is focused and that form exists; -1
        /// is passed to Relocation as given.
        /// </summary>
        private void ReFreshFloatPTZForm()
        {
            if (this._focused)
            {
                if (this._floatPTZ != null)
                {
                    this._floatPTZ.Relocation(-1);
                }
            }
        }

        /// <summary>
        /// 取得 Stream No.
        /// </summary>
        public int GetStreamNo()
        {
            // Local model: ARCHIVE replay gives 1 and anything else gives 0. Otherwise, ARCHIVE
            // gives 1, an R2 access server gives 1, and anything else gives 0. For example, a
            // remote non-archive view on an R2 server gets 1.
            if (this.IsLocalModel)
            {
                if (this.ReplayType == CoreType.Enums.ReplayType.ARCHIVE)
                {
                    return 1;
                }

                return 0;
            }

            if (this.ReplayType == CoreType.Enums.ReplayType.ARCHIVE)
            {
                return 1;
            }
            else
            {
                if (Environments.AccessServerType == AccessServerType.R2)
                    return 1;

                return 0;
            }
        }

        /// <summary>
        /// GetCurrentFrameTime fills seven Int16 parts by reference. The other methods use parts 0
        /// to 2 in the date string, parts 3 to 5 as hour, minute and second, and add part 6 only in
        /// the loop format.
        /// </summary>
        private Int16[] GetCurrentTime()
        {
            Int16[] uArray = new Int16[7];

            this.GetCurrentFrameTime(
               ref uArray[0], ref uArray[1], ref uArray[2], ref uArray[3], 
               ref uArray[4], ref uArray[5], ref uArray[6]);

            return uArray;
        }

        /// <summary>
        /// 指定Ocx 目前播放的時間。
        /// </summary>
        /// <param name="currentTime"></param>
        private void GetCurrentTime(out String currentTime)
        {
            // A live time is read only in PLAY or PAUSE. In any other display state the cached
            // _playTime is returned as it is.
            if (this.DisplayStateType == PlayStateType.PLAY || this.DisplayStateType == PlayStateType.PAUSE)
            {
                Int16[] uArray = new Int16[7];

                // In sync play, unless this view is excluded, the time comes from the shared sync
                // object. If Environments.Sync is null the array stays all zeros, passes the range
                // check, and is formatted as hour 0, minute 0, second 0.
                if (Environments.IsSyncPlay && !this._neverSyncPlayback)
                {
                    if (Environments.Sync != null)
                    {
                        Outputer.WriteLine("Tracer@SyncTime", "GetSyncPlaybackStatus {0}", Environments.Sync.GetSyncPlaybackStatus().ToString());
                        // Sync EnumSyncPlaybackStatus  SEEK_MODE
                        if (Environments.Sync.GetSyncPlaybackStatus() == 6)
                        {
                            uArray = this.GetCurrentTime();
                        }
                        else
                        {
                            Environments.Sync.GetCurFrameTime(
                                ref uArray[0], ref uArray[1], ref uArray[2], ref uArray[3], 
                                ref uArray[4], ref uArray[5], ref uArray[6]);

                            Outputer.WriteLine("Tracer@SyncTime", "HH:{0}  MM:{1}   ss:{2} ", uArray[3].ToString(), uArray[4].ToString(), uArray[5].ToString());
                        }
                    }
                }
                else
                {
                    uArray = this.GetCurrentTime();
                }

                // Hour must be 0 to 23 and minute and second 0 to 59. For example, hour 25 or
                // minute -1 fails the check, and the fixed "00:00:00" is returned instead of a
                // formatted time.
                if ((0 <= uArray[3] && uArray[3] < 24) && (0 <= uArray[4] && uArray[4] < 60) && (0 <= uArray[5] && uArray[5] < 60))
                {
                    currentTime = FileManager.GenerateReplayTime(uArray[3], uArray[4], uArray[5]);
                }
                else
                {
                    currentTime = "00:00:00";
                }
            }
            else
            {
                currentTime = this._playTime;
            }
        }


        /// <summary>
        /// 指定Ocx 目前播放的時間。
        /// </summary>
        public string GetCurrentTimeForMediaPlayer()
        {
            // Always reads this control's own frame time, even in sync play, and returns
            // "00:00:00" outside PLAY or PAUSE. The log line records the display state every time
            // the method is called.
            string currentTime = "00:00:00";
            Outputer.WriteLine("[MediaPlayer@Tracer]", "MediaPlayer GetCurrentTimeForMediaPlayer {0}", DisplayStateType);
            if (this.DisplayStateType == PlayStateType.PLAY || this.DisplayStateType == PlayStateType.PAUSE)
            {
                Int16[] uArray = new Int16[7];
                // The array created on the line above is replaced by the one GetCurrentTime
                // returns.
                uArray = this.GetCurrentTime();

                if ((0 <= uArray[3] && uArray[3] < 24) && (0 <= uArray[4] && uArray[4] < 60) && (0 <= uArray[5] && uArray[5] < 60))
                {
                    currentTime = FileManager.GenerateReplayTime(uArray[3], uArray[4], uArray[5]);
                    Outputer.WriteLine("[MediaPlayer@Tracer]", "MediaPlayer currentTime {0}", currentTime);
                }
                else
                {
                    currentTime = "00:00:00";
                }
            }
            else
            {
                currentTime = "00:00:00";
            }
            return currentTime;
        }

        /// <summary>
        /// 指定Ocx 目前播放的日期。
        /// </summary>
        public string GettCurrentTimeForByIsAcrossDay()
        {
            // Returns the date parts 0 to 2, each passed through StringUtil.PadLeft and joined
            // with colons. Validity is still judged only on the time parts 3 to 5. Outside PLAY or
            // PAUSE, or when the time is out of range, the result is "1900:1:1".
            string currentTime = "1900:1:1";
            Outputer.WriteLine("[MediaPlayer@Tracer]", "MediaPlayer GetCurrentTimeForMediaPlayer {0}", DisplayStateType);
            if (this.DisplayStateType == PlayStateType.PLAY || this.DisplayStateType == PlayStateType.PAUSE)
            {
                Int16[] uArray = new Int16[7];
                uArray = this.GetCurrentTime();

                if ((0 <= uArray[3] && uArray[3] < 24) && (0 <= uArray[4] && uArray[4] < 60) && (0 <= uArray[5] && uArray[5] < 60))
                {
                    currentTime = String.Format("{0}:{1}:{2}", StringUtil.PadLeft(uArray[0]), StringUtil.PadLeft(uArray[1]), StringUtil.PadLeft(uArray[2]));

                    Outputer.WriteLine("[MediaPlayer@Tracer]", "MediaPlayer currentTime {0}", currentTime);
                }
                else
                {
                    currentTime = "1900:1:1";
                }
            }
            else
            {
                currentTime = "1900:1:1";
            }
            return currentTime;
        }

        public string GettCurrentTimeForByLoop()
        {
            // Like GetCurrentTimeForMediaPlayer, but it joins parts 3 to 6 as four padded fields.
            // The fallback "00:00:00:00" has the same four fields.
            string currentTime = "00:00:00:00";
            Outputer.WriteLine("[MediaPlayer@Tracer]", "MediaPlayer GetCurrentTimeForMediaPlayer {0}", DisplayStateType);
            if (this.DisplayStateType == PlayStateType.PLAY || this.DisplayStateType == PlayStateType.PAUSE)
            {
                Int16[] uArray = new Int16[7];
                uArray = this.GetCurrentTime();

                // Only hour, minute and second are range-checked; part 6 is formatted whatever its
                // value.
                if ((0 <= uArray[3] && uArray[3] < 24) && (0 <= uArray[4] && uArray[4] < 60) && (0 <= uArray[5] && uArray[5] < 60))
                {
                    currentTime = String.Format("{0}:{1}:{2}:{3}", StringUtil.PadLeft(uArray[3]), StringUtil.PadLeft(uArray[4]), StringUtil.PadLeft(uArray[5]), StringUtil.PadLeft(uArray[6]));
                    Outputer.WriteLine("[MediaPlayer@Tracer]", "MediaPlayer currentTime {0}", currentTime);
                }
                else
                {
                    currentTime = "00:00:00:00";
                }
            }
            else
            {
                currentTime = "00:00:00:00";
            }
            return currentTime;
        }


        /// <summary>
        /// 指定Ocx 目前播放的時間。
        /// </summary>
        /// <param name="second"></param>
        private void GetCurrentTime(ref Int32 second)
        {
            // This method checks _playState, not DisplayStateType. If the state is not PLAY,
            // second keeps the value the caller passed in.
            if (this._playState == PlayStateType.PLAY)
            {
                Int16[] uArray = this.GetCurrentTime();
                // Seconds since midnight. For example, 01:02:03 gives 3600 + 120 + 3 = 3723. The
                // Int16 parts are promoted to int, so even 23:59:59 (86399) fits.
                second = uArray[3] * 3600 + uArray[4] * 60 + uArray[5];
            }
        }

        #region ShowOSDMessage
        private void ShowOSDMessage()
        {
            // When called from another thread, the call is re-run on the control's UI thread
            // through a blocking Invoke, so the OSD is updated only on that thread.
            if (this.InvokeRequired)
            {
                DelegateNone d = new DelegateNone(ShowOSDMessage);
                this.Invoke(d);
            }
            else
            {
                // Live views show the stored connection state again; every other play type hides
                // the OSD.
                if (this._playType == PlayType.LIVE)
                {
                    ShowOSDMessage(this._connectState);
                }
                else
                {
                    HideOSDMessage();
                }
            }
        }
        #endregion



        /// <summary>
        /// Each item is released only when its field is not null, and the field is then set to
        /// null, so a second call skips items already released. Click handlers are removed before
        /// Dispose so the disposed items no longer reference this control.
        /// </summary>
        private void ReleaseMenu()
        {
            if (this.tmiEnhance != null)
            {
                // Removing a newly created EventHandler works because delegates are compared by
                // target and method, not by instance.
                this.tmiEnhance.Click -= new EventHandler(this.tmiEnhance_Click);
                this.tmiEnhance.Dispose();
                this.tmiEnhance = null;
            }

            if (this.tmiDigital != null)
            {
                this.tmiDigital.Click -= new EventHandler(this.tmiDigital_Click);
                this.tmiDigital.Dispose();
                this.tmiDigital = null;
            }

            if (this.tmiInstantPlayBack != null)
            {
                // No handler is removed before disposing this item; it is disposed and cleared
                // like the others.
                this.tmiInstantPlayBack.Dispose();
                this.tmiInstantPlayBack = null;
            }

            if (this.itemSnapShot != null)
            {
                this.itemSnapShot.Dispose();
                this.itemSnapShot = null;
            }

            if (this.itemAlarmManagement != null)
            {
                this.itemAlarmManagement.Dispose();
                this.itemAlarmManagement = null;
            }

            if (this.tmiManulRecording != null)
            {
                this.tmiManulRecording.Dispose();
                this.tmiManulRecording = null;
            }

            if (this.tmiImageSettings != null)
            {
                this.tmiImageSettings.Click -= new EventHandler(this.tmiImageSettings_Click);
                this.tmiImageSettings.Dispose();
                this.tmiImageSettings = null;
            }

            if (this.tmiScreenSize != null)
            {
                this.tmiScreenSize.Click -= new EventHandler(this.tmiScreenSize_Click);
                this.tmiScreenSize.Dispose();
                this.tmiScreenSize = null;
            }

            if (this.tmiPlugIn != null)
            {
                this.tmiPlugIn.Dispose();
                this.tmiPlugIn = null;
            }

            if (this.tmiSendToBig != null)
            {
                this.tmiSendToBig.Click -= new EventHandler(this.tmiSendToBig_Click);
                this.tmiSendToBig.Dispose();
                this.tmiSendToBig = null;
            }


            if (this.tmiReconnect != null)
            {
                this.tmiReconnect.Click -= new EventHandler(this.tmiReconnect_Click);
                this.tmiReconnect.Dispose();
                this.tmiReconnect = null;
            }

            if (this.tmiClear != null)
            {
                this.tmiClear.Click -= new EventHandler(this.tmiClear_Click);
                this.tmiClear.Dispose();
                this.tmiClear = null;
            }

            if (this.tmiSwitchStream != null)
            {
                this.tmiSwitchStream.Dispose();
                this.tmiSwitchStream = null;
            }

            if (this.tmiSwitchStream1 != null)
            {
                // The three stream-switch items share tmiSwitchStream_Click, so each one must be
                // detached on its own.
                this.tmiSwitchStream1.Click -= new EventHandler(this.tmiSwitchStream_Click);
                this.tmiSwitchStream1.Dispose();
                this.tmiSwitchStream1 = null;
            }

            if (this.tmiSwitchStream2 != null)
            {
                this.tmiSwitchStream2.Click -= new EventHandler(this.tmiSwitchStream_Click);
                this.tmiSwitchStream2.Dispose();
                this.tmiSwitchStream2 = null;
            }

            if (this.tmiSwitchStream2ToAll != null)
            {
                this.tmiSwitchStream2ToAll.Click -= new EventHandler(this.tmiSwitchStream_Click);
                this.tmiSwitchStream2ToAll.Dispose();
                this.tmiSwitchStream2ToAll = null;
            }

            if (this.tmiInstantPlayBackSecond5 != null)
            {
                // All seven instant-playback duration items share tmiInstantPlayBack_Click, and
                // each is detached on its own.
                this.tmiInstantPlayBackSecond5.Click -= new EventHandler(this.tmiInstantPlayBack_Click);
                this.tmiInstantPlayBackSecond5.Dispose();
                this.tmiInstantPlayBackSecond5 = null;
            }

            if (this.tmiInstantPlayBackSecond20 != null)
            {
                this.tmiInstantPlayBackSecond20.Click -= new EventHandler(this.tmiInstantPlayBack_Click);
                this.tmiInstantPlayBackSecond20.Dispose();
                this.tmiInstantPlayBackSecond20 = null;
            }

            if (this.tmiInstantPlayBackMinute1 != null)
            {
                this.tmiInstantPlayBackMinute1.Click -= new EventHandler(this.tmiInstantPlayBack_Click);
                this.tmiInstantPlayBackMinute1.Dispose();
                this.tmiInstantPlayBackMinute1 = null;
            }

            if (this.tmiInstantPlayBackMinute5 != null)
            {
                this.tmiInstantPlayBackMinute5.Click -= new EventHandler(this.tmiInstantPlayBack_Click);
                this.tmiInstantPlayBackMinute5.Dispose();
                this.tmiInstantPlayBackMinute5 = null;
            }

            if (this.tmiInstantPlayBackMinute15 != null)
            {
                this.tmiInstantPlayBackMinute15.Click -= new EventHandler(this.tmiInstantPlayBack_Click);
                this.tmiInstantPlayBackMinute15.Dispose();
                this.tmiInstantPlayBackMinute15 = null;
            }

            if (this.tmiInstantPlayBackMinute30 != null)
            {
                this.tmiInstantPlayBackMinute30.Click -= new EventHandler(this.tmiInstantPlayBack_Click);
                this.tmiInstantPlayBackMinute30.Dispose();
                this.tmiInstantPlayBackMinute30 = null;
            }

            if (this.tmiInstantPlayBackMinute40 != null)
            {
                this.tmiInstantPlayBackMinute40.Click -= new EventHandler(this.tmiInstantPlayBack_Click);
                this.tmiInstantPlayBackMinute40.Dispose();
                this.tmiInstantPlayBackMinute40 = null;
            }

            if (this.tmiManualRecordingMinute5 != null)
            {
                // The three manual-recording duration items share tmiManualRecording_Click in the
                // same way.
                this.tmiManualRecordingMinute5.Click -= new EventHandler(this.tmiManualRecording_Click);
                this.tmiManualRecordingMinute5.Dispose();
                this.tmiManualRecordingMinute5 = null;
            }

            if (this.tmiManualRecordingMinute10 != null)
            {
                this.tmiManualRecordingMinute10.Click -= new EventHandler(this.tmiManualRecording_Click);
                this.tmiManualRecordingMinute10.Dispose();
                this.tmiManualRecordingMinute10 = null;
            }

            if (this.tmiManualRecordingMinute30 != null)
            {
                this.tmiManualRecordingMinute30.Click -= new EventHandler(this.tmiManualRecording_Click);
                this.tmiManualRecordingMinute30.Dispose();
                this.tmiManualRecordingMinute30 = null;
            }

            if (this.tmiPlugInImage != null)
            {
                this.tmiPlugInImage.Click -= new EventHandler(this.tmiPlugInImage_Click);
                this.tmiPlugInImage.Dispose();
                this.tmiPlugInImage = null;
            }

            if (this.tmiPlugInHtml != null)
            {
                this.tmiPlugInHtml.Click -= new EventHandler(this.tmiPlugInHtml_Click);
                this.tmiPlugInHtml.Dispose();
                this.tmiPlugInHtml = null;
            }

            if (this.tmiOther != null)
            {
                this.tmiOther.Dispose();
                this.tmiOther = null;
            }

            if (this.tmiPresetPoint != null)
            {
                // The preset-point item is hooked to DropDownOpening rather than Click, so that is
                // the event detached here.
                this.tmiPresetPoint.DropDownOpening -= new EventHandler(tmiPresetPoint_DropDownOpening);
                this.tmiPresetPoint.Dispose();
                this.tmiPresetPoint = null;
            }

            if (this.tmiRevert != null)
            {
                this.tmiRevert.Click -= new EventHandler(this.tmiRevert_Click);
                this.tmiRevert.Dispose();
                this.tmiRevert = null;
            }

            if (this.tmiTrigger != null)
            {
                this.tmiTrigger.Click -= new EventHandler(tmiTrigger_Click);
                this.tmiTrigger.Dispose();
                this.tmiTrigger = null;
            }


            // The menu itself is not disposed here; only its item collection is emptied, after
            // every item field above has been released.
            if (this._cms != null)
                this._cms.Items.Clear();
        }

        #endregion
    }
}
