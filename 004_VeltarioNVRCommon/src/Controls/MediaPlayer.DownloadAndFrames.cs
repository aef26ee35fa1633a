/*
 * Drives the playback panel's download, buffering and frame-stepping behaviour.
 * VideoClipDownloadCallBack configures the shared video-clip download control and registers four
 * callbacks on it, and VideoClipStatusCallBack reports whether a file item is ready. The callbacks
 * hide or show OSD messages, mark the download complete, ask the user on failure, and when data is
 * ready reinitialize playback and seek to the slider position. The ptbFrame button cycles through
 * the real-time, frame-by-frame and key-frame modes by its Tag string. Nearly every path sets the
 * same transport buttons' Enabled state, images and Tags, and the later steps read those Tags
 * back.
 */
namespace Veltario.NVR.Common.Controls
{
    using Veltario.NVR.Common.Biz;
    using Veltario.NVR.Common.Event;
    using Veltario.NVR.Common.Properties;
    using Veltario.NVR.Common.Utility;
    using Veltario.NVR.CommonLibrary.Biz;
    using Veltario.NVR.CommonLibrary.Utility;
    using Veltario.NVR.CoreType;
    using Veltario.NVR.CoreType.Enums;
    using Veltario.NVR.I18N;
    using Veltario.NVR.MetaDraw;
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.IO;
    using System.Reflection;
    using System.Timers;
    using System.Windows.Forms;

    public partial class MediaPlayer : ModuleBase, ILoadLanguage
    {
        /// <summary>
        /// Mapping SpeedBar Value(-3~3)For Display To SpeedRatio(x 1/8~x 8)
        /// </summary>
        /// <param name="speed">SpeedBarValue</param>
        /// <returns>String Of SpeedRatio(x 1/8~x 8)For Display</returns>
        private string MappingSpeedValue(int speed)
        {
            // Speeds outside -3..3 match no case, so the result is "x " with nothing after it. For
            // example, speed -2 gives "x 1/4" and speed 3 gives "x 8".
            string speedValueDisplay = string.Empty;
            switch (speed)
            {
                //Asc
                case 3:
                    speedValueDisplay = "8";
                    break;
                case 2:
                    speedValueDisplay = "4";
                    break;
                case 1:
                    speedValueDisplay = "2";
                    break;
                case 0:
                    speedValueDisplay = "1";
                    break;
                //Desc
                case -1:
                    speedValueDisplay = "1/2";
                    break;
                case -2:
                    speedValueDisplay = "1/4";
                    break;
                case -3:
                    speedValueDisplay = "1/8";
                    break;
            }
            return string.Format("x {0}", speedValueDisplay);
        }
        /// <summary>
        ///  DownloadingCallBack Of CurrentDownloadControl
        /// </summary>
        /// <param name="e">ViewControlEventArgs</param>
        protected void OnDownloading(ViewControlEventArgs e)
        {
            // The null check skips raising the event when no handler is attached to _downloading.
            if (this._downloading != null)
            {
                this._downloading(this, e);
            }
        }

        /// <summary>
        ///  DownloadedCallBack Of CurrentDownloadControl
        /// </summary>
        /// <param name="e">ViewControlEventArgs</param>
        protected void OnDownloaded(ViewControlEventArgs e)
        {
            this._vct.Play();
        }

        /// <summary>
        ///  DownloadFailureCallBack Of CurrentDownloadControl
        /// </summary>
        /// <param name="e">ViewControlEventArgs</param>
        protected void OnDownloadFailure(ViewControlEventArgs e)
        {
        }

