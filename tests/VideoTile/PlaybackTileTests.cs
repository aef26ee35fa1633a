using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;
using Veltario.NVR.Common.Biz;
using Veltario.NVR.Common.Utility;
using Veltario.NVR.CoreType.Enums;
using Xunit;

namespace Tests.VideoTile
{
    /// <summary>
    /// A playback tile from the pool plays a fetched recording of its play list, and pauses, seeks, changes speed
    /// and steps frame by frame.
    /// </summary>
    public class PlaybackTileTests : IClassFixture<VideoTileHost>
    {
        [Fact]
        public void ATilePlaysPausesSeeksSpeedsUpAndStepsFrames()
        {
            DateTime slot = DateTime.Today.AddDays(-2).AddHours(9).AddMinutes(30);
            ViewControl vct = Veltario.NVR.Common.Biz.Environments.VctPool.GetViewControlListForPlayback(1, PlayType.Playback)[0];
            Form form = VideoTileHost.Show(vct);
            try
            {
                string item = FileManager.GenerateReplayFileItem(VideoTileHost.SERVER_ID, 1, slot.Year, slot.Month, slot.Day, 9, 30);
                vct.Reset(new List<string> { item });
                Assert.False(vct.IsLocalModel);
                Assert.Equal(VideoTileHost.SERVER_ID, vct.ServerId);
                string fileName;
                ReplayFileManager.GetReplayFileStatus(ReplayType.Playback, item, out fileName, 0, 0, null, null, null, null, false, vct, 0);
                Ui.PumpUntil(() => ReplayFileManager.GetReplayFileStatus(item, out fileName, false, 0) == DownloadStateType.Downloaded);

                Assert.True(vct.InitializePlayBack(0));
                Ui.PumpUntil(() => vct.CurrentPlayState == PlayStateType.Play);
                Assert.Equal(fileName + ".video", vct.CurrentFileName);
                Ui.PumpUntil(() => vct.GetCurrentTimeForMediaPlayer() == "09:30:01");

                vct.PausePlayback(false, true);
                Assert.Equal(PlayStateType.Pause, vct.CurrentPlayState);
                string paused = vct.GetCurrentTimeForMediaPlayer();
                Ui.Pump(600);
                Assert.Equal(paused, vct.GetCurrentTimeForMediaPlayer());

                Assert.Equal(0, vct.SeekTimeFrame("09:35:00"));
                Assert.Equal("09:35:00", vct.GetCurrentTimeForMediaPlayer());

                vct.Speed = 2;
                Func<double> played = () => (TimeSpan.Parse(vct.GetCurrentTimeForMediaPlayer()) - new TimeSpan(9, 35, 0)).TotalSeconds;
                Stopwatch watch = Stopwatch.StartNew();
                vct.Play();
                Ui.PumpUntil(() => played() >= 4);
                vct.PausePlayback(false, true);
                Assert.InRange(played() / watch.Elapsed.TotalSeconds, 2.5, 6);     // x4: well past the time it really took

                vct.SetFrameByFrameMode();
                vct.SetFrameByFrameStep(25);
                TimeSpan before = TimeSpan.Parse(vct.GetCurrentTimeForMediaPlayer());
                vct.SetFrameByFrameOritation(false);
                vct.OutputOneFrame();
                Assert.Equal(before.Add(TimeSpan.FromSeconds(1)), TimeSpan.Parse(vct.GetCurrentTimeForMediaPlayer()));
                vct.SetFrameByFrameOritation(true);
                vct.OutputOneFrame();
                vct.OutputOneFrame();
                Assert.Equal(before.Add(TimeSpan.FromSeconds(-1)), TimeSpan.Parse(vct.GetCurrentTimeForMediaPlayer()));
                Assert.Equal(1, vct.IsFrameByFrameMode());
                Assert.Equal(1, vct.LastFrameByFrameOritation());
            }
            finally
            {
                vct.Reset(new List<string>());
                vct.IsUsed = false;
                VideoTileHost.Close(form, vct);
            }
        }
    }
}
