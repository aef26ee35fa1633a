/*
 * Sets up and drives the playback side of the media player form around a view control that is
 * taken from a shared pool. MediaPlayer_Load takes that view control from Environments, hooks its
 * events and, for download playback, starts PlayFile or shows disabled buttons. PlayFile rebuilds
 * the file list for the window of _seconds that ends at _endTime and asks ReplayFileManager for
 * the file at _startPlayTime, handing it the four download callbacks. It then seeks the control
 * and sets each button's state. The control's events keep the track bar, the cue loop and further
 * downloads going while the clip plays, and MediaPlayer_FormClosing undoes everything Load
 * attached, so the two handler lists must stay in step.
 */
using System;
using System.Media;
using System.Windows.Forms;
using System.IO;
using System.Drawing;
using Veltario.NVR.Common.Biz;
using Veltario.NVR.Common.Utility;
using Veltario.NVR.CommonLibrary.Controls;
using Veltario.NVR.CommonLibrary.Utility;
using Veltario.NVR.CoreType.Enums;
using Veltario.NVR.I18N;
using Veltario.NVR.CommonLibrary.Event;
using Veltario.NVR.CommonLibrary.Biz;
using System.Drawing.Drawing2D;

namespace Veltario.NVR.Common.Controls
{
    public partial class MediaPlayer : ModuleBase, ILoadLanguage
    {
        /// <summary>
        /// Restarts playback of the window [_endTime - _seconds, _endTime] at _startPlayTime: it
        /// clears cue and loop state, rebuilds the play list, resolves or downloads the first file,
        /// sends a sync request, then seeks and sets up the buttons according to whether the file
        /// is already playable.
        /// </summary>
        public void PlayFile()
        {
            try
            {

                if (_vct.IsInitFrameByFrame)
                {
                    _vct.IsInitFrameByFrame = false;
                }

                // The track bar counts seconds from the window start, so its range is 0 to
                // _seconds and every value set below is an offset from _endTime - _seconds.
                isShowBuff = true;
                tkbPlay.Maximum = _seconds;
                tkbPlay.Minimum = 0;

                //關閉基本的"快轉","倒轉"功能
                if (_seconds < 600)
                {
                    ptbPre.InitializePictureButton(Properties.Resources.sp_previous_2);
                    ptbPre.Enabled = false;

                    ptbNext.InitializePictureButton(Properties.Resources.sp_next_2);
                    ptbNext.Enabled = false;
                }

                // A window of exactly 600 seconds also disables previous and next but turns speed,
                // play and stop on; windows longer than 600 leave these buttons as they were.
                if (_seconds == 600)
                {
                    ptbPre.InitializePictureButton(Properties.Resources.sp_previous_2);
                    ptbPre.Enabled = false;

                    ptbNext.InitializePictureButton(Properties.Resources.sp_next_2);
                    ptbNext.Enabled = false;

                    ptbAsc.InitializePictureButton(
                        Properties.Resources.sp_asc,
                        Properties.Resources.sp_asc_1,
                        I18N.Adapter.GetValue("GF_TTP_SPEED_ASC"));
                    ptbAsc.Enabled = true;

                    ptbDesc.InitializePictureButton(
                       Properties.Resources.sp_desc,
                       Properties.Resources.sp_desc_1,
                       I18N.Adapter.GetValue("GF_TTP_SPEED_DESC"));
                    ptbDesc.Enabled = true;

                    ptbPlay.InitializePictureButton(
                      Properties.Resources.sp_play,
                      Properties.Resources.sp_play_1,
                      I18N.Adapter.GetValue("GF_TTP_PLAY"));
                    ptbPlay.Enabled = true;

                    ptbStop.InitializePictureButton(
                        Properties.Resources.sp_stop,
                        Properties.Resources.sp_stop_1,
                        I18N.Adapter.GetValue("GF_TTP_STOP"));
                    ptbStop.Enabled = true;
                }

                // Cue points and looping from an earlier clip are cleared so that
                // _vct_OnUpdatePlayPosition does not loop the new clip over an old range.
                _ptbEnableState = 0;
                tkbPlay.ResetCuePoints();
                _cueInValue = 0;
                _cueOutValue = 0;
                if (_vct.Looped)
                {
                    _vct.Looped = false;
                    tkbPlay._isLooped = false;
                }
                _vct.CueIn = "";
                _vct.CueOut = "";

                // SegmentCount follows the new list so the track bar is split into as many
                // segments as there are files.
                _playList.Clear();
                InitPlayList(_playList, _endTime, _seconds);
                tkbPlay.SegmentCount = _playList.Count;
                _vct.PlayType = PlayType.Download;
                // The control is reset with the new list before the speed is set; the label text
                // from MappingSpeedValue is dropped here and written later by SetSpeed.
                _vct.Reset(_playList);
                _vct.Speed = (int)PlaySpeedType.Normal;
                MappingSpeedValue(_vct.Speed);

                // The year and month come from the control while the day, hour and minute come
                // from _startPlayTime.
                int fileIndex = _vct.GetFileIndex(_vct.ServerId, _vct.CameraId, _vct.Year, _vct.Month, _startPlayTime.Day, _startPlayTime.Hour, _startPlayTime.Minute);
                string itemFileName = _vct.GetFileItem(fileIndex);
                string fileName = "";

                // The callback delegates are created once and reused, so later calls hand
                // ReplayFileManager the same instances.
                if (_downloadedCallBack == null) { _downloadedCallBack = DownloadedCallBack; }
                if (_downloadFaileCallBack == null) { _downloadFaileCallBack = DownloadFaileCallBack; }
                if (_downloadingCallBack == null) { _downloadingCallBack = DownloadingCallBack; }
                if (_downloadDataReadyCallBack == null) { _downloadDataReadyCallBack = DownloadDataReadyCallBack; }

                // The key is the file item with its text after the last ':' replaced by the start
                // minute, and the start second is passed too, so the fetch can begin at that exact
                // time.
                string fileKey = itemFileName.Substring(0, itemFileName.LastIndexOf(':')) + ":" + _startPlayTime.Minute;
                DownloadStateType replayFileStatus = ReplayFileManager.GetReplayFileStatus(ReplayType.Playback, fileKey, out fileName, VIDEO_TYPE.VIDEO_GOP, fileIndex,
                                               _downloadingCallBack,
                                               _downloadedCallBack,
                                               _downloadFaileCallBack, _downloadDataReadyCallBack, _vct.IsLocalModel, _vct, _startPlayTime.Second);

                //if this file not find.then check the next file
                if (replayFileStatus == DownloadStateType.NotFind
                    && fileIndex <= _vct.PlayList.Count
                    && _alarmType == (int)AlarmType.None && _vct.IsLocalModel)
                {
                    // Only in local mode with no alarm: each later file is tried in turn, and the
                    // first one whose status is not NotFind becomes the status and
                    // _playFirstIndex. When none is found, fileIndex ends on the last index. Later
                    // files are looked up by their full item and second 0.
                    for (int i = fileIndex + 1; i < _vct.PlayList.Count; i++)
                    {
                        fileIndex++;
                        itemFileName = _vct.GetFileItem(fileIndex);
                        fileName = "";
                        _downloadedCallBack = DownloadedCallBack;
                        _downloadFaileCallBack = DownloadFaileCallBack;
                        _downloadingCallBack = DownloadingCallBack;
                        _downloadDataReadyCallBack = DownloadDataReadyCallBack;
                        DownloadStateType ret = ReplayFileManager.GetReplayFileStatus(ReplayType.Playback, itemFileName, out fileName, VIDEO_TYPE.VIDEO_GOP, fileIndex,
                                               _downloadingCallBack,
                                               _downloadedCallBack,
                                               _downloadFaileCallBack, _downloadDataReadyCallBack, _vct.IsLocalModel, _vct, 0);
                        if (ret != DownloadStateType.NotFind)
                        {
                            replayFileStatus = ret;
                            _playFirstIndex = fileIndex;
                            break;
                        }
                    }
                }

                // A file reported as downloaded but missing its ".video" data marks the tile
                // NoSignal; setup still goes on.
                if (replayFileStatus == DownloadStateType.Downloaded)
                {
                    if (!File.Exists(fileName + ".video"))
                    {
                        Outputer.WriteLine("[Ash.Reed]", "PlayBack模式，下载播放文件失败");
                        _vct.CurrentConnectState = ConnectStateType.NoSignal;
                    }
                }

                SetSpeed();

                lblStartTime.Text = string.Format("{0}:{1}:{2}", _startTime.Hour.PadLeft(), _startTime.Minute.PadLeft(), _startTime.Second.PadLeft());
                lblEndTime.Text = string.Format("{0}:{1}:{2}", _endTime.Hour.PadLeft(), _endTime.Minute.PadLeft(), _endTime.Second.PadLeft());
                Text = I18N.Adapter.GetValue("GF_CONTROL_PLAYBACK");

                // Without local files, playback starts paused until the download callbacks report
                // data.
                if (_vct.IsLocalModel || replayFileStatus == DownloadStateType.Downloaded)
                    _vct.CurrentPlayState = PlayStateType.Playing;
                else
                    _vct.CurrentPlayState = PlayStateType.Pause;

                // A fileIndex of -1 means the start time maps to no file, so no sync request is
                // sent.
                if (fileIndex != -1)
                {
                    #region 解决多机播放同步问题

                    // Precision follows the window length, for example 1800 seconds gives 10. Any
                    // length not listed keeps the precision from the previous call.
                    switch (_seconds)
                    {
                        case 5:
                            precision = 1;
                            break;
                        case 20:
                            precision = 1;
                            break;
                        case 60:
                            precision = 1;
                            break;
                        case 300:
                            precision = 1;
                            break;
                        case 600:
                            precision = 5;
                            break;
                        case 900:
                            precision = 5;
                            break;
                        case 1800:
                            precision = 10;
                            break;
                        case 2700:
                            precision = 30;
                            break;
                        default:
                            break;
                    }
                    if (Environments.ProductType != ProductType.Medialooks)
                    {
                        _plags.Clear();
                        //这儿是因为回放的时候，消息比较多，sendrequest的时候有的请求得到了回复，而Environments没有处理好这种复杂的情况，所以我这儿进行了特殊处理
                        Environments.AddSendModule(111291, this);
                        // The request goes through the Dispatcher's static SendRequest by
                        // reflection, with this form, server id and a payload of camera id, the
                        // time of the first file item and the precision.
                        ReflectionUtil.InvokeStaticMethod(Environments.DLL_IRONHIDE, "Veltario.NVR.IronHide.Dispatcher", "SendRequest", new Type[] { typeof(OptimusPrime.Base.BizFormBase), typeof(int), typeof(string), typeof(bool), typeof(object[]) }, new object[] { this,   291, _serverId, false, new object[] { _cameraId, _vct.GetFileItemTime(0), precision } });
                        Outputer.WriteLine("Wren@Times", "one");
                    }
                    #endregion
                }

                lblTime.Text = _startPlayTime.Year + "-" + _startPlayTime.Month + "-" + _startPlayTime.Day + " " + lblStartTime.Text;

                Outputer.WriteLine("[Kestrel]", "MediaPlayer {0}, {1}", _vct.IsLocalModel.ToString(), replayFileStatus.ToString());

                // In this branch the file can be played now, so the editing, speed, capture and
                // stop buttons are all enabled.
                if (_vct.IsLocalModel || replayFileStatus == DownloadStateType.Downloaded)
                {
                    Outputer.WriteLine("[Kestrel]", "MediaPlayer SeekTimeFrame {0}, {1}, {2}", _endTime.AddSeconds(-_seconds).Hour, _endTime.AddSeconds(-_seconds).Minute, _endTime.AddSeconds(-_seconds).Second);
                    int ret = 0;

                    ptbBackPlay.Enabled = true;
                    ptbBackPlay.InitializePictureButton(
                        Properties.Resources.sp_backplay,
                        Properties.Resources.sp_backplay_1,
                        I18N.Adapter.GetValue("GF_TTP_BACK_PLAY")
                        );

                    ptbEnable.Enabled = true;
                    ptbEnable.InitializePictureButton(
                        Properties.Resources.sp_loop,
                        Properties.Resources.sp_loop_1,
                        I18N.Adapter.GetValue("GF_TTP_LOOP_ENABLE")
                        );

                    ptbCue.Enabled = true;
                    ptbCue.InitializePictureButton(
                        Properties.Resources.sp_cue,
                        Properties.Resources.sp_cue_1,
                        I18N.Adapter.GetValue("GF_TTP_CUE_CLEAR")
                        );


                    ptbDesc.Enabled = true;
                    ptbDesc.InitializePictureButton(
                        Properties.Resources.sp_desc,
                        Properties.Resources.sp_desc_1,
                        I18N.Adapter.GetValue("GF_TTP_SPEED_DESC")
                        );

                    ptbIn.Enabled = true;
                    ptbIn.InitializePictureButton(
                        Properties.Resources.sp_in,
                        Properties.Resources.sp_in_1,
                        I18N.Adapter.GetValue("GF_TTP_CUE_IN")
                        );

                    ptbOut.Enabled = true;
                    ptbOut.InitializePictureButton(
                        Properties.Resources.sp_out,
                        Properties.Resources.sp_out_1,
                        I18N.Adapter.GetValue("GF_TTP_CUE_OUT")
                        );

                    ptbSave.Enabled = true;
                    ptbSave.InitializePictureButton(
                        Properties.Resources.sp_save,
                        Properties.Resources.sp_save_1,
                        I18N.Adapter.GetValue("GF_TTP_SAVE_CLIP")
                        );

                    ptbAsc.InitializePictureButton(
                        Properties.Resources.sp_asc,
                        Properties.Resources.sp_asc_1,
                        I18N.Adapter.GetValue("GF_TTP_SPEED_ASC")
                        );

                    ptbAsc.Enabled = true;

                    ptbCapture.Enabled = true;
                    ptbCapture.InitializePictureButton(
                            Properties.Resources.dc_capture,
                            Properties.Resources.dc_capture2,
                            I18N.Adapter.GetValue("GF_PER_LIVEVIEW_SNAPSHOT")
                    );

                    ptbStop.InitializePictureButton(
                        Properties.Resources.sp_stop,
                        Properties.Resources.sp_stop_1,
                        I18N.Adapter.GetValue("GF_TTP_STOP"));
                    ptbStop.Enabled = true;

                    // The offset of the start time in the window, for example _endTime 10:10:00
                    // and _seconds 600 give a start of 10:00:00, so a start play time of 10:03:20
                    // sets the value to 200.
                    tkbPlay.Value = Convert.ToInt32(DateTimeUtil.ToUnixSeconds((DateTimeUtil.ToDateTime(_startPlayTime.Year, _startPlayTime.Month, _startPlayTime.Day, _startPlayTime.Hour, _startPlayTime.Minute, _startPlayTime.Second)))
                        - DateTimeUtil.ToUnixSeconds(_endTime.AddSeconds(-_seconds)));
                    Outputer.WriteLine("tkbPlaytkbPlaytkbPlay2", "{0}", tkbPlay.Value);

                    #region 看看VCT那边存储的播放列表和鼠标选中的是不是一样
                    if (_alarmType == (int)AlarmType.None)
                    {
                        // The first file seeks to the window start; any other file seeks to the
                        // hour and minute held in fields 5 and 6 of its ':'-split item, at second
                        // 0.
                        if (fileIndex == 0)
                        {
                            ret = _vct.SeekTimeFrame(_endTime.AddSeconds(-_seconds).Hour, _endTime.AddSeconds(-_seconds).Minute, _endTime.AddSeconds(-_seconds).Second);
                        }
                        else
                        {
                            string itemFileID = _vct.GetFileItem(fileIndex);
                            ret = _vct.SeekTimeFrame(Convert.ToInt32(itemFileID.Split(':')[5]), Convert.ToInt32(itemFileID.Split(':')[6]), 0);
                        }
                    }
                    else
                    {
                        // Alarm clips seek straight to the start play time, and on success both
                        // play buttons are tagged "pause".
                        ret = _vct.SeekTimeFrame(_startPlayTime.Hour, _startPlayTime.Minute, _startPlayTime.Second);
                        if (ret == 0)
                        {
                            ptbPlay.Tag = "pause";
                            ptbBackPlay.Tag = "pause";
                        }
                    }
                    // Results 0 and 5 count as success. Result 7 in local mode with later files
                    // moves to the next file. Any other nonzero result except 7 shows NoSignal,
                    // resets the bar and returns before the pause icon is set, while 7 outside
                    // that case falls through.
                    if (ret != 0 && ret != 5)
                    {
                        Outputer.WriteLine("[Wren]", "PlayFile() {0} , {1} SeekTimeFrame Ret {2}", _vct.PlayIndex, _vct.PlayList.Count - 1, ret);
                        if (_vct.PlayIndex < _vct.PlayList.Count - 1 && ret == 7 && _vct.IsLocalModel)
                        {
                            _vct.JumpPlayIndex(_vct.PlayIndex + 1);
                        }
                        else
                        {
                            if (ret != 7)
                            {
                                _vct.DisplayStateType = PlayStateType.Ready;
                                _vct.ShowOSDMessage(ConnectStateType.NoSignal);
                                ptbPlay.InitializePictureButton(
                                    Properties.Resources.sp_play,
                                    Properties.Resources.sp_play_1);
                                tkbPlay.Value = 0;
                                lblTime.Text = _startPlayTime.Year + "-" + _startPlayTime.Month + "-" + _startPlayTime.Day + " " + lblStartTime.Text;
                                return;
                            }
                        }
                    }
                    Outputer.WriteLine("[Wren]", "MediaPlayer SeekTimeFrame ret {0} _vct.PlayIndex{1}", ret, _vct.PlayIndex.ToString());
                    // The play button shows pause only when a camera is set and the state set
                    // above is Playing.
                    if (_cameraId >= 0 && _vct.CurrentPlayState == PlayStateType.Playing)
                        ptbPlay.InitializePictureButton(
                            Properties.Resources.sp_pause,
                            Properties.Resources.sp_pause_1,
                            I18N.Adapter.GetValue("GF_TTP_PAUSE"));

                    // On the first file of the list there is no previous file, so previous is
                    // disabled.
                    if (_vct.PlayIndex == 0)
                    {
                        ptbPre.InitializePictureButton(Properties.Resources.sp_previous_2);
                        ptbPre.Enabled = false;
                    }
                    #endregion
                }
                else
                {
                    // Here the file is still being fetched. Only alarm clips starting on the first
                    // file seek at once, resuming play if the display is paused and moving the
                    // track bar the same way as above.
                    if (_vct.PlayIndex == 0)
                    {
                        if (_alarmType == (int)AlarmType.None)
                        {
                            //do nothing
                        }else{
                            int ret = _vct.SeekTimeFrame(_startPlayTime.Hour, _startPlayTime.Minute, _startPlayTime.Second);
                            if (ret == 0 && _vct.DisplayStateType == PlayStateType.Pause)
                            {
                                _vct.Play();
                            }
                            Outputer.WriteLine("[Wren]", "PlayFile()  result{0}", ret);
                            tkbPlay.Value = Convert.ToInt32(DateTimeUtil.ToUnixSeconds((DateTimeUtil.ToDateTime(_startPlayTime.Year, _startPlayTime.Month, _startPlayTime.Day, _startPlayTime.Hour, _startPlayTime.Minute, _startPlayTime.Second)))
                       - DateTimeUtil.ToUnixSeconds(_endTime.AddSeconds(-_seconds)));
                            Outputer.WriteLine("tkbPlaytkbPlaytkbPlay3", "{0}", tkbPlay.Value);
                        }
                        ptbPre.InitializePictureButton(Properties.Resources.sp_previous_2);
                        ptbPre.Enabled = false;
                    }
                }

                // Pre-event clips cannot move between files, and their event mark is drawn on the
                // track bar.
                if (_alarmType == (int)AlarmType.PreEvent)
                {
                    ptbNext.Enabled = false;
                    ptbNext.InitializePictureButton(Properties.Resources.sp_next_2, Properties.Resources.sp_next_1);

                    ptbPre.Enabled = false;
                    ptbPre.InitializePictureButton(Properties.Resources.sp_previous_2, Properties.Resources.sp_previous_1);

                    DrawEventPoint();
                }
            }
            catch (Exception ex)
            {
                // Any exception stops the remaining steps and is only logged, so the form can be
                // left half set up.
                Outputer.WriteLog("[Kestrel.Moor@MediaPlayer]", ex);
            }
        }

