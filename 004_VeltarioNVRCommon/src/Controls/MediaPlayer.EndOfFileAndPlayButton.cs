/*
 * Handles two player events: the view control reaching the end of a file, and clicks on the play
 * button. Both move through `_vct.PlayList` by changing `_vct.PlayIndex`. The EOF handler branches
 * on frame-by-frame mode and on direction. It then stops at the list boundary, sets
 * `ContinueLoopWhenStop` when looping, or moves to a neighbouring file, skipping local files that
 * are missing. The click handler branches on `ptbFrame.Tag`. In realtime mode it toggles pause and
 * play, or restarts a stopped player by seeking to `_endTime` minus `_seconds`. In the frame modes
 * it outputs one frame and disables the buttons until `vct_OnOutPutOneFrameFinished` turns them
 * back on. State is shared through `_vct`'s fields and the "play"/"pause" strings kept in the
 * buttons' Tag.
 */
#region Using Directives

using System;
using System.Data;
using System.Windows.Forms;

using Veltario.NVR.Common.Biz;
using Veltario.NVR.CoreType.Enums;
using Enums = Veltario.NVR.CoreType.Enums;
using Veltario.NVR.Common.Utility;
using Veltario.NVR.Common.Properties;
using Veltario.NVR.CommonLibrary.Biz;
using Veltario.NVR.CommonLibrary.Controls;
using Veltario.NVR.CommonLibrary.Utility;
using Veltario.NVR.CoreType;
using Veltario.NVR.I18N;
#endregion

