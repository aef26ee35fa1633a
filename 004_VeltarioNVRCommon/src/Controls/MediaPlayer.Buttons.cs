/*
 * Event handlers for the playback control bar: stepping to the previous or next entry of the play
 * list, raising or lowering the speed or picking it from a list, placing cue-in and cue-out marks
 * on the tkbPlay trackbar and looping between them, exporting the marked clip, taking a snapshot
 * and reporting a file's download state. State is shared through _vct (PlayList, PlayIndex, Speed,
 * CueIn, CueOut, Looped, CurrentPlayState) and through the fields _cueState, _cueInValue,
 * _cueOutValue and _ptbEnableState. The cue buttons set _cueState before driving the trackbar's
 * mouse methods, and tkbPlay_AfterSetCuePoint reads _cueState to decide whether the trackbar value
 * becomes the cue-in or the cue-out point. Looping can only be switched on once both points exist,
 * and while it is on the cue buttons only show a message.
 */
using System;
using System.Windows.Forms;

using Veltario.NVR.Common.Biz;
using Veltario.NVR.Common.Utility;
using Veltario.NVR.CommonLibrary.Biz;
using Veltario.NVR.CoreType.Enums;
using Veltario.NVR.CommonLibrary.Event;
using Veltario.NVR.CommonLibrary.Utility;
using Veltario.NVR.CommonLibrary.Controls;
using Veltario.NVR.I18N;