        /// <summary>
        ///  VideoClipStatusCallBack
        /// </summary>
        /// <param name="fileItem">AccessString OF ReplayFile For VideoClip</param>
        /// <returns> Boolean For whether this video clip was ready or not</returns>
        private bool VideoClipStatusCallBack(string fileItem)
        {
            // Field 1 of the colon-separated file item is the camera id. int.Parse throws if that
            // field is missing or not numeric. When the id matches the current view, the
            // video-clip status lookup is used; otherwise the ordinary replay status lookup is
            // used.
            if (this._vct != null && this._vct.CameraId == int.Parse(fileItem.Split(':')[1]))
            {
                int fileIndex = this._vct.GetFileIndex(fileItem);
                string filelocalPath = "";
                DownloadStateType ret = ReplayFileManager.GetReplayFileStatusForVideoClip(fileItem, out filelocalPath, this._vct.IsLocalModel,this._vct.GetStreamNo());
                CommonLibrary.Utility.Outputer.WriteLine("[Sam.Ray@DivisionManager]", "VideoClipStatusCallBack1 Get FileItem {0} Status -> {1}", fileItem, ret.ToString());

                // Cancel counts as ready along with Cached, so a cancelled download does not hold
                // up the clip.
                if (ret == DownloadStateType.Cached || ret == DownloadStateType.Cancel)
                {
                    return true;
                }
                return false;
            }
            else
            {
                // The else branch is also reached when _vct is null, so it needs its own null
                // guard before touching _vct.
                if (this._vct == null)
                {
                    return false;
                }
                int fileIndex = this._vct.GetFileIndex(fileItem);
                string filelocalPath = "";
                DownloadStateType ret = ReplayFileManager.GetReplayFileStatus(fileItem, out filelocalPath, this._vct.IsLocalModel, this._vct.GetStreamNo());
                CommonLibrary.Utility.Outputer.WriteLine("[Sam.Ray@DivisionManager]", "VideoClipStatusCallBack2 Get FileItem {0} Status -> {1}", fileItem, ret.ToString());
                if (ret == DownloadStateType.Cached || ret == DownloadStateType.Cancel)
                {
                    return true;
                }
                return false;
            }
            
        }

        /// <summary>
        ///  VideoClipDownloadCallBack
        /// </summary>
        /// <param name="fileItem">AccessString OF ReplayFile</param>
        private void VideoClipDownloadCallBack(string fileItem)
        {
            //只有当VCT初始化完毕后才会响应这个函数
            if (this._vct != null && this._vct.CameraId == int.Parse(fileItem.Split(':')[1]))
            {
                // Remote views download through the shared Environments._dctForVideoClip control.
                // Local-model views copy the file through DownloadFile instead.
                if (!this._vct.IsLocalModel)
                {
                    string filelocalPath = "";
                    #region Download

                    // The control is shared through Environments and is fetched from the free pool
                    // only once. Later calls reuse and reconfigure the same instance.
                    if (Environments._dctForVideoClip == null)
                    {
                        //尝试获取 有效的 DownloadControl
                        Environments._dctForVideoClip = ReplayFileManager.GetFreeDownControl();
                    }

                    string clipFileName = this._vct.GetFileName(this._vct.GetFileIndex(fileItem));
                    // Drops the last six characters of the clip file name, the same length as the
                    // ".video" suffix that DownloadFaileCallBack appends when it checks the file
                    // on disk.
                    Environments._dctForVideoClip.FileName = clipFileName.Substring(0, clipFileName.Length - 6);
                    // The delegates are kept in fields as well as passed to RegisteCallBack, so
                    // this object holds references to them for as long as it holds the fields.
                    this._downloadedCallBack = new DelegateOfDoubleIntString(DownloadedCallBack);
                    this._downloadFaileCallBack = new DelegateOfDoubleIntReturnBoolean(DownloadFaileCallBack);
                    this._downloadingCallBack = new DelegateOfTripleIntDateTime(DownloadingCallBack);
                    this._downloadDataReadyCallBack = new DelegateOfDoubleIntString(DownloadDataReadyCallBack);
                    Environments._dctForVideoClip.RegisteCallBack(this._downloadingCallBack,
                                                                    this._downloadedCallBack,
                                                                    this._downloadFaileCallBack, 
                                                                    this._downloadDataReadyCallBack);
                    // On a stream server, stream 1 is forced. This must happen before StreamNo is
                    // used below in nSource and in the local path.
                    if (Environments.AccessServerType == AccessServerType.Stream_Server)
                        Environments._dctForVideoClip.StreamNo = 1;
                    Environments._dctForVideoClip.CameraId = this._vct.CameraId;

                    string serverip = Environments.GetServerIp(this._vct.ServerId);
                    // Stops any transfer still running on the shared control before its server and
                    // start time are replaced.
                    Environments._dctForVideoClip.Stop();
                    // Uses the global live-stream port unless the view names a server, in which
                    // case that server's stream port is used.
                    short port = Environments.LiveStreamPort;

                    if (this._vct.ServerId != string.Empty)
                        port = Environments.GetServerStreamPort(this._vct.ServerId);

                    // Packs camera and stream into one source number, for example camera 5 on
                    // stream 1 gives 5 + 1 * 64 = 69. It is later cast to short.
                    int nSource = this._vct.CameraId + Environments._dctForVideoClip.StreamNo * 64;

                    // For stream-server access the login domain IP replaces the per-server IP
                    // looked up above.
                    if (Environments.AccessServerType == AccessServerType.Stream_Server)
                    {
                        serverip = Environments.LoginDomain.DomainIp;
                    }

                    // Fields 2 to 6 of the file item are year, month, day, hour and minute.
                    // Seconds are always started at zero, so the download begins on the item's
                    // whole minute.
                    string[] Tags = fileItem.Split(':');
                    int iYear = Convert.ToInt32(Tags[2]);
                    int iMonth = Convert.ToInt32(Tags[3]);
                    int iDay = Convert.ToInt32(Tags[4]);
                    int iHour = Convert.ToInt32(Tags[5]);
                    int iMinute = Convert.ToInt32(Tags[6]);
                    int iSecond = 0;
                    filelocalPath = ReplayFileManager.GenerateReplayFilePath(this._vct.ServerId, this._vct.CameraId, Environments._dctForVideoClip.StreamNo);

                    Outputer.WriteLine("Blue.Fox@Download", "StartDownload");

                    #region 03.dcGen2

                    // The order matters: the server is set first, then the local path and start
                    // time, and only then is the download started.
                    Environments._dctForVideoClip.SetDownloadServer2(serverip, port, "", "", serverip, (short)nSource);

                    Environments._dctForVideoClip.InitDownloader(filelocalPath, (short)iYear, (short)iMonth, (short)iDay,
                                                        (short)iHour, (short)iMinute, (short)iSecond);
                    Environments._dctForVideoClip.Start();

                    #endregion

                }
                else
                {
                    int fileIndex = this._vct.GetFileIndex(fileItem);
                    // A negative index means the item is not in the view's file list, and nothing
                    // is copied.
                    if (fileIndex >= 0)
                    {
                        string filelocalPath = "";

                        this.DownloadFile(fileIndex, out filelocalPath);
                    }
                }

                #endregion
            }

        }