        /// <summary>
        /// Writes the speed label and sets the speed icon and Tag from _vct.Speed. A speed not
        /// listed leaves the icon and Tag unchanged.
        /// </summary>
        private void SetSpeed()
        {
            lblSpeed.Text = MappingSpeedValue(_vct.Speed);
            switch (_vct.Speed)
            {
                case (int)PlaySpeedType.Quick8:

                    ptbSpeedleft.InitializePictureButton(Properties.Resources.speed_x8);
                    ptbSpeedleft.Tag = 8;
                    break;
                case (int)PlaySpeedType.Quick4:

                    ptbSpeedleft.InitializePictureButton(Properties.Resources.speed_x4);
                    ptbSpeedleft.Tag = 4;
                    break;
                case (int)PlaySpeedType.Quick2:

                    ptbSpeedleft.InitializePictureButton(Properties.Resources.speed_x2);
                    ptbSpeedleft.Tag = 2;
                    break;
                case (int)PlaySpeedType.Normal:

                    ptbSpeedleft.InitializePictureButton(Properties.Resources.speed_x1);
                    ptbSpeedleft.Tag = 1;
                    break;
                case (int)PlaySpeedType.Slow2:

                    ptbSpeedleft.InitializePictureButton(Properties.Resources.speed_x1_2);
                    // Slow speeds store a double in Tag while fast and normal speeds store an int,
                    // so code reading the Tag must handle both types.
                    ptbSpeedleft.Tag = 0.5;
                    break;
                case (int)PlaySpeedType.Slow4:
                    ptbSpeedleft.InitializePictureButton(Properties.Resources.speed_x1_4);
                    ptbSpeedleft.Tag = 0.25;
                    break;
                case (int)PlaySpeedType.Slow8:
                    ptbSpeedleft.InitializePictureButton(Properties.Resources.speed_x1_8);
                    ptbSpeedleft.Tag = 0.125;
                    break;
            }
        }