namespace Veltario.NVR.Common.Controls
{
    public partial class MediaPlayer : ModuleBase, ILoadLanguage
    {
        /// <summary>
        /// Steps back one entry; returns at once when PlayIndex - 1 falls outside the play list, so
        /// on the first entry nothing happens.
        /// </summary>
        private void ptbPre_Click(object sender, EventArgs e)
        {
            if ((_vct.PlayIndex - 1 < 0) || (_vct.PlayIndex - 1) >= _vct.PlayList.Count)
                return;
            int index = 0;
            // In local mode, entries without recorded video are skipped by searching downward;
            // otherwise the entry just before is taken as is.
            if (_vct.IsLocalModel)
            {
                index = GetHaveVideoIndex(_vct.PlayIndex - 1, OrderType.DESC);
            }
            else {
                index = _vct.PlayIndex - 1;
            }
            // A negative index means the search found no earlier entry with video, so the position
            // is left unchanged.
            if (index < 0)
                return;
            // The file item is a colon-separated string whose fields 5 and 6 are read as hour and
            // minute; fewer fields would throw here.
            string tmp_str = _vct.GetFileItem(index);
            string[] tmp_strArray = tmp_str.Split(':');
            // The trackbar value is the number of seconds from the window start (_endTime minus
            // _seconds) to that hour and minute on _endTime's day. Example: _endTime at 18:00:00
            // with _seconds 3600 gives a start of 17:00:00, and an item with hour 17 and minute 30
            // sets the value to 1800.
            this.tkbPlay.Value = Convert.ToInt32(DateTimeUtil.ToUnixSeconds(DateTimeUtil.ToDateTime(_endTime.Year, _endTime.Month, _endTime.Day,
                Convert.ToInt32(tmp_strArray[5]), Convert.ToInt32(tmp_strArray[6]), 0)) - DateTimeUtil.ToUnixSeconds(_endTime.AddSeconds(-this._seconds)));

            // The label takes its date from _startPlayTime and its time from the item, with the
            // seconds always shown as 00.
            this.lblTime.Text = _startPlayTime.ToString("yyyy-MM-dd") + " " + string.Format("{0}:{1}:{2}", StringUtil.PadLeft(tmp_strArray[5]), StringUtil.PadLeft(tmp_strArray[6]), "00");
            // The scroll handler is called directly so the seek logic runs as if the user had
            // dragged the thumb.
            this.tkbPlay_Scroll(this.tkbPlay, new EventArgs());

            // Index 0 is the first entry: playback is paused and Previous is greyed out and
            // disabled, while Next is re-enabled.
            if (index == 0)
            {
                _vct.CurrentPlayState = PlayStateType.PAUSE;
                this.ptbPre.InitializePictureButton(global::Veltario.NVR.Common.Properties.Resources.sp_previous_2);
                this.ptbPre.Enabled = false;
                this.ptbNext.InitializePictureButton(global::Veltario.NVR.Common.Properties.Resources.sp_next);
                this.ptbNext.Enabled = true;
            }
            else
            {
                // Any other entry restores both buttons with their normal and hover images and
                // localized tooltips.
                this.ptbPre.InitializePictureButton(global::Veltario.NVR.Common.Properties.Resources.sp_previous, global::Veltario.NVR.Common.Properties.Resources.sp_previous_1, I18N.Adapter.GetValue("GF_TTP_PREVIOUS"));
                this.ptbNext.InitializePictureButton(global::Veltario.NVR.Common.Properties.Resources.sp_next, global::Veltario.NVR.Common.Properties.Resources.sp_next_1, I18N.Adapter.GetValue("GF_TTP_NEXT"));
                this.ptbPre.Enabled = true;
                this.ptbNext.Enabled = true;
            }
        }
        /// <summary>
        /// 取得有視頻數據的數組下標
        /// </summary>
        public int GetHaveVideoIndex(int index,OrderType ot)
        {
            // Returns index itself when _vct reports video for it; otherwise steps one place in
            // the direction of ot and calls itself again, returning -1 once the step leaves the
            // list or when index starts out of range. Example: a list of 5, index 2, DESC, with no
            // video at 2 or 1 but video at 0, returns 0. Recursion depth can reach the list
            // length.
            int haveIndex=0;
            try
            {
                if (index < _vct.PlayList.Count && index >= 0)
                {
                    if (_vct.JudgeFileListExist(index))
                    {
                        haveIndex = index;
                    }
                    else
                    {
                        if (ot == OrderType.ASC)
                        {
                            index++;
                        }
                        else
                        {
                            index--;
                        }
                        if (index < 0 || index >= _vct.PlayList.Count)
                        {
                            haveIndex = -1;
                        }
                        else {
                            haveIndex = GetHaveVideoIndex(index,ot);
                        }
                    }
                }
                else
                {
                    haveIndex = -1;
                }
            }
            catch (Exception ex) {
                // Any exception is logged and turned into -1, which callers treat the same as
                // finding nothing.
                Outputer.WriteLog("Jane.Roe@MediaPlayer", ex);
                haveIndex=-1;
            }
            return haveIndex;
        }
        /// <summary>
        /// Mirror of ptbPre_Click going forward: out-of-range targets return early, and local mode
        /// searches upward for an entry with video.
        /// </summary>
        private void ptbNext_Click(object sender, EventArgs e)
        {
            if ((_vct.PlayIndex + 1 < 0) || (_vct.PlayIndex + 1) >= _vct.PlayList.Count)
                return;

            int index = 0;
            if (_vct.IsLocalModel)
            {
                index = GetHaveVideoIndex(_vct.PlayIndex + 1, OrderType.ASC);
            }
            else {
                index = _vct.PlayIndex + 1;

            }
            if (index < 0)
                return;
            string tmp_str = _vct.GetFileItem(index);
            string[] tmp_strArray = tmp_str.Split(':');
            this.tkbPlay.Value = Convert.ToInt32(DateTimeUtil.ToUnixSeconds(DateTimeUtil.ToDateTime(_endTime.Year, _endTime.Month, _endTime.Day,
                Convert.ToInt32(tmp_strArray[5]), Convert.ToInt32(tmp_strArray[6]), 0)) - DateTimeUtil.ToUnixSeconds(_endTime.AddSeconds(-this._seconds)));

            this.lblTime.Text = _startPlayTime.ToString("yyyy-MM-dd") + " " + string.Format("{0}:{1}:{2}", StringUtil.PadLeft(tmp_strArray[5]), StringUtil.PadLeft(tmp_strArray[6]), "00");
            this.tkbPlay_Scroll(this.tkbPlay, new EventArgs());

            // This test reads _vct.PlayIndex as it stands after the scroll handler has run, not
            // the local index.
            if (_vct.PlayIndex > 0)
            {
                this.ptbNext.InitializePictureButton(global::Veltario.NVR.Common.Properties.Resources.sp_next_1);
                this.ptbNext.Enabled = true;
            }
            else
            {
                this.ptbNext.InitializePictureButton(global::Veltario.NVR.Common.Properties.Resources.sp_next, global::Veltario.NVR.Common.Properties.Resources.sp_next_1, I18N.Adapter.GetValue("GF_TTP_NEXT"));
                this.ptbPre.InitializePictureButton(global::Veltario.NVR.Common.Properties.Resources.sp_previous, global::Veltario.NVR.Common.Properties.Resources.sp_previous_1, I18N.Adapter.GetValue("GF_TTP_PREVIOUS"));
                this.ptbNext.Enabled = true;
                this.ptbPre.Enabled = true;
            }

            // Runs after the block above, so on the last entry it overrides that state and leaves
            // Next greyed out and disabled.
            if (index == _vct.PlayList.Count - 1)
            {
                this.ptbNext.InitializePictureButton(global::Veltario.NVR.Common.Properties.Resources.sp_next_2);
                this.ptbNext.Enabled = false;
            }
        }

