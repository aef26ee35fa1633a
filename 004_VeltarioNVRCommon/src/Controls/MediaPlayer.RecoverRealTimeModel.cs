/*
 * Restores the forward-play and back-play buttons and the _vct player to match a given
 * FrameModelState. Each handled state sets both buttons' icons, localized tooltips, Enabled flags
 * and string Tags, then sets _vct.IsBackPlay and calls Play or Pause.
 */
using System.Windows.Forms;
using Veltario.NVR.Common.Biz;
using Veltario.NVR.Common.Properties;
using Veltario.NVR.Common;
using Veltario.NVR.CommonLibrary.Controls;
using Veltario.NVR.CoreType.Enums;
using Veltario.NVR.CommonLibrary;
using Veltario.NVR.I18N;
using Veltario.NVR.CommonLibrary.Event;

namespace Veltario.NVR.Common.Controls
{
    public partial class MediaPlayer : ModuleBase, ILoadLanguage
    {
        /// <summary>
        /// 恢复播放状态
        /// </summary>
        private void RecoverRealTimeModel(FrameModelState fms)
        {
            // Every handled case updates the buttons first and then the player, and IsBackPlay is
            // always assigned before Play or Pause is called.
            switch (fms)
            {
                // Forward playback running: this is the only case that sets both Tags to "pause",
                // and ptbPlay shows the pause icon while ptbBackPlay keeps its back-play icon.
                case FrameModelState.NormalMode:
                    ptbBackPlay.InitializePictureButton(Resources.sp_backplay, Resources.sp_backplay_2, Adapter.GetValue("GF_TTP_BACK_PLAY"));
                    ptbBackPlay.Enabled = true;
                    ptbBackPlay.Tag = "pause";
                    ptbPlay.Enabled = true;
                    ptbPlay.Tag = "pause";
                    ptbPlay.InitializePictureButton(Resources.sp_pause, Resources.sp_pause_1, Adapter.GetValue("GF_TTP_PAUSE"));
                    _vct.IsBackPlay = false;
                    _vct.Play();
                    break;
                // Forward pause: both buttons show play-type icons with Tag "play", and the
                // direction flag is cleared before pausing.
                case FrameModelState.Pause:
                    ptbBackPlay.InitializePictureButton(Resources.sp_backplay, Resources.sp_backplay_2, Adapter.GetValue("GF_TTP_BACK_PLAY"));
                    ptbBackPlay.Enabled = true;
                    ptbBackPlay.Tag = "play";
                    ptbPlay.Enabled = true;
                    ptbPlay.Tag = "play";
                    ptbPlay.InitializePictureButton(Resources.sp_play, Resources.sp_play_2, Adapter.GetValue("GF_TTP_PLAY"));
                    _vct.IsBackPlay = false;
                    _vct.Pause();
                    break;
                // Backward playback running: the icons swap compared with NormalMode, so
                // ptbBackPlay shows the pause icon and ptbPlay the play icon, with IsBackPlay true
                // before Play.
                case FrameModelState.PlaybackForward:
                    ptbBackPlay.Tag = "play";
                    ptbBackPlay.InitializePictureButton(Resources.sp_pause, Resources.sp_pause_1, Adapter.GetValue("GF_TTP_PAUSE"));
                    ptbBackPlay.Enabled = true;
                    ptbPlay.Enabled = true;
                    ptbPlay.Tag = "play";
                    ptbPlay.InitializePictureButton(Resources.sp_play, Resources.sp_play_2, Adapter.GetValue("GF_TTP_PLAY"));
                    _vct.IsBackPlay = true;
                    _vct.Play();
                    break;
                // The button setup is identical to the Pause case, and only IsBackPlay differs by
                // being true.
                case FrameModelState.PlaybackPause:
                    ptbBackPlay.InitializePictureButton(Resources.sp_backplay, Resources.sp_backplay_2, Adapter.GetValue("GF_TTP_BACK_PLAY"));
                    ptbBackPlay.Enabled = true;
                    ptbBackPlay.Tag = "play";
                    ptbPlay.Enabled = true;
                    ptbPlay.Tag = "play";
                    ptbPlay.InitializePictureButton(Resources.sp_play, Resources.sp_play_2, Adapter.GetValue("GF_TTP_PLAY"));
                    _vct.IsBackPlay = true;
                    _vct.Pause();
                    break;
                // Preload and any state not listed leave the buttons and the player unchanged.
                case FrameModelState.Preload:
                    break;
                default:
                    break;
            }
        }
    }
}