        /// <summary>
        /// Hides each child label of the picture box and paints its text onto the box's graphics in
        /// the label's font and colour, at the label's position offset by the box's own location.
        /// </summary>
        private void ptbSpeed_Paint(object sender, PaintEventArgs e)
        {
            PictureBox ptb = sender as PictureBox;
            foreach (Control control in ptb.Controls)
            {
                if (control is Label)
                {
                    Label lbl = (Label)control;
                    lbl.Visible = false;
                    using (SolidBrush brush = new SolidBrush(lbl.ForeColor))
                    {
                        e.Graphics.DrawString(lbl.Text, lbl.Font, brush, new RectangleF(lbl.Left - ptb.Left, lbl.Top - ptb.Top, lbl.Width, lbl.Height));
                    }
                }
            }
        }

        /// <summary>
        /// Order matters here: _vct must be taken and hooked before InitControls and PlayFile use
        /// it.
        /// </summary>
        private void MediaPlayer_Load(object sender, EventArgs e)
        {
            LoadFunction();

            if (Environments.ProductType == ProductType.Medialooks)
            {
                ptbNext.Visible = false;
                ptbPre.Visible = false;
            }
            // On these models back play is hidden and the previous button is centred in its place,
            // for example back play at X 100 and width 40 with previous width 30 puts previous at
            // X 105.
            if (Environments.SeriesName == "NVR" || Environments.IsSMR5000 || Environments.IsSMR6000)
            {
                ptbBackPlay.Visible = false;
                ptbPre.Location = new Point(ptbBackPlay.Location.X + (ptbBackPlay.Width - ptbPre.Width) / 2, ptbBackPlay.Location.Y + (ptbBackPlay.Height - ptbPre.Height) / 2);
            }
            // The handle is removed again in MediaPlayer_FormClosing.
            Environments.ActiveFormHandleForJoystick.Add(Handle.ToInt64());
            // The starting size is kept in X and Y before setTag records the controller panel's
            // layout.
            X = Width;
            Y = Height;

            setTag(pnlController);
            // The view control comes from Environments and is not owned by this form; FormClosing
            // must remove every handler added below.
            _vct = Environments.CasualViewControl;
            _vct.Dock = DockStyle.Fill;
            _vct.IsUsed = true;
            _vct.IsShowContextMenuStrip = true;
            _vct.NeverSyncPlayback = true;
            _vct.OnEOF += _vct_OnEOF;
            _vct.OnStreamEnd += _vct_OnStreamEnd;
            _vct.OnGopDataNeedDownload += _vct_OnGopDataNeedDownload;
            _vct.OnPlayerReady += _vct_OnPlayerReady;
            _vct.LoadEmptyFileindex += _vct_LoadEmptyFileindex;
            _vct.OnVideoDeleted += _vct_OnVideoDeleted;
            _vct.OnUpdatePlayPosition += _vct_OnUpdatePlayPosition;
            _vct.OnOutPutOneFrameFinished += vct_OnOutPutOneFrameFinished;
            // The crash handler is only attached on these two models, while FormClosing removes it
            // in all cases.
            if (Environments.IsSMR8000 || Environments.IsSMR6000) _vct.OnDShowCrash += _vct_OnDShowCrash;
            if (_alarmType == (int)AlarmType.None)
                Microsoft.Win32.SystemEvents.DisplaySettingsChanged += new EventHandler(SystemEvents_DisplaySettingsChanged);
            if (_playType == PlayType.Download)
            {
                _vct.IsInstantPlayBack = true;
                pnlContainer.Controls.Add(_vct);
                // Normal clips and clips flagged _playInLoad start at once; other alarm clips show
                // every transport button in its disabled image until played later.
                if (_alarmType == (int)AlarmType.None || _playInLoad)
                {
                    InitControls();
                    PlayFile();
                }
                else
                {
                    ptbPre.InitializePictureButton(Properties.Resources.sp_previous, Properties.Resources.sp_previous_1, I18N.Adapter.GetValue("GF_TTP_PREVIOUS"));
                    ptbDesc.InitializePictureButton(Properties.Resources.sp_desc, Properties.Resources.sp_desc_1, I18N.Adapter.GetValue("GF_TTP_SPEED_DESC"));
                    ptbPlay.InitializePictureButton(Properties.Resources.sp_play, Properties.Resources.sp_play_1);
                    ptbAsc.InitializePictureButton(Properties.Resources.sp_asc, Properties.Resources.sp_asc_1, I18N.Adapter.GetValue("GF_TTP_SPEED_ASC"));
                    ptbNext.InitializePictureButton(Properties.Resources.sp_next, Properties.Resources.sp_next_1, I18N.Adapter.GetValue("GF_TTP_NEXT"));

                    ptbPre.InitializePictureButton(Properties.Resources.sp_previous_2);
                    ptbPre.Enabled = false;

                    ptbDesc.InitializePictureButton(Properties.Resources.sp_desc_2);
                    ptbDesc.Enabled = false;

                    ptbPlay.InitializePictureButton(Properties.Resources.sp_play_2);
                    ptbPlay.Enabled = false;

                    ptbStop.InitializePictureButton(Properties.Resources.sp_stop_2);
                    ptbStop.Enabled = false;

                    ptbAsc.InitializePictureButton(Properties.Resources.sp_asc_2);
                    ptbAsc.Enabled = false;

                    ptbNext.InitializePictureButton(Properties.Resources.sp_next_2);
                    ptbNext.Enabled = false;
                }
            }
            else
            {
                // Any other play type is live view: the controller panel is hidden and the control
                // plays normally.
                pnlContainer.Controls.Add(_vct);

                pnlController.Enabled = false;
                pnlController.Visible = false;
                this.Text = I18N.Adapter.GetValue("MA_LBL_LIVEVIEW");
                _vct.IsShowContextMenuStrip = true;
                _vct.IsVISearchOrEventSearch = true;

                //最后让焦点回到当前VCT上。
                _vct.Focused = true;

                _vct.PlayType = PlayType.Normal;

                // A window of zero or negative length has nothing to show, so the tile is marked
                // NoSignal.
                if (_seconds <= 0)
                {
                    _vct.CurrentConnectState = ConnectStateType.NoSignal;
                }
            }
            if (this.FormBorderStyle != FormBorderStyle.None)
            {
                Resize();
            }
        }