        /// <summary>
        /// Despite the name, this only disables: when _alarmType is anything other than -1 both
        /// navigation buttons are greyed out and disabled, and when it is -1 they are left
        /// untouched.
        /// </summary>
        public void EnablePreAndNext()
        {
            if (_alarmType != -1)
            {
                this.ptbPre.Enabled = false;
                this.ptbPre.InitializePictureButton(global::Veltario.NVR.Common.Properties.Resources.sp_previous_2, global::Veltario.NVR.Common.Properties.Resources.sp_previous_1, I18N.Adapter.GetValue("GF_TTP_PREVIOUS"));
                this.ptbNext.Enabled = false;
                this.ptbNext.InitializePictureButton(global::Veltario.NVR.Common.Properties.Resources.sp_next_2, global::Veltario.NVR.Common.Properties.Resources.sp_next_1, I18N.Adapter.GetValue("GF_TTP_NEXT"));
            }
        }

        /// <summary>
        /// Speed is kept in the range -3 to 3. Below 3 it goes up by one and the label is refreshed
        /// via MappingSpeedValue. Example: speed 2 becomes 3, Asc is then disabled, and Desc is
        /// enabled because 3 &gt; -3. Clicking at 3 changes nothing but disables Asc again.
        /// </summary>
        private void ptbAsc_Click(object sender, EventArgs e)
        {
            EnablePreAndNext();
            int speed = _vct.Speed;
            if (speed < 3)
            {
                this.ptbAsc.Enabled = true;
                this.ptbAsc.InitializePictureButton(global::Veltario.NVR.Common.Properties.Resources.sp_asc, global::Veltario.NVR.Common.Properties.Resources.sp_asc_1, I18N.Adapter.GetValue("GF_TTP_SPEED_ASC"));
                speed += 1;
                _vct.Speed = speed;
                this.lblSpeed.Text = MappingSpeedValue(_vct.Speed);
            }
            if (speed == 3)
            {
                this.ptbAsc.Enabled = false;
                this.ptbAsc.InitializePictureButton(global::Veltario.NVR.Common.Properties.Resources.sp_asc_2);
            }
            // After any raise the speed is above -3, so this re-enables Desc whenever it had been
            // disabled at the bottom of the range.
            if (speed > -3)
            {
                this.ptbDesc.Enabled = true;
                this.ptbDesc.InitializePictureButton(global::Veltario.NVR.Common.Properties.Resources.sp_desc, global::Veltario.NVR.Common.Properties.Resources.sp_desc_1, I18N.Adapter.GetValue("GF_TTP_SPEED_DESC"));
            }
        }

        /// <summary>
        /// Mirror of ptbAsc_Click: lowers the speed by one down to -3, disables Desc on reaching -3
        /// and re-enables Asc.
        /// </summary>
        private void ptbDesc_Click(object sender, EventArgs e)
        {
            EnablePreAndNext();
            int speed = _vct.Speed;
            if (speed > -3)
            {
                this.ptbDesc.Enabled = true;
                this.ptbDesc.InitializePictureButton(global::Veltario.NVR.Common.Properties.Resources.sp_desc, global::Veltario.NVR.Common.Properties.Resources.sp_desc_1, I18N.Adapter.GetValue("GF_TTP_SPEED_DESC"));
                speed -= 1;
                _vct.Speed = speed;
                this.lblSpeed.Text = MappingSpeedValue(_vct.Speed);
            }
            if (speed == -3)
            {
                this.ptbDesc.Enabled = false;
                this.ptbDesc.InitializePictureButton(global::Veltario.NVR.Common.Properties.Resources.sp_desc_2);
            }
            if (speed < 3)
            {
                this.ptbAsc.Enabled = true;
                this.ptbAsc.InitializePictureButton(global::Veltario.NVR.Common.Properties.Resources.sp_asc, global::Veltario.NVR.Common.Properties.Resources.sp_asc_1, I18N.Adapter.GetValue("GF_TTP_SPEED_ASC"));
            }
        }

