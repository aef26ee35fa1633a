using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Veltario.NVR.Common.Biz;
using Veltario.NVR.Common.Controls;
using Veltario.NVR.Common.Forms;
using Veltario.NVR.Common.Utility;
using Veltario.NVR.CoreType.Enums;
using Veltario.NVR.CoreType.PO;
using Xunit;
using Env = Veltario.NVR.Common.Biz.Environments;

namespace Tests.SplitScreen
{
    /// <summary>
    /// The split-screen view in playback: its cells play the recordings of a time range of the yard NVR's
    /// cameras, in sync once the tool bar's sync button is pressed.
    /// </summary>
    [Collection("SplitScreen")]
    public class SyncPlaybackTests
    {
        private readonly SplitScreenHost _host;

        public SyncPlaybackTests(SplitScreenHost host)
        {
            _host = host;
        }

        /// <summary>The time of the frame that the cell's viewer shows.</summary>
        private static TimeSpan Frame(ViewControl cell)
        {
            short year = 0, month = 0, day = 0, hour = 0, minute = 0, second = 0, millisecond = 0;
            cell.GetCurrentFrameTime(ref year, ref month, ref day, ref hour, ref minute, ref second, ref millisecond);
            return new TimeSpan(0, hour, minute, second, millisecond);
        }

        /// <summary>
        /// The host's part, as its replay panel does it: the playback view on the tool bar, the recorded 10-minute
        /// slots of 09:30 to 09:50 two days ago (a recording search's answer) in two cells, the sync component over
        /// the cells; the seek bar seeks each cell and the loop goes back to the cue in.
        /// </summary>
        [Fact]
        public void CellsPlayInSyncSeekLoopAndStepFrameByFrame()
        {
            DivisionView playback = new DivisionView(PlayType.Playback) { Dock = DockStyle.Fill };
            Form form = new Form { Size = new Size(800, 600) };
            form.Controls.Add(playback);
            form.Show();
            List<ViewControl> cells = null;
            Action<TimeSpan> seek = at =>
            {
                for (int i = 0; i < 2; i++) playback.SeekTimeFrame(PlayStateType.Play, i, at.Hours, at.Minutes, at.Seconds, false);
            };
            List<string[]> ticks = new List<string[]>();
            try
            {
                _host.ToolBar.DivisionViewPlayback = playback;
                playback.RegisterCallBack(item => { }, item => true, (int view, out int end) => { end = 9 * 6 + 5; return 9 * 6 + 3; });
                int loops = 0;
                playback.RegisterCallBackBySyncPlayBack(() => { loops++; seek(TimeSpan.Parse(cells[0].CueIn)); }, () => 0);
                playback.SwitchScreen(new ViewInfor { DivisionNum = 4, Style = "2x2", ViewType = ViewType.Player, PlayType = PlayType.Playback });
                cells = playback.DvtMain.GetViewControlList();
                Env.Sync = new SyncPlayer.SyncPlayer();
                Env.Sync.VctList.AddRange(cells);
                playback.UpdateReplayDate(DateTime.Today.AddDays(-2), "09:30:00", "09:50:00");
                for (int i = 0; i < 2; i++)
                {
                    playback.ResetControls(cells[i], "NVR0002", i + 1);
                    playback.SetChanelFileList(i, new List<int> { 0, 1 });
                    cells[i].CurrentPlayState = PlayStateType.Play;
                    playback.DownFile(i, cells[i].PlayList[0]);
                }
                Ui.PumpUntil(() => cells.Take(2).All(c => c.DisplayStateType == PlayStateType.Play));

                Ui.Raise(cells[1], "OnClick", EventArgs.Empty);
                Ui.Click(_host.ToolBar.Controls.Find("ptbSync", true)[0]);
                Assert.True(Env.IsSyncPlay);
                playback.PlayTick += (sender, e) => ticks.Add(e.PlayTimes);

                // The host seeks in the recorded files once they are fetched.
                string file;
                Ui.PumpUntil(() => cells.Take(2).All(c => ReplayFileManager.GetReplayFileStatus(c.PlayList[0], out file, false, c.GetStreamNo()) == DownloadStateType.Downloaded));
                seek(new TimeSpan(9, 35, 0));
                Assert.All(cells.Take(2), c => Assert.InRange(Frame(c), new TimeSpan(9, 35, 0), new TimeSpan(9, 35, 1)));
                Ui.PumpUntil(() => ticks.Any(t => t[0] == "09:35:01" && t[1] == "09:35:01"));

                playback.SetCuePoint("09:35:00", true);
                playback.SetCuePoint("09:35:02", false);
                playback.ChangeLoopState(0, true);
                Assert.All(cells.Take(2), c => Assert.True(c.Looped && c.CueIn == "09:35:00" && c.CueOut == "09:35:02"));
                Ui.PumpUntil(() => loops >= 2, 15000);
                Assert.All(cells.Take(2), c => Assert.InRange(Frame(c), new TimeSpan(9, 35, 0), new TimeSpan(9, 35, 4)));

                // Live view pauses the sync group, then each cell steps one frame (1/25 s).
                playback.ChangeLoopState(0, false);
                Env.SetLiveView(true);
                Assert.Equal((int)SyncPlayer.SyncPlayback.PlaybackStatus.PlayStateType_Pause, Env.Sync.GetSyncPlaybackStatus());
                TimeSpan[] before = cells.Take(2).Select(Frame).ToArray();
                foreach (ViewControl cell in cells.Take(2))
                {
                    cell.SetFrameByFrameMode();
                    cell.OutputOneFrame();
                }
                for (int i = 0; i < 2; i++) Assert.Equal(before[i] + TimeSpan.FromMilliseconds(40), Frame(cells[i]));
            }
            finally
            {
                Env.IsSyncPlay = false;
                Env.Sync = null;
                if (cells != null) foreach (ViewControl cell in cells) { cell.CancelFrameByFrameMode(); cell.Reset(new List<string>()); }
                playback.UninitializeControl();
                form.Close();
            }
        }

        /// <summary>The tool bar's snapshot button saves the focused cell's picture where the export window is told.</summary>
        [Fact]
        public void SnapshotOfTheFocusedCellIsSavedWhereTheExportWindowSays()
        {
            ViewControl cell = _host.Division.DvtMain.GetViewControlList()[2];
            Ui.PumpUntil(() => cell.CurrentConnectState == ConnectStateType.CONNECT_SUCCESS);
            Ui.Raise(cell, "OnClick", EventArgs.Empty);
            string folder = Path.Combine(_host.Root, "C:");
            Directory.CreateDirectory(folder);
            using (DialogDriver driver = new DialogDriver()
                .On<ExportWindow>(window => Tests.VideoTile.LiveViewTests.ExportTo(window, folder + "\\gate.jpg"))
                .On<MessageFrom>(message => message.DialogResult = DialogResult.OK))
            {
                Ui.Click(_host.ToolBar.Controls.Find("ptbCapture", true)[0]);
                Assert.Equal(new[] { "ExportWindow", "MessageFrom" }, driver.Seen);
            }
            using (Image snapshot = Image.FromFile(Path.Combine(folder, "gate.jpg")))
                Assert.Equal(cell.ClientSize, snapshot.Size);
        }
    }
}