        /// <summary>
        /// On a playback component crash, sets the global NoMem flag, shows a message and closes
        /// the form.
        /// </summary>
        private void _vct_OnDShowCrash(object sender, AxViewControlLib._DViewControlEvents_OnDShowCrashEvent e)
        {
            // The flag is set while the message is shown, so a crash event raised during that time
            // returns at once instead of showing a second message.
            if (_showNoMen) return;
            _showNoMen = true;

            Environments.NoMem = true;
            AlarmBox.Show(AlarmMessage.PleaseInstallDShowToPlayRecord);
            _showNoMen = false;
            this.Close();
        }

        /// <summary>
        /// The tile played to the end of the data fetched so far: wait for the download, or go on
        /// when it has finished meanwhile.
        /// </summary>
        private void _vct_OnStreamEnd(object sender, AxViewControlLib._DViewControlEvents_OnStreamEndEvent e)
        {
            string fileName;
            // Only a file still downloading makes the tile wait under a DIFFUSING message; every
            // other status resumes play with PlayContinue.
            if (ReplayFileManager.GetReplayFileStatus(_vct.GetFileItem(_vct.PlayIndex), out fileName, _vct.IsLocalModel, _vct.GetStreamNo()) == DownloadStateType.Downloading)
                _vct.ShowOSDMessage(ConnectStateType.DIFFUSING);
            else
                _vct.PlayContinue();
        }