        /// <summary>
        /// While looping is on (_ptbEnableState 1) only a message box is shown, so the cue range
        /// cannot move under an active loop.
        /// </summary>
        private void ptbIn_Click(object sender, EventArgs e)
        {
            if (_ptbEnableState == 1)
            {
                AlarmBox.Show(1504);
            }
            else
            {
                // _cueState 1 tells tkbPlay_AfterSetCuePoint that the next cue point is the in
                // point; Save is enabled only for accounts holding the export permission.
                _cueState = 1;
                this.tkbPlay.EnableCueIn();
                if (Environments.LoginAccount.IsHasPermission(PermissionType.EXPORT_VIDEO))
                {
                    this.ptbSave.Enabled = true;
                }
                else
                {
                    this.ptbSave.Enabled = false;
                }

                this.tkbPlay._isLooped = false;
                decimal xValue = 0;
                // Converts the thumb's value into a pixel x inside the trackbar: the minimum maps
                // to the indent plus half the tracker width, the maximum to the mirrored position,
                // and values in between scale linearly with a half-step offset. Example: Width
                // 400, IndentWidth 10, tracker width 10, range 0 to 100, value 50 gives 15 + 49.5
                // * 380 / 100 = 203.1.
                int x = this.tkbPlay.Value - this.tkbPlay.Minimum;
                if (x == 0) xValue = (decimal)(this.tkbPlay.IndentWidth + this.tkbPlay.TrackerSize.Width / 2);
                else if (x == this.tkbPlay.Maximum - this.tkbPlay.Minimum) xValue = (decimal)(this.tkbPlay.Width - this.tkbPlay.IndentWidth - this.tkbPlay.TrackerSize.Width / 2);
                else xValue = (decimal)(this.tkbPlay.IndentWidth + this.tkbPlay.TrackerSize.Width / 2 + (x - 0.5) * (this.tkbPlay.Width - this.tkbPlay.IndentWidth - this.tkbPlay.TrackerSize.Width) / (this.tkbPlay.Maximum - this.tkbPlay.Minimum));
                int y = 5;

                // Five pixels are added before truncating, so the example above becomes 208.
                xValue = xValue + new decimal(5);
                // A synthetic press and release at that x (y = 5) makes the trackbar place the cue
                // mark at the thumb's current position; the release passes null for sender and
                // arguments.
                this.tkbPlay.OnMouseDownSlider(null, new MouseEventArgs(new MouseButtons(), 0, (int)xValue, y, 0));
                this.tkbPlay.OnMouseUpSlider(null, null);
            }
        }

