/*
 * Stand-in for the synchronized playback component (namespace SyncPlayer), which plays several video
 * tiles in step and cannot be had here. It drives the AxViewControlLib stand-ins in VctList: the
 * primary channel is the first tile holding a clip, whose state and frame time stand for the group.
 */
using System.Collections.Generic;
using AxViewControlLib;

namespace SyncPlayer
{
    public static class SyncPlayback
    {
        public enum PlaybackStatus { PlayStateType_Start, PlayStateType_Play, PlayStateType_Pause, PlayStateType_Stop }
    }

    public class SyncPlayer
    {
        private readonly List<AxViewControl> _vctList = new List<AxViewControl>();

        public List<AxViewControl> VctList { get { return _vctList; } }

        /// <summary>Index in VctList of the first tile holding a clip, 0 when none does.</summary>
        public int GetPrimaryChanel()
        {
            int index = _vctList.FindIndex(vct => vct.HasClip);
            return index < 0 ? 0 : index;
        }

        public int GetSyncPlaybackStatus()
        {
            AxViewControl primary = Primary();
            if (primary == null || !primary.HasClip) return (int)SyncPlayback.PlaybackStatus.PlayStateType_Start;
            if (primary.IsRunning) return (int)SyncPlayback.PlaybackStatus.PlayStateType_Play;
            return (int)(primary.AtEnd ? SyncPlayback.PlaybackStatus.PlayStateType_Stop : SyncPlayback.PlaybackStatus.PlayStateType_Pause);
        }

        public void GetCurFrameTime(ref short year, ref short month, ref short day, ref short hour, ref short minute, ref short second, ref short millisecond)
        {
            AxViewControl primary = Primary();
            if (primary == null) year = month = day = hour = minute = second = millisecond = -1;
            else primary.GetCurrentFrameTime(ref year, ref month, ref day, ref hour, ref minute, ref second, ref millisecond);
        }

        public void Pause()
        {
            foreach (AxViewControl vct in _vctList) vct.Pause();
        }

        /// <summary>Gives each tile the window (handle, 0 for none) of the same index to show in.</summary>
        public void SetFloatWindow(uint[] handles)
        {
            for (int i = 0; i < handles.Length && i < _vctList.Count; i++) _vctList[i].SetFloatWindow(handles[i]);
        }

        private AxViewControl Primary()
        {
            return _vctList.Count == 0 ? null : _vctList[GetPrimaryChanel()];
        }
    }
}