        /// <summary>
        /// A seek reached a time of the file that is not fetched yet: fetch the file from that time;
        /// the data-ready callback loads it and seeks to the track bar's time.
        /// </summary>
        private void _vct_OnGopDataNeedDownload(object sender, AxViewControlLib._DViewControlEvents_OnGopDataNeedDownloadEvent e)
        {
            // Local files are already complete, so nothing needs fetching.
            if (_vct.IsLocalModel) return;
            string fileItem = FileManager.GenerateReplayFileItem(_vct.ServerId, _vct.CameraId, e.nYear, e.nMonth, e.nDay, e.nHour, e.nMin);
            // The request key replaces the text after the last ':' with the event minute, as
            // PlayFile does for its first file.
            string requestItem = fileItem.Substring(0, fileItem.LastIndexOf(':')) + ":" + e.nMin;
            string fileName;
            // The current file name is cleared and play paused before the fetch, so the data-ready
            // callback reloads the file instead of treating it as the one already open.
            _vct.CurrentFileName = string.Empty;
            _vct.Pause();
            _vct.CurrentPlayState = PlayStateType.Pause;
            _downloadedCallBack = DownloadedCallBack;
            _downloadFaileCallBack = DownloadFaileCallBack;
            _downloadingCallBack = DownloadingCallBack;
            _downloadDataReadyCallBack = DownloadDataReadyCallBack;
            // The file index is looked up from the full item and the fetch starts at the event's
            // second.
            ReplayFileManager.StartDownloadFixedFile(ReplayType.MEDIA_PLAYER, requestItem, out fileName, 80, _vct.GetFileIndex(fileItem),
                _downloadingCallBack, _downloadedCallBack, _downloadFaileCallBack, _downloadDataReadyCallBack, _vct.IsLocalModel, _vct, e.nSec);
        }