        private void ptbOut_Click(object sender, EventArgs e)
        {
            // A cue-out can only be placed after a cue-in exists; an empty CueIn string only shows
            // a message.
            if (_vct.CueIn == "")
            {
                AlarmBox.Show(3112);
            }
            else
            {
                if (_ptbEnableState == 1)
                {
                    AlarmBox.Show(1504);
                }
                else
                {
                    // _cueState 2 marks the next cue point as the out point; Save and the
                    // synthetic click follow the same steps as ptbIn_Click.
                    _cueState = 2;
                    this.tkbPlay.EnableCueOut();
                    if (Environments.LoginAccount.IsHasPermission(PermissionType.EXPORT_VIDEO))
                    {
                        this.ptbSave.Enabled = true;
                    }
                    else
                    {
                        this.ptbSave.Enabled = false;
                    }

                    this.tkbPlay._isLooped = false;
                    decimal xValue = 0;
                    int x = this.tkbPlay.Value - this.tkbPlay.Minimum;
                    if (x == 0) xValue = (decimal)(this.tkbPlay.IndentWidth + this.tkbPlay.TrackerSize.Width / 2);
                    else if (x == this.tkbPlay.Maximum - this.tkbPlay.Minimum) xValue = (decimal)(this.tkbPlay.Width - this.tkbPlay.IndentWidth - this.tkbPlay.TrackerSize.Width / 2);
                    else xValue = (decimal)(this.tkbPlay.IndentWidth + this.tkbPlay.TrackerSize.Width / 2 + (x - 0.5) * (this.tkbPlay.Width - this.tkbPlay.IndentWidth - this.tkbPlay.TrackerSize.Width) / (this.tkbPlay.Maximum - this.tkbPlay.Minimum));
                    int y = 5;

                    xValue = xValue + new decimal(5);
                    this.tkbPlay.OnMouseDownSlider(null, new MouseEventArgs(new MouseButtons(), 0, (int)xValue, y, 0));
                    this.tkbPlay.OnMouseUpSlider(null, null);

                    // The comparison reads the cue fields as they stand after the synthetic click;
                    // an out point not after the in point only produces a warning.
                    if (_cueOutValue <= _cueInValue)
                    {
                        AlarmBox.Show(1506);
                    }
                }
            }
        }

        /// <summary>
        /// Toggles looping only when a real range exists: the two cue values differ and an out
        /// point is set. Switching on sets Looped on _vct and the trackbar and disables navigation;
        /// switching off restores navigation and the enable-loop image.
        /// </summary>
        private void ptbEnable_Click(object sender, EventArgs e)
        {
            if (_cueInValue != _cueOutValue && _cueOutValue != 0)
            {
                if (_ptbEnableState == 0)
                {
                    _ptbEnableState = 1;
                    _vct.Looped = true;
                    this.tkbPlay._isLooped = true;
                    this.ptbNext.Enabled = false;
                    this.ptbPre.Enabled = false;
                    this.ptbNext.InitializePictureButton(global::Veltario.NVR.Common.Properties.Resources.sp_next_2);
                    this.ptbPre.InitializePictureButton(global::Veltario.NVR.Common.Properties.Resources.sp_previous_2);
                    this.ptbEnable.InitializePictureButton(global::Veltario.NVR.Common.Properties.Resources.sp_disloop, global::Veltario.NVR.Common.Properties.Resources.sp_disloop_1, I18N.Adapter.GetValue("GF_TTP_LOOP_DISABLE"));
                }
                else
                {
                    _ptbEnableState = 0;
                    _vct.Looped = false;
                    this.tkbPlay._isLooped = false;
                    this.ptbNext.Enabled = true;
                    this.ptbPre.Enabled = true;
                    this.ptbNext.InitializePictureButton(global::Veltario.NVR.Common.Properties.Resources.sp_next, global::Veltario.NVR.Common.Properties.Resources.sp_next_1, I18N.Adapter.GetValue("GF_TTP_NEXT"));
                    this.ptbPre.InitializePictureButton(global::Veltario.NVR.Common.Properties.Resources.sp_previous, global::Veltario.NVR.Common.Properties.Resources.sp_previous_1, I18N.Adapter.GetValue("GF_TTP_PREVIOUS"));
                    this.ptbEnable.InitializePictureButton(global::Veltario.NVR.Common.Properties.Resources.sp_loop, global::Veltario.NVR.Common.Properties.Resources.sp_loop_1, I18N.Adapter.GetValue("GF_TTP_ENABLE_LOOP"));
                }

                // Only when looping has just been switched on and playback is not paused: the play
                // and back-play buttons are reset according to IsBackPlay, then Play is called and
                // playback seeks to the CueIn time.
                if (_vct.CurrentPlayState != PlayStateType.PAUSE && _ptbEnableState == 1)
                {
                    if (!_vct.IsBackPlay)
                    {
                        this.ptbPlay.Tag = "pause";
                        this.ptbPlay.InitializePictureButton(global::Veltario.NVR.Common.Properties.Resources.sp_pause, global::Veltario.NVR.Common.Properties.Resources.sp_pause_1, I18N.Adapter.GetValue("GF_TTP_PAUSE"));
                        this.ptbBackPlay.Tag = "pause";
                        this.ptbBackPlay.Enabled = true;
                        this.ptbBackPlay.InitializePictureButton(global::Veltario.NVR.Common.Properties.Resources.sp_backplay, global::Veltario.NVR.Common.Properties.Resources.sp_backplay_1, I18N.Adapter.GetValue("GF_TTP_BACK_PLAY"));
                    }
                    else
                    {
                        this.ptbPlay.InitializePictureButton(global::Veltario.NVR.Common.Properties.Resources.sp_play, global::Veltario.NVR.Common.Properties.Resources.sp_play_1, I18N.Adapter.GetValue("GF_TTP_PLAY"));
                        this.ptbPlay.Tag = "play";
                        this.ptbBackPlay.Tag = "play";
                        this.ptbBackPlay.InitializePictureButton(global::Veltario.NVR.Common.Properties.Resources.sp_pause, global::Veltario.NVR.Common.Properties.Resources.sp_pause_1, I18N.Adapter.GetValue("GF_TTP_PAUSE"));
                    }

                    // The state is set to PAUSE before Play is called and the seek to CueIn is
                    // made.
                    _vct.CurrentPlayState = PlayStateType.PAUSE;

                    this.ptbStop.Enabled = true;
                    _vct.Play();
                    int returnVal = _vct.SeekTimeFrame(_vct.CueIn);
                }
            }
        }