        /// <summary>
        /// 进入回放详细记录界面
        /// </summary>
        /// <param name="details">详细记录对话数据</param>
        private void ProcessData(List<int> details)
        {
            MethodInvoker method = null;
            try
            {
                // Slider flags must be set on the UI thread, so a worker-thread call re-enters
                // itself through Invoke and does the work there.
                if (this.tkbPlay.InvokeRequired)
                {
                    if (method == null)
                        method = delegate
                        {

                            this.ProcessData(details);
                        };
                    this.tkbPlay.Invoke(method);
                }
                else
                {
                    // The first play-list item's date fields give the time at which the details
                    // list starts.
                    string[] Tags = this._playList[0].Split(':');
                    DateTime dt = DateTimeUtil.ToDateTime(Convert.ToInt32(Tags[2]), Convert.ToInt32(Tags[3]), Convert.ToInt32(Tags[4]), Convert.ToInt32(Tags[5]), Convert.ToInt32(Tags[6]), 0);

                    // seconds1 is the distance from that start to the visible window start
                    // (_endTime minus _seconds). For example, a list starting 10:00 and a window
                    // starting 10:05 give 300.
                    int seconds1 = DateTimeUtil.ToUnixSeconds(this._endTime.AddSeconds(-this._seconds)) - DateTimeUtil.ToUnixSeconds(dt);
                    List<int> result = new List<int>();
                    // Indices run from the window start's slot to that slot plus the window length
                    // in slots. With precision 60, seconds1 300 and _seconds 600, m runs from 5 to
                    // 14, copying 10 flags.
                    int n = seconds1 / Convert.ToInt32(this.precision) + this._seconds / Convert.ToInt32(this.precision);
                    for (int m = seconds1 / Convert.ToInt32(this.precision); m < n; m++)
                    {
                        result.Add(details[m]);
                    }
                    this.tkbPlay.Flags = new List<int>();
                    this.tkbPlay.Flags = result;
                    CommonLibrary.Utility.Outputer.WriteLine("Blue.Fox@Times", "four");
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Turns on the mode button and shows the real-time images. It does not change ptbFrame.Tag
        /// or the view's mode.
        /// </summary>
        public void EnableFrameByFrame()
        {
            this.ptbFrame.Enabled = true;
            this.ptbFrame.InitializePictureButton(Resources.real_time_normal, Resources.real_time_hover, Adapter.GetValue("GF_TTP_REALTIME"));
        }

        public void DisableFrameByFrame()
        {
            // Greys out the mode button with the disabled image only.
            this.ptbFrame.Enabled = false;
            this.ptbFrame.InitializePictureButton(Resources.real_time_disable);
        }

        /// <summary>
        ///  DownloadedCallBack
        /// </summary>
        /// <param name="viewIndex">ViewIndex</param>
        /// <param name="downIndex">DownloadIndex</param>
        /// <param name="fileName">DownloadFileName</param>
        private void DownloadedCallBack(int viewIndex, int downIndex, string fileName)
        {
            this._vct.HideOSDMessage();
            // Marks the whole list downloaded once the finished index is the last one. For
            // example, with 3 items, downIndex 2 gives 3 >= 3.
            int nextDownIndex = downIndex + 1;
            if (nextDownIndex >= this._playList.Count)
            {
                this._isDownComplete = true;
            }
        }

        /// <summary>
        ///  DownloadFaileCallBack
        /// </summary>
        /// <param name="viewIndex">ViewIndex</param>
        /// <param name="downIndex">DownloadIndex</param>
        /// <param name="fileName">DownloadFileName</param>
        private bool DownloadFaileCallBack(int viewIndex, int downIndex, string fileName)
        {
            this._vct.HideOSDMessage();
            // A missing local file means nothing usable was downloaded. The view shows the
            // connect-failed message and false is returned without asking the user.
            if (!File.Exists(fileName + ".video"))
            {
                CommonLibrary.Utility.Outputer.WriteLine("[KAI.MORN]", "MediaPlayer下载播放文件失败");
                this._vct.ShowOSDMessage(ConnectStateType.CONNECT_FAILED);
                return false;
            }

            // When part of the file exists, the user is asked, and only a Yes answer returns true.
            DialogResult result = AlarmBox.Show(1514, 10000, AlarmType.Information);
            if (result == DialogResult.Yes)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        ///  DownloadDataReadyCallBack
        /// </summary>
        /// <param name="viewIndex">ViewIndex</param>
        /// <param name="downIndex">DownloadIndex</param>
        /// <param name="fileName">DownloadFileName</param>
        private void DownloadDataReadyCallBack(int viewIndex, int downIndex, string fileName)
        {
            this._vct.HideOSDMessage();
            CommonLibrary.Utility.Outputer.WriteLine("[Blue.Fox@Media]", "DownloadDataReadyCallBack --- Media ---下载播放文件准备完毕");
            // A paused view is reinitialized at the ready file. In real-time mode it then resumes
            // playing; in a frame mode it stays paused and the cue, loop and stop buttons are
            // disabled.
            if (this._vct.CurrentPlayState == PlayStateType.Pause)
            {
                this._vct.InitializePlayBack(downIndex);
                if (this.ptbFrame.Tag.Equals("realtime"))
                {
                    this._vct.CurrentPlayState = PlayStateType.Play;
                    this.ptbPlay.InitializePictureButton(Resources.sp_pause, Resources.sp_pause_1, Adapter.GetValue("GF_TTP_PAUSE"));

                    this.ptbBackPlay.Enabled = true;
                    this.ptbBackPlay.InitializePictureButton(Resources.sp_backplay,
                                                Resources.sp_backplay_1, Adapter.GetValue("GF_TTP_BACK_PLAY"));
                    this._vct.Play();
                }
                else
                {
                    this._vct.Pause();
                    this.ptbIn.Enabled = false;
                    this.ptbOut.Enabled = false;
                    this.ptbCue.Enabled = false;
                    this.ptbEnable.Enabled = false;
                    this.ptbStop.Enabled = false;
                    this.ptbBackPlay.InitializePictureButton(Resources.sp_backplay,
                                                Resources.sp_backplay_2, Adapter.GetValue("GF_TTP_BACK_PLAY"));
                    this.ptbBackPlay.Enabled = true;
                    this.ptbBackPlay.Tag = "pause";
                    this.ptbPlay.Enabled = true;
                    this.ptbPlay.Tag = "pause";
                    this.ptbPlay.InitializePictureButton(Resources.sp_play, Resources.sp_play_2, Adapter.GetValue("GF_TTP_PLAY"));
                }
            }
            // This check is not an else of the paused block above, so after a paused
            // reinitialization either this back-jump branch or the seek branch still runs.
            if (this._vct.BackJumpFlag && this._vct.IsBackPlay)
            {
                this._vct.InitializePlayBack(downIndex);
                if (this.ptbFrame.Tag.Equals("realtime"))
                {
                    this._vct.Play();
                    this.ptbBackPlay.Enabled = true;
                }
                else
                {
                    this._vct.Pause();
                    this.ptbIn.Enabled = false;
                    this.ptbOut.Enabled = false;
                    this.ptbCue.Enabled = false;
                    this.ptbEnable.Enabled = false;
                    this.ptbStop.Enabled = false;
                    this.ptbBackPlay.InitializePictureButton(Resources.sp_backplay,
                                                Resources.sp_backplay_2, Adapter.GetValue("GF_TTP_BACK_PLAY"));
                    this.ptbBackPlay.Enabled = true;
                    this.ptbBackPlay.Tag = "pause";
                    this.ptbPlay.Enabled = true;
                    this.ptbPlay.Tag = "pause";
                    this.ptbPlay.InitializePictureButton(Resources.sp_play, Resources.sp_play_2, Adapter.GetValue("GF_TTP_PLAY"));
                }
            }
            else
            {
                // The seek target is the window start plus the slider value in seconds. For
                // example, end 12:00:00, _seconds 600 and slider 75 give 11:51:15. The fields are
                // not zero-padded, so 11:05:03 is sent as "11:5:3".
                DateTime nowdt = this._endTime.AddSeconds(-this._seconds);
                int ret = this._vct.SeekTimeFrame(string.Format("{0}:{1}:{2}",
                        nowdt.AddSeconds(this.tkbPlay.Value).Hour.ToString(),
                        nowdt.AddSeconds(this.tkbPlay.Value).Minute.ToString(),
                        nowdt.AddSeconds(this.tkbPlay.Value).Second.ToString()));
                // The buttons are only updated when the seek returns 0; otherwise only the log
                // line below runs.
                if (ret == 0)
                {
                    if (this.ptbFrame.Tag.Equals("realtime"))
                    {
                        this._vct.Play();
                        this.ptbEnable.Enabled = true;
                        this.ptbEnable.InitializePictureButton(Resources.sp_loop,
                                                    Resources.sp_loop_1, Adapter.GetValue("GF_TTP_LOOP_ENABLE"));
                        this.ptbCue.Enabled = true;
                        this.ptbCue.InitializePictureButton(Resources.sp_cue,
                                                    Resources.sp_cue_1, Adapter.GetValue("GF_TTP_CUE_CLEAR"));
                        this.ptbDesc.Enabled = true;
                        this.ptbDesc.InitializePictureButton(Resources.sp_desc,
                                                    Resources.sp_desc_1, Adapter.GetValue("GF_TTP_SPEED_DESC"));
                        this.ptbIn.Enabled = true;
                        this.ptbIn.InitializePictureButton(Resources.sp_in,
                                                    Resources.sp_in_1, Adapter.GetValue("GF_TTP_CUE_IN"));
                        this.ptbOut.Enabled = true;
                        this.ptbOut.InitializePictureButton(Resources.sp_out,
                                                    Resources.sp_out_1, Adapter.GetValue("GF_TTP_CUE_OUT"));
                        this.ptbSave.Enabled = true;
                        this.ptbSave.InitializePictureButton(Resources.sp_save,
                                                    Resources.sp_save_1, Adapter.GetValue("GF_TTP_SAVE_CLIP"));
                        this.ptbAsc.InitializePictureButton(Resources.sp_asc,
                                                    Resources.sp_asc_1, Adapter.GetValue("GF_TTP_SPEED_ASC"));
                        this.ptbAsc.Enabled = true;
                        this.ptbCapture.Enabled = true;
                        this.ptbCapture.InitializePictureButton(Resources.dc_capture,
                                                    Resources.dc_capture2, Adapter.GetValue("GF_PER_LIVEVIEW_SNAPSHOT"));
                        this.ptbStop.InitializePictureButton(Resources.sp_stop,
                                                    Resources.sp_stop_1, Adapter.GetValue("GF_TTP_STOP"));
                        this.ptbStop.Enabled = true;
                        this.ptbBackPlay.Enabled = true;
                        // The back-play image is reset only if the button was last left in its
                        // paused state.
                        if (this.ptbBackPlay.Tag.Equals("pause"))
                        {
                            this.ptbBackPlay.InitializePictureButton(Resources.sp_backplay,
                                                        Resources.sp_backplay_1, Adapter.GetValue("GF_TTP_BACK_PLAY"));
                        }
                        this.ptbPlay.Enabled = true;
                        this.ptbNext.Enabled = true;
                    }
                    else
                    {
                        this._vct.Pause();
                        this.ptbIn.Enabled = false;
                        this.ptbOut.Enabled = false;
                        this.ptbCue.Enabled = false;
                        this.ptbEnable.Enabled = false;
                        this.ptbStop.Enabled = false;
                        this.ptbBackPlay.InitializePictureButton(Resources.sp_backplay,
                                                    Resources.sp_backplay_2, Adapter.GetValue("GF_TTP_BACK_PLAY"));
                        this.ptbBackPlay.Enabled = true;
                        this.ptbBackPlay.Tag = "pause";

                        this.ptbPlay.Enabled = true;
                        this.ptbPlay.Tag = "pause";
                        this.ptbPlay.InitializePictureButton(Resources.sp_play, Resources.sp_play_2, Adapter.GetValue("GF_TTP_PLAY"));
                    }
                    // Clearing isShowBuff stops DownloadingCallBack from showing the buffering
                    // message on later progress calls.
                    this.isShowBuff = false;
                }
                CommonLibrary.Utility.Outputer.WriteLine("[Blue.Fox@Media]", "DownloadDataReadyCallBack --- seek ret{0},_vct.CurrentPlayState{1},fileName{2}", ret, this._vct.CurrentPlayState, fileName);
            }
        }

        /// <summary>
        ///  DownloadingCallBack
        /// </summary>
        /// <param name="viewIndex">ViewIndex</param>
        /// <param name="downIndex">DownloadIndex</param>
        /// <param name="downGuage">DownloadGuage</param>
        /// <param name="downFileTime">DownloadFileTime</param>
        private void DownloadingCallBack(int viewIndex, int downIndex, int downGuage, DateTime downFileTime)
        {
            // While isShowBuff is set, each progress report disables back play and shows the
            // buffering message. Otherwise progress is ignored, and the gauge and time arguments
            // are unused.
            if (this.isShowBuff)
            {
                this.ptbBackPlay.Enabled = false;
                this._vct.ShowOSDMessage(ConnectStateType.DIFFUSING);
            }

        }

        private List<string> InitPlayList(
            List<string> playList, DateTime dateTime, int seconds)
        {
            // The list runs from dateTime minus seconds up to dateTime, in steps of 10 minutes.
            // For example, dateTime 10:30 and seconds 1200 give 10:10, 10:20 and 10:30.
            DateTime startTime = dateTime.AddSeconds(-seconds);
            string startItem = FileManager.GenerateReplayFileItem(this._serverId, this._cameraId,
                                                                    dateTime.Year, dateTime.Month,
                                                                    dateTime.Day, dateTime.Hour,
                                                                    dateTime.Minute);
            int i = 0;
            while (true)
            {
                string playItem = FileManager.GenerateReplayFileItem(this._serverId, this._cameraId,
                                                                        startTime.AddMinutes(i).Year,
                                                                        startTime.AddMinutes(i).Month,
                                                                        startTime.AddMinutes(i).Day,
                                                                        startTime.AddMinutes(i).Hour,
                                                                        startTime.AddMinutes(i).Minute);
                playList.Add(playItem);

                // The loop ends only when a generated item equals the one for dateTime itself, so
                // that item is the last entry added.
                if (playItem == startItem)
                {
                    break;
                }

                #region Hardcode: the lowest interval of multiple edit

                i += 10;
                #endregion

            }
            return playList;
        }

        /// <summary>
        /// 根据屏幕分辨率调整大小
        /// </summary>
        private void Resize()
        {
            // The width is scaled by screen width over 1440, and the height is three quarters of
            // the current width scaled by screen height over 900. On a 1920x1080 screen with width
            // 800, this gives 1066 by 720.
            int minWidth = Screen.PrimaryScreen.Bounds.Width * this.Width / 1440;
            int minHeight = (int)(this.Width * 0.75);
            minHeight = Screen.PrimaryScreen.Bounds.Height * minHeight / 900;
            // The minimum size is taken from the size before scaling, so the control cannot later
            // be shrunk below its old dimensions.
            this.MinimumSize = new Size(this.Width, this.Height);
            this.Width = minWidth;
            this.Height = minHeight;
        }

        private void DrawEventPoint()
        {
            // The marker is only placed when _alarmType is 0. Its value is the event time's offset
            // in seconds from _startTime, for example 90 for an event 1.5 minutes after the start.
            if (this._alarmType == 0)
            {
                int eventValue = DateTimeUtil.ToUnixSeconds(this._eventOcTome) - DateTimeUtil.ToUnixSeconds(this._startTime);
                this.tkbPlay.EventValue = eventValue;
            }

        }

        private void ptbFrame_Click(object sender, EventArgs e)
        {
            // Each click advances the Tag in the cycle realtime, framebyframe, justkeyframe and
            // back to realtime, with FrameStep 1, 16 and 1 in turn.
            if (this.ptbFrame.Tag.Equals("realtime"))
            {
                // Entering a frame mode first runs the cue button's handler, with null arguments,
                // before the cue buttons are disabled.
                this.ptbCue_Click(null, null);

                // IsInitFrameByFrame ensures SetFrameByFrameMode runs only once per stay outside
                // real-time mode.
                if (!this._vct.IsInitFrameByFrame)
                {
                    this._vct.SetFrameByFrameMode();
                    this._vct.IsInitFrameByFrame = true;
                }
                // The play state is recorded only on leaving real time. The key-frame step keeps
                // it, so RecoverRealTimeModel later restores the state from before frame stepping
                // began.
                this._vct.FrameModelState = this.GetframeModelState(this._vct.IsBackPlay, this._vct.CurrentPlayState);
                this.FrameStep = 1;
                this.ptbFrame.Tag = "framebyframe";
                this.ptbFrame.InitializePictureButton(Resources.frame_by_frame_normal,
                                                    Resources.frame_by_frame_hover, Adapter.GetValue("GF_TTP_FRAME_BY_FRAME"));

                this.ptbIn.Enabled = false;
                this.ptbOut.Enabled = false;
                this.ptbCue.Enabled = false;
                this.ptbEnable.Enabled = false;
                this.ptbNext.Enabled = false;
                this.ptbPre.Enabled = false;
                this.ptbSave.Enabled = false;
                this.ptbStop.Enabled = false;
                this.ptbBackPlay.InitializePictureButton(Resources.sp_backplay,
                                            Resources.sp_backplay_2, Adapter.GetValue("GF_TTP_BACK_PLAY"));
                this.ptbBackPlay.Enabled = true;
                this.ptbBackPlay.Tag = "pause";

                this.ptbPlay.Enabled = true;
                this.ptbPlay.Tag = "pause";
                this.ptbPlay.InitializePictureButton(Resources.sp_play, Resources.sp_play_2, Adapter.GetValue("GF_TTP_PLAY"));

                this.ptbSpeedleft.Enabled = false;
                this.ptbSpeedright.Enabled = false;
                return;
            }
            if (this.ptbFrame.Tag.Equals("framebyframe"))
            {

                if (!this._vct.IsInitFrameByFrame)
                {
                    this._vct.SetFrameByFrameMode();
                    this._vct.IsInitFrameByFrame = true;
                }
                this.FrameStep = 16;
                this.ptbFrame.Tag = "justkeyframe";
                this.ptbFrame.InitializePictureButton(Resources.key_frame_normal, Resources.key_frame_hover, Adapter.GetValue("GF_TTP_JUST_KEY_FRAME"));

                this.ptbIn.Enabled = false;
                this.ptbOut.Enabled = false;
                this.ptbCue.Enabled = false;
                this.ptbEnable.Enabled = false;
                this.ptbSpeedleft.Enabled = false;
                this.ptbSpeedright.Enabled = false;
                this.ptbBackPlay.InitializePictureButton(Resources.sp_backplay,
                                            Resources.sp_backplay_2, Adapter.GetValue("GF_TTP_BACK_PLAY"));
                this.ptbBackPlay.Enabled = true;
                this.ptbBackPlay.Tag = "pause";

                this.ptbPlay.Enabled = true;
                this.ptbPlay.Tag = "pause";
                this.ptbPlay.InitializePictureButton(Resources.sp_play, Resources.sp_play_2, Adapter.GetValue("GF_TTP_PLAY"));

                this.ptbStop.Enabled = false;

                return;
            }

            // Returning to real time cancels the view's frame mode, clears the init flag so the
            // next entry sets it up again, and re-enables the editing and speed buttons.
            this._vct.CancelFrameByFrameMode();
            this.FrameStep = 1;
            this._vct.IsInitFrameByFrame = false;
            this.ptbFrame.Tag = "realtime";
            this.ptbFrame.InitializePictureButton(Resources.real_time_normal,
                                                Resources.real_time_hover, Adapter.GetValue("GF_TTP_REALTIME"));

            this.ptbIn.Enabled = true;
            this.ptbOut.Enabled = true;
            this.ptbCue.Enabled = true;
            this.ptbNext.Enabled = true;
            this.ptbPre.Enabled = true;
            this.ptbSave.Enabled = true;
            this.ptbEnable.Enabled = true;
            this.ptbSpeedleft.Enabled = true;
            this.ptbSpeedright.Enabled = true;

            // Looping is turned off if it was on, and cue points are cleared on the slider, on the
            // view and in the stored values.
            if (this._ptbEnableState == 1)
            {
                this._ptbEnableState = 0;
                this._vct.Looped = false;
            }

            this.tkbPlay.ResetCuePoints();
            this._vct.CueIn = "";
            this._vct.CueOut = "";
            this._cueInValue = 0;
            this._cueOutValue = 0;
            // The recorded state is only restored when the view is currently playing or paused.
            if (this._vct.CurrentPlayState == PlayStateType.Play ||
                this._vct.CurrentPlayState == PlayStateType.Pause)
            {
                this.RecoverRealTimeModel(this._vct.FrameModelState);
            }

        }

        private void ptbFrame_MouseDown(object sender, MouseEventArgs e)
        {
            // The step dialog is offered only in a frame mode, and only for a right click.
            if (this.ptbFrame.Tag.Equals("realtime")) { return; }
            if (e.Button == MouseButtons.Right)
            {
                FrameStepControl control = new FrameStepControl(this);
                // The dialog is raised by its own height, so it sits above the click point on the
                // button. It is modal over this player.
                Point p = new Point(e.Location.X, e.Location.Y - control.Height);
                control.Location = this.ptbFrame.PointToScreen(p);
                control.ShowDialog(this);
            }
        }
        /// <summary>
        /// Maps direction and play state to a frame mode state. Any play state other than Play or
        /// Pause yields Unknown, in either direction.
        /// </summary>
        private FrameModelState GetframeModelState(bool isbackPlay, PlayStateType pst)
        {
            if (!isbackPlay)
            {
                if (pst == PlayStateType.Play) { return FrameModelState.RealTimePlayMode; }
                else if (pst == PlayStateType.Pause) { return FrameModelState.RealTimePauseMode; }
                else { return FrameModelState.Unknown; }

            }
            else
            {
                if (pst == PlayStateType.Play) { return FrameModelState.BackPlayMode; }
                else if (pst == PlayStateType.Pause) { return FrameModelState.BackPausePlayMode; }
                else { return FrameModelState.Unknown; }
            }
        }
    }
}