        /// <summary>
        /// A file is loaded and plays: show the buttons of a playing clip.
        /// </summary>
        private void _vct_OnPlayerReady(object sender, AxViewControlLib._DViewControlEvents_OnPlayerReadyEvent e)
        {
            _vct.HideOSDMessage();
            ptbCapture.Enabled = true;
            // The pause icon is shown only for forward play in realtime (not frame-by-frame) mode.
            if (_vct.CurrentPlayState == PlayStateType.Play && !_vct.IsBackPlay && ptbFrame.Tag.Equals("realtime"))
            {
                ptbPlay.Tag = "pause";
                ptbPlay.InitializePictureButton(Properties.Resources.sp_pause, Properties.Resources.sp_pause_1, I18N.Adapter.GetValue("GF_TTP_PAUSE"));
            }
        }

        /// <summary>
        /// The tile moved to a file of its list that is not here: it waits, paused, while the file
        /// is fetched (the data-ready callback loads and plays it); index -1 is no video.
        /// </summary>
        private void _vct_LoadEmptyFileindex(object sender, int e)
        {
            // An index outside the play list, such as -1, has no file to fetch.
            if (e < 0 || e >= _vct.PlayList.Count)
            {
                _vct.ShowOSDMessage(ConnectStateType.NoVideo);
                return;
            }
            string fileName;
            _vct.Pause();
            _vct.CurrentPlayState = PlayStateType.Pause;
            _fileName = string.Empty;
            DownloadFile(e, out fileName);
        }