namespace Veltario.NVR.Common.Controls
{
    public partial class MediaPlayer : ModuleBase, ILoadLanguage
    {
        /// <summary>
        /// 当一个文件播放结束后，检查是否需要继续播放下一个文件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _vct_OnEOF(object sender, AxViewControlLib._DViewControlEvents_OnEOFEvent e)
        {
            // `IsFrameByFrameMode` returning 0 selects normal playback. Any other value falls
            // through to the frame-by-frame branch at the end of the method.
            if (_vct.IsFrameByFrameMode() == 0)//正常模式
            {
                // Forward playback tests against the last index. Back playback, in the else
                // branch, mirrors this test against index 0.
                if (_vct.IsBackPlay == false)
                {
                    // With 5 files, index 4 is the last, so an EOF there ends the list instead of
                    // advancing to index 5.
                    if (_vct.PlayIndex == _vct.PlayList.Count - 1)
                    {
                        //循环播放时候的处理
                        if (_vct.Looped)
                        {
                            // When looping, only the flag is set. Play state, track bar and
                            // buttons are left as they are.
                            _vct.ContinueLoopWhenStop = true;
                        }
                        else
                        {
                            // Both `CurrentPlayState` and `DisplayStateType` become Stop.
                            // `ptbPlay_Click` sees `DisplayStateType == Stop` and restarts by
                            // seeking instead of simply resuming.
                            _vct.CurrentPlayState = PlayStateType.Stop;
                            _vct.DisplayStateType = PlayStateType.Stop;
                            tkbPlay.Value = 0;
                            _vct.Stop();
                            // The play button goes back to its play icon so the next click starts
                            // playback. Capture is disabled because nothing is playing.
                            ptbPlay.InitializePictureButton(Resources.sp_play, Resources.sp_play_1, Adapter.GetValue("GF_TTP_PLAY"));
                            ptbCapture.Enabled = false;
                        }
                    }
                    else//AE为何继续播放下一个文件
                    {
                        // Each pass increments `PlayIndex` first, so `i` is the candidate file.
                        // The loop ends by break once a file is jumped to, or when the last file
                        // is missing. Example: at index 1 of 4 files, with file 2 missing and file
                        // 3 present, the first pass (i=2) shows RecordNotFound and the second pass
                        // (i=3) jumps there.
                        while (_vct.PlayList.Count != 0 && _vct.PlayIndex <= _vct.PlayList.Count - 1)//确保play index合法
                        {
                            _vct.CurrentPlayState = PlayStateType.Play;
                            // The prefix increment writes the new index back to `_vct.PlayIndex`
                            // before it is used, so the control's index moves even when that file
                            // is then skipped.
                            int i = ++_vct.PlayIndex;

                            if (_vct.IsLocalModel)//如果是local 模式，需要判断文件是否存在
                            {
                                if (!_vct.JudgeFileListExist(i))//文件不存在
                                {
                                    // A missing last file leaves nothing further to try, so
                                    // playback stops as at the list end and the OSD shows
                                    // RecordNotFound.
                                    if (i == _vct.PlayList.Count - 1)//如果已经是最后一个文件
                                    {
                                        tkbPlay.Value = 0;
                                        _vct.CurrentPlayState = PlayStateType.Stop;
                                        _vct.DisplayStateType = PlayStateType.Stop;
                                        Outputer.WriteLine("[Harper]", "_vct_OnEOF() 222 PlayStateType.Stop");
                                        _vct.Stop();
                                        _vct.ShowOSDMessage(Enums.ConnectStateType.RecordNotFound);
                                        ptbPlay.InitializePictureButton(Resources.sp_play, Resources.sp_play_1, Adapter.GetValue("GF_TTP_PLAY"));
                                        break;
                                    }
                                    else
                                    {
                                        // A missing file in the middle keeps the Play state, shows
                                        // the message, and lets the loop go on to the next index.
                                        _vct.CurrentPlayState = PlayStateType.Play;
                                        _vct.ShowOSDMessage(Enums.ConnectStateType.RecordNotFound);
                                    }
                                }
                                else
                                {
                                    // The file exists, so playback switches to it and the search
                                    // ends.
                                    _vct.JumpPlayIndex(i);
                                    break;
                                }
                            }
                            else//非Local
                            {
                                // Remote mode does not check that the file exists. It jumps at
                                // once and leaves after this single pass.
                                _vct.JumpPlayIndex(i);

                                string path = _vct.GetFileItem(i);
                                string filePathName = "";
                                // Status is looked up for the new file's path with the current
                                // stream number. The returned state and file name are not used in
                                // this method.
                                DownloadStateType downloadState = ReplayFileManager.GetReplayFileStatus(path, out filePathName, _vct.IsLocalModel, _vct.GetStreamNo());

                                break;//为何AE直接返回，非local
                            }
                        }
                    }
                }
                else
                {
                    // During back play, index 0 is the start of the list, so there is no earlier
                    // file to go to.
                    if (_vct.PlayIndex == 0)//back play 情况下检查递减的index为0
                    {
                        //循环播放时候的处理
                        if (_vct.Looped)
                        {
                            _vct.ContinueLoopWhenStop = true;
                        }
                        else
                        {
                            _vct.CurrentPlayState = PlayStateType.Stop;
                            _vct.DisplayStateType = PlayStateType.Stop;
                            tkbPlay.Value = 0;
                            _vct.Stop();
                            // Stopping back play also disables the back-play button and clears
                            // `IsBackPlay`, so a later click does not resume in reverse.
                            ptbBackPlay.Enabled = false;
                            _vct.IsBackPlay = false;
                            ptbBackPlay.InitializePictureButton(Resources.sp_backplay, Resources.sp_backplay_1, Adapter.GetValue("GF_TTP_BACK_PLAY"));
                            ptbCapture.Enabled = false;
                        }
                    }
                    else//backplay 情况下递减的index不为0
                    {

                        Outputer.WriteLine("[Morgan]", "MediaPlayer {0}", 2);
                        // Each pass decrements `PlayIndex` until an earlier file is opened or
                        // index 0 is reached.
                        while (_vct.PlayList.Count != 0 && _vct.PlayIndex != 0)//确保play index合法
                        {
                            _vct.CurrentPlayState = PlayStateType.Play;
                            // The prefix decrement stores the lower index in `_vct.PlayIndex`
                            // before it is used, as on the forward path.
                            int i = --_vct.PlayIndex;

                            if (_vct.IsLocalModel)//如果是local 模式，需要判断文件是否存在
                            {
                                if (_vct.JudgeFileListExist(i))//文件存在
                                {
                                    // Reverse playback continues by opening the earlier file by
                                    // name, entering frame-by-frame mode with orientation true,
                                    // and outputting one frame. Both play buttons then show the
                                    // paused image and Tag "pause".
                                    _vct.BackJumpFlag = true;
                                    _vct.InitializePlayBack(_vct.GetFileName(i));
                                    _vct.SetFrameByFrameMode();
                                    _vct.SetFrameByFrameOritation(true);
                                    _vct.OutputOneFrame();
                                    ptbBackPlay.InitializePictureButton(Resources.sp_backplay, Resources.sp_backplay_2, Adapter.GetValue("GF_TTP_BACK_PLAY"));
                                    ptbBackPlay.Enabled = true;
                                    ptbBackPlay.Tag = "pause";
                                    ptbPlay.Enabled = true;
                                    ptbPlay.Tag = "pause";
                                    ptbPlay.InitializePictureButton(Resources.sp_play, Resources.sp_play_2, Adapter.GetValue("GF_TTP_PLAY"));
                                    break;
                                }
                                else  //如果是第一个文件
                                {
                                    // A missing file at index 0 leaves nothing earlier, so back
                                    // play stops, `IsBackPlay` is cleared and RecordNotFound is
                                    // shown.
                                    if (i == 0)
                                    {
                                        tkbPlay.Value = 0;
                                        _vct.CurrentPlayState = PlayStateType.Stop;
                                        _vct.DisplayStateType = PlayStateType.Stop;
                                        Outputer.WriteLine("[Harper]", "_vct_OnEOF() 222 PlayStateType.Stop");
                                        _vct.Stop();
                                        _vct.IsBackPlay = false;
                                        _vct.ShowOSDMessage(Enums.ConnectStateType.RecordNotFound);
                                        ptbBackPlay.InitializePictureButton(Resources.sp_backplay, Resources.sp_backplay_1, Adapter.GetValue("GF_TTP_BACK_PLAY"));
                                        break;
                                    }
                                    else
                                    {
                                        // A missing file above index 0 shows the message, and the
                                        // loop keeps decrementing.
                                        _vct.CurrentPlayState = PlayStateType.Play;
                                        _vct.ShowOSDMessage(Enums.ConnectStateType.RecordNotFound);
                                    }
                                }
                            }
                            else//非Local模式
                            {
                                // Remote back play opens the earlier file without an existence
                                // check, using the same steps as the local case where the file
                                // exists.
                                _vct.BackJumpFlag = true;
                                _vct.InitializePlayBack(_vct.GetFileName(i));
                                _vct.SetFrameByFrameMode();
                                _vct.SetFrameByFrameOritation(true);
                                _vct.OutputOneFrame();
                                ptbBackPlay.InitializePictureButton(Resources.sp_backplay, Resources.sp_backplay_2, Adapter.GetValue("GF_TTP_BACK_PLAY"));
                                ptbBackPlay.Enabled = true;
                                ptbBackPlay.Tag = "pause";
                                ptbPlay.Enabled = true;
                                ptbPlay.Tag = "pause";
                                ptbPlay.InitializePictureButton(Resources.sp_play, Resources.sp_play_2, Adapter.GetValue("GF_TTP_PLAY"));
                            }

                            // Local mode only gets here after a missing file above index 0, so the
                            // loop moves on to the next earlier index. The other local cases have
                            // already broken out.
                            if (_vct.IsLocalModel) continue;

                            // Remote mode queries the file status once, then leaves after one
                            // pass.
                            string path = _vct.GetFileItem(i);
                            string filePathName = "";
                            DownloadStateType downloadState = ReplayFileManager.GetReplayFileStatus(path, out filePathName, _vct.IsLocalModel, _vct.GetStreamNo());

                            break;
                        }
                    }
                }
            }
            else
            {
                // In frame-by-frame mode the last orientation picks the direction. 0 is tested
                // against the last index like forward play; any other value is tested against
                // index 0 like back play.
                if (_vct.LastFrameByFrameOritation() == 0)
                {
                    if (_vct.PlayIndex == _vct.PlayList.Count - 1)
                    {
                        if (_vct.Looped)
                        {
                            _vct.ContinueLoopWhenStop = true;
                        }
                        else
                        {
                            // Frame-by-frame mode is cancelled before stopping, so the player is
                            // left in normal mode.
                            _vct.CancelFrameByFrameMode();
                            _vct.CurrentPlayState = PlayStateType.Stop;
                            _vct.DisplayStateType = PlayStateType.Stop;
                            tkbPlay.Value = 0;
                            _vct.Stop();
                            ptbPlay.InitializePictureButton(Resources.sp_play, Resources.sp_play_1, Adapter.GetValue("GF_TTP_PLAY"));
                            ptbCapture.Enabled = false;
                        }
                    }
                    else
                    {
                        // `ret` keeps the back-play flag. The local branch clears it before
                        // `InitializePlayBack` and restores it afterwards.
                        bool ret = _vct.IsBackPlay;

                        if (_vct.IsBackPlay == true)
                        {
                            _vct.IsBackPlay = false;
                        }

                        if (_vct.IsLocalModel)
                        {
                            // The prefix increment moves `PlayIndex` before the next file is
                            // initialized. Frame mode is then cancelled and set again for the new
                            // file.
                            _vct.InitializePlayBack(++_vct.PlayIndex);
                            _vct.IsBackPlay = ret;
                            _vct.CancelFrameByFrameMode();
                            _vct.SetFrameByFrameMode();
                        }
                        else
                        {
                            // Remote mode jumps by index. The local path instead reinitializes
                            // playback directly.
                            _vct.JumpPlayIndex(_vct.PlayIndex + 1);
                        }
                    }
                }
                else
                {
                    if (_vct.PlayIndex == 0)
                    {
                        if (_vct.Looped)
                        {
                            _vct.ContinueLoopWhenStop = true;
                        }
                        else
                        {
                            _vct.CancelFrameByFrameMode();
                            _vct.CurrentPlayState = PlayStateType.Stop;
                            _vct.DisplayStateType = PlayStateType.Stop;
                            tkbPlay.Value = 0;
                            _vct.Stop();
                            ptbBackPlay.Enabled = false;
                            _vct.IsBackPlay = false;
                            ptbBackPlay.InitializePictureButton(Resources.sp_backplay, Resources.sp_backplay_1, Adapter.GetValue("GF_TTP_BACK_PLAY"));
                            ptbCapture.Enabled = false;
                        }
                    }
                    else
                    {
                        bool ret = _vct.IsBackPlay;

                        // Stepping backward frame by frame forces `IsBackPlay` to true before the
                        // earlier file is opened.
                        if (_vct.IsBackPlay == false)
                        {
                            _vct.IsBackPlay = true;
                        }

                        if (_vct.IsLocalModel)
                        {
                            // The decrement happens before `GetFileName`, so the file opened is
                            // the previous one in the list.
                            _vct.PlayFile(_vct.GetFileName(--_vct.PlayIndex));
                        }
                        else
                        {
                            _vct.JumpPlayIndex(_vct.PlayIndex - 1);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Handles a play-button click. Its behaviour depends on the mode stored in `ptbFrame.Tag`:
        /// realtime, framebyframe or justkeyframe.
        /// </summary>
        private void ptbPlay_Click(object sender, EventArgs e)
        {
            // Forward play in realtime mode first clears back-play state and resets the back-play
            // button to its idle image.
            if (ptbFrame.Tag == "realtime")
            {
                _vct.IsBackPlay = false;
                ptbBackPlay.Tag = "pause";
                ptbBackPlay.Enabled = true;
                ptbBackPlay.InitializePictureButton(Resources.sp_backplay, Resources.sp_backplay_1, Adapter.GetValue("GF_TTP_BACK_PLAY"));

                int ret;
                string path;
                string filePathName;
                DownloadStateType downloadState;
                string path1;
                string filePathName1;
                DownloadStateType downloadState1;

                // While playing, `ptbPlay.Tag` records what the button offers: "pause" means a
                // click pauses, "play" means a click resumes.
                if (_vct.CurrentPlayState == PlayStateType.Play)
                {
                    if (ptbPlay.Tag.ToString() == "pause")
                    {
                        // When `_seconds` is below 600, the previous and next buttons are disabled
                        // and shown with their greyed image.
                        if (_seconds < 600)
                        {
                            ptbPre.InitializePictureButton(Resources.sp_previous_2);
                            ptbPre.Enabled = false;
                            ptbNext.InitializePictureButton(Resources.sp_next_2);
                            ptbNext.Enabled = false;
                        }

                        Outputer.WriteLine("[Morgan]", "MediaPlayer {0}", 3);
                        // After pausing, the icon returns to play and the Tag becomes "play", so
                        // the next click takes the resume branch.
                        _vct.Pause(true);
                        ptbPlay.InitializePictureButton(Resources.sp_play, Resources.sp_play_1, Adapter.GetValue("GF_TTP_PLAY"));

                        ptbPlay.Tag = "play";
                    }
                    else
                    {
                        // Resuming flips the Tag back to "pause" and shows the pause icon before
                        // `Play` is called.
                        ptbPlay.Tag = "pause";
                        ptbPlay.InitializePictureButton(Resources.sp_pause, Resources.sp_pause_1, Adapter.GetValue("GF_TTP_PAUSE"));
                        _vct.Play();
                    }
                    ptbBackPlay.Enabled = true;
                }
                else
                {
                    // Not playing, and displayed as stopped: playback restarts by seeking instead
                    // of resuming.
                    if (_vct.DisplayStateType == PlayStateType.Stop)//player注定被play完毕
                    {
                        // Frame-by-frame mode is turned off first, so the seek and `Play` run in
                        // normal mode.
                        if (_vct.IsFrameByFrameMode() == 1)
                        {
                            _vct.SetFramePlayMode(false);
                        }

                        ret = 0;

                        // The seek target is `_endTime` minus `_seconds`, passed as hour, minute
                        // and second only. Example: `_endTime` 10:30:00 and `_seconds` 300 give
                        // `SeekTimeFrame(10, 25, 0)`.
                        ret = _vct.SeekTimeFrame(_endTime.AddSeconds(-_seconds).Hour, _endTime.AddSeconds(-_seconds).Minute, _endTime.AddSeconds(-_seconds).Second);
                        if (_vct.IsLocalModel)
                        {
                            Outputer.WriteLine("Harper@ptbPlay_Click", "seek ret {0} _playFirstIndex{1}", ret, _playFirstIndex);
                            // A status of Seek or OK counts as success. Both play states become
                            // Play, and every transport and cue button is enabled with its normal
                            // icon.
                            if (ret == (int)Enums.SeekStatus.Seek || ret == (int)Enums.SeekStatus.OK)
                            {
                                _vct.CurrentPlayState = PlayStateType.Play;
                                _vct.DisplayStateType = PlayStateType.Play;
                                _vct.Play();
                                ptbBackPlay.Enabled = true;
                                ptbDesc.Enabled = true;
                                ptbPlay.Enabled = true;
                                ptbStop.Enabled = true;
                                ptbAsc.Enabled = true;
                                ptbNext.Enabled = true;
                                ptbIn.Enabled = true;
                                ptbCue.Enabled = true;
                                ptbOut.Enabled = true;
                                ptbEnable.Enabled = true;
                                ptbSave.Enabled = true;
                                ptbPlay.Tag = "pause";
                                ptbPlay.InitializePictureButton(Resources.sp_pause, Resources.sp_pause_1, Adapter.GetValue("GF_TTP_PAUSE"));
                                ptbDesc.InitializePictureButton(Resources.sp_desc, Resources.sp_desc_1, Adapter.GetValue("GF_TTP_SPEED_DESC"));
                                ptbStop.InitializePictureButton(Resources.sp_stop, Resources.sp_stop_1, Adapter.GetValue("GF_TTP_STOP"));
                                ptbAsc.InitializePictureButton(Resources.sp_asc, Resources.sp_asc_1, Adapter.GetValue("GF_TTP_SPEED_ASC"));
                                ptbNext.InitializePictureButton(Resources.sp_next, Resources.sp_next_1, Adapter.GetValue("GF_TTP_NEXT"));
                                ptbIn.InitializePictureButton(Resources.sp_in, Resources.sp_in_1, Adapter.GetValue("GF_TTP_CUE_IN"));
                                ptbCue.InitializePictureButton(Resources.sp_cue, Resources.sp_cue_1, Adapter.GetValue("GF_TTP_CUE_CLEAR"));
                                ptbOut.InitializePictureButton(Resources.sp_out, Resources.sp_out_1, Adapter.GetValue("GF_TTP_CUE_OUT"));
                                ptbEnable.InitializePictureButton(Resources.sp_loop, Resources.sp_loop_1, Adapter.GetValue("GF_TTP_LOOP_ENABLE"));
                                ptbSave.InitializePictureButton(Resources.sp_save, Resources.sp_save_1, Adapter.GetValue("GF_TTP_SAVE_CLIP"));
                            }
                            else
                            {
                                // If the local seek fails, playback jumps to the next file in the
                                // list. Both play states are left as they were.
                                _vct.JumpPlayIndex(_vct.PlayIndex + 1);
                            }
                        }
                        else
                        {
                            // Remote seek success is handled the same way as local success.
                            if (ret == (int)Enums.SeekStatus.Seek || ret == (int)Enums.SeekStatus.OK)
                            {
                                _vct.CurrentPlayState = PlayStateType.Play;
                                _vct.DisplayStateType = PlayStateType.Play;
                                _vct.Play();
                                ptbBackPlay.Enabled = true;
                                ptbDesc.Enabled = true;
                                ptbPlay.Enabled = true;
                                ptbStop.Enabled = true;
                                ptbAsc.Enabled = true;
                                ptbNext.Enabled = true;
                                ptbIn.Enabled = true;
                                ptbCue.Enabled = true;
                                ptbOut.Enabled = true;
                                ptbEnable.Enabled = true;
                                ptbSave.Enabled = true;
                                ptbDesc.InitializePictureButton(Resources.sp_desc, Resources.sp_desc_1, Adapter.GetValue("GF_TTP_SPEED_DESC"));
                                ptbPlay.Tag = "pause";
                                ptbPlay.InitializePictureButton(Resources.sp_pause, Resources.sp_pause_1, Adapter.GetValue("GF_TTP_PAUSE"));
                                ptbStop.InitializePictureButton(Resources.sp_stop, Resources.sp_stop_1, Adapter.GetValue("GF_TTP_STOP"));
                                ptbAsc.InitializePictureButton(Resources.sp_asc, Resources.sp_asc_1, Adapter.GetValue("GF_TTP_SPEED_ASC"));
                                ptbNext.InitializePictureButton(Resources.sp_next, Resources.sp_next_1, Adapter.GetValue("GF_TTP_NEXT"));
                                ptbIn.InitializePictureButton(Resources.sp_in, Resources.sp_in_1, Adapter.GetValue("GF_TTP_CUE_IN"));
                                ptbCue.InitializePictureButton(Resources.sp_cue, Resources.sp_cue_1, Adapter.GetValue("GF_TTP_CUE_CLEAR"));
                                ptbOut.InitializePictureButton(Resources.sp_out, Resources.sp_out_1, Adapter.GetValue("GF_TTP_CUE_OUT"));
                                ptbEnable.InitializePictureButton(Resources.sp_loop, Resources.sp_loop_1, Adapter.GetValue("GF_TTP_LOOP_ENABLE"));
                                ptbSave.InitializePictureButton(Resources.sp_save, Resources.sp_save_1, Adapter.GetValue("GF_TTP_SAVE_CLIP"));
                            }
                            else
                            {
                                // When the remote seek fails, the clip is requested through
                                // `ReplayFileManager`, starting from the current file's list item.
                                path = _vct.GetFileItem(_vct.PlayIndex);
                                filePathName = "";
                                // The callbacks are stored in fields, and those fields are then
                                // passed to the download request.
                                _downloadedCallBack = DownloadedCallBack;
                                _downloadFaileCallBack = DownloadFaileCallBack;
                                _downloadingCallBack = DownloadingCallBack;
                                _downloadDataReadyCallBack = DownloadDataReadyCallBack;

                                // Keeps the path up to its last ':' and appends the minute of the
                                // seek time. For seek time 10:25:00 the suffix becomes ":25";
                                // minutes are not zero-padded, so minute 5 gives ":5". The seconds
                                // are passed separately as the last argument.
                                string start = path.Substring(0, path.LastIndexOf(':')) + ":" + _endTime.AddSeconds(-_seconds).Minute.ToString();
                                downloadState = ReplayFileManager.GetReplayFileStatus(Enums.ReplayType.Clip, start, out filePathName, 80,
                                    _vct.PlayIndex, _downloadingCallBack, _downloadedCallBack, _downloadFaileCallBack, _downloadDataReadyCallBack, _vct.IsLocalModel, _vct, _endTime.AddSeconds(-_seconds).Second);

                                //第一个文件为空
                                if ((downloadState == DownloadStateType.Falied) && (_vct.PlayIndex <= _vct.PlayList.Count))
                                {
                                    // Tries later files one at a time until a request does not
                                    // fail. `jj` caps the attempts at Count-1, and the index test
                                    // stops at the last file. Example: with 3 files and index 0
                                    // failing, indexes 1 and then 2 are tried. Retries use the
                                    // plain path and start offset 0, and `_playFirstIndex` records
                                    // the index that worked.
                                    for (int jj = 1; jj < _vct.PlayList.Count && _vct.PlayIndex < _vct.PlayList.Count - 1; jj++)
                                    {
                                        _vct.PlayIndex = _vct.PlayIndex + 1;
                                        path1 = _vct.GetFileItem(_vct.PlayIndex);
                                        filePathName1 = "";
                                        _downloadedCallBack = DownloadedCallBack;
                                        _downloadFaileCallBack = DownloadFaileCallBack;
                                        _downloadingCallBack = DownloadingCallBack;
                                        _downloadDataReadyCallBack = DownloadDataReadyCallBack;
                                        downloadState1 = ReplayFileManager.GetReplayFileStatus(Enums.ReplayType.Clip, path1, out filePathName1, 80, _vct.PlayIndex, _downloadingCallBack, _downloadedCallBack, _downloadFaileCallBack, _downloadDataReadyCallBack, _vct.IsLocalModel, _vct, 0);
                                        if (downloadState1 != DownloadStateType.Falied)
                                        {
                                            downloadState = downloadState1;
                                            _playFirstIndex = _vct.PlayIndex;
                                            break;
                                        }
                                    }
                                }

                                // A download still in progress sets `isShowBuff`.
                                if (downloadState == DownloadStateType.Downloading)
                                {
                                    isShowBuff = true;
                                }
                            }
                        }

                        // At the first file there is no previous file, so previous is greyed out
                        // and next is enabled.
                        if (_vct.PlayIndex == 0)
                        {
                            ptbPre.InitializePictureButton(Resources.sp_previous_2);
                            ptbPre.Enabled = false;
                            ptbNext.Enabled = true;
                        }
                        else
                        {
                            ptbPre.Enabled = true;
                            ptbPre.InitializePictureButton(Resources.sp_previous, Resources.sp_previous_1, Adapter.GetValue("GF_TTP_PREVIOUS"));
                        }
                    }
                    else//pause or play
                    {
                        // Paused, or any state other than displayed-stop: resume directly and mark
                        // both states as Play.
                        ptbPlay.Tag = "pause";
                        ptbPlay.InitializePictureButton(Resources.sp_pause, Resources.sp_pause_1, Adapter.GetValue("GF_TTP_PAUSE"));
                        _vct.CurrentPlayState = PlayStateType.Play;
                        _vct.DisplayStateType = PlayStateType.Play;
                        _vct.Play();
                    }

                    // The `_seconds` rule is applied again here. The restart path above may have
                    // enabled previous and next.
                    if (_seconds < 600)
                    {
                        ptbPre.InitializePictureButton(Resources.sp_previous_2);
                        ptbPre.Enabled = false;
                        ptbNext.InitializePictureButton(Resources.sp_next_2);
                        ptbNext.Enabled = false;
                    }

                    // Every non-playing path ends with the pause icon, including the local seek
                    // failure that only jumped to the next file.
                    ptbPlay.InitializePictureButton(Resources.sp_pause, Resources.sp_pause_1, Adapter.GetValue("GF_TTP_PAUSE"));
                }

                // Capture is enabled after any realtime click.
                ptbCapture.Enabled = true;
                ptbCapture.InitializePictureButton(Resources.dc_capture, Resources.dc_capture2, Adapter.GetValue("GF_CONTROL_SNAPSHOT"));
            }
            else if (ptbFrame.Tag == "framebyframe")
            {
                // Framebyframe mode: both buttons get the paused image and Tag "pause" before
                // stepping.
                ptbBackPlay.InitializePictureButton(Resources.sp_backplay, Resources.sp_backplay_2, Adapter.GetValue("GF_TTP_BACK_PLAY"));
                ptbBackPlay.Enabled = true;
                ptbBackPlay.Tag = "pause";
                ptbPlay.Enabled = true;
                ptbPlay.Tag = "pause";
                ptbPlay.InitializePictureButton(Resources.sp_play, Resources.sp_play_2, Adapter.GetValue("GF_TTP_PLAY"));

                // A step is taken only when a server id is set and `CameraId` is not -1.
                // Orientation false steps forward by `FrameStep`. Both buttons stay disabled until
                // `vct_OnOutPutOneFrameFinished` re-enables them, so clicks cannot stack while a
                // frame is pending.
                if (string.IsNullOrEmpty(_vct.ServerId) == false && _vct.CameraId != -1)
                {
                    _vct.SetFrameByFrameOritation(false);
                    _vct.SetFrameByFrameStep((ushort)FrameStep);
                    _vct.OutputOneFrame();
                    ptbBackPlay.Enabled = false;
                    ptbPlay.Enabled = false;
                }
            }
            else if (ptbFrame.Tag == "justkeyframe")
            {
                ptbBackPlay.InitializePictureButton(Resources.sp_backplay, Resources.sp_backplay_2, Adapter.GetValue("GF_TTP_BACK_PLAY"));
                ptbBackPlay.Enabled = true;
                ptbBackPlay.Tag = "pause";
                ptbPlay.Enabled = true;
                ptbPlay.Tag = "pause";
                ptbPlay.InitializePictureButton(Resources.sp_play, Resources.sp_play_2, Adapter.GetValue("GF_TTP_PLAY"));

                if (string.IsNullOrEmpty(_vct.ServerId) == false && _vct.CameraId != -1)
                {
                    // The key-frame mode stores 16 in `FrameStep` itself, not in a local, so the
                    // value remains after this click.
                    FrameStep = 16;
                    _vct.SetFrameByFrameOritation(false);
                    _vct.SetFrameByFrameStep((ushort)FrameStep);
                    _vct.OutputOneFrame();
                    ptbBackPlay.Enabled = false;
                    ptbPlay.Enabled = false;
                }
            }
        }

        /// <summary>
        /// Completes a single-frame step by re-enabling the two buttons that the frame modes
        /// disabled before calling `OutputOneFrame`.
        /// </summary>
        private void vct_OnOutPutOneFrameFinished(object sender, AxViewControlLib._DViewControlEvents_OnOutPutOneFrameFinishedEvent e)
        {
            Outputer.WriteLine("Harper@Quinn", "vct_OnOutPutOneFrameFinished for mediaplayer");
            ptbBackPlay.Enabled = true;
            ptbPlay.Enabled = true;
        }
    }
}
