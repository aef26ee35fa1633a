/*
 * Drives a media player's control bar: scrubbing the track bar seeks the view control `_vct` to a
 * time of day. Depending on the seek result, it steps through a local playlist, shows an error, or
 * asks ReplayFileManager for the replay file of that minute and updates the previous/next buttons.
 * Other handlers toggle reverse play, step single frames, show the speed list and clear cue points
 * and looping. Stop, StopAllButton and ReSet return `_vct` and the buttons to idle. Resizing
 * depends on setTag having stored each control's geometry in its Tag. Loop and cue state is shared
 * through `_ptbEnableState`, `_cueInValue`, `_cueOutValue` and `_vct.CueIn`/`CueOut`.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Veltario.NVR.Common.Biz;
using Veltario.NVR.Common.Forms;
using Veltario.NVR.Common.Properties;
using Veltario.NVR.Common.Utility;
using Veltario.NVR.CommonLibrary.Biz;
using Veltario.NVR.CommonLibrary.Utility;
using Veltario.NVR.CoreType.Enums;
using Veltario.NVR.I18N;

namespace Veltario.NVR.Common.Controls
{
	public partial class MediaPlayer : ModuleBase, ILoadLanguage
	{
		/// <summary>
		/// Treats the track bar value as seconds after a window start of `_endTime` minus
		/// `_seconds`, and seeks `_vct` to that time. The seek result code chooses between
		/// recovery, a file request or resuming the buttons for the current mode.
		/// </summary>
		private void tkbPlay_Scroll(object sender, EventArgs e)
		{
			// Worked example: `_endTime` 10:30:00 and `_seconds` 600 give `_t` 10:20:00. A track
			// value of 75 then seeks "10:21:15". The parts are not zero-padded, so 9:05:03 is sent
			// as "9:5:3".
			DateTime _t = this._endTime.AddSeconds(-(double)this._seconds);
			int _vctValue = this._vct.SeekTimeFrame(string.Format("{0}:{1}:{2}", _t.AddSeconds((double)this.tkbPlay.Value).Hour.ToString(), _t.AddSeconds((double)this.tkbPlay.Value).Minute.ToString(), _t.AddSeconds((double)this.tkbPlay.Value).Second.ToString()));
			int i;
			// Codes 0 and 5 count as a successful seek; any other code is logged and handled
			// below.
			if (_vctValue != 0 && _vctValue != 5)
			{
				Outputer.WriteLine("[Dev]", "MediaPlayer tkbPlay_Scroll ret {0}", new object[]
				{
					_vctValue
				});
				// In local mode, code 7 moves on to the next playlist entry, but only when the
				// current entry is not the last one.
				if (this._vct.IsLocalModel && _vctValue == 7 && this._vct.PlayIndex < this._vct.PlayList.Count - 1)
				{
					this._vct.JumpPlayIndex(this._vct.PlayIndex + 1);
				}
				else if (this._vct.IsLocalModel)
				{
					// For codes 3 or 4, jumps to the first playlist entry for which
					// JudgeFileListExist is true. The playback error message is shown afterwards
					// in every local case that reaches here.
					if (_vctValue == 3 || _vctValue == 4)
					{
						for (i = 0; i < this._vct.PlayList.Count; i++)
						{
							if (this._vct.JudgeFileListExist(i))
							{
								int _index = this._vct.GetFileIndex(this._vct.PlayList[i]);
								this._vct.JumpPlayIndex(_index);
								break;
							}
						}
					}
					this._vct.ShowOSDMessage(ConnectStateType.EventFilesPlaybackError);
				}
				else
				{
					// When not in local mode, pauses playback and disables reverse play, then
					// requests the replay file that covers the minute under the thumb.
					this.ptbBackPlay.Enabled = false;
					this._vct.ShowOSDMessage(ConnectStateType.OutOfEvent);
					this._vct.Pause();
					Outputer.WriteLine("[Dev]", "MediaPlayer {0}", new object[]
					{
						1
					});
					this._vct.CurrentPlayState = PlayStateType.Pause;
					// The file item is built from server, camera and the seek time down to the
					// minute; `_ret` is that item's index in the play list.
					string _filename = FileManager.GenerateReplayFileItem(this._serverId, this._cameraId, _t.AddSeconds((double)this.tkbPlay.Value).Year, _t.AddSeconds((double)this.tkbPlay.Value).Month, _t.AddSeconds((double)this.tkbPlay.Value).Day, _t.AddSeconds((double)this.tkbPlay.Value).Hour, _t.AddSeconds((double)this.tkbPlay.Value).Minute);
					int _ret = this._vct.GetFileIndex(_filename);
					string _pPath = "";
					// The four download callbacks are stored in fields and then passed to
					// GetReplayFileStatus.
					this._downloadedCallBack = new DelegateOfDoubleIntString(this.DownloadedCallBack);
					this._downloadFaileCallBack = new DelegateOfDoubleIntReturnBoolean(this.DownloadFaileCallBack);
					this._downloadingCallBack = new DelegateOfTripleIntDateTime(this.DownloadingCallBack);
					this._downloadDataReadyCallBack = new DelegateOfDoubleIntString(this.DownloadDataReadyCallBack);
					// Keeps the generated name up to its last ':' and appends the minute unpadded,
					// so minute 5 ends the request name with ":5".
					string _requestFileName = _filename.Substring(0, _filename.LastIndexOf(':')) + ":" + _t.AddSeconds((double)this.tkbPlay.Value).Minute.ToString();
					// Also passes the fixed value 80, the play list index, the local-model flag,
					// `_vct` and the second within the minute, so the seek can land inside the
					// file.
					DownloadStateType _ret2 = ReplayFileManager.GetReplayFileStatus(ReplayType.Playback, _requestFileName, out _pPath, 80, _ret, this._downloadingCallBack, this._downloadedCallBack, this._downloadFaileCallBack, this._downloadDataReadyCallBack, this._vct.IsLocalModel, this._vct, _t.AddSeconds((double)this.tkbPlay.Value).Second);
					// Buttons change only when the file is ready or needs no download. Index 0
					// disables previous, the last index disables next, and any other index enables
					// both. Index 0 also marks the state as playing.
					if (_ret2 == DownloadStateType.Success || _ret2 == DownloadStateType.NoDownload)
					{
						if (_ret == 0)
						{
							this._vct.CurrentPlayState = PlayStateType.Play;
							this.ptbPre.InitializePictureButton(Resources.sp_previous_2);
							this.ptbPre.Enabled = false;
							this.ptbNext.InitializePictureButton(Resources.sp_next);
							this.ptbNext.Enabled = true;
						}
						else if (_ret + 1 == this._vct.PlayList.Count)
						{
							this.ptbPre.InitializePictureButton(Resources.sp_previous, Resources.sp_previous_1, Adapter.GetValue("GF_TTP_PREVIOUS"));
							this.ptbNext.InitializePictureButton(Resources.sp_next_2);
							this.ptbPre.Enabled = true;
							this.ptbNext.Enabled = false;
						}
						else
						{
							this.ptbPre.InitializePictureButton(Resources.sp_previous, Resources.sp_previous_1, Adapter.GetValue("GF_TTP_PREVIOUS"));
							this.ptbNext.InitializePictureButton(Resources.sp_next, Resources.sp_next_1, Adapter.GetValue("GF_TTP_NEXT"));
							this.ptbPre.Enabled = true;
							this.ptbNext.Enabled = true;
						}
					}
				}
			}
			else if (this.ptbFrame.Tag == "realtime")
			{
				// A successful seek in realtime mode resumes playback. The buttons then follow the
				// direction in `_vct.IsBackPlay`.
				this._vct.CurrentPlayState = PlayStateType.Play;
				this._vct.DisplayStateType = PlayStateType.Play;
				this._vct.Play();
				// Forward: the play button shows pause and both Tags become "pause". Reverse: the
				// back-play button shows pause with Tag "play", and the play button offers play.
				if (!this._vct.IsBackPlay)
				{
					this.ptbPlay.InitializePictureButton(Resources.sp_pause, Resources.sp_pause_1, Adapter.GetValue("GF_TTP_PAUSE"));
					this.ptbBackPlay.Tag = "pause";
					this.ptbPlay.Tag = "pause";
					this.ptbBackPlay.InitializePictureButton(Resources.sp_backplay, Resources.sp_backplay_1, Adapter.GetValue("GF_TTP_BACK_PLAY"));
					this.ptbBackPlay.Enabled = true;
				}
				else
				{
					this.ptbBackPlay.Enabled = true;
					this.ptbBackPlay.Tag = "play";
					this.ptbBackPlay.InitializePictureButton(Resources.sp_pause, Resources.sp_pause_1, Adapter.GetValue("GF_TTP_PAUSE"));
					this.ptbPlay.InitializePictureButton(Resources.sp_play, Resources.sp_play_1, Adapter.GetValue("GF_TTP_PLAY"));
					this.ptbPlay.Tag = "play";
					this.ptbPlay.Enabled = true;
				}
				this.ptbIn.Enabled = true;
				this.ptbCue.Enabled = true;
				this.ptbOut.Enabled = true;
				this.ptbEnable.Enabled = true;
				this.ptbSave.Enabled = true;
				this.ptbCapture.Enabled = true;
				this.ptbCapture.Enabled = true;
				this.ptbCapture.InitializePictureButton(Resources.dc_capture, Resources.dc_capture2, Adapter.GetValue("GF_PER_LIVEVIEW_SNAPSHOT"));
				this.ptbIn.InitializePictureButton(Resources.sp_in, Resources.sp_in_1, Adapter.GetValue("GF_TTP_CUE_IN"));
				this.ptbCue.InitializePictureButton(Resources.sp_cue, Resources.sp_cue_1, Adapter.GetValue("GF_TTP_CUE_CLEAR"));
				this.ptbOut.InitializePictureButton(Resources.sp_out, Resources.sp_out_1, Adapter.GetValue("GF_TTP_CUE_OUT"));
				// `_ptbEnableState` 0 means looping is off, so the button offers to enable it; any
				// other value offers to disable it.
				if (this._ptbEnableState == 0)
				{
					this.ptbEnable.InitializePictureButton(Resources.sp_loop, Resources.sp_loop_1, Adapter.GetValue("GF_TTP_LOOP_ENABLE"));
				}
				else
				{
					this.ptbEnable.InitializePictureButton(Resources.sp_disloop, Resources.sp_disloop_1, Adapter.GetValue("GF_TTP_LOOP_DISABLE"));
				}
				this.ptbSave.InitializePictureButton(Resources.sp_save, Resources.sp_save_1, Adapter.GetValue("GF_TTP_SAVE_CLIP"));
				this.ptbAsc.InitializePictureButton(Resources.sp_asc, Resources.sp_asc_1, Adapter.GetValue("GF_TTP_SPEED_ASC"));
				this.ptbAsc.Enabled = true;
				this.ptbDesc.InitializePictureButton(Resources.sp_desc, Resources.sp_desc_1, Adapter.GetValue("GF_TTP_SPEED_DESC"));
				this.ptbDesc.Enabled = true;
				this.ptbStop.InitializePictureButton(Resources.sp_stop, Resources.sp_stop_1, Adapter.GetValue("GF_TTP_STOP"));
				this.ptbStop.Enabled = true;
			}
			else
			{
				// In the frame-stepping modes, a successful seek disables cue, loop and stop, and
				// re-arms both direction buttons as step buttons with Tag "pause".
				this.ptbIn.Enabled = false;
				this.ptbOut.Enabled = false;
				this.ptbCue.Enabled = false;
				this.ptbEnable.Enabled = false;
				this.ptbStop.Enabled = false;
				this.ptbBackPlay.InitializePictureButton(Resources.sp_backplay, Resources.sp_backplay_2, Adapter.GetValue("GF_TTP_BACK_PLAY"));
				this.ptbBackPlay.Enabled = true;
				this.ptbBackPlay.Tag = "pause";
				this.ptbPlay.Enabled = true;
				this.ptbPlay.Tag = "pause";
				this.ptbPlay.InitializePictureButton(Resources.sp_play, Resources.sp_play_2, Adapter.GetValue("GF_TTP_PLAY"));
			}
			// Date comes from `_startPlayTime` (month and day unpadded) and the time from `_vct`;
			// Stop and StopAllButton build the label the same way.
			this.lblTime.Text = this._startPlayTime.Year + "-" + this._startPlayTime.Month + "-" + this._startPlayTime.Day + " " + this._vct.GetCurrentTimeForMediaPlayer();
		}

		private void tkbPlay_MouseDown(object sender, MouseEventArgs e)
		{
		}

		private void tkbPlay_MouseUp(object sender, MouseEventArgs e)
		{
		}

		/// <summary>
		/// Toggles the speed list, pinned to the bottom of pnlContainer and aligned with
		/// ptbSpeedleft; ptbSpeedleft_Click does the same.
		/// </summary>
		private void ptbSpeedright_Click(object sender, EventArgs e)
		{
			if (this.pnlSpeedList.Visible)
			{
				this.pnlSpeedList.Visible = false;
				return;
			}
			this.pnlSpeedList.Top = this.pnlContainer.Height - this.pnlSpeedList.Height;
			this.pnlSpeedList.Left = this.ptbSpeedleft.Left;
			this.pnlSpeedList.Visible = true;
		}

		private void ptbSpeedleft_Click(object sender, EventArgs e)
		{
			if (this.pnlSpeedList.Visible)
			{
				this.pnlSpeedList.Visible = false;
				return;
			}
			this.pnlSpeedList.Top = this.pnlContainer.Height - this.pnlSpeedList.Height;
			this.pnlSpeedList.Left = this.ptbSpeedleft.Left;
			this.pnlSpeedList.Visible = true;
		}

		/// <summary>
		/// Behaviour depends on the mode string in ptbFrame.Tag. Realtime toggles reverse playback.
		/// Frame-by-frame and key-frame modes each output one frame in reverse.
		/// </summary>
		private void ptbBackPlay_Click(object sender, EventArgs e)
		{
			if (this.ptbFrame.Tag == "realtime")
			{
				this._vct.IsBackPlay = true;
				this.ptbPlay.InitializePictureButton(Resources.sp_play, Resources.sp_play_1, Adapter.GetValue("GF_TTP_PLAY"));
				this.ptbPlay.Tag = "play";
				// The back-play Tag flips on each click: "pause" becomes "play" with a pause icon,
				// and "play" becomes "pause" with the back-play icon.
				if (this.ptbBackPlay.Tag.ToString() == "pause")
				{
					this.ptbBackPlay.Tag = "play";
					this.ptbBackPlay.InitializePictureButton(Resources.sp_pause, Resources.sp_pause_1, Adapter.GetValue("GF_TTP_PAUSE"));
				}
				else
				{
					this.ptbBackPlay.Tag = "pause";
					this.ptbBackPlay.InitializePictureButton(Resources.sp_backplay, Resources.sp_backplay_1, Adapter.GetValue("GF_TTP_BACK_PLAY"));
				}
				// Play or Pause is applied only when playback is already playing or paused; in
				// other states only the buttons and the IsBackPlay flag change.
				if (this._vct.CurrentPlayState == PlayStateType.Play || this._vct.CurrentPlayState == PlayStateType.Pause)
				{
					if (this.ptbBackPlay.Tag.ToString() == "play")
					{
						this._vct.Play();
						this._vct.CurrentPlayState = PlayStateType.Play;
						return;
					}
					this._vct.Pause();
					this._vct.CurrentPlayState = PlayStateType.Pause;
					return;
				}
			}
			else if (this.ptbFrame.Tag == "framebyframe")
			{
				this.ptbBackPlay.InitializePictureButton(Resources.sp_backplay, Resources.sp_backplay_2, Adapter.GetValue("GF_TTP_BACK_PLAY"));
				this.ptbBackPlay.Enabled = true;
				this.ptbBackPlay.Tag = "pause";
				this.ptbPlay.Enabled = true;
				this.ptbPlay.Tag = "pause";
				this.ptbPlay.InitializePictureButton(Resources.sp_play, Resources.sp_play_2, Adapter.GetValue("GF_TTP_PLAY"));
				// A frame is output only when a camera is bound, meaning ServerId is non-empty and
				// CameraId is not -1. Both direction buttons are then disabled after the frame
				// request.
				if (!string.IsNullOrEmpty(this._vct.ServerId) && this._vct.CameraId != -1)
				{
					// The reverse-play handler passes true here; FrameStep is narrowed to ushort.
					this._vct.SetFrameByFrameOritation(true);
					this._vct.SetFrameByFrameStep((ushort)this.FrameStep);
					this._vct.OutputOneFrame();
					this.ptbBackPlay.Enabled = false;
					this.ptbPlay.Enabled = false;
					return;
				}
			}
			else if (this.ptbFrame.Tag == "justkeyframe")
			{
				this.ptbBackPlay.InitializePictureButton(Resources.sp_backplay, Resources.sp_backplay_2, Adapter.GetValue("GF_TTP_BACK_PLAY"));
				this.ptbBackPlay.Enabled = true;
				this.ptbBackPlay.Tag = "pause";
				this.ptbPlay.Enabled = true;
				this.ptbPlay.Tag = "pause";
				this.ptbPlay.InitializePictureButton(Resources.sp_play, Resources.sp_play_2, Adapter.GetValue("GF_TTP_PLAY"));
				if (!string.IsNullOrEmpty(this._vct.ServerId) && this._vct.CameraId != -1)
				{
					this._vct.SetFrameByFrameOritation(true);
					this._vct.SetFrameByFrameStep((ushort)this.FrameStep);
					this._vct.OutputOneFrame();
					this.ptbBackPlay.Enabled = false;
					this.ptbPlay.Enabled = false;
				}
			}
		}

		private void SystemEvents_DisplaySettingsChanged(object sender, EventArgs e)
		{
			this.Resize();
		}

		/// <summary>
		/// Records each control's width, height, left, top and font size as "w:h:l:t:size" in its
		/// Tag, recursing into children. ptbFrame is skipped because its Tag holds the playback
		/// mode string.
		/// </summary>
		private void setTag(Control cons)
		{
			foreach (Control con in cons.Controls)
			{
				if (con.Name != "ptbFrame")
				{
					con.Tag = string.Concat(new object[]
					{
						con.Width,
						":",
						con.Height,
						":",
						con.Left,
						":",
						con.Top,
						":",
						con.Font.Size
					});
					if (con.Controls.Count > 0)
					{
						this.setTag(con);
					}
				}
			}
		}

		/// <summary>
		/// Rebuilds every descendant's geometry from the Tag written by setTag, so each control
		/// reached here must carry those five values. Width and left scale by newx; height, top and
		/// font size scale by newy; results are truncated.
		/// </summary>
		private void setControls(float newx, float newy, Control cons)
		{
			string[] _mytag;
			foreach (Control con in cons.Controls)
			{
				_mytag = con.Tag.ToString().Split(new char[]
				{
					':'
				});
				// Example: Tag "100:20:10:5:9" with newx 1.5 and newy 2 gives width 150, height
				// 40, left 15, top 10 and font size 18.
				float num = Convert.ToSingle(_mytag[0]) * newx;
				con.Width = (int)num;
				num = Convert.ToSingle(_mytag[1]) * newy;
				con.Height = (int)num;
				num = Convert.ToSingle(_mytag[2]) * newx;
				con.Left = (int)num;
				num = Convert.ToSingle(_mytag[3]) * newy;
				con.Top = (int)num;
				float fontsize = Convert.ToSingle(_mytag[4]) * newy;
				con.Font = new Font(con.Font.Name, fontsize, con.Font.Style, con.Font.Unit);
				if (con.Controls.Count > 0)
				{
					this.setControls(newx, newy, con);
				}
			}
		}

		/// <summary>
		/// Turns looping off if it was on and restores previous/next. Cue points are always
		/// cleared, even when looping was already off.
		/// </summary>
		private void EnableLoop()
		{
			if (this._ptbEnableState == 1)
			{
				this._ptbEnableState = 0;
				this._vct.Looped = false;
				this.ptbNext.Enabled = true;
				this.ptbPre.Enabled = true;
				this.ptbEnable.InitializePictureButton(Resources.sp_loop, Resources.sp_loop_1, Adapter.GetValue("GF_TTP_ENABLE_LOOP"));
			}
			this.tkbPlay.ResetCuePoints();
			this._vct.CueIn = "";
			this._vct.CueOut = "";
			this._cueInValue = 0;
			this._cueOutValue = 0;
		}

		/// <summary>
		/// Scale factors are the current size over X and Y; for example, width 1200 with X 800
		/// gives 1.5. Only pnlController's children are rescaled.
		/// </summary>
		private void MediaPlayer_Resize(object sender, EventArgs e)
		{
			float widthscale = (float)base.Width / (float)X;
			float heightscale = (float)base.Height / (float)Y;
			this.setControls(widthscale, heightscale, this.pnlController);
		}

		/// <summary>
		/// Keeps an open speed list anchored after a size change; any exception from refreshing the
		/// view control is swallowed.
		/// </summary>
		private void MediaPlayer_SizeChanged(object sender, EventArgs e)
		{
			if (this.pnlSpeedList.Visible)
			{
				this.pnlSpeedList.Top = this.pnlContainer.Height - this.pnlSpeedList.Height;
				this.pnlSpeedList.Left = this.ptbSpeedleft.Left;
			}
			try
			{
				if (this._vct != null)
				{
					this._vct.RefreshViewControl();
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Sets the stopped state and rewinds the track before `_vct.Stop`. It then clears reverse
		/// play, looping and cue points, and greys out the transport buttons. The play button keeps
		/// its active icons so playback can be started again.
		/// </summary>
		public void Stop()
		{
			this._vct.CurrentPlayState = PlayStateType.Stop;
			this._vct.DisplayStateType = PlayStateType.Stop;
			this.tkbPlay.Value = 0;
			this.lblTime.Text = this._startPlayTime.Year + "-" + this._startPlayTime.Month + "-" + this._startPlayTime.Day + " " + this._vct.GetCurrentTimeForMediaPlayer();
			this._vct.Stop();
			if (this._vct.IsBackPlay)
			{
				this._vct.IsBackPlay = false;
			}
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
			this.ptbDesc.Enabled = false;
			this.ptbStop.Enabled = false;
			this.ptbAsc.Enabled = false;
			this.ptbNext.Enabled = false;
			this.ptbIn.Enabled = false;
			this.ptbCue.Enabled = false;
			this.ptbOut.Enabled = false;
			this.ptbEnable.Enabled = false;
			this.ptbSave.Enabled = false;
			this.ptbPlay.InitializePictureButton(Resources.sp_play, Resources.sp_play_1, Adapter.GetValue("GF_TTP_PLAY"));
			this.ptbBackPlay.InitializePictureButton(Resources.sp_backplay_2);
			this.ptbBackPlay.Enabled = false;
			this.ptbStop.InitializePictureButton(Resources.sp_stop_2);
			this.ptbPre.InitializePictureButton(Resources.sp_previous_2);
			this.ptbAsc.InitializePictureButton(Resources.sp_asc_2);
			this.ptbNext.InitializePictureButton(Resources.sp_next_2);
			this.ptbPre.InitializePictureButton(Resources.sp_previous_2);
			this.ptbDesc.InitializePictureButton(Resources.sp_desc_2);
			this.ptbStop.InitializePictureButton(Resources.sp_stop_2);
			this.ptbAsc.InitializePictureButton(Resources.sp_asc_2);
			this.ptbNext.InitializePictureButton(Resources.sp_next_2);
			this.ptbIn.InitializePictureButton(Resources.sp_in);
			this.ptbCue.InitializePictureButton(Resources.sp_cue);
			this.ptbOut.InitializePictureButton(Resources.sp_out);
			this.ptbEnable.InitializePictureButton(Resources.sp_loop);
			this.ptbSave.InitializePictureButton(Resources.sp_save);
		}

		/// <summary>
		/// Unlike Stop, this tolerates a null `_vct`, calls Stop(true) and also disables the play
		/// and back-play buttons, leaving nothing clickable.
		/// </summary>
		public void StopAllButton()
		{
			if (this._vct != null)
			{
				this._vct.CurrentPlayState = PlayStateType.Stop;
				this._vct.DisplayStateType = PlayStateType.Stop;
				this._vct.Stop(true);
				this.lblTime.Text = this._startPlayTime.Year + "-" + this._startPlayTime.Month + "-" + this._startPlayTime.Day + " " + this._vct.GetCurrentTimeForMediaPlayer();
			}
			this.tkbPlay.Value = 0;
			this.ptbPlay.Enabled = false;
			this.ptbDesc.Enabled = false;
			this.ptbStop.Enabled = false;
			this.ptbAsc.Enabled = false;
			this.ptbNext.Enabled = false;
			this.ptbIn.Enabled = false;
			this.ptbCue.Enabled = false;
			this.ptbOut.Enabled = false;
			this.ptbEnable.Enabled = false;
			this.ptbSave.Enabled = false;
			this.ptbBackPlay.Enabled = false;
			this.ptbPlay.InitializePictureButton(Resources.sp_play_2);
			this.ptbBackPlay.InitializePictureButton(Resources.sp_backplay_2);
			this.ptbStop.InitializePictureButton(Resources.sp_stop_2);
			this.ptbPre.InitializePictureButton(Resources.sp_previous_2);
			this.ptbAsc.InitializePictureButton(Resources.sp_asc_2);
			this.ptbNext.InitializePictureButton(Resources.sp_next_2);
			this.ptbPre.InitializePictureButton(Resources.sp_previous_2);
			this.ptbDesc.InitializePictureButton(Resources.sp_desc_2);
			this.ptbStop.InitializePictureButton(Resources.sp_stop_2);
			this.ptbAsc.InitializePictureButton(Resources.sp_asc_2);
			this.ptbNext.InitializePictureButton(Resources.sp_next_2);
			this.ptbIn.InitializePictureButton(Resources.sp_in);
			this.ptbCue.InitializePictureButton(Resources.sp_cue);
			this.ptbOut.InitializePictureButton(Resources.sp_out);
			this.ptbEnable.InitializePictureButton(Resources.sp_loop);
			this.ptbSave.InitializePictureButton(Resources.sp_save);
		}

		/// <summary>
		/// Closes and stops `_vct`, resets its state, cues, frame-by-frame flag and speed, then
		/// blanks the track bar, flags, labels and loop state. Any exception is logged rather than
		/// thrown.
		/// </summary>
		public void ReSet()
		{
			try
			{
				if (this._vct != null)
				{
					this._vct.Close();
					this._vct.Stop();
					this._vct.CurrentPlayState = PlayStateType.Unknown;
					this._vct.DisplayStateType = PlayStateType.Unknown;
					this._vct.Reset();
					this._vct.CueIn = "";
					this._vct.CueOut = "";
					this._vct.IsInitFrameByFrame = false;
					this._vct.Speed = 0;
					this.lblSpeed.Text = MappingSpeedValue(this._vct.Speed);
				}
				this.tkbPlay.Value = 0;
				this.tkbPlay.Enabled = false;
				this.tkbPlay.Flags = new List<int>();
				this.lblStartTime.Text = "00:00:00";
				this.lblEndTime.Text = "00:00:00";
				// The time label falls back to today's date at midnight because no recording is
				// loaded.
				string today = DateTime.Now.ToString("yyyy-MM-dd");
				this.lblTime.Text = today + " 00:00:00";
				this.tkbPlay.ResetCuePoints();
				this._cueInValue = 0;
				this._cueOutValue = 0;
				this._ptbEnableState = 0;
			}
			catch (Exception ex)
			{
				Outputer.WriteLog("[Dev@MediaPlayer]", ex);
			}
		}

		/// <summary>
		/// Only re-enables the track bar that ReSet disabled; playback state is not touched.
		/// </summary>
		public void ReStart()
		{
			this.tkbPlay.Enabled = true;
		}

		/// <summary>
		/// Stopping from the button also disables snapshot capture, which Stop itself leaves as it
		/// was.
		/// </summary>
		private void ptbStop_Click(object sender, EventArgs e)
		{
			this.Stop();
			this.ptbCapture.Enabled = false;
		}

		/// <summary>
		/// Clears cue points and turns looping off. The loop button always returns to its "enable
		/// loop" icon, even when looping was already off.
		/// </summary>
		private void ptbCue_Click(object sender, EventArgs e)
		{
			if (this._ptbEnableState == 1)
			{
				this._ptbEnableState = 0;
				this._vct.Looped = false;
				this.ptbNext.Enabled = true;
				this.ptbPre.Enabled = true;
			}
			this.tkbPlay.ResetCuePoints();
			this._vct.CueIn = "";
			this._vct.CueOut = "";
			this._cueInValue = 0;
			this._cueOutValue = 0;
			this.ptbEnable.InitializePictureButton(Resources.sp_loop, Resources.sp_loop_1, Adapter.GetValue("GF_TTP_ENABLE_LOOP"));
		}

		/// <summary>
		/// Re-invokes itself on the UI thread when called from another thread, then shows a modal,
		/// topmost notification with a localized caption.
		/// </summary>
		private void ShowMessageForm(string message, AlarmType alarmType)
		{
			if (base.InvokeRequired)
			{
				DelegateOfOIntAlarmType delegateFuntion = new DelegateOfOIntAlarmType(this.ShowMessageForm);
				object[] args = new object[]
				{
					message,
					alarmType
				};
				base.Invoke(delegateFuntion, args);
				return;
			}
			string caption = Adapter.GetValue("AB_CAP_NOTIFICATION");
			using (MessageFrom messageFrom = new MessageFrom(message, caption, alarmType)
			{
				TopMost = true
			})
			{
				messageFrom.ShowDialog(this);
			}
		}
	}
}