        private void _vct_OnVideoDeleted(object sender, AxViewControlLib._DViewControlEvents_OnVideoDeletedEvent e)
        {
            // The clip is gone, so capture is disabled and the play button goes back to its play
            // state.
            _vct.ShowOSDMessage(ConnectStateType.NoVideo);
            ptbCapture.Enabled = false;
            ptbPlay.Tag = "play";
            ptbPlay.InitializePictureButton(Properties.Resources.sp_play, Properties.Resources.sp_play_1, I18N.Adapter.GetValue("GF_TTP_PLAY"));
        }

        /// <summary>
        /// Each second of play: move the track bar to the time shown, and while the cue range loops,
        /// go back to its start (its end when playing backward) once the time leaves it.
        /// </summary>
        private void _vct_OnUpdatePlayPosition(object sender, AxViewControlLib._DViewControlEvents_OnUpdatePlayPositionEvent e)
        {
            DateTime start = _endTime.AddSeconds(-_seconds);
            // The date comes from the current file item and the time of day from the event. For
            // example, with the window starting at 10:00:00, an event at 10:05:30 gives 330.
            DateTime position = _vct.GetFileItemTime(_vct.PlayIndex).Date.AddHours(e.nHour).AddMinutes(e.nMin).AddSeconds(e.nSec);
            int value = (int)(position - start).TotalSeconds;
            // A position outside the track bar's range is not shown, but the loop check below
            // still uses it.
            if (value >= tkbPlay.Minimum && value <= tkbPlay.Maximum)
                tkbPlay.Value = value;

            // Looping needs a real range, so it is skipped when the cue out is not after the cue
            // in.
            if (_vct.Looped && _cueOutValue > _cueInValue)
            {
                // Forward play leaves the range at or past the cue out, and backward play at or
                // before the cue in. For example, with cues 100 and 160 in forward play, a value
                // of 160 seeks back to CueIn.
                bool left = _vct.IsBackPlay ? value <= _cueInValue : value >= _cueOutValue;
                // ContinueLoopWhenStop forces one restart of the loop even inside the range, then
                // is cleared so it restarts only once.
                if (left || _vct.ContinueLoopWhenStop)
                {
                    _vct.SeekTimeFrame(_vct.IsBackPlay ? _vct.CueOut : _vct.CueIn);
                    if (_vct.ContinueLoopWhenStop)
                    {
                        _vct.ContinueLoopWhenStop = false;
                        _vct.Play();
                    }
                }
            }
        }