        private void ptbSave_Click(object sender, EventArgs e)
        {
            // Export is refused with a warning for accounts without the export permission.
            if (!Environments.LoginAccount.IsHasPermission(PermissionType.EXPORT_VIDEO))
            {
                Common.Utility.AlarmBox.Show(1106, AlarmType.MSG_WARNING);
                return;
            }
            VideoClipDownloadFileCallBack downloadBack = new VideoClipDownloadFileCallBack(VideoClipDownloadCallBack);
            VideoClipGetFileStatusCallBack statusBack = new VideoClipGetFileStatusCallBack(VideoClipStatusCallBack);
            // The clip utility is created once and kept; both result handlers set it back to null,
            // so the next save after a finished or failed export builds a new one with fresh
            // subscriptions.
            if (videoClipUtil == null)
            {
                videoClipUtil = new VideoClipUtil();
                videoClipUtil.RegisterCallBack(downloadBack, statusBack);
                videoClipUtil.SaveVideoClipCompleted += new EventHandler(videoClipUtil_SaveVideoClipCompleted);
                videoClipUtil.SaveVideoClipFailure += new EventHandlerOfInt(videoClipUtil_SaveVideoClipFailure);
            }
            FileOperatorUtil.SaveVideoClip(videoClipUtil, _vct, this, false);
        }

        /// <summary>
        /// Clears the shared save flag, shows a localized failure message, unsubscribes both
        /// handlers, closes and disposes the progress form and drops the utility. Removing with new
        /// delegate instances works because delegates compare equal when target and method match.
        /// </summary>
        void videoClipUtil_SaveVideoClipFailure(object sender, int e)
        {
            FileOperatorUtil.IsSave = false;
            string message = Adapter.GetValue("AB_1533");
            ShowMessageForm(message, AlarmType.MSG_WARNING);
            if (videoClipUtil != null)
            {
                videoClipUtil.SaveVideoClipCompleted -= new EventHandler(this.videoClipUtil_SaveVideoClipCompleted);
                videoClipUtil.SaveVideoClipFailure -= new EventHandlerOfInt(this.videoClipUtil_SaveVideoClipFailure);
                if (videoClipUtil.ProForm != null)
                {
                    videoClipUtil.ProForm.CloseThis();
                    videoClipUtil.ProForm.Dispose();
                    videoClipUtil.ProForm = null;
                }
                videoClipUtil = null;
            }
        }

        /// <summary>
        /// Same cleanup as the failure handler, but with the success message shown as information.
        /// </summary>
        void videoClipUtil_SaveVideoClipCompleted(object sender, EventArgs e)
        {
            FileOperatorUtil.IsSave = false;
            string message = Adapter.GetValue("AB_1532");
            ShowMessageForm(message, AlarmType.MSG_INFORMATION);
            if (videoClipUtil != null)
            {
                videoClipUtil.SaveVideoClipCompleted -= new EventHandler(this.videoClipUtil_SaveVideoClipCompleted);
                videoClipUtil.SaveVideoClipFailure -= new EventHandlerOfInt(this.videoClipUtil_SaveVideoClipFailure);
                if (videoClipUtil.ProForm != null)
                {
                    videoClipUtil.ProForm.CloseThis();
                    videoClipUtil.ProForm.Dispose();
                    videoClipUtil.ProForm = null;
                }
                videoClipUtil = null;
            }
        }