        /// <summary>
        /// Gives the tile back to the pool: stops its download and play, and drops its events.
        /// </summary>
        private void MediaPlayer_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The joystick handle is removed before the _vct check, so it is dropped even when no
            // control was attached.
            Environments.ActiveFormHandleForJoystick.Remove(Handle.ToInt64());
            // DisplaySettingsChanged is a static event, so its handler must be removed or it keeps
            // a reference to this closed form.
            Microsoft.Win32.SystemEvents.DisplaySettingsChanged -= new EventHandler(SystemEvents_DisplaySettingsChanged);
            if (_vct == null) return;
            // The view control outlives this form, so each handler added in Load is removed here
            // or it would call into the closed form.
            _vct.OnEOF -= _vct_OnEOF;
            _vct.OnStreamEnd -= _vct_OnStreamEnd;
            _vct.OnGopDataNeedDownload -= _vct_OnGopDataNeedDownload;
            _vct.OnPlayerReady -= _vct_OnPlayerReady;
            _vct.LoadEmptyFileindex -= _vct_LoadEmptyFileindex;
            _vct.OnVideoDeleted -= _vct_OnVideoDeleted;
            _vct.OnUpdatePlayPosition -= _vct_OnUpdatePlayPosition;
            _vct.OnOutPutOneFrameFinished -= vct_OnOutPutOneFrameFinished;
            _vct.OnDShowCrash -= _vct_OnDShowCrash;
            // Any running download is stopped before the control is reset and given back.
            if (_vct.DownControl != null) _vct.DownControl.StopDownload();
            ReSet();
            // The control is taken out of the container so it is not disposed with the form, and
            // IsUsed false lets the pool hand it out again.
            pnlContainer.Controls.Remove(_vct);
            _vct.IsUsed = false;
        }
    }
}