        private void pictureButton1_Click(object sender, EventArgs e)
        {
            // The snapshot is taken by _vct, with this control passed in as the source.
            _vct.SnapShotForMediaPlayer(this);
        }

        /// <summary>
        /// Reports the download state of a play-list entry. An empty _fileName means no request is
        /// pending, so the callbacks are created, kept in fields for the control's lifetime and
        /// passed to ReplayFileManager, which fills _fileName and _downloadType. Otherwise the
        /// cached state is reused. fileIndex must be a valid index into PlayList.
        /// </summary>
        public DownloadStateType DownloadFile(int fileIndex, out string fileName)
        {
            fileName = string.Empty;
            string url = _vct.PlayList[fileIndex];
            int streamNo = -1;

            if (_fileName.Equals(string.Empty))
            {
                _downloadedCallBack = new DelegateOfDoubleIntString(DownloadedCallBack);
                _downloadFaileCallBack = new DelegateOfDoubleIntReturnBoolean(DownloadFaileCallBack);
                _downloadingCallBack = new DelegateOfTripleIntDateTime(DownloadingCallBack);
                _downloadDataReadyCallBack = new DelegateOfDoubleIntString(DownloadDataReadyCallBack);

                _downloadType = ReplayFileManager.GetReplayFileStatus(ReplayType.MEDIA_PLAYER, url, out _fileName, streamNo, fileIndex, _downloadingCallBack, _downloadedCallBack, _downloadFaileCallBack, _downloadDataReadyCallBack, _vct.IsLocalModel, _vct, 0);
            }

            fileName = _fileName;

            // A waiting state clears _fileName so the next call asks ReplayFileManager again
            // instead of reusing the cached result.
            if (_downloadType == DownloadStateType.WAITING_FOR_DOWNLOAD)
            {
                _fileName = string.Empty;
            }

            // While downloading, the state is queried again with the current stream number and
            // adopted only when it refers to the same file and is not NONE.
            if (_downloadType == DownloadStateType.DOWNLOADING)
            {
                string fileName2 = "";
                var result = ReplayFileManager.GetReplayFileStatus(url, out fileName2, _vct.IsLocalModel, _vct.GetStreamNo());
                if (fileName2.Equals(_fileName) && result != DownloadStateType.NONE)
                {
                    _downloadType = result;
                }
            }

            return _downloadType;
        }

        private void tkbPlay_AfterSetCuePoint(object sender, decimal value)
        {
            // The passed value is replaced with the trackbar's own Value, so the mark always
            // matches the thumb.
            value = tkbPlay.Value;
            if (_cueState == 1)
            {
                // An in point at or beyond an existing out point is rejected: EnableLoop is called
                // and the fields stay as they were.
                if (_cueOutValue != 0)
                {
                    if (value >= _cueOutValue)
                    {
                        EnableLoop();
                        return;
                    }
                }

                // The value is a second offset from the window start; it is turned into a
                // wall-clock HH:mm:ss string with zero padding. Example: a start of 17:00:00 and
                // value 1805 give CueIn 17:30:05.
                _cueInValue = (int)value;
                int hour = _endTime.AddSeconds(-_seconds).AddSeconds(_cueInValue).Hour;
                int minute = _endTime.AddSeconds(-_seconds).AddSeconds(_cueInValue).Minute;
                int second = _endTime.AddSeconds(-_seconds).AddSeconds(_cueInValue).Second;

                _vct.CueIn = string.Format("{0}:{1}:{2}", StringUtil.PadLeft(hour.ToString()), StringUtil.PadLeft(minute.ToString()), StringUtil.PadLeft(second.ToString()));
            }

            // The out point must lie strictly after the in point; otherwise EnableLoop is called
            // and the out point is not changed.
            if (_cueState == 2)
            {
                if (value <= _cueInValue)
                {
                    EnableLoop();
                }
                else
                {
                    _cueOutValue = (int)value;
                    int hour = _endTime.AddSeconds(-_seconds).AddSeconds(_cueOutValue).Hour;
                    int minute = _endTime.AddSeconds(-_seconds).AddSeconds(_cueOutValue).Minute;
                    int second = _endTime.AddSeconds(-_seconds).AddSeconds(_cueOutValue).Second;
                    _vct.CueOut = string.Format("{0}:{1}:{2}", StringUtil.PadLeft(hour.ToString()), StringUtil.PadLeft(minute.ToString()), StringUtil.PadLeft(second.ToString()));

                }
            }
        }

        private void tkbPlay_ValueChanged(object sender, decimal value)
        {
            // The label shows the date of _startPlayTime with the time of day reached by adding
            // the trackbar value in seconds to the window start.
            DateTime time = _endTime.AddSeconds(-_seconds);

            this.lblTime.Text = string.Format("{0} {1}:{2}:{3}", _startPlayTime.ToString("yyyy-MM-dd"), StringUtil.PadLeft(time.AddSeconds(tkbPlay.Value).Hour), StringUtil.PadLeft(time.AddSeconds(tkbPlay.Value).Minute), StringUtil.PadLeft(time.AddSeconds(tkbPlay.Value).Second));
        }

        private void lblSpeedNow_Click(object sender, EventArgs e)
        {
            // Opens the speed list panel; the mouse handlers below decide when it closes again.
            this.pnlSpeedList.Visible = true;
        }

        private void ltbSpeed_MouseEnter(object sender, EventArgs e)
        {
            ltbSpeed.Select();
            // _isIn records that the pointer has entered the list, and the leave handler reads it.
            _isIn = true;
        }

        private void ltbSpeed_MouseLeave(object sender, EventArgs e)
        {
            // The panel is hidden on leave only after the pointer has entered the list; otherwise
            // it stays open.
            if (_isIn)
            {
                pnlSpeedList.Visible = false;
            }
            else
            {
                pnlSpeedList.Visible = true;
            }
        }

        private void ltbSpeed_Click(object sender, EventArgs e)
        {
            // List rows 0 to 6 map to the multipliers x8 down to x1/8 and to speed levels 3 down
            // to -3; Tag keeps the multiplier as a number. Example: row 4 sets Tag 0.5 and Speed
            // -1. Any other index, such as -1 with no selection, leaves the speed unchanged,
            // though the label is still refreshed.
            switch (ltbSpeed.SelectedIndex)
            {
                case 0:
                    ptbSpeedleft.InitializePictureButton(global::Veltario.NVR.Common.Properties.Resources.speed_x8);
                    ptbSpeedleft.Tag = 8;
                    _vct.Speed = 3;
                    break;
                case 1:
                    ptbSpeedleft.InitializePictureButton(global::Veltario.NVR.Common.Properties.Resources.speed_x4);
                    ptbSpeedleft.Tag = 4;
                    _vct.Speed = 2;
                    break;
                case 2:
                    ptbSpeedleft.InitializePictureButton(global::Veltario.NVR.Common.Properties.Resources.speed_x2);
                    ptbSpeedleft.Tag = 2;
                    _vct.Speed = 1;
                    break;
                case 3:
                    ptbSpeedleft.InitializePictureButton(global::Veltario.NVR.Common.Properties.Resources.speed_x1);
                    ptbSpeedleft.Tag = 1;
                    _vct.Speed = 0;
                    break;
                case 4:
                    ptbSpeedleft.InitializePictureButton(global::Veltario.NVR.Common.Properties.Resources.speed_x1_2);
                    ptbSpeedleft.Tag = 0.5;
                    _vct.Speed = -1;
                    break;
                case 5:
                    ptbSpeedleft.InitializePictureButton(global::Veltario.NVR.Common.Properties.Resources.speed_x1_4);
                    ptbSpeedleft.Tag = 0.25;
                    _vct.Speed = -2;
                    break;
                case 6:
                    ptbSpeedleft.InitializePictureButton(global::Veltario.NVR.Common.Properties.Resources.speed_x1_8);
                    ptbSpeedleft.Tag = 0.125;
                    _vct.Speed = -3;
                    break;
                default:
                    break;
            }
            lblSpeed.Text = MappingSpeedValue(_vct.Speed);
        }
    }
}
